using static CoreData.Net2.Logger;

namespace CoreData.Net2
{
   /// <summary>
   /// Constants shared by the library.
   /// </summary>
   class ObjectNet2Constant
   {
      /// <summary>
      /// Prefix that marks a name as a stored procedure parameter.
      /// </summary>
      public const string STORED_PROC_PARAMETER = "@";
   }
}
