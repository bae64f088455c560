/*
 * Runs a transaction round trip from client to server over SOAP. The one-time setup reads the URL
 * that the generated service proxy is configured with and starts a local host serving the
 * TransactionService folder at that URL's scheme and authority. It also registers a sample library
 * whose processor sends transactions through that proxy. Teardown stops the host. Each test builds
 * a transaction with a Context bound to that library, sends it, and checks what the server wrote
 * back.
 */
using System.IO;
using NUnit.Framework;
using CoreData.Net2.TransactionService;

namespace CoreData.Net2.Tests
{
    /// <summary>
    /// Job 1: a client sends a transaction through ThisProcessTransaction's SOAP client to the
    /// transaction service (hosted on loopback where the setting points), which runs EngineController.Process.
    /// </summary>
    [TestFixture]
    public class TransactionTests
    {
        static ServiceHost _host;
        static SampleTypeLibrary _library;

        [OneTimeSetUp]
        public void StartService()
        {
            // Only the scheme and authority of the configured URL are kept, so the host listens
            // exactly where the proxy will call, under /TransactionService/.
            System.Uri url = new System.Uri(new CoreData.Net2.ThisTransactionService.Service().Url);
            _host = ServiceHost.Start(Path.Combine(TestContext.CurrentContext.TestDirectory, "TransactionService"), "/TransactionService",
                url.Scheme + "://" + url.Authority + "/TransactionService/");
            _library = new SampleTypeLibrary();
            _library.Processor = new ThisProcessTransaction();
            CDObject.AddTypeLibrary(_library);
        }

        [OneTimeTearDown]
        public void StopService()
        {
            _host.Stop();
        }

        /// <summary>
        /// Every transaction is built with a context bound to the registered library, so it uses
        /// that library's processor.
        /// </summary>
        static Context ClientContext()
        {
            Context context = new Context();
            context.ContextTypeLibrary = _library;
            return context;
        }

        [Test]
        public void SentTransactionComesBackProcessedByTheServer()
        {
            TestTransaction transaction = new TestTransaction(ClientContext());

            transaction.SendTransaction();

            Assert.AreNotEqual(ObjectState.Error, transaction.objectState);
            // "processed 1" and one status named "success" are set on the server side; the client
            // sees them only if the reply's values replaced its own.
            Assert.AreEqual("processed 1", transaction.data.value);
            Assert.AreEqual(1, transaction.statusList.count);
            Assert.AreEqual("success", ((TransactionStatus)transaction.statusList[0]).Name.value);
        }

        [Test]
        public void TransactionFailingOnTheServerComesBackAsError()
        {
            // ErrorTransaction.Process throws on the server; EngineController answers with an
            // ErrorTransaction in state Error.
            ErrorTransaction transaction = new ErrorTransaction(ClientContext());

            transaction.SendTransaction();

            // A failure in the server's Process comes back as the reply's state and error text,
            // not as an exception on the client.
            Assert.AreEqual(ObjectState.Error, transaction.objectState);
            StringAssert.Contains("ErrorTransaction processing is not allowed.", transaction.errorText.value);
        }
    }
}
