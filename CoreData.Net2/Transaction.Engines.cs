/*
 * JournalEngine overrides Engine.Process with an empty body.
 */
namespace CoreData.Net2
{
    public class JournalEngine : Engine
    {

        public JournalEngine()
        {
        }

        public override void Process(Transaction transaction)
        {

        }
    }
}
