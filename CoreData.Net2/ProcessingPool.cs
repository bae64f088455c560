/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace CoreData
{
    public class ProcessingPool
    {
        public ProcessingPool()
        {
        }
    }
}
