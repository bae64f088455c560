/*
 * Declares the type library and the object classes the tests build. TestTypeLibrary turns a type
 * name into a class by prefixing its namespace and looking the result up in this test assembly.
 * One instance therefore serves the in-memory classes and another serves the Stored ones. Each
 * class declares its values as public fields of the value types, a list tagged with its entry
 * type, or another object class as a child. Each also offers a parameterless constructor and one
 * taking a Context.
 */
using System;

namespace CoreData.Net2.Tests
{
    /// <summary>
    /// Resolves the test's own ObjectUser classes (namespace CoreData.Net2.Tests) in this assembly.
    /// </summary>
    public class TestTypeLibrary : TypeLibrary
    {
        readonly string _namespace;

        public TestTypeLibrary(string ns)
        {
            _namespace = ns;
        }

        public override Type GetTypeFromLibrary(string type)
        {
            // Assembly.GetType gives null when no such type exists: "Order" under
            // CoreData.Net2.Tests yields CoreData.Net2.Tests.Order, while "Part" under the same
            // namespace yields null.
            return typeof(TestTypeLibrary).Assembly.GetType(_namespace + "." + type);
        }
    }

    public class Customer : ObjectUser
    {
        public ObjectInt number;
        public ObjectString name;
        public ObjectDouble rate;
        public ObjectBool active;
        /// <summary>
        /// The attribute names the class of the list's entries.
        /// </summary>
        [ObjectListType(typeof(Order))]
        public ObjectList orders;

        public Customer() { }
        public Customer(Context context) : base(context) { }
    }

    public class Order : ObjectUser
    {
        public ObjectString item;
        public ObjectInt quantity;

        public Order() { }
        public Order(Context context) : base(context) { }
    }

    public class Shipment : ObjectUser
    {
        public ObjectString carrier;
        public Order order;

        public Shipment() { }
        public Shipment(Context context) : base(context) { }
    }
}

namespace CoreData.Net2.Tests.Stored
{
    public class Part : ObjectUser
    {
        public ObjectString name;
        public ObjectInt count;
        public ObjectDouble weight;
        public ObjectBool active;
        [ObjectListType(typeof(Piece))]
        public ObjectList pieces;

        public Part() { }
        public Part(Context context) : base(context) { }
    }

    public class Piece : ObjectUser
    {
        public ObjectString label;

        public Piece() { }
        public Piece(Context context) : base(context) { }
    }

    public class Crate : ObjectUser
    {
        public ObjectString name;
        /// <summary>
        /// The lid child is never set by the tests; only the crate's own values are checked.
        /// </summary>
        public Piece lid;
        public ObjectInt size;

        public Crate() { }
        public Crate(Context context) : base(context) { }
    }
}
