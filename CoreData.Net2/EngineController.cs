/*
 * Answers a request string by parsing its XML and rebuilding each transaction element as a
 * Transaction object, using the type library named by that element. Each transaction is run and
 * then serialized into a new response document. A CoreDataTransactionGroupRequest root fans out to
 * every child, and all results go into one group response element. Any other root has only its
 * first child handled. An exception raised while handling the request becomes an ErrorTransaction
 * in the response, so XML always comes back. ThisTypeLibrary maps bare names into the
 * CoreData.Net2 namespace, and the Dump methods write an indented trace of a document.
 */
using System;
using System.Xml;

namespace CoreData.Net2
{
    public class ThisTypeLibrary : TypeLibrary
    {
        public ThisTypeLibrary()
        {
        }
        public override Type GetTypeFromLibrary(string type)
        {
            // Type.GetType with a namespace-qualified name returns null when no such type is found
            // in the calling assembly or mscorlib. For example, "ErrorTransaction" resolves to
            // CoreData.Net2.ErrorTransaction.
            return Type.GetType("CoreData.Net2." + type);
        }
    }

    public class EngineController
    {
        public EngineController()
        {
        }

        /// <summary>
        /// Process the data that has come in from the host.
        /// </summary>
        /// <param name="data"></param>
        /// <remarks>
        /// input Message Format:
        /// 
        /// <?xml version="1.0" ?? />
        /// <CoreDataTransactionRequest>
        ///     <AppObject>
        /// 		Object data
        ///     </AppObject>
        /// </CoreDataTransactionRequest>
        ///
        /// Results Message Format:
        ///     
        /// <?xml version="1.0" ?? />
        /// <CoreDataTransactionResponse>
        ///     <AppObject>
        /// 		Object data
        ///     </AppObject>
        /// </CoreDataTransactionResponse>
        ///
        /// </remarks>
        public string Process(string data)
        {
            XmlDocument result = new XmlDocument();
            XmlProcessingInstruction instruction;
            XmlNode currentNode;
            XmlElement element;
            XmlNode currentTransactionNode;

            // The response gets its XML declaration first, as a processing instruction, before any
            // element is appended.
            instruction = result.CreateProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\"");
            result.AppendChild(instruction);

            try
            {
                XmlDocument requestDoc = new XmlDocument();
                // With no resolver, DTDs and external entities referenced by the request are not
                // fetched while loading.
                requestDoc.XmlResolver = null;
                requestDoc.LoadXml(data);

                // The root name is compared case-insensitively, and anything other than a group
                // request is treated as a single transaction.
                if (String.Compare(requestDoc.DocumentElement.Name, "CoreDataTransactionGroupRequest", true) == 0)
                {
                    currentNode = requestDoc.DocumentElement.FirstChild;
                    element = result.CreateElement("CoreDataTransactionGroupResponse");

                    foreach (XmlNode transactionNode in requestDoc.DocumentElement.ChildNodes)
                    {
                        // Every transaction is serialized into the same group element in request
                        // order. TransactionGroup.SendTransaction relies on that order when it
                        // pairs reply nodes with its transactions by position.
                        this.ProcessTransactionXmlNode(transactionNode, result, element);
                    }
                }
                else
                {
                    currentNode = requestDoc.DocumentElement.FirstChild;
                    element = result.CreateElement("CoreDataTransactionResponse");
                    // Only the first child of the root is processed, and further siblings are
                    // ignored.
                    this.ProcessTransactionXmlNode(currentNode, result, element);
                }


            }
            catch (Exception e)
            {
                Context context;
                ErrorTransaction et;

                context = new Context();
                // The error transaction needs its own context and type library because it is built
                // here rather than from the request.
                context.ContextTypeLibrary = CDObject.GetTypeLibrary("ErrorTransaction");
                et = new ErrorTransaction(context);
                et.errorText.value = e.Message + e.StackTrace;
                Utility.Post("EngineController.Process () exception: " + et.errorText.value);
                Utility.Post("EngineController.Process () original data:  " + data);

                currentTransactionNode = null;

                // If the failure came before any response element was appended, such as an unknown
                // transaction name, a new CoreDataTransactionResponse root holds the error.
                // Otherwise the error is added after whatever transactions were already written.
                if (result.DocumentElement == null)
                {
                    element = result.CreateElement("CoreDataTransactionResponse");
                    currentTransactionNode = result.AppendChild(element);
                }
                else
                {
                    currentTransactionNode = result.DocumentElement;
                }

                // Marking the state as Error puts an error TxnState on this element for the
                // receiving side to read.
                et.objectState = ObjectState.Error;
                et.serialize(result, (XmlElement)currentTransactionNode);

            }

            return result.OuterXml;
        }

        /// <summary>
        /// A transaction whose deserialization flagged Error skips Process but is still serialized,
        /// so its Error TxnState reaches the caller.
        /// </summary>
        private void ProcessTransactionXmlNode(XmlNode currentNode, XmlDocument response, XmlElement element)
        {
            XmlNode currentTransactionNode;
            Context context = new Context();
            context.ContextTypeLibrary = CDObject.GetTypeLibrary(currentNode.Name);

            if (context.ContextTypeLibrary == null)
                throw new Exception("transaction named " + currentNode.Name + " was not found.");

            // Appending happens only after the library lookup succeeds, which is why an unknown
            // name leaves the document without a root.
            currentTransactionNode = response.AppendChild(element);
            Transaction transaction = Transaction.CreateFromXml(currentNode, context);

            if (transaction.objectState != ObjectState.Error)
                transaction.Process();

            transaction.serialize(response, (XmlElement)currentTransactionNode);
            transaction.DisposeOf();
        }

        private void DumpXmlDoc(string message, XmlDocument doc)
        {
            CDObject.Post("EngineController.DumpXmlDoc () " + message);

            XmlNode node = doc.DocumentElement;
            this.DumpXmlNode(node, 0);
        }

        /// <summary>
        /// Prints an opening tag, the node's own value one level deeper, its children recursively,
        /// then the closing tag. Text nodes print only their value. Each level indents by two
        /// spaces, so a node at depth 2 is prefixed with four.
        /// </summary>
        private void DumpXmlNode(XmlNode node, int depth)
        {
            if (node.NodeType != XmlNodeType.Text)
                CDObject.Post(DumpSpace(depth) + "<" + node.Name + DumpXmlAttributes(node) + ">");

            if (node.Value != null && node.Value.Length > 0)
                CDObject.Post(DumpSpace(depth + 1) + node.Value);

            foreach (XmlNode currentChild in node.ChildNodes)
            {
                DumpXmlNode(currentChild, depth + 1);
            }

            if (node.NodeType != XmlNodeType.Text)
                CDObject.Post(DumpSpace(depth) + "</" + node.Name + ">");
        }

        /// <summary>
        /// Each attribute adds two spaces plus name=value, unquoted, so attributes id and type give
        /// "  id=1  type=x".
        /// </summary>
        private string DumpXmlAttributes(XmlNode node)
        {
            string s = string.Empty;
            XmlAttribute attribute;

            foreach (XmlAttribute a in node.Attributes)
            {
                attribute = (XmlAttribute)a;
                s = s + "  " + attribute.Name + "=" + attribute.Value;
            }

            return s;
        }
        private string DumpSpace(int depth)
        {
            string s = string.Empty;

            for (int i = 0; i < depth; i++)
            {
                s = s + "  ";
            }
            return s;
        }

    }
}
