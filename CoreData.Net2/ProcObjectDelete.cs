/*
 * Deletes the database row of a persisted object through a stored procedure named "d" plus the
 * object's type name, first handling child collections when asked to recurse. For each child in a
 * list field it removes the relation row and, unless the list is a weak reference, destroys the
 * child before the parent row is deleted. If the call fails with SQL error 2812 the procedure is
 * created, and on 8145 it is dropped and created; in both cases the whole delete runs once more,
 * guarded by the shared DatabaseState.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace CoreData.Net2
{
	public class ProcObjectDelete : StoredProcObject 
	{
		public ProcObjectDelete()
		{
		}

		public override void execute(ObjectUser obj, DatabaseState state, bool isRecursive)
		{
			SqlCommand command       =   null                               ;
			SqlConnection connection =   obj.ObjectContext.ContextTypeLibrary.TypeLibraryDatabaseConnection;
			try
			{
				CDObject         objPersist        =   null                                                        ;
                ObjectUser       objUserPersist    =   null                                                        ;
                int              itemCount         =   0                                                           ;
				StoredProcRelation procRelation    =   null                                                        ;
				DatabaseState     stateRelation    =   null                                                        ;
                ObjectList       objPersistList    =   null                                                        ;
				Type             type              =   null                                                        ;
				ArrayList        alObject          =   obj.list                                                    ;

				int              objCount          =   alObject.Count                                              ;
				int              objCountIndex     =   0                                                           ;

				while (objCountIndex < objCount)
				{
					objPersist    =   obj[(CDObjectKey) alObject[objCountIndex++]]             ;
					type          =   objPersist.GetType()                                     ;

					// Exact type comparisons: only these three field types count as child
					// collections, and every other field is skipped because it lives in the
					// object's own row.
					if (type == typeof(ObjectList) || type == typeof(ObjectItem) || type == typeof(ObjectDynamicList))
					{
						if (isRecursive)
						{
							objPersistList    =   (ObjectList) objPersist                      ;
							itemCount         =   objPersistList.count                         ;
		
							for (int j=0; j < itemCount; j++)
							{   
								objUserPersist    =   (ObjectUser) objPersistList[j]           ;
			
								// One relation procedure and one state are created on first use
								// and reused for every child, with the state reset before each
								// call.
								if (procRelation == null)
								{
									procRelation  =  new ProcRelationDelete()                  ;
									stateRelation =  new DatabaseState()                       ;
								}
								stateRelation.Reset ()                                         ;

								// The relation row is found by setting the child's pk as the
								// relation's fk.
								procRelation.fk   =   objUserPersist.pk                       ;
								procRelation.execute(obj, objPersistList, stateRelation)       ;			
		
								if (!objPersistList.isWeakReference)
								{
									objUserPersist.destroy()                                  ;
								}
							}
						}
					}
				}

				command = new SqlCommand("[" + DatabaseOwner + "].[" + "d" + obj.GetType().Name + "]", connection)      ;
				command.CommandType = CommandType.StoredProcedure                             ;
				SqlParameter param = command.Parameters.Add("@pk", SqlDbType.Int) ;
				param.Value = obj.pk                                                           ;
				
				command.ExecuteNonQuery()                                                      ; 
			}
			catch (SqlException e)
			{
				CDObject.Post(this.GetType().FullName + " database error: " + e.Message + CommandData(command));

				// createdProcedure is set before the retry, so a second failure of the same kind
				// in the retried call is rethrown instead of looping; the retry also reruns the
				// child deletions.
				if (e.Number == 2812 && !state.createdProcedure)
				{
					state.createdProcedure = true;
					create(obj);
					this.execute(obj, state, isRecursive);
				}
				else if (e.Number == 8145 && !state.createdProcedure)
				{
					state.createdProcedure = true;
					drop(obj);
					create(obj);
					this.execute(obj, state, isRecursive);
				}
				else
				{
					throw;
				}
			}
			catch (Exception e)
			{
				CDObject.Post(this.GetType().FullName + " database error: " + e.Message + CommandData(command));
				throw;
			}
			finally
			{
				// Also runs after a retry, so the connection is closed by both the inner and the
				// outer call.
				if (connection	!= null)
				{
					connection.Close();
				}           
			}
		}

		public override void create (ObjectUser obj)
		{
			string str = "create procedure [" + DatabaseOwner + "].[" + "d" + obj.GetType().Name + "] \n@pk int \n"     ;

			// The generated procedure deletes by pk from the table named after the object's type
			// under DatabaseOwner, the same table that createTable builds.
			str  +=  "as \nbegin \ndelete from [" + DatabaseOwner + "].[" + obj.GetType().Name + "] \nwhere pk = @pk \nend";

			createDatabaseObject(obj.ObjectContext, str);
		}

		public override void drop(ObjectUser obj)
		{
    		string str = "drop procedure [" + DatabaseOwner + "].[" + "d" + obj.GetType().Name + "] \n";
			createDatabaseObject(obj.ObjectContext, str);
			
		}
	}
}
