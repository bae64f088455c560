/*
 * Collects transactions so they travel to the server in one request and are updated from one
 * reply. Every transaction is serialized under a CoreDataTransactionGroupRequest root and sent
 * through the processor of the first transaction's type library. The reply's children are handed
 * back to the transactions by position. Lookup by name and bulk disposal complete the group.
 */
using System;
using System.Collections;

using System.Xml;

namespace CoreData.Net2
{
    /// <summary>
    ///
    /// The TransactionGroup provides an interface for managing transactions
    /// on the client side. The TransactionGroup features:
    /// 
    ///  1) Client side transaction processing via SendTransaction
    ///  2) Transaction deserialization from XML.
    /// </summary>
    public class TransactionGroup : ArrayList
    {
        public TransactionGroup()
        {
        }

        public void DisposeOf()
        {
            foreach (Transaction transaction in this)
            {
                transaction.DisposeOf();
            }

            this.Clear();
        }


        /// <summary>
        /// Returns the first transaction whose objectName matches case-insensitively, or null when
        /// none does.
        /// </summary>
        public virtual Transaction this[string name]
        {
            get
            {
                Transaction transaction = null;

                foreach (Transaction t in this)
                {

                    if (String.Compare(((CDObject)t).objectName, name, true) == 0)
                    {
                        transaction = t;
                        break;
                    }
                }

                return transaction;
            }
        }

        /// <summary>
        /// Send the transaction to the server to be processed.
        /// </summary>
        public void SendTransaction()
        {
            ProcessTransaction processor = null;

            XmlDocument doc = new XmlDocument();
            XmlProcessingInstruction instruction;
            instruction = doc.CreateProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\"");
            doc.AppendChild(instruction);

            XmlElement requestElement = doc.CreateElement("CoreDataTransactionGroupRequest");
            doc.AppendChild(requestElement);

            foreach (Transaction transaction in this)
            {
                // Only the first transaction's library chooses the processor, so every transaction
                // in the group goes through that one.
                if (processor == null)
                {
                    processor = CDObject.GetTypeLibrary(transaction.GetType().Name).Processor;
                }

                transaction.serialize(doc, doc.DocumentElement);
            }

            // An empty group returns here without contacting the server.
            if (this.Count == 0)
            {
                return;
            }

            string returnStr = processor.ProcessViaWebService(doc.OuterXml);

            XmlDocument returnDoc = new XmlDocument();
            returnDoc.XmlResolver = null;
            returnDoc.LoadXml(returnStr);

            XmlNode currentNode = returnDoc.DocumentElement.FirstChild;

            // Replies are matched by position: the first child of the reply root goes to the first
            // transaction, its next sibling to the second, and so on.
            foreach (Transaction transaction in this)
            {
                transaction.deserialize(currentNode);
                currentNode = currentNode.NextSibling;
            }
        }
    }
}
