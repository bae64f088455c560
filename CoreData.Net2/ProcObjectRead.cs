/*
 * Loads an ObjectUser's data fields from SQL Server through a stored procedure named "r" plus the
 * class name. It also rebuilds relation lists as fresh ObjectDatabase instances that hold only
 * their pk. Each query method here retries once after dropping and regenerating the procedure it
 * needs, and DatabaseState.createdProcedure stops a second retry. For weak-reference lists, a "v"
 * procedure counts link rows whose target row is gone. Only when that count is nonzero is each
 * entry checked with a "w" procedure; entries with no row are unlinked through ProcRelationDelete
 * and removed. Connections come from the type library per call and are closed in finally blocks.
 */
namespace CoreData.Net2 {
	using System;
	using System.Data;
	using SqlClient;
	using System.Collections;
    using System.Reflection;

	public class ProcObjectRead : StoredProcObject {	
		/// <summary>
		/// One instance is shared by restoreList and the weak-reference checks. It is created
		/// lazily and Reset before each new query rather than allocated again.
		/// </summary>
		DatabaseState _databaseState = null;
		
		public ProcObjectRead () {
		}
		
		/// <summary>
		/// Reads the row for obj.pk and maps its columns by position: each sub-object whose direct
		/// base is ObjectData takes the next column, in obj.list order. On the first failure the
		/// table and procedure are regenerated and the read is tried once more.
		/// </summary>
		public override void execute (ObjectUser obj, DatabaseState state, bool isRecursive) {
            SqlCommand command = null;
            SqlDataReader reader = null;
            // The getter opens a new connection on each call. The finally block below closes this
            // one, and a recursive retry opens and closes its own.
            SqlConnection connection = obj.ObjectContext.ContextTypeLibrary.TypeLibraryDatabaseConnection;

            // Cleared first so every early exit or exception leaves the read marked as failed.
            obj.IsSuccessfulRead = false;
            
            try {
                // For a class named Customer the command text is [owner].[rCustomer], where owner
                // is DatabaseOwner.
                command = new SqlCommand ("[" + DatabaseOwner + "].[" + "r" + obj.GetType ().Name + "]", 
                    connection);
                command.CommandType = CommandType.StoredProcedure;

                SqlParameter parameter = command.Parameters.Add ("@pk", SqlDbType.Int);
                parameter.Value = obj.pk;

                reader = command.ExecuteReader ();
                // Only the first row is used. A missing row throws into the catch below, which
                // regenerates the procedure and retries once before giving up.
                if (reader.Read ()) {
                    int dataIndex = 0;

                    ArrayList list = obj.list;
                    int listCount = list.Count;
                    int readerCount = reader.FieldCount;

                    // Column order must match the select list that create builds, because fields
                    // are matched by position and not by name.
                    for (int i = 0; i < listCount; ++i) {
                        CDObject subObj = obj [(CDObjectKey) list [i]];

                        Type objType = subObj.GetType ();
                        
                        // The base type check is exact, so a type two levels below ObjectData is
                        // skipped and consumes no column.
                        if (objType.BaseType == typeof (ObjectData)) {
                            // Throws when the class has more data fields than the result has
                            // columns; extra columns in the result are ignored.
                            if (dataIndex >= readerCount) {
                                throw new Exception ("Too many columns in class.");
                            }
                            // ----
                            if (objType == typeof (ObjectString)) {
                                if (reader.IsDBNull (dataIndex)) {
                                    MethodInfo method = CacheMethod (objType, "set_valueNull");
						            method.Invoke (subObj, null);
                                } else {
                                    MethodInfo method = CacheMethod (objType, "set_value");
						            method.Invoke (subObj, new object [] { reader.GetString (dataIndex) });
                                }
                            } else {
                                if (reader.IsDBNull (dataIndex)) {
                                    MethodInfo method = CacheMethod (objType, "set_valueNull");
						            method.Invoke (subObj, null);
                                } else {
                                    MethodInfo method = CacheMethod (objType, "set_value");
						            method.Invoke (subObj, new object [] { reader.GetValue (dataIndex) });
                                }
                            }
							// ----
                            ++dataIndex;
							// A freshly loaded field matches the database, so it is marked clean.
							subObj.objectState = ObjectState.StateClean;
                        } else if (objType.BaseType == typeof (ObjectDatabase)) {
							// ObjectDatabase sub-objects consume no column but are still marked
							// clean.
							subObj.objectState = ObjectState.StateClean;
						}
                    }
                } else {
                    reader.Close ();
                    throw new Exception ("Object not found in database.");
                }
                reader.Close ();
                reader = null;
                // Set only after every field has been assigned and the reader has been closed.
                obj.IsSuccessfulRead = true;
            } catch (Exception e) {
                // For errors other than SqlException, the reader is closed here, before the
                // regeneration steps and the retry run. Otherwise it stays open until the finally
                // block.
                if (e.GetType () != typeof (SqlException)) {
                    if (reader != null) {
                        reader.Close ();
                        reader = null;
                    }
                }
                // Posted on every failure, including the first one that leads to regeneration.
                CDObject.Post (this.GetType ().FullName + " database error: " + e.Message + StoredProc.CommandData (command));
				// The flag is set before recursing, so a failure inside the retry reaches the else
				// branch instead of regenerating again. The order is table, table update, then
				// drop before create so an existing procedure of the same name is replaced.
				if (!state.createdProcedure) {
					// ----
					// Attempt to create procedures for this procedure
					// ----
					state.createdProcedure = true;
					createTable (obj);
					updateTable (obj);
					drop (obj);
					create (obj);
					// The recursive call sets IsSuccessfulRead itself.
					execute (obj, state, isRecursive);
				} else {
                    // Second failure for this state: the read stays unsuccessful and no exception
                    // leaves the method.
                    obj.IsSuccessfulRead = false;
                }
            } finally {
                if (reader != null) {
                    reader.Close ();
                    reader = null;
                }
                // Closes only this call's connection; a recursive retry has already closed its
                // own.
                if (connection != null) {
                    connection.Close ();
                    connection = null;
                }
            }
        }
		
