/*
 * Base for stored procedure classes tied to one persisted object type, adding helpers that write
 * table DDL from the object's fields and keep relation rows in step with child lists. Table and
 * column names come from the object's type name and each field's objectName, with column types and
 * clauses supplied by ObjectData. persistList saves each child and returns its pks in order, the
 * form persistRelation expects for listFk. A static cache of reflected methods is shared by all
 * instances.
 */
using System;
using System.Data.SqlClient;
using System.Reflection;
using System.Collections;

namespace CoreData.Net2
{
	public abstract class StoredProcObject : StoredProc, IStoredProcObject
	{
		/// <summary>
		/// Keyed by type name; each entry is an inner table from method name to MethodInfo.
		/// </summary>
		private static Hashtable   _cacheMethod      = new Hashtable (100)                ;

		public StoredProcObject ()
		{
		}

		public abstract void     execute(ObjectUser obj, DatabaseState state, bool isRecursive);
		public abstract void     create(ObjectUser obj)                                        ;
		public abstract void     drop(ObjectUser obj)                                          ;

		// parameters passed through the obj object
		// for create table SQL statement

		public void createTable(ObjectUser obj)
		{
			// The identity pk column already ends with a comma, so the first data column needs
			// none and each later one is prefixed with ", ".
			string str = "create table [" + DatabaseOwner + "].[" + obj.GetType().Name + "] ( \n[pk] int primary key identity (1, 1) not null, \n" ;
			
			bool 	 first       =   true                ;
			CDObject obj1        =   null                ; 
			Type     type        =   null                ;
			ArrayList al         =   obj.list            ;
			int i                =   al.Count            ;
			int count            =   0                   ;

			while (count < i)
			{
				obj1  = obj[(CDObjectKey) al[count++]]  ;
				type  = obj1.GetType()               ;

				// Child collection fields get no column; every other field is cast to ObjectData,
				// and a field that fails inside the try adds no text and leaves first unchanged.
				if (type != typeof(ObjectList) && type != typeof(ObjectItem) && type != typeof(ObjectDynamicList))
				{
	
					try
					{
						string strTemp     = string.Empty   ;
						bool   toggleFirst = first          ;
										
						if (first)
						{
							toggleFirst = false   ;
						} 
						else 
						{
							strTemp += ", " ;
						}

						strTemp  += "[" 
							+ obj1.objectName 
							+ "] " 
							+ ((ObjectData) obj1).getSqlType()
							+ " "
							+ ((ObjectData) obj1).GetSqlNullableClause()
							+ " "                          ;

						if(((ObjectData) obj1).HasDefaultValue())
						{
							strTemp += (((ObjectData) obj1).GetSqlDefaultClause());
						}

						strTemp += "\n";

						str  += strTemp;

						// first turns false only after the column text is appended, so a skipped
						// field causes no missing or doubled comma; an ObjectString Name and an
						// ObjectBinary Data give "[Name] ntext  null  \n, [Data] image  null  \n"
						// after the pk line.
						first = toggleFirst;
					} 
					catch {}
				}
			}
			
			str += ") \n";

			// With no data column the statement is not sent at all.
			if (!first)
			{
				createDatabaseObject(obj.ObjectContext, str);
			}
		}

		public void destroyTable(ObjectUser obj)
		{
			string str = "drop table [" + DatabaseOwner + "].[" + obj.GetType().Name + "]";
			createDatabaseObject(obj.ObjectContext, str);
		}
	 
		public void updateTable(ObjectUser obj)
		{
			string str      =   "alter table [" + DatabaseOwner + "].[" + obj.GetType().Name + "] add " ;
			CDObject  obj1  =   null   ; 
			Type      type  =   null   ;

			ArrayList al    =   obj.list    ;
			int       i     =   al.Count    ;
			int       count =   0           ;
			
			// Each field is added with its own alter table statement, and a failure on one is
			// caught so the loop moves on to the next.
			while (count < i)
			{
				obj1 = obj[(CDObjectKey) al[count++]];
				type = obj1.GetType();

				if (type != typeof(ObjectList) && type != typeof(ObjectItem) && type != typeof(ObjectDynamicList))
				{
					try
					{
					string step = str + "[" + obj1.objectName + "] " + ((ObjectData) obj1).getSqlType() 
						+ " " + ((ObjectData) obj1).GetSqlNullableClause() + " "                                   ;
						
					if(((ObjectData) obj1).HasDefaultValue())
					{
						step += (((ObjectData) obj1).GetSqlDefaultClause());
					}

					step += "\n"                 ;

                    createDatabaseObject(obj.ObjectContext, step)    ;
					}
					catch {}
				}
			}
		}

