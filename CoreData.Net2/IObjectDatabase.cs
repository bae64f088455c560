namespace CoreData.Net2
{
   /// <summary>
   /// Summary description for IObjectDatabase.
   /// </summary>
   public interface IObjectDatabase
   {
      /// <summary>
      /// The flag controls whether related objects are persisted too.
      /// </summary>
      void persist (bool isPersistRecursive);
      void restore ();
      void destroy ();
   }
}