		public override void create (ObjectUser obj) {
			string procedure;
			bool isFirst = true;
			int count = 0;
			
			procedure = "create procedure [" + DatabaseOwner + "].[" + "r" + obj.GetType ().Name + "] " + "\n";
			procedure += "@pk int " + "\n";
			procedure += "as " + "\n";
			procedure += "begin " + "\n";
			procedure += "select ";

            ArrayList subObjList = obj.list;
            int subObjCount = subObjList.Count;
            for (int i = 0; i < subObjCount; ++i)
            {
			    CDObject subObj = obj [(CDObjectKey) subObjList [i]];

			    Type objType = subObj.GetType ();
			    // Only direct ObjectData subclasses become columns, matching the filter in
			    // execute.
			    if (objType.BaseType != typeof (ObjectData)) continue;
			    if (objType != typeof (ObjectList) && 
			        objType != typeof (ObjectItem) &&
			        objType != typeof (ObjectDynamicList)) {
				    // A comma goes before every column except the first.
				    if (isFirst) {
					    isFirst = false;
				    } else {
					    procedure += ", ";
				    }
				    procedure += "[" + subObj.objectName + "]";
				    ++count;
			    }
		    }
			// Nothing is issued when no column qualifies, since an empty select list would be
			// invalid SQL.
			if (count != 0) {
				procedure += " " + "\n";
				procedure += "from [" + DatabaseOwner + "].[" + obj.GetType ().Name + "] " + "\n";
				procedure += "where pk = @pk " + "\n";
				procedure += "end " + "\n";
				// ----
				
				createDatabaseObject (obj.ObjectContext, procedure);
			}
		}

		/// <summary>
		/// Issues the drop through the same helper that creates procedures.
		/// </summary>
		public override void drop (ObjectUser obj) {
			string procedure;
			
			procedure = "drop procedure [" + DatabaseOwner + "].[" + "r" + obj.GetType ().Name + "] " + "\n";
			
			createDatabaseObject (obj.ObjectContext, procedure);
		}
		
		/// <summary>
		/// ProcRelationRead supplies the related pks in its result, and restoreListEx rebuilds the
		/// list from them. The list is marked clean afterwards because it now matches the database.
		/// </summary>
		public void restoreList (ObjectUser obj, ObjectList objList) {
			ProcRelationRead procRelationRead = new ProcRelationRead ();

            if (_databaseState == null) {
                _databaseState = new DatabaseState ();
            } else {
                _databaseState.Reset ();
            }
            procRelationRead.execute (obj, objList, _databaseState);
			
			restoreListEx (obj, objList, procRelationRead.result);
			objList.objectState = ObjectState.StateClean;
		}
		
