// Host of the transaction service for this machine: Debian's mono-xsp4 (4.2) does not start under
// Mono 6.8 (its xsp4.exe needs Mono.Security.Protocol.Tls, which Mono 6 no longer ships), so this
// class does the web server's part. It runs in an ASP.NET application domain made by
// ApplicationHost.CreateApplicationHost over this folder and hands each request that an
// HttpListener on loopback receives to HttpRuntime, which serves Service.asmx.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace CoreData.Net2.TransactionService
{
    /// <summary>
    /// Runs inside the ASP.NET application domain that Start creates. It derives from
    /// MarshalByRefObject, so the caller in the original domain holds a proxy and its Listen and
    /// Stop calls cross into that domain. The listener thread and every HttpRuntime call therefore
    /// run where HttpRuntime was set up for Service.asmx.
    /// </summary>
    public class ServiceHost : MarshalByRefObject
    {
        /// <summary>
        /// Created by Listen and closed by Stop. Closing it makes the blocked GetContext call in
        /// Serve fail, which ends the accept loop.
        /// </summary>
        private HttpListener _listener;

        /// <summary>
        /// Serves the folder serviceDirectory (Service.asmx, Web.config, bin/) as the application
        /// virtualPath at prefix, e.g. "/TransactionService" at "http://127.0.0.1:8090/TransactionService/".
        /// </summary>
        public static ServiceHost Start(string serviceDirectory, string virtualPath, string prefix)
        {
            // CreateApplicationHost builds a new application domain rooted at the absolute folder
            // path and creates a ServiceHost there, so the returned object is a proxy.
            // ServiceHost's assembly must be loadable from that folder's bin/ for the creation to
            // succeed.
            ServiceHost host = (ServiceHost)ApplicationHost.CreateApplicationHost(typeof(ServiceHost), virtualPath, Path.GetFullPath(serviceDirectory));
            // Listen runs in the application domain, not in the caller's, which is why it is a
            // separate public method rather than work done in Start.
            host.Listen(prefix);
            return host;
        }

        /// <summary>
        /// Returning null gives the remoting proxy an unlimited lease. Without it, the default
        /// lease would expire while the host sits idle, and later Stop calls through the proxy
        /// would fail.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Listen(string prefix)
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            // A background thread does not keep the process alive, so the host's owner decides
            // when the program ends.
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Blocks until a request arrives. It throws once the listener is closed, and
                    // the catch turns that into the end of the loop.
                    context = _listener.GetContext();
                }
                catch
                {
                    return;
                }
                // Each request goes to the thread pool so a slow request does not hold up
                // accepting the next. context is declared inside the loop, so each delegate
                // captures its own request.
                ThreadPool.QueueUserWorkItem(delegate { HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context)); });
            }
        }
    }

    /// <summary>
    /// Passes one HttpListener request and its response through HttpRuntime.
    /// </summary>
    class ListenerWorkerRequest : HttpWorkerRequest
    {
        /// <summary>
        /// The request being served; every Get method answers HttpRuntime from it.
        /// </summary>
        private HttpListenerContext _context;
        /// <summary>
        /// The whole response body is buffered here until EndOfRequest, so the Content-Length can
        /// be set from the final size before anything is sent.
        /// </summary>
        private MemoryStream _body = new MemoryStream();

        public ListenerWorkerRequest(HttpListenerContext context)
        {
            _context = context;
        }

        public override string GetUriPath() { return _context.Request.Url.AbsolutePath; }
        /// <summary>
        /// Uri.Query keeps the leading '?', which HttpRuntime expects without, so "?wsdl" is passed
        /// as "wsdl".
        /// </summary>
        public override string GetQueryString() { return _context.Request.Url.Query.TrimStart('?'); }
        public override string GetRawUrl() { return _context.Request.RawUrl; }
        public override string GetHttpVerbName() { return _context.Request.HttpMethod; }
        /// <summary>
        /// ProtocolVersion is a Version such as 1.1, giving "HTTP/1.1".
        /// </summary>
        public override string GetHttpVersion() { return "HTTP/" + _context.Request.ProtocolVersion; }
        public override string GetRemoteAddress() { return _context.Request.RemoteEndPoint.Address.ToString(); }
        public override int GetRemotePort() { return _context.Request.RemoteEndPoint.Port; }
        public override string GetLocalAddress() { return _context.Request.LocalEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return _context.Request.LocalEndPoint.Port; }
        public override string GetServerName() { return _context.Request.Url.Host; }
        public override string GetAppPath() { return HttpRuntime.AppDomainAppVirtualPath; }
        public override string GetAppPathTranslated() { return HttpRuntime.AppDomainAppPath; }
        /// <summary>
        /// With no path info, the whole URL path is treated as the file path, e.g.
        /// "/TransactionService/Service.asmx".
        /// </summary>
        public override string GetFilePath() { return GetUriPath(); }
        public override string GetFilePathTranslated() { return MapPath(GetUriPath()); }
        public override string GetPathInfo() { return string.Empty; }

        public override string MapPath(string virtualPath)
        {
            // Strips the application path to get a folder-relative path. With app path
            // "/TransactionService", "/TransactionService/Service.asmx" gives "Service.asmx".
            // Math.Min keeps Substring in range when the virtual path is shorter than the app
            // path, giving an empty relative path.
            string relative = virtualPath.Substring(Math.Min(virtualPath.Length, GetAppPath().TrimEnd('/').Length)).TrimStart('/');
            return Path.Combine(GetAppPathTranslated(), relative.Replace('/', Path.DirectorySeparatorChar));
        }

        public override string GetKnownRequestHeader(int index)
        {
            return _context.Request.Headers[GetKnownRequestHeaderName(index)];
        }
        public override string GetUnknownRequestHeader(string name)
        {
            return _context.Request.Headers[name];
        }
        /// <summary>
        /// Every header, known ones included, is also reported here in the listener's order as name
        /// and value pairs.
        /// </summary>
        public override string[][] GetUnknownRequestHeaders()
        {
            string[][] headers = new string[_context.Request.Headers.Count][];
            for (int i = 0; i < headers.Length; i++)
                headers[i] = new string[] { _context.Request.Headers.GetKey(i), _context.Request.Headers.Get(i) };
            return headers;
        }

        /// <summary>
        /// No body is preloaded, so HttpRuntime reads the whole SOAP request through ReadEntityBody
        /// from the listener's input stream.
        /// </summary>
        public override byte[] GetPreloadedEntityBody() { return null; }
        public override bool IsEntireEntityBodyIsPreloaded() { return false; }
        public override int ReadEntityBody(byte[] buffer, int size)
        {
            return _context.Request.InputStream.Read(buffer, 0, size);
        }
        public override int ReadEntityBody(byte[] buffer, int offset, int size)
        {
            return _context.Request.InputStream.Read(buffer, offset, size);
        }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            _context.Response.StatusCode = statusCode;
            _context.Response.StatusDescription = statusDescription;
        }
        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }
        public override void SendUnknownResponseHeader(string name, string value)
        {
            // Length and transfer encoding are left to the listener. EndOfRequest sets
            // ContentLength64 from the buffered body, so a header from ASP.NET cannot disagree
            // with what is sent.
            if (string.Compare(name, "Content-Length", true) == 0 || string.Compare(name, "Transfer-Encoding", true) == 0)
                return;
            _context.Response.Headers[name] = value;
        }
        public override void SendResponseFromMemory(byte[] data, int length)
        {
            _body.Write(data, 0, length);
        }
        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream file = File.OpenRead(filename))
            {
                // Copies the requested byte range of the file into the buffered body.
                byte[] data = new byte[length];
                file.Position = offset;
                file.Read(data, 0, (int)length);
                _body.Write(data, 0, data.Length);
            }
        }
        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Nothing is sent on flush; all output waits for EndOfRequest.
        /// </summary>
        public override void FlushResponse(bool finalFlush)
        {
        }
        public override void EndOfRequest()
        {
            // The length must be set before the first write to the output stream. Closing the
            // stream completes the response.
            _context.Response.ContentLength64 = _body.Length;
            _body.WriteTo(_context.Response.OutputStream);
            _context.Response.OutputStream.Close();
        }
    }
}
