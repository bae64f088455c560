/*
 * Adds one relation row that pairs the object's pk with this instance's fk, through a stored
 * procedure that is created on demand. execute names the procedure from the type name and the list
 * name with an xi prefix, binds @pk and @fk, and runs it. If that raises a SqlException and the
 * state has not yet created the procedure, it builds the table and the procedure and retries once.
 */
using System;

namespace CoreData.Net2
{
	public class ProcRelationInsert : StoredProcRelation
	{
		public ProcRelationInsert()
		{
		}
	
		public override void execute (ObjectUser obj, ObjectList objList, DatabaseState state)
		{
			SqlCommand command = null;
			SqlConnection connection = obj.ObjectContext.ContextTypeLibrary.TypeLibraryDatabaseConnection;
			try
			{ string commandString = "[" + DatabaseOwner + "].[" + 'x';
				commandString += 'i' + obj.GetType().Name + objList.objectName + "]";
				command = new SqlCommand(commandString, connection);
				command.CommandType = System.Data.CommandType.StoredProcedure;
				SqlParameter sqlparameter;
				sqlparameter = command.Parameters.Add ("@pk", System.Data.SqlDbType.Int);
				sqlparameter.Value = obj.pk;
				sqlparameter = command.Parameters.Add ("@fk", System.Data.SqlDbType.Int);
				sqlparameter.Value = fk;

				// A SqlException here leads to the create-and-retry path below, while any other
				// exception is only posted.
				command.ExecuteNonQuery();
			}
			catch (SqlException e)
			{ CDObject.Post(this.GetType().FullName + " database error: " + e.Message + CommandData(command));
				// On the first SQL error the relation table and procedure are created and the call
				// is retried once. createdProcedure stops a second failure from looping.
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
			{ if (connection != null) {	connection.Close(); }
			}
		}
		
		public override void create(ObjectUser obj, ObjectList objList)
		{ string commandString = "create procedure [" + DatabaseOwner + "].[" + 'x';
			commandString += 'i' + obj.GetType().Name + objList.objectName + "] \n" +
								"@pk int, \n@fk int \n";
			commandString += "as \n" +
								"begin \n" +
								"insert into [" + DatabaseOwner + "].[" + obj.GetType().Name + objList.objectName + "] \n" +
								"(pk, fk) \n" +
								"values (@pk, @fk) \n" +
								"end";
			createDatabaseObject(obj.ObjectContext, commandString);
		}
	}
}