        /// <summary>
        /// Builds a list holding exactly one item with this pk and returns it. No owner is passed,
        /// so the weak-reference check is skipped.
        /// </summary>
        public ObjectUser restoreSingleForDestroy (int pk, ObjectList objList) {
            ArrayList listRelation = new ArrayList ();

            listRelation.Add (pk);
            
            restoreListEx (null, objList, listRelation);
			
			return (ObjectUser) objList [0];
		}
	
		/// <summary>
		/// Replaces the list contents with one new instance per pk. Each instance is made by
		/// objList.type's parameterless constructor and has only its pk set. Duplicate pks yield
		/// duplicate entries.
		/// </summary>
		void restoreListEx (ObjectUser obj, ObjectList objList, ArrayList listRelation) {
			Type objClass = objList.type;
			if (objClass == null) {
				throw new Exception ("class named " + objList.objectName + " was not found.");
			}
			
			// The Hashtable indexer returns null for a missing key, which triggers the reflection
			// lookup once per type name.
			ConstructorInfo constructor = (ConstructorInfo) _cacheConstructorNone [objClass.Name];
			if (constructor == null) {
				constructor = objClass.GetConstructor (Type.EmptyTypes);
				_cacheConstructorNone [objClass.Name] = constructor;
			}

			// Cleared before refilling so the list mirrors listRelation exactly.
			objList.clear ();
			ObjectDatabase objDB;
			int count = listRelation.Count;
			for (int i = 0; i < count; ++i) {
				objDB = (ObjectDatabase) constructor.Invoke (null);
				objDB.pk = (int) listRelation [i];
				objList.addObject (objDB);
			}

            // Weak-reference cleanup runs only for weak lists that have an owner.
            if (objList.isWeakReference) {
                if (obj != null) {
                    CheckWeakReference (obj, objList);
                }
            }
		}

        /// <summary>
        /// First runs one aggregate "v" count for the whole list. The per-entry "w" checks run only
        /// if it finds dangling links; for example, a 50-entry list with none costs one query
        /// instead of 50.
        /// </summary>
        void CheckWeakReference (ObjectUser obj, ObjectList objList) {
            if (_databaseState == null) {
                _databaseState = new DatabaseState ();
            } else {
                _databaseState.Reset ();
            }
            if (CountDanglingWeak (obj, objList, _databaseState) != 0) {
                CullWeakReference (objList);
            }
        }

        /// <summary>
        /// Walks backward so removeAt(i) never shifts an entry that has not been visited yet. An
        /// entry is dropped only when its "w" count is exactly 0, so a failed query (-1) keeps it.
        /// </summary>
        void CullWeakReference (ObjectList objList) {
            int i;
            ObjectDatabase objDB;

            for (i = objList.count - 1; i >= 0; --i) {
                objDB = (ObjectDatabase) objList [i];
                if (_databaseState == null) {
                    _databaseState = new DatabaseState ();
                } else {
                    _databaseState.Reset ();
                }
                // A fresh state gives each entry's count its own single regeneration attempt.
                if (CountOneWeak (objList.ObjectContext, objDB.GetType ().Name, objDB.pk, _databaseState) == 0) {
                    CDObject.Post ("Weak reference dangling found for: " + objDB.GetType ().Name);
                    // ----
                    ProcRelationDelete d = new ProcRelationDelete ();
                    d.fk = objDB.pk;
                    // Reset again so the delete has its own retry allowance, separate from the
                    // count's.
                    _databaseState.Reset ();
                    d.execute (objList.parent, objList, _databaseState);
                    // ----
                    objList.removeAt (i);
                }
            }
        }