		public void persistRelation(ObjectUser obj, ObjectList objList, ArrayList listFk)
		{
			try
			{
				DatabaseState state = new DatabaseState ();  
			
				ProcRelationRead readRelations = new ProcRelationRead ();
				readRelations.execute(obj, objList, state);
				ArrayList alRelationsFk = readRelations.result;
				ArrayList listFkDelete = new ArrayList ();
				
				int fk;
				bool found;
				
				// Each stored fk removes at most one matching entry from the caller's listFk,
				// which is changed in place, and stored fks with no match are queued for deletion;
				// stored 1, 2, 3 against listFk 2, 3, 4 delete 1 and leave 4 to insert.
				for (int j=0; j < alRelationsFk.Count; j++)
				{
					fk =  (int) alRelationsFk[j];

					found =  false;
					for (int i=0; i < listFk.Count; i++)
					{
						if ((int) listFk[i] == fk)
						{
							listFk.RemoveAt(i);
							found = true;
							break;
						}
					}
					if (!found)
					{
						listFkDelete.Add(fk);
					}
				}
				
				StoredProcRelation procDelete = new ProcRelationDelete();
				
				// delete all references to the relation table that no longer exist
				for (int j=0; j < listFkDelete.Count; j++)
				{
					fk = (int) listFkDelete[j];

					procDelete.fk=fk;
					state.Reset ();
					procDelete.execute(obj, objList, state);
					
					// Unless the list is a weak reference, the unlinked child is read back through
					// a temporary list with the same type and parent so that it can be destroyed.
					if (!objList.isWeakReference)
					{
						ObjectList objListTemp =  new ObjectList ("temp");

						objListTemp.type   = objList.type     ;
						objListTemp.parent = obj              ;
						ObjectUser objTemp = new ProcObjectRead().restoreSingleForDestroy(fk, objListTemp);
						
						objTemp.destroy ();
					}		
				}
					
				// The same variable now holds an insert procedure; the fks left in listFk are the
				// ones with no relation row yet.
				procDelete = new ProcRelationInsert();
				// insert the rest
				for (int j=0; j < listFk.Count; j++)
				{
					procDelete.fk = (int) listFk[j];
					state.Reset ();
					procDelete.execute(obj, objList, state);
				}
				
				// Reached only if every step succeeds; on any exception the error is posted, not
				// rethrown, and the list keeps its previous state.
				objList.objectState =  ObjectState.StateClean;
			}
			catch (Exception e)
			{
				Utility.Post(this.GetType().FullName + " database error: " + e.Message);
			}
		}

		public ArrayList persistList(ObjectList objList)
		{
			ObjectUser obj;
			
			int i = objList.count;
			ArrayList alRelationCollection  =  new ArrayList (i);

			for (int count =  0; count < i; count++)
			{
				obj = (ObjectUser) objList[count];
				obj.persist();
				alRelationCollection.Add(((CDObject) obj).pk);
			}
			return alRelationCollection;
		}

        protected MethodInfo            CacheMethod(Type type, String methodName)           
        {
            MethodInfo    method    =   null                              ;
            Hashtable     ht        =   (Hashtable) _cacheMethod[type.Name];

            // A MethodInfo found once is reused; the first request for a type creates its inner
            // table.
            if (ht != null)
            {
                method = (MethodInfo) ht[methodName]                                        ;
                if (method == null)
                {
                    method        =   type.GetMethod(methodName)     ;
                    ht[methodName]        =   method                           ;
                }
            }
            else
            {
                ht                            =   new Hashtable ()               ;
                _cacheMethod[type.Name]       =   ht                             ;
                method                        =   type.GetMethod(methodName)     ;
                ht[methodName]                =   method                         ;
            }
            return method                                  ;
        }
	}
}
