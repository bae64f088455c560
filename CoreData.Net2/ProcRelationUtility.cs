/*
 * Relation procedure whose execute and create do nothing; it makes the base class's relation-table
 * create and drop DDL available through CreateTable and DestroyTable.
 */
using System.Data.SqlClient;
namespace CoreData.Net2
{
	public class ProcRelationUtility : StoredProcRelation
		{

		override public void execute (ObjectUser obj, ObjectList objList, DatabaseState state)
			{
			}
		override public void create (ObjectUser obj, ObjectList objList)
			{
			}
		public void CreateTable (ObjectUser obj, ObjectList objList)
			{
			createRelationTable (obj, objList);
			}
		public void DestroyTable (ObjectUser obj, ObjectList objList)
			{
			destroyRelationTable (obj, objList);
			}
		}
}
