// CoreData.Net2 example: hosts the transaction service on loopback (where the setting
// TransactionNet2Library_ThisTransactionService_Service points), sends the sample TestTransaction
// through ThisProcessTransaction's SOAP client and prints the reply the server side computed.
using System;
using System.IO;
using CoreData.Net2;
using CoreData.Net2.TransactionService;

class Program
{
    static int Main()
    {
        Uri url = new Uri(new CoreData.Net2.ThisTransactionService.Service().Url);
        string prefix = url.Scheme + "://" + url.Authority + "/TransactionService/";
        // Started before anything is sent, because SendTransaction below calls this service.
        ServiceHost host = ServiceHost.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TransactionService"), "/TransactionService", prefix);
        Console.WriteLine("transaction service at " + url);

        SampleTypeLibrary library = new SampleTypeLibrary();
        // The processor is set on the library before the library is registered and before any
        // context or transaction uses it.
        library.Processor = new ThisProcessTransaction();
        CDObject.AddTypeLibrary(library);

        Context context = new Context();
        context.ContextTypeLibrary = library;
        TestTransaction transaction = new TestTransaction(context);
        // The same data and number fields are printed again after SendTransaction, so the two
        // lines show what the reply changed.
        Console.WriteLine("sent:    data=\"" + transaction.data.value + "\" number=" + transaction.number.value);

        transaction.SendTransaction();

        if (transaction.objectState == ObjectState.Error)
            Console.WriteLine("reply:   error");
        else
            Console.WriteLine("reply:   data=\"" + transaction.data.value + "\" number=" + transaction.number.value);
        // The status entries are listed whether or not the state is Error.
        foreach (TransactionStatus status in transaction.statusList)
            Console.WriteLine("status:  " + status.Name.value);

        // The host is stopped on both paths; the exit code is 1 for an Error state and 0
        // otherwise.
        host.Stop();
        return transaction.objectState == ObjectState.Error ? 1 : 0;
    }
}
