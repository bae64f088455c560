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

        /// <summary>
        /// Message fills the error's parameters in, and an exception whose shared list was
        /// cleared still has a message.
        /// </summary>
        [Test]
        public void ExceptionMessageFillsParametersAndSurvivesAClearedList()
        {
            new CDException().clearException();
            CDException exception = new CDException(new Error("sample", 1, "{0} () failed."), "load");
            Assert.AreEqual("load () failed.", exception.Message);

            exception.clearException();
            Assert.IsNotEmpty(exception.Message);
        }
    }
}
