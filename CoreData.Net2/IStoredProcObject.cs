namespace CoreData.Net2
{
   /// <summary>
   /// Summary description for IStoredProcObject.
   /// </summary>
   public interface IStoredProcObject
   {
      /// <summary>
      /// isRecursive is passed through to the stored procedure call.
      /// </summary>
      void execute (ObjectUser obj, DatabaseState state, bool isRecursive);
      void create (ObjectUser obj);
   }
}
