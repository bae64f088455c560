/*
 * Forwards request XML to the web service proxy and returns its reply string unchanged; one static
 * proxy is shared by all instances.
 */
using CoreData.Net2.ThisTransactionService;

namespace CoreData.Net2
{
    public class ThisProcessTransaction : ProcessTransaction
    {
        public ThisProcessTransaction()
        {
        }

        public override string ProcessViaWebService(string data)
        {
            return _service.Process(data);
        }

        private static Service _service = new Service();
    }
}
