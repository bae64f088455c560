/*
 * Base class for objects that travel as one XML element between client and server. Members are
 * walked in field order, each paired with its TransactionType attribute, and each side writes what
 * the other reads. The client writes inputs and reads outputs, while the server does the reverse.
 * CreateFromXml rebuilds an instance using cached constructors. SendTransaction runs Process
 * locally for a server-side library, and otherwise posts a request through the library's processor
 * and reads the reply into the same object.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;

namespace CoreData.Net2
{
    /// <summary>
    /// Transactions are objects that wrap a collection of objects that are sent
    /// between the client and server. Client transaction are serialized then deserialized
    /// by the server, with the server-side engine controller processing the 
    /// transaction. Transactions are returned back to the client by the server
    /// engine controller, and deserialized on the client side.
    /// </summary>
    public abstract class Transaction : ObjectUser, ITransaction
    {
        /// <summary>
        /// These totals are shared by every transaction. runTime, in DateTime ticks, and
        /// transactionCount are updated by the parameterless SendTransaction, and the byte counters
        /// by the TypeLibrary overload. ResetTimer zeroes all four.
        /// </summary>
        private static long runTime = 0;
        private static int transactionCount = 0;
        private static int bytesSent = 0;
        private static int bytesReceived = 0;

        /// <summary>
        /// One TransactionTypeAttribute, or null, per public field, built lazily by InitInfo and
        /// indexed in step with list.
        /// </summary>
        private List<TransactionTypeAttribute> _attributeList = null;

        /// <summary>
        /// Output-only, so the server writes the statuses it added and the client reads them back.
        /// </summary>
        [ObjectListType(typeof(TransactionStatus))]
        [TransactionType(IsOutput = true)]
        public ObjectList statusList;

        public abstract void Process();

        /// <summary>
        /// Clearing the attribute cache makes a later serialize or deserialize rebuild it through
        /// InitInfo.
        /// </summary>
        public override void DisposeOf()
        {
            base.DisposeOf();
            _attributeList = null;
            statusList.DisposeOf();
        }

        public static void ResetTimer()
        {
            runTime = 0;
            transactionCount = 0;
            bytesSent = 0;
            bytesReceived = 0;
        }

        public static long RunTime
        {
            get
            {
                return runTime;
            }
        }
        public static int TransactionCount
        {
            get
            {
                return transactionCount;
            }
        }
        public static int BytesSent
        {
            get
            {
                return bytesSent;
            }
        }
        public static int BytesReceived
        {
            get
            {
                return bytesReceived;
            }
        }

        public Transaction()
        {
        }
        public Transaction(Context context)
            : base(context)
        {
        }


        /// <summary>
        /// Writes an element named after the runtime type, tagged with CDType "txn" and a TxnState
        /// holding the numeric ObjectState, then the members chosen for this side.
        /// </summary>
        public override void serialize(XmlDocument doc, XmlElement element)
        {
            InitInfo();

            XmlElement transactionxml = objectXml.addElementEx(doc, element, this.GetType().Name, string.Empty);
            transactionxml.SetAttribute("CDType", "txn");
            transactionxml.SetAttribute("TxnState", ((int)objectState).ToString());
            int count = list.Count;

            for (int i = 0; i < count; i++)
            {

                CDObject current = (CDObject)listTemp[((CDObjectKey)list[i]).tempPk];
                // list[i] and _attributeList[i] are paired by index, so both must enumerate the
                // members in the same order.
                TransactionTypeAttribute transactionInfo = _attributeList[i];

                // The server writes only output members and the client writes only input members,
                // mirroring deserialize.
                if (ObjectContext.IsContextServerSide)
                {
                    if (transactionInfo.IsOutput == true)
                        current.serialize(doc, transactionxml);
                }
                else
                {
                    if (transactionInfo.IsInput == true)
                    {
                        if (transactionInfo.IsOptional == false)
                        {
                            // Only types whose immediate base class is ObjectData get the
                            // emptiness check. A required member still Empty stops the whole send
                            // with an exception, while optional members and other types are
                            // written as they are.
                            if (current.GetType().BaseType == typeof(ObjectData))
                            {
                                if (current.objectState == ObjectState.Empty)
                                    throw new Exception("Transaction.serialize () the required element " + current.GetType().FullName + " was not set.");
                                current.serialize(doc, transactionxml);
                            }
                            else
                            {
                                current.serialize(doc, transactionxml);
                            }
                        }
                        else
                        {
                            current.serialize(doc, transactionxml);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads back what the other side wrote: inputs on the server, outputs on the client. The
        /// first member that fails sets Error and ends the loop, leaving later members unread.
        /// </summary>
        public override void deserialize(System.Xml.XmlNode node)
        {
            // The reset matters because the loop stops as soon as objectState is Error. A leftover
            // Error from an earlier exchange would otherwise end the loop after the first member.
            base.objectState = ObjectState.Unkown;
            InitInfo();

            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                bool deserialize = false;

                try
                {
                    CDObject current = (CDObject)listTemp[((CDObjectKey)list[i]).tempPk];
                    TransactionTypeAttribute transactionInfo = _attributeList[i];

                    if (ObjectContext.IsContextServerSide)
                    {
                        if (transactionInfo.IsInput == true)
                        {
                            deserialize = true;
                        }
                    }
                    else
                    {
                        if (transactionInfo.IsOutput == true)
                        {
                            deserialize = true;
                        }
                    }

                    if (deserialize == true)
                    {
                        try
                        {
                            // A member whose immediate base is ObjectUser has its own child
                            // element, found by its type name, and must carry a Pk attribute.
                            // Other members read their data from the transaction element itself.
                            if (current.GetType().BaseType == typeof(ObjectUser))
                            {
                                ObjectUser currentObject = (ObjectUser)current;
                                XmlNode currentNode = node.SelectSingleNode(current.GetType().Name);
                                // objectState is still Unkown here, since the loop breaks once it
                                // becomes Error.
                                current.objectState = objectState;
                                current.deserialize(currentNode);

                                XmlAttributeCollection attributeList = currentNode.Attributes;
                                XmlAttribute attribute = attributeList["Pk"];

                                if (attribute != null)
                                    current.pk = Utility.intParse(attribute.Value);
                                else
                                    throw new Exception("Transaction.deserialize () could not find Pk attribute for object in transaction");

                            }
                            else
                            {
                                current.objectState = objectState;
                                current.deserialize(node);
                            }
                        }
                        catch (XmlNodeNotFoundException ex)
                        {
                            // A missing node is tolerated for optional members. For required ones
                            // it is rethrown, and the outer handlers turn it into Error.
                            if (transactionInfo.IsOptional == false)
                                throw ex;
                        }
                    }
                }
                catch (CDException ex)
                {
                    objectState = ObjectState.Error;
                    Utility.Post("Transaction (" + objectName + ") deserialize exception: " + ex.error.errorText);
                }
                catch (Exception e)
                {
                    objectState = ObjectState.Error;
                    Utility.Post("Transaction (" + objectName + ") deserialize exception: " + e.Message);
                }

                if (objectState == ObjectState.Error)
                    break;
            }

            // On the server a clean read means Valid. On the client the state comes from the
            // TxnState attribute the server wrote, and a missing or non-numeric value counts as
            // Error.
            if (objectState != ObjectState.Error)
            {
                if (ObjectContext.IsContextServerSide)
                    objectState = ObjectState.Valid;
                else
                {
                    try
                    {
                        objectState = (ObjectState)int.Parse(node.Attributes["TxnState"].Value);
                    }
                    catch
                    {
                        objectState = ObjectState.Error;
                    }

                }
            }
        }
        /// <summary>
        /// GetFields returns public fields, and a field without TransactionType still adds a null
        /// entry so positions line up with the member list. The list persists until DisposeOf
        /// clears it.
        /// </summary>
        private void InitInfo()
        {
            if (_attributeList == null)
            {
                _attributeList = new List<TransactionTypeAttribute>();
                FieldInfo[] fieldInfoList = GetType().GetFields();
                TransactionTypeAttribute transactionInfo;

                foreach (FieldInfo field in fieldInfoList)
                {
                    transactionInfo = (TransactionTypeAttribute)Attribute.GetCustomAttribute(field, typeof(TransactionTypeAttribute));

                    _attributeList.Add(transactionInfo);
                }
            }
        }

        /// <summary>
        /// Argument signature used to look up a constructor taking a single Context.
        /// </summary>
        static Type[] TypeArrayOfContext = new Type[] { typeof(Context) };

        /// <summary>
        /// Builds the type named by the element from the context's type library, constructs it and
        /// deserializes the element into it. The result may be in the Error state, which callers
        /// check before processing.
        /// </summary>
        public static Transaction CreateFromXml(XmlNode transactionNode, Context context)
        {
            Transaction newTransaction = null;

            Type transactionType = context.ContextTypeLibrary.GetTypeFromLibrary(transactionNode.Name);
            bool contextConstructor = false;

            // Constructors are cached by type name in two tables, one for (Context) constructors
            // and one for parameterless ones. A miss in both falls to reflection, which prefers
            // the (Context) constructor and caches whichever it finds.
            ConstructorInfo constructor = (ConstructorInfo)ObjectDatabase._cacheConstructorContext[transactionType.Name];

            if (constructor == null)
            {
                constructor = (ConstructorInfo)ObjectDatabase._cacheConstructorNone[transactionType.Name];

                if (constructor != null)
                {
                    // contextConstructor is true when the parameterless constructor is used, in
                    // which case the context is attached afterwards through SetObjectContext.
                    contextConstructor = true;
                }
                else
                {
                    constructor = transactionType.GetConstructor(TypeArrayOfContext);

                    if (constructor != null)
                    {
                        ObjectDatabase._cacheConstructorContext[transactionType.Name] = constructor;
                    }
                    else
                    {
                        constructor = transactionType.GetConstructor(Type.EmptyTypes);
                        ObjectDatabase._cacheConstructorNone[transactionType.Name] = constructor;
                        contextConstructor = true;
                    }
                }
            }

            if (contextConstructor == true)
            {
                newTransaction = (Transaction)constructor.Invoke(null);
                newTransaction.SetObjectContext(context);
            }
            else
            {
                newTransaction = (Transaction)constructor.Invoke(new object[] { context });
            }


            // Deserializing only after construction means the object context is in place when
            // deserialize checks IsContextServerSide.
            newTransaction.deserialize(transactionNode);

            return newTransaction;
        }

        /// <summary>
        /// Times the send in DateTime ticks of 100 nanoseconds, so a send taking 25 ms adds 250,000
        /// to RunTime. The type library is looked up by this transaction's type name.
        /// </summary>
        public void SendTransaction()
        {
            long before = DateTime.Now.Ticks;
            transactionCount++;
            this.SendTransaction(CDObject.GetTypeLibrary(GetType().Name));
            runTime += DateTime.Now.Ticks - before;
        }

        /// <summary>
        /// A server-side library processes the transaction in place without serialization.
        /// Otherwise it is wrapped in a CoreDataTransactionRequest document and sent through the
        /// library's processor, and the reply is read back into this same object.
        /// </summary>
        public void SendTransaction(TypeLibrary typeLibrary)
        {
            if (typeLibrary.IsTypeServerSide)
            {
                //
                // if this transaction is part of a server-side library,
                // process the transaction on the server. No need to send the 
                // transaction when we're already on the server.
                //
                Process();
            }
            else
            {
                XmlDocument requestDoc = new XmlDocument();
                XmlProcessingInstruction instruction;
                instruction = requestDoc.CreateProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\"");
                requestDoc.AppendChild(instruction);

                XmlElement requestElement = requestDoc.CreateElement("CoreDataTransactionRequest");
                requestDoc.AppendChild(requestElement);
                this.serialize(requestDoc, requestDoc.DocumentElement);

                string sendString = requestDoc.OuterXml;

                // Traffic is counted as string length, that is characters of the XML text.
                bytesSent += sendString.Length;

                string responseString = typeLibrary.Processor.ProcessViaWebService(requestDoc.OuterXml);

                bytesReceived += responseString.Length;

                XmlDocument responseDoc = new XmlDocument();
                responseDoc.XmlResolver = null;

                responseDoc.LoadXml(responseString);

                // The first child under the reply root is taken as this transaction's element,
                // matching the single-transaction response EngineController builds.
                XmlNode responseNode = responseDoc.DocumentElement.FirstChild;
                this.deserialize(responseNode);
            }
        }

    }
}
