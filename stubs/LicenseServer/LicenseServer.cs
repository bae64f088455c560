// Stand-in for GaltaTec's licence server (the SOAP service at LicenseCheck.TransactionUrl, whose
// Process(string) the client's IxvotorLicenseServiceReference.Service calls). The real server is
// not rebuilt. This one ALWAYS REFUSES: it reads the client's transaction with CoreData's own
// server-side code and answers every licence transaction with ResponseCode 6 and a message; it
// issues no key. It listens on loopback only.
// Usage: mono LicenseServer.exe [port]   (default 4370)
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;
using CoreData.Net2;
using GaltaTec;

namespace LicenseServerStandIn
{
  public class LicenseServer
  {
    public const int REFUSAL_CODE = 6;
    public const string REFUSAL_TEXT = "Licence server stand-in: no licence is issued here.";
    const string SOAP_NS = "http://schemas.xmlsoap.org/soap/envelope/";
    const string SERVICE_NS = "http://tempuri.org/";

    public static int Main(string[] args)
    {
      int port = (args.Length > 0) ? int.Parse(args[0]) : 4370;
      LicenseTransactionTypeLibrary transactions = new LicenseTransactionTypeLibrary();
      ThisTypeLibrary statuses = new ThisTypeLibrary();
      transactions.IsTypeServerSide = true;
      statuses.IsTypeServerSide = true;
      CDObject.AddTypeLibrary(transactions);
      CDObject.AddTypeLibrary(statuses);

      HttpListener listener = new HttpListener();
      listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
      listener.Start();
      Console.WriteLine("Licence server stand-in listening on http://127.0.0.1:" + port + "/Service.asmx");
      Console.Out.Flush();
      while (true)
      {
        // Requests are answered one at a time on this thread, and the loop has no exit.
        HttpListenerContext context = listener.GetContext();
        Answer(context);
      }
    }

    static void Answer(HttpListenerContext context)
    {
      string body;
      int status = 200;
      try
      {
        string request = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
        XmlDocument envelope = new XmlDocument();
        envelope.XmlResolver = null;
        envelope.LoadXml(request);
        XmlNamespaceManager names = new XmlNamespaceManager(envelope.NameTable);
        names.AddNamespace("s", SOAP_NS);
        names.AddNamespace("t", SERVICE_NS);
        XmlNode data = envelope.SelectSingleNode("/s:Envelope/s:Body/t:Process/t:data", names);
        if (data == null)
        {
          throw new Exception("not a Process request");
        }
        string result = Refuse(data.InnerText);
        body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SOAP_NS + "\"><soap:Body>" +
          "<ProcessResponse xmlns=\"" + SERVICE_NS + "\"><ProcessResult>" + SecurityElement.Escape(result) +
          "</ProcessResult></ProcessResponse></soap:Body></soap:Envelope>";
      }
      catch (Exception e)
      {
        status = 500;
        body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SOAP_NS + "\"><soap:Body>" +
          "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + SecurityElement.Escape(e.Message) +
          "</faultstring></soap:Fault></soap:Body></soap:Envelope>";
      }
      byte[] bytes = Encoding.UTF8.GetBytes(body);
      context.Response.StatusCode = status;
      context.Response.ContentType = "text/xml; charset=utf-8";
      context.Response.ContentLength64 = bytes.Length;
      context.Response.OutputStream.Write(bytes, 0, bytes.Length);
      context.Response.Close();
    }

    /// <summary>
    /// Reads the request as EngineController.Process does, but instead of processing a licence
    /// transaction it sets the refusal, and writes the server side's answer.
    /// </summary>
    static string Refuse(string data)
    {
      XmlDocument requestDoc = new XmlDocument();
      requestDoc.XmlResolver = null;
      requestDoc.LoadXml(data);
      XmlNode transactionNode = requestDoc.DocumentElement.FirstChild;

      Context context = new Context();
      context.ContextTypeLibrary = CDObject.GetTypeLibrary(transactionNode.Name);
      if (context.ContextTypeLibrary == null)
      {
        throw new Exception("transaction named " + transactionNode.Name + " was not found.");
      }
      LicenseTransaction transaction = Transaction.CreateFromXml(transactionNode, context) as LicenseTransaction;
      if (transaction == null)
      {
        throw new Exception(transactionNode.Name + " is not a licence transaction.");
      }
      transaction.ResponseCode.value = REFUSAL_CODE;
      transaction.ResponseText.value = REFUSAL_TEXT;
      Console.WriteLine("Refused " + transactionNode.Name);
      Console.Out.Flush();

      XmlDocument result = new XmlDocument();
      result.AppendChild(result.CreateProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\""));
      XmlElement element = (XmlElement)result.AppendChild(result.CreateElement("CoreDataTransactionResponse"));
      transaction.serialize(result, element);
      transaction.DisposeOf();
      return result.OuterXml;
    }
  }
}
