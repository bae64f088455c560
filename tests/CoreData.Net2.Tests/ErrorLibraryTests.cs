using NUnit.Framework;

namespace CoreData.Net2.Tests
{
    [TestFixture]
    public class ErrorLibraryTests
    {
        /// <summary>
        /// The error library's own self-test (TestErrorLibrary) on its test harness (TestSupport).
        /// </summary>
        [Test]
        public void ErrorLibrarySelfTestPasses()
        {
            TestSupport support = new TestErrorLibrary().test();

            string failed = string.Empty;
            for (int i = 0; i < support.count; i++)
                if (!support[i].result)
                    failed += support[i].name + ": expected {" + support[i].expected + "} got {" + support[i].actual + "}\n";
            Assert.IsTrue(support.allPass(), failed);
        }
    }
}
