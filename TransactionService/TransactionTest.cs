/*
 * A sample transaction with one member of each kind: a user object, plain values, a list and an
 * item, all marked output.
 */
namespace CoreData.Net2
{
    public class TestObject : ObjectUser
    {
        public ObjectInt data1;
        public ObjectString data2;

        public TestObject(Context context)
            : base(context)
        {

        }
    }

    public class TestTransaction : Transaction
    {
        [TransactionType(IsOutput = true)]
        public TestObject object1;

        [TransactionType(IsOutput = true)]
        public ObjectString data;

        [TransactionType(IsOutput = true)]
        public ObjectInt number;

        [TransactionType(IsOutput = true)]
        [ObjectListType(typeof(TestObject))]
        public ObjectList list1;

        [TransactionType(IsOutput = true)]
        [ObjectItemType(typeof(TestObject))]
        public ObjectItem item1;

        public TestTransaction(Context context)
            : base(context)
        {
            // With number left at 1, Process turns data into "processed 1" and records a success
            // status.
            data.value = "start";
            number.value = 1;
        }

        public override void Process()
        {
            data.value = "processed " + number.value.ToString();
            statusList.addObject(new TransactionStatusSuccess(ObjectContext));
        }
    }
}
