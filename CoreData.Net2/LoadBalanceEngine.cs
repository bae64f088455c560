/*
 * An Engine whose constructor and Process override do nothing.
 */
namespace CoreData.Net2
{
    public class LoadBalanceEngine : Engine
    {
        public LoadBalanceEngine()
        {
        }

        public override void Process(Transaction transaction)
        {
        }
    }
}
