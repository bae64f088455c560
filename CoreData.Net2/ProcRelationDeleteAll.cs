/*
 * Deletes the relation rows for one object through a stored procedure that is created when it is
 * first needed. execute builds the procedure name from the object's type name and the list's
 * objectName, binds the object's pk and runs the procedure. On the first SqlException it creates
 * the relation table and the procedure, then calls itself once more; state.createdProcedure stops
 * any further retries.
 */
using System;

namespace CoreData.Net2
{
	public class ProcRelationDeleteAll : StoredProcRelation
	{
		public ProcRelationDeleteAll()
		{
		}
	
		public override void execute (ObjectUser obj, ObjectList objList, DatabaseState state)
		{
			SqlCommand command = null;
			SqlConnection connection = obj.ObjectContext.ContextTypeLibrary.TypeLibraryDatabaseConnection;
			try
			{ string commandString = "[" + DatabaseOwner + "].[" + 'x';
				commandString += 'x' + obj.GetType().Name + objList.objectName + "]";
				command = new SqlCommand(commandString, connection);
				command.CommandType = System.Data.CommandType.StoredProcedure;
				SqlParameter sqlparameter;
				sqlparameter = command.Parameters.Add ("@pk", System.Data.SqlDbType.Int);
				sqlparameter.Value = obj.pk;

				command.ExecuteNonQuery();
			}
			catch (SqlException e)
			{
				CDObject.Post(this.GetType().FullName + " database error: " + e.Message + CommandData(command));
				// The retry follows the same rule as the insert: the table and procedure are
				// created once, then the call runs again.
				if (!state.createdProcedure)
				{ state.createdProcedure = true;
					createRelationTable(obj, objList);
					create(obj, objList);
					execute(obj, objList, state);
				}
			}
			catch (System.Exception e)
			{	CDObject.Post(this.GetType().FullName + " database error: " + e.Message + CommandData(command));
			}
			finally
			{ if (connection != null) {	connection.Close();	}
			}
		}
		
		public override void create(ObjectUser obj, ObjectList objList)
		{ string commandString = "create procedure [" + DatabaseOwner + "].[" + 'x';
			commandString += 'x' + obj.GetType().Name + objList.objectName + "] \n" +
								"@pk int \n";
			commandString += "as \n" +
								"begin \n" +
								"delete from [" + DatabaseOwner + "].[" + obj.GetType().Name + objList.objectName + "] \n" +
							"where pk = @pk \n" +
								"end";
			// The procedure deletes from the table named without the xx prefix, for example
			// [owner].[OrderItems], where pk matches.
			createDatabaseObject(obj.ObjectContext, commandString);
		}
	}
}