        /// <summary>
        /// Returns how many rows of table objectName have this pk, using procedure "w" plus the
        /// name; -1 is returned when the query fails twice.
        /// </summary>
        int CountOneWeak (Context context, string objectName, int objectPk, DatabaseState state) {
            int count = 0;
            SqlCommand command = null;
            SqlConnection connection = context.ContextTypeLibrary.TypeLibraryDatabaseConnection;
            
            try {
                command = new SqlCommand ("[" + DatabaseOwner + "].[" + "w" + objectName + "]", 
                    connection);
                command.CommandType = CommandType.StoredProcedure;

                SqlParameter parameter = command.Parameters.Add ("@pk", SqlDbType.Int);
                parameter.Value = objectPk;

                object result = command.ExecuteScalar();
                // A null or non-int result leaves count at 0.
                try {
                    count = (int) result;
                } catch {
                }
            } catch (Exception e) {
                // Same regenerate-and-retry pattern as execute, with -1 reported after the second
                // failure.
                if (!state.createdProcedure) {
					// ----
					// Attempt to create procedures for this procedure
					// ----
					state.createdProcedure = true;
					DropOneWeak (context, objectName);
					CreateOneWeak (context, objectName);
					count = CountOneWeak (context, objectName, objectPk, state);
				} else {
                    CDObject.Post (this.GetType ().FullName + " database error: " + e.Message + StoredProc.CommandData (command));
                    count = -1;
                }
            } finally {
                if (connection != null) {
                    connection.Close ();
                    connection = null;
                }
            }

            return count;
        }

		void CreateOneWeak (Context context, string objectName) {
			string procedure;
			
			procedure = "create procedure [" + DatabaseOwner + "].[" + "w" + objectName + "] " + "\n";
			procedure += "@pk int " + "\n";
			procedure += "as " + "\n";
			procedure += "begin " + "\n";
			procedure += "select ";
            procedure += "count(*) ";
            procedure += " " + "\n";
            procedure += "from [" + DatabaseOwner + "].[" + objectName + "] " + "\n";
            procedure += "where pk = @pk " + "\n";
            procedure += "end " + "\n";
            // ----
            
            createDatabaseObject (context, procedure);
		}

		void DropOneWeak (Context context, string objectName) {
			string procedure;
			
			procedure = "drop procedure [" + DatabaseOwner + "].[" + "w" + objectName + "] " + "\n";
			
			createDatabaseObject (context, procedure);
		}

        /// <summary>
        /// An empty in-memory list returns 0 without querying. The procedure name joins the owner
        /// class and list names, for example vCustomerOrders. A second failure posts the error and
        /// leaves 0, which means "nothing dangling", so no culling follows.
        /// </summary>
        int CountDanglingWeak (ObjectUser obj, ObjectList objList, DatabaseState state) {
            int count = 0;
            
            if (objList.count > 0) {
                SqlCommand command = null;
                SqlConnection connection = obj.ObjectContext.ContextTypeLibrary.TypeLibraryDatabaseConnection;
                try {
                    command = new SqlCommand ("[" + DatabaseOwner + "].[" + "v" + obj.GetType ().Name + objList.objectName + "]", 
                        connection);
                    command.CommandType = CommandType.StoredProcedure;

                    SqlParameter parameter = command.Parameters.Add ("@pk", SqlDbType.Int);
                    parameter.Value = obj.pk;

                    object result = command.ExecuteScalar();
                    try {
                        count = (int) result;
                    } catch {
                    }
                } catch (Exception e) {
                    if (!state.createdProcedure) {
					    // ----
					    // Attempt to create procedures for this procedure
					    // ----
					    state.createdProcedure = true;
					    DropDanglingWeak (objList.ObjectContext, obj.GetType ().Name, objList.objectName);
					    // objList.type.Name names the target table that link rows point to.
					    CreateDanglingWeak (objList.ObjectContext, obj.GetType ().Name, objList.objectName, objList.type.Name);
					    count = CountDanglingWeak (obj, objList, state);
				    } else {
                        CDObject.Post (this.GetType ().FullName + " database error: " + e.Message + StoredProc.CommandData (command));
                    }
                } finally {
                    if (connection != null) {
                        connection.Close ();
                        connection = null;
                    }
                }
            }

            return count;
        }

