/*
 * IEngine defines a single Process(Transaction) operation. Engine makes it abstract, and
 * VotingEngine overrides it with an empty body.
 */
namespace CoreData.Net2
{
    public interface IEngine
    {
        void Process(Transaction transaction);
    }

    public abstract class Engine : IEngine
    {
        public Engine()
        {
        }

        public abstract void Process(Transaction transaction);
    }

    public class VotingEngine : Engine
    {
        public override void Process(Transaction transaction)
        {

        }
    }
}
