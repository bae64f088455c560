namespace CoreData.Net2
{
   /// <summary>
   /// Summary description for IStoredProcRelation.
   /// </summary>
   public interface IStoredProcRelation
   {
      /// <summary>
      /// objList names the relation; the table is object type name + list name.
      /// </summary>
      void execute (ObjectUser obj, ObjectList objList, DatabaseState state);
      void create (ObjectUser obj, ObjectList objList);
   }
}