		void CreateDanglingWeak (Context context, string objectName, string objectListName, string objectListType) {
			string procedure;
			
			procedure = "create procedure [" + DatabaseOwner + "].[" + "v" + objectName + objectListName + "] " + "\n";
			procedure += "@pk int " + "\n";
			procedure += "as " + "\n";
			procedure += "begin " + "\n";
			procedure += "select ";
            procedure += "count(*) " + "\n";
            procedure += "from [" + DatabaseOwner + "].[" + objectName + objectListName + "] " + "\n";
            procedure += " where pk = @pk " + "\n";
            procedure += "and not exists ( " + "\n";
            procedure += "select pk from [" + DatabaseOwner + "].[" + objectListType + "] where pk = [" + DatabaseOwner + "].[" + objectName + objectListName + "].fk " + "\n";
            procedure += ") " + "\n";
            procedure += "end " + "\n";
            // ----
            
            createDatabaseObject (context, procedure);
		}

		void DropDanglingWeak (Context context, string objectName, string objectListName) {
			string procedure;
			
			procedure = "drop procedure [" + DatabaseOwner + "].[" + "v" + objectName + objectListName + "] " + "\n";
			
			createDatabaseObject (context, procedure);
		}

        /// <summary>
        /// Counts this owner's links whose target row still exists, through a "c" procedure. An
        /// empty in-memory list gives 0 without a query, and a second failure also gives 0.
        /// </summary>
        public int CountWeak (ObjectUser obj, ObjectList objList, DatabaseState state) {
            int count = 0;
            
            if (objList.count > 0) {
                SqlCommand command = null;
                SqlConnection connection = objList.ObjectContext.ContextTypeLibrary.TypeLibraryDatabaseConnection;
                try {
                    command = new SqlCommand ("[" + DatabaseOwner + "].[" + "c" + obj.GetType ().Name + objList.objectName + "]", 
                        connection);
                    command.CommandType = CommandType.StoredProcedure;

                    SqlParameter parameter = command.Parameters.Add ("@pk", SqlDbType.Int);
                    parameter.Value = obj.pk;

                    object result = command.ExecuteScalar();
                    try {
                        count = (int) result;
                    } catch {
                    }
                } catch (Exception e) {
                    if (!state.createdProcedure) {
					    // ----
					    // Attempt to create procedures for this procedure
					    // ----
					    state.createdProcedure = true;
					    DropCountWeak (objList.ObjectContext, obj.GetType ().Name, objList.objectName);
					    CreateCountWeak (objList.ObjectContext, obj.GetType ().Name, objList.objectName, objList.type.Name);
					    count = CountWeak (obj, objList, state);
				    } else {
                        CDObject.Post (this.GetType ().FullName + " database error: " + e.Message + StoredProc.CommandData (command));
                    }
                } finally {
                    if (connection != null) {
                        connection.Close ();
                        connection = null;
                    }
                }
            }

            return count;
        }

		/// <summary>
		/// Same query as CreateDanglingWeak with exists in place of not exists. For one owner, the
		/// "c" and "v" counts therefore sum to all of its link rows.
		/// </summary>
		void CreateCountWeak (Context context, string objectName, string objectListName, string objectListType) {
			string procedure;
			
			procedure = "create procedure [" + DatabaseOwner + "].[" + "c" + objectName + objectListName + "] " + "\n";
			procedure += "@pk int " + "\n";
			procedure += "as " + "\n";
			procedure += "begin " + "\n";
			procedure += "select ";
            procedure += "count(*) " + "\n";
            procedure += "from [" + DatabaseOwner + "].[" + objectName + objectListName + "] " + "\n";
            procedure += " where pk = @pk " + "\n";
            procedure += "and exists ( " + "\n";
            procedure += "select pk from [" + DatabaseOwner + "].[" + objectListType + "] where pk = [" + DatabaseOwner + "].[" + objectName + objectListName + "].fk " + "\n";
            procedure += ") " + "\n";
            procedure += "end " + "\n";
            // ----
            
            createDatabaseObject (context, procedure);
		}

		void DropCountWeak (Context context, string objectName, string objectListName) {
			string procedure;
			
			procedure = "drop procedure [" + DatabaseOwner + "].[" + "c" + objectName + objectListName + "] " + "\n";
			
			createDatabaseObject (context, procedure);
		}

        /// <summary>
        /// Static, so the constructor cache is shared by every ProcObjectRead and lasts for the
        /// process. Keys are short type names; 100 is only an initial capacity.
        /// </summary>
        static Hashtable _cacheConstructorNone = new Hashtable (100);
    }
}
