using static CoreData.Net2.Logger;

namespace CoreData.Net2
{
	/// <summary>
	/// transacts with the application thread.
	/// </summary>
   public abstract class ProcessTransaction
   {
      /// <summary>
      /// Takes and returns the transaction payload as a string.
      /// </summary>
      public abstract string ProcessViaWebService(string data);
   }
}
