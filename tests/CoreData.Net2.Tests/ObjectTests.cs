/*
 * Exercises the object model on in-memory objects. A one-time setup registers a type library for
 * this namespace, and three tests then fill typed value fields, a list and a child object. They
 * round-trip the objects through XML and copy them. The XML test serializes into a fresh document
 * under a Root element, reparses that document's text into a second document and deserializes from
 * the root's first child. The copy tests check that list entries and child objects come out as
 * separate instances.
 */
using System.Xml;
using NUnit.Framework;

namespace CoreData.Net2.Tests
{
    /// <summary>
    /// Job 2: build an ObjectUser with values and a list, serialize it to XML, read it back, copy it.
    /// </summary>
    [TestFixture]
    public class ObjectTests
    {
        /// <summary>
        /// Registers the library once for the whole fixture, so every test here builds its objects
        /// after it is in place.
        /// </summary>
        [OneTimeSetUp]
        public void AddLibrary()
        {
            TestTypeLibrary library = new TestTypeLibrary("CoreData.Net2.Tests");
            library.IsImplyAllData = true;
            CDObject.AddTypeLibrary(library);
        }

        [Test]
        public void ObjectSerializedToXmlReadsBackAndCopies()
        {
            Customer customer = new Customer();
            customer.number.value = 42;
            // The ampersand and angle brackets make the round trip depend on the value being
            // escaped on write and unescaped on read.
            customer.name.value = "Smith & Sons <ltd>";
            customer.rate.value = 2.5;
            customer.active.value = true;
            Order order = new Order();
            order.item.value = "bolt";
            order.quantity.value = 7;
            customer.orders.addObject(order);

            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Root");
            doc.AppendChild(root);
            // The test expects serialize to add the customer as root's first child, which is where
            // deserialize below reads it from.
            customer.serialize(doc, root);

            XmlDocument read = new XmlDocument();
            // Loading the outer XML into a new document, rather than reusing the first one, shows
            // the serialized text alone carries every value.
            read.LoadXml(doc.OuterXml);
            Customer back = new Customer();
            back.deserialize(read.DocumentElement.FirstChild);

            Assert.AreEqual(42, back.number.value);
            Assert.AreEqual("Smith & Sons <ltd>", back.name.value);
            Assert.AreEqual(2.5, back.rate.value);
            Assert.IsTrue(back.active.value);
            Assert.AreEqual(1, back.orders.count);
            Assert.AreEqual("bolt", ((Order)back.orders[0]).item.value);
            Assert.AreEqual(7, ((Order)back.orders[0]).quantity.value);

            Customer copy = (Customer)back.createCopy();
            Assert.AreEqual(42, copy.number.value);
            Assert.AreEqual("Smith & Sons <ltd>", copy.name.value);
            Assert.AreEqual(1, copy.orders.count);
            Assert.AreEqual(7, ((Order)copy.orders[0]).quantity.value);
            // AreNotSame shows the list entry itself was copied, not shared between the two
            // customers.
            Assert.AreNotSame(back.orders[0], copy.orders[0]);
        }

        [Test]
        public void ObjectWithAChildObjectCopies()
        {
            Shipment shipment = new Shipment();
            shipment.carrier.value = "rail";
            shipment.order.item.value = "nut";
            shipment.order.quantity.value = 3;

            Shipment copy = (Shipment)shipment.createCopy();
            Assert.AreEqual("rail", copy.carrier.value);
            Assert.AreEqual("nut", copy.order.item.value);
            Assert.AreNotSame(shipment.order, copy.order);

            Shipment other = new Shipment();
            // copy fills an existing instance from another one, while createCopy returns a new
            // instance; both must carry the child's values.
            other.copy(shipment);
            Assert.AreEqual("nut", other.order.item.value);
            Assert.AreEqual(3, other.order.quantity.value);
        }

        [Test]
        public void ListEntryReplacedByAStoredObjectIsKept()
        {
            Customer customer = new Customer();
            customer.orders.addObject(new Order());
            Order stored = new Order();
            stored.pk = 5;
            stored.item.value = "washer";

            // Assigning through the indexer replaces the first entry in place: the count stays 1
            // and the list then returns the exact instance with pk 5.
            customer.orders[0] = stored;

            Assert.AreEqual(1, customer.orders.count);
            Assert.AreSame(stored, customer.orders[0]);
        }
    }
}
