/*
 * Status entries a transaction adds to its statusList. Each carries an output Name of "success" or
 * "error", and the error kind also an output Message. Every class offers constructors with and
 * without a Context.
 */
namespace CoreData.Net2
{
    public abstract class TransactionStatus : ObjectUser
    {
        [TransactionType(IsOutput = true)]
        public ObjectString Name;

        public TransactionStatus(Context context, string name)
            : base(context)
        {
            // Name is assigned through rather than created here, so it must already exist when the
            // base constructor returns.
            Name.value = name;
        }
        public TransactionStatus(string name)
        {
            Name.value = name;
        }

    }

    public class TransactionStatusSuccess : TransactionStatus
    {
        public TransactionStatusSuccess(Context context)
            : base(context, "success")
        {
        }

        public TransactionStatusSuccess()
            : base("success")
        {
        }
    }

    public class TransactionStatusError : TransactionStatus
    {
        [TransactionType(IsOutput = true)]
        public ObjectString Message;

        /// <summary>
        /// This constructor leaves Message unset.
        /// </summary>
        public TransactionStatusError(Context context)
            : base(context, "error")
        {
        }
        public TransactionStatusError(Context context, string message)
            : base(context, "error")
        {
            Message.value = message;
        }
        public TransactionStatusError(string message)
            : base("error")
        {
            Message.value = message;
        }
        public TransactionStatusError()
            : base("error")
        {
        }
    }

}
