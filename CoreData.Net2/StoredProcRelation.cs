/*
 * Abstract base for relation procedures. It builds the create and drop DDL for a two-column pk/fk
 * relation table named after the owner's type and the list's name, and holds the fk used when a
 * single relation row is added.
 */
using System;
using System.Data.SqlClient;
namespace CoreData.Net2
{
	/// <summary>
	/// Summary description for StoredProcRelation.
	/// </summary>
	public abstract class StoredProcRelation : StoredProc, IStoredProcRelation
	{
		public abstract void execute (ObjectUser obj, ObjectList objList, DatabaseState state);		
		public abstract void create (ObjectUser obj, ObjectList objList);		
		private int _fk = 0;
		public StoredProcRelation ()
		{
		}
		/// <summary>
		/// Create and Destroy Relationship Tables
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="objList"></param>
		public void createRelationTable (ObjectUser obj, ObjectList objList)
			{
			// For owner dbo, type Customer and list Orders this gives [dbo].[CustomerOrders], with
			// columns pk and fk and primary key pk_CustomerOrders on both.
			string ddl = "create table [" + EscapeName (DatabaseOwner) + "].[" + obj.GetType ().Name + EscapeName (objList.objectName) + "] ( \n[pk] int not null, \n[fk] int not null \nconstraint [pk_" + obj.GetType ().Name + EscapeName (objList.objectName) + "] primary key (pk, fk) \n) \n";
			createDatabaseObject (obj.ObjectContext, ddl);
			}
		public void destroyRelationTable (ObjectUser obj, ObjectList objList)
			{
			string ddl = "drop table [" + EscapeName (DatabaseOwner) + "].[" + obj.GetType ().Name + EscapeName (objList.objectName) + "]" ;
			createDatabaseObject (obj.ObjectContext, ddl);
			}
		private static string EscapeName (string name)
			{
			// Doubling ] keeps a name inside bracket quoting, so a]b becomes a]]b; null passes
			// through unchanged.
			return (name == null) ? name : name.Replace ("]", "]]");
			}
		public int fk{ 
			get 
			{
				return _fk;
			}
			set 
			{
				_fk = value;
			}
		}
	}
}
