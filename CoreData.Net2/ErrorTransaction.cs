/*
 * A transaction carrying only an output error number and text; it exists to be serialized into
 * responses, and running Process throws.
 */
using System;

namespace CoreData.Net2
{
    public class ErrorTransaction : Transaction
    {
        [TransactionType(IsOutput = true)]
        public ObjectInt errorNumber;

        [TransactionType(IsOutput = true)]
        public ObjectString errorText;

        public ErrorTransaction(Context context)
            : base(context)
        {

        }

        public override void Process()
        {
            throw new Exception("ErrorTransaction processing is not allowed.");
        }
    }
}
