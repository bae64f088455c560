/*
 * TransactionEngine overrides Process with an empty body. EngineThread only tracks availability:
 * it starts available, SetToBusy clears the flag, and Run does nothing.
 */
namespace CoreData.Net2
{
    public class TransactionEngine : Engine
    {
        public override void Process(Transaction transaction)
        {

        }
    }

    public class EngineThread
    {
        private bool _available;


        public EngineThread()
        {
            _available = true;
        }

        public void SetToBusy()
        {
            _available = false;
        }

        public void Run(Engine engine, Transaction transaction)
        {
        }

        public bool IsAvailable
        {
            get
            {
                return _available;
            }
        }
    }
}
