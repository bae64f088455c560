// The transaction service: the web service that ThisProcessTransaction's SOAP client
// (ThisTransactionService.Service, http://tempuri.org/ Process) reaches. It hands the request text to
// EngineController.Process and returns its reply.
using System;
using System.Web.Services;

namespace CoreData.Net2.TransactionService
{
    /// <summary>
    /// Type library of the sample transactions compiled into this assembly, then those of
    /// CoreData.Net2. The service uses it server side; a client sets Processor instead.
    /// </summary>
    public class SampleTypeLibrary : ThisTypeLibrary
    {
        public override Type GetTypeFromLibrary(string type)
        {
            Type found = Type.GetType("CoreData.Net2." + type);
            if (found == null)
                found = base.GetTypeFromLibrary(type);
            return found;
        }
    }

    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(Name = "ServiceSoap", Namespace = "http://tempuri.org/")]
    public class Service : WebService
    {
        static Service()
        {
            SampleTypeLibrary library = new SampleTypeLibrary();
            library.IsTypeServerSide = true;
            CDObject.AddTypeLibrary(library);
        }

        [WebMethod]
        public string Process(string data)
        {
            return new EngineController().Process(data);
        }
    }
}
