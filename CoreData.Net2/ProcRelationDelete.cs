/*
 * Removes one pk/fk row from the relation table whose name is the object's type name followed by
 * the list's objectName, through an "xd"-prefixed stored procedure. On the first SqlException,
 * execute creates the relation table and the procedure, then retries once. Other exceptions are
 * only posted. create builds the procedure text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using static CoreData.Net2.Logger;

namespace CoreData.Net2
{
	/// <summary>
	/// Deletes a single relation between the object and a related object.
	/// </summary>
	public class ProcRelationDelete : StoredProcRelation
	{
		public ProcRelationDelete() : base ()
		{
		}

		override public void execute( ObjectUser obj, ObjectList objList, DatabaseState state )
		{
			SqlCommand cmd = null;
			SqlConnection sqlConnection = obj.ObjectContext.ContextTypeLibrary.TypeLibraryDatabaseConnection;

			try
			{
            string strProc = "[" + DatabaseOwner + "].[" + "xd" 
									+ obj.GetType().Name 
									+ objList.objectName + "]";

				cmd = new SqlCommand (strProc, sqlConnection);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param = cmd.Parameters.Add ("@pk", SqlDbType.Int);
				param.Value = obj.pk;

				param = cmd.Parameters.Add ("@fk", SqlDbType.Int);
				// fk is not taken from the arguments; whatever value this instance holds is sent
				// as the related key.
				param.Value = fk;

				cmd.ExecuteNonQuery ();
			}
			catch (SqlException e)
			{
				CDObject.Post(GetType ().FullName + " database error: " + e.Message + StoredProc.CommandData(cmd));

				// The flag is set before the retry, so a second failure inside the recursive call
				// posts its error and returns instead of looping.
				if (!state.createdProcedure)
				{
					state.createdProcedure = true;

					createRelationTable(obj, objList);
					create(obj, objList);
					this.execute(obj, objList, state);
				}
			}
			catch (Exception ex)
			{
				CDObject.Post(GetType ().FullName + " database error: " + ex.Message + StoredProc.CommandData(cmd));
			}
			finally
			{
				// The type library's connection is closed at the end of every call, whether it
				// succeeded or failed.
				if (sqlConnection != null)
				{
					sqlConnection.Close ();
				}
			}
		}

		override public void create( ObjectUser obj, ObjectList objList )
		{
			string strProc;

			strProc = "create procedure [" 
						+ DatabaseOwner
						+ "].[" 
                  + "xd" 
						+ obj.GetType().Name 
						+ objList.objectName 
						+ "] \n"
						+ "@pk int, \n"
						+ "@fk int \n";

			strProc = strProc 
						+ "as " 
						+ "\n" 
						+ "begin" 
						+ " \n" 
						+ "delete from [" 
                  + DatabaseOwner
						+ "].[" 
						+ obj.GetType().Name 
						+ objList.objectName 
						+ "] \n" 
						+ "where pk = @pk" 
						+ " \n" 
						+ "and fk = @fk" 
						+ " \n" 
						+ "end";

			createDatabaseObject (obj.ObjectContext, strProc);
		}
	}
}
