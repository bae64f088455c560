using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

namespace CoreData.Net2
{
    public class CDXml
    {
        /// <summary>
        /// Held in a static field, so setting UsePlainException on any instance changes how every
        /// instance's getNodeByName and getNodeByNameWithHint report a missing child.
        /// </summary>
        static bool _usePlainException = false;

        public bool UsePlainException
        {
            get { return _usePlainException; }
            set { _usePlainException = value; }
        }

    #region appending new element

    public static ErrorSupport _errorSupport = new ErrorSupport(typeof(CDXml).FullName, ErrorBase.BaseXml);

    static Error ErrorParentNull = new Error(_errorSupport, "{0} () parent element parameter is null.");

    static Error ErrorCreateElement = new Error(_errorSupport, "{0} () could not create new element.");

    static Error ErrorCreateText = new Error(_errorSupport, "{0} () could not create new text node.");

    static Error ErrorNullDoc = new Error(_errorSupport, "initDocument () doc parameter is null.");

    static Error ErrorCreateProcessing = new Error(_errorSupport, "initDocument () could not create processing instruction.");

    static Error ErrorNodeFind = new Error(_errorSupport, "getNodeByName () node name {0} was not found in the XML: {1}");

    static Error ErrorChildFind = new Error(_errorSupport, "getDoubleByName () the first child not found.");

    /// <summary>
    /// Every addElement overload ends in addElementEx, so each call appends a new child even when
    /// one of the same name exists; use addElementExOverwrite to replace a value instead.
    /// </summary>
    public XmlElement addElement(XmlDocument doc, XmlElement parentElement, string strName)
    {
        return addElementEx(doc, parentElement, strName, string.Empty);
    }

    public XmlElement addElement(XmlDocument doc, XmlElement parentElement, string strName, string strValue)
    {
        return addElementEx(doc, parentElement, strName, strValue);
    }

    public XmlElement addElement(XmlDocument doc, XmlElement parentElement, string strName, double dValue)
    {
        // The value is formatted with the current culture, so 1.5 may be written as "1,5";
        // getDoubleByName also reads with the current culture, so a round trip only holds under
        // the same culture.
        return addElement(doc, parentElement, strName, dValue.ToString());
    }

    public XmlElement addElement(XmlDocument doc, XmlElement parentElement, string strName, int nValue)
    {
        return addElement(doc, parentElement, strName, nValue.ToString());
    }

    public XmlElement addElement(XmlDocument doc, XmlElement parentElement, string strName, bool bValue)
    {
        // Writes "True" or "False", the .NET spelling, not the lowercase XML schema form.
        return addElement(doc, parentElement, strName, bValue.ToString());
    }

    public XmlElement addElement(XmlDocument doc, XmlElement parentElement, object name)
    {
        return addElementEx(doc, parentElement, name, string.Empty);
    }

    public  XmlElement addElement(XmlDocument doc, XmlElement parentElement, object name, string strValue)
    {
        return addElementEx(doc, parentElement, name, strValue);
    }

    public  XmlElement addElement(XmlDocument doc, XmlElement parentElement, object objectName, object someObject)
    {
        // Throws NullReferenceException when someObject is null.
        return addElementEx(doc, parentElement, objectName, someObject.ToString());
    }

    public  XmlElement addElement(XmlDocument doc, XmlElement parentElement, object name, double dValue)
    {
        return addElement(doc, parentElement, name, dValue.ToString());
    }

    public  XmlElement addElement(XmlDocument doc, XmlElement parentElement, object name, int nValue)
    {
        return addElement(doc, parentElement, name, nValue.ToString());
    }

    public  XmlElement addElement(XmlDocument doc, XmlElement parentElement, object name, bool bValue)
    {
        return addElement(doc, parentElement, name, bValue.ToString());
    }

    /// <summary>
    /// appends an element to a parent Xml element
    /// </summary>
    /// <param name="doc">the owner document</param>
    /// <param name="parentElement">the parent element</param>
    /// <param name="strName">the name of the element to be appended</param>
    /// <param name="strValue">the text value of the element to be appended</param>
    /// <returns></returns>
    public XmlElement addElementEx(XmlDocument doc, XmlElement parentElement, string strName, string strValue)
    {
        // The text node is always created, even for an empty value, so later calls that read or
        // set FirstChild find a text node to work on.
        XmlElement newElement = doc.CreateElement(strName);
        newElement.AppendChild(doc.CreateTextNode(strValue));
        parentElement.AppendChild(newElement);
        return newElement;
    }

    public XmlElement addElementEx(XmlDocument doc, XmlElement parentElement, object name, string strValue)
    {
        XmlElement newElement = addElementEx(doc, parentElement, name.ToString(), strValue);
        return newElement;
    }

    public XmlElement addElementEx(XmlDocument doc, XmlElement parentElement, object objectName, object someValue)
    {
        XmlElement newElement = addElementEx(doc, parentElement, objectName.ToString(), someValue.ToString());
        return newElement;
    }

    public XmlElement addElementExOverwrite(XmlDocument doc, XmlElement parentElement, string strName, string strValue)
    {
        XmlElement newElement = null;
        bool addingNode = true;

        // The name is treated as an XPath expression, so it must be a valid XPath; the first match
        // wins, and a match may be deeper than a direct child if the expression says so.
        XmlNode checkNode = parentElement.SelectSingleNode(strName);
        if (checkNode != null)
        {
            addingNode = false;
            // The cast throws InvalidCastException if the XPath matches an attribute or other
            // non-element node.
            newElement = (XmlElement) checkNode;
            // This assumes the existing element already has a first child, as addElementEx always
            // creates one; an empty element from another source makes this throw
            // NullReferenceException.
            newElement.FirstChild.Value = strValue;
        }

        if (addingNode)
        {
            newElement = doc.CreateElement(strName);
            newElement.AppendChild(doc.CreateTextNode(strValue));
            parentElement.AppendChild(newElement);
        }

        return newElement;
    }

    public XmlElement addElementExOverwrite(XmlDocument doc, XmlElement parentElement, object name, string strValue)
    {
        XmlElement newElement = addElementExOverwrite(doc, parentElement, name.ToString(), strValue);
        return newElement;
    }

    public XmlElement addElementExOverwrite(XmlDocument doc, XmlElement parentElement, object objectName, object someValue)
    {
        XmlElement newElement = addElementExOverwrite(doc, parentElement, objectName.ToString(), someValue.ToString());
        return newElement;
    }

    /// <summary>
    /// appends an attribute to a parent Xml element
    /// </summary>
    /// <param name="doc">the owner document</param>
    /// <param name="parentElement">the parent element</param>
    /// <param name="strName">the name of the attribute to be appended</param>
    /// <param name="strValue">the text value of the attribute to be appended</param>
    /// <returns></returns>
    public XmlAttribute appendAttribute(XmlDocument doc, XmlElement parentElement, string strName, string strValue)
    {
        XmlAttribute newAttribute = doc.CreateAttribute(strName);
        // The value is set through a text child; reading Value afterwards returns that same text.
        newAttribute.AppendChild(doc.CreateTextNode(strValue));
        parentElement.Attributes.Append(newAttribute);
        return newAttribute;
    }

    public XmlAttribute appendAttribute(XmlDocument doc, XmlElement parentElement, object name, string strValue)
    {
        XmlAttribute newAttribute = appendAttribute(doc, parentElement, name.ToString(), strValue);
        return newAttribute;
    }

    public XmlAttribute appendAttribute(XmlDocument doc, XmlElement parentElement, object objectName, object someValue)
    {
        XmlAttribute newAttribute = appendAttribute(doc, parentElement, objectName.ToString(), someValue.ToString());
        return newAttribute;
    }

    /// <summary>
    /// gets an attribute value from the owner node
    /// </summary>
    /// <param name="node">an xmlNode</param>
    /// <param name="strName">the attribute name to look for</param>
    /// <returns></returns>
    public string getAttributeByName(XmlNode node, string strName)
    {
        string attributeValue = string.Empty;

        // Attributes is null for nodes other than elements, which makes this throw, and a missing
        // attribute yields an empty string rather than null.
        XmlAttribute nextAttribute = node.Attributes[strName];
        if (nextAttribute != null)
        {
            attributeValue = nextAttribute.Value;
        }

        return attributeValue;
    }

    /// <summary>
    /// once you have created the document, you should initialize it with an processing element & the main root element
    /// </summary>
    /// <param name="doc">the xml document to be initialized</param>
    /// <param name="strTopElementName">the name to give the topmost element</param>
    /// <returns></returns>
    public XmlElement initDocument(XmlDocument doc, string strTopElementName)
    {
        if (doc == null)
        {
            throw new CDException(ErrorNullDoc);
        }

        // Clears every child, including any earlier declaration and root, so a document can be
        // initialized again without ending up with two root elements.
        doc.RemoveAll();

        // The declaration must be added before the root element, because XML allows it only as the
        // first node of the document.
        XmlProcessingInstruction processElement = doc.CreateProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\"");
        if (processElement == null)
        {
            throw new CDException(ErrorCreateProcessing);
        }

        doc.AppendChild(processElement);

        XmlElement rootElement = doc.CreateElement(strTopElementName);
        if (rootElement == null)
        {
            throw new CDException(ErrorCreateElement, "initDocument");
        }

        doc.AppendChild(rootElement);

        return rootElement;
    }

    public XmlElement initDocument(XmlDocument doc, object name)
    {
        XmlElement rootElement = initDocument(doc, name.ToString());
        return rootElement;
    }

    /// <summary>
    /// will search a child or an attribute for the existence of an element or attribute of a given name
    /// </summary>
    /// <param name="parentNode">the parent node to be searched for the existence of a child node with the given name</param>
    /// <param name="strName">the given node name</param>
    /// <returns>a boolean telling you that there is or is not such a node</returns>
    public bool existNodeByName(XmlNode parentNode, string strName)
    {
        bool exists = false;

        // The name is an XPath, like in addElementExOverwrite, so a name with XPath syntax matches
        // more than a direct child of that name.
        XmlNode search = parentNode.SelectSingleNode(strName);
        if (search != null)
        {
            exists = true;
        }

        return exists;
    }

    public bool existNodeByName(XmlNode parentNode, object name)
    {
        bool exists = existNodeByName(parentNode, name.ToString());
        return exists;
    }

    /// <summary>
    /// will search an attribute for the existence of an element or attribute of a given name
    /// </summary>
    /// <param name="parentNode">the parent node to be searched for the existence of a child node with the given name</param>
    /// <param name="strName">the given node name</param>
    /// <returns>a boolean telling you that there is or is not such a node</returns>
    public bool existAttributeByName(XmlNode parentNode, string strName)
    {
        bool exists = false;

        XmlAttribute attribute = parentNode.Attributes[strName];
        if (attribute != null)
        {
            exists = true;
        }

        return exists;
    }

    public bool existAttributeByName(XmlNode parentNode, object name)
    {
        bool exists = existAttributeByName(parentNode, name.ToString());
        return exists;
    }

    #endregion

    #region selecting the first node of an xpath

    /// <summary>
    /// Returns the first match in document order, or null when nothing matches, in the same way as
    /// SelectSingleNode.
    /// </summary>
    public XmlNode SelectSingleNodeFast(XmlNode node, string xpath)
    {
        XmlNodeList nl = node.SelectNodes(xpath);

        if (nl == null)
        {
            return null;
        }

        IEnumerator ie = nl.GetEnumerator();
        if (ie.MoveNext())
        {
            return (XmlNode)ie.Current;
        }

        return null;
    }

    #endregion

    #region finding nodes (xml children)

    /// <summary>
    /// will search every child in a given XmlNode for the child node with the parameter name
    /// </summary>
    /// <param name="parentNode">the node to be searched</param>
    /// <param name="strName">the name of the child node to be found</param>
    /// <returns>the child XmlNode found with the parameter name if exists</returns>
    public XmlNode getNodeByNameWithHint(XmlNode parentNode, string strName, int hintIndex)
    {
        XmlNode returnNode = null;
        XmlNodeList nodeList = parentNode.ChildNodes;

        int count = nodeList.Count;
        int i = 0;

        bool looping = count > 0;
        bool hintUsed = false;

        // The hinted index is tried first, so a caller that knows the usual position skips the
        // scan; a negative hint makes the indexer throw, since only the upper bound is checked.
        if (hintIndex < count)
        {
            XmlNode hintNode = nodeList[hintIndex];
            if (hintNode.Name == strName)
            {
                returnNode = hintNode;
                looping = false;
            }
        }

        while (looping)
        {
            hintUsed = false;

            // The hinted slot was already compared above, so the scan passes over it; for example
            // with hint 2 the loop checks 0, 1, 3, 4 and so on.
            if (hintIndex < count && i == hintIndex)
            {
                hintUsed = true;
            }
            
            if (hintUsed)
            {
                // skip this one, it's the same as the hintNode
                i++;
            }
            else
            {
                XmlNode nextNode = nodeList[i];
                if (nextNode.Name == strName)
                {
                    returnNode = nextNode;
                    looping = false;
                }
                else
                {
                    i++;
                }
            }

            // Checked after both branches, so skipping the hinted last index also ends the loop.
            if (i >= count)
            {
                looping = false;
            }
        }

        if (returnNode == null)
        {
            if (_usePlainException)
            {
                // A plain Exception has no message; it is used when the caller asked for it
                // through UsePlainException.
                throw new Exception();
            }
            else
            {
                // The message includes the whole parent OuterXml, which can be large for a big
                // subtree.
                throw new XmlNodeNotFoundException("getNodeByName () node name {" + strName + "} was not found in the XML: {" + parentNode.OuterXml + "}");
            }
        }

        return returnNode;
    }

    /// <summary>
    /// will search every child in a given XmlNode for the child node with the parameter name
    /// </summary>
    /// <param name="parentNode">the node to be searched</param>
    /// <param name="strName">the name of the child node to be found</param>
    /// <returns>the child XmlNode found with the parameter name if exists</returns>
    public XmlNode getNodeByName(XmlNode parentNode, string strName)
    {
        XmlNode returnNode = null;
        XmlNodeList nodeList = parentNode.ChildNodes;

        int count = nodeList.Count;
        int i = 0;

        // Compares Name exactly, including any prefix, and returns the first match in child order;
        // with no children the loop is skipped and the not-found exception is thrown.
        bool looping = count > 0;

        while (looping)
        {
            XmlNode nextNode = nodeList[i];
            if (nextNode.Name == strName)
            {
                returnNode = nextNode;
                looping = false;
            }
            else
            {
                i++;
                if (i >= count)
                {
                    looping = false;
                }
            }
        }

        if (returnNode == null)
        {
            if (_usePlainException)
            {
                throw new Exception();
            }
            else
            {
                throw new XmlNodeNotFoundException("getNodeByName () node name {" + strName + "} was not found in the XML: {" + parentNode.OuterXml + "}");

            }
        }

        return returnNode;
    }

    public XmlNode getNodeByName(XmlNode parentNode, object name)
    {
        string nameString = name.ToString();
        XmlNode nextNode = getNodeByName(parentNode, nameString);
        return nextNode;
    }

    #endregion

    #region finding stringValues (chars)

    /// <summary>
    /// retrieves the string of the first child with the argument string name
    /// </summary>
    /// <param name="parentNode">the node to be searched</param>
    /// <param name="strName">the name of the child node to be found</param>
    /// <returns>the string value [ via XmlNode.Value] of the first child node [ via XmlNode.FirstChild ]</returns>
    public string getStringByNameWithHint(XmlNode parentNode, string strName, int indexHint)
    {
        string stringValue = string.Empty;

        // The lookup throws when the child is missing, so the null check never fails and an empty
        // string is only returned for a child with no content.
        XmlNode nextNode = getNodeByNameWithHint(parentNode, strName, indexHint);
        if (nextNode != null)
        {
            // The search is run a second time; it gives the same node as nextNode.
            XmlNode firstChild = getNodeByNameWithHint(parentNode, strName, indexHint).FirstChild;
            if (firstChild != null)
            {
                stringValue = firstChild.Value;
            }
        }

        return stringValue;
    }


    /// <summary>
    /// retrieves the string of the first child with the argument string name
    /// </summary>
    /// <param name="parentNode">the node to be searched</param>
    /// <param name="strName">the name of the child node to be found</param>
    public string getStringByName(XmlNode parentNode, string strName)
    {
        string stringValue;

        // Only the first child is read, so mixed content or a comment before the text yields that
        // node's value and not the whole text.
        XmlNode firstChild = getNodeByName(parentNode, strName).FirstChild;
        if (firstChild != null)
        {
            stringValue = firstChild.Value;
        }
        else
        {
            stringValue = string.Empty;
        }

        return stringValue;
    }

    public string getStringByName(XmlNode parentNode, object name)
    {
        string stringValue = getStringByName(parentNode, name.ToString());
        return stringValue;
    }

    public void setStringByName(XmlNode parentNode, string strName, string stringValue)
    {
        // getNodeByName throws for a missing child, so the add branch below is never reached from
        // here.
        XmlNode nextNode = getNodeByName(parentNode, strName);
        if (nextNode != null)
        {
            XmlNode firstChild = nextNode.FirstChild;
            if (firstChild != null)
            {
                firstChild.Value = stringValue;
            }
            else
            {
                XmlText text = parentNode.OwnerDocument.CreateTextNode(stringValue);
                nextNode.AppendChild(text);
            }
        }
        else
        {
            addElementEx(parentNode.OwnerDocument, (XmlElement)parentNode, strName, stringValue);
        }
    }

    public void setStringByName(XmlNode parentNode, object name, string stringValue)
    {
        setStringByName(parentNode, name.ToString(), stringValue);
    }

    public int getIntByNameWithHint(XmlNode parentNode, string strName, int indexHint)
    {
        // An empty or absent text value goes to Utility.intParse as an empty string.
        return Utility.intParse(getStringByNameWithHint(parentNode, strName, indexHint));
    }

    public int getIntByName(XmlNode parentNode, string strName)
    {
        return Utility.intParse(getStringByName(parentNode, strName));
    }

    public int getIntByName(XmlNode parentNode, object name)
    {
        return Utility.intParse(getStringByName(parentNode, name.ToString()));
    }

    public void setIntByName(XmlNode parentNode, string strName, int intValue)
    {
        setStringByName(parentNode, strName, intValue.ToString());
    }

    public void setIntByName(XmlNode parentNode, object name, int intValue)
    {
        setStringByName(parentNode, name.ToString(), intValue.ToString());
    }

    public bool getBoolByName(XmlNode parentNode, string strName)
    {
        return Utility.boolParse(getStringByName(parentNode, strName));
    }

    public bool getBoolByNameWithHint(XmlNode parentNode, string strName, int indexHint, bool defaultValue)
    {
        string value = getStringByNameWithHint(parentNode, strName, indexHint);
        // A default is returned only when the text is empty; a missing child still throws from the
        // lookup.
        if (value.Length > 0)
        {
            return Utility.boolParse(value);
        }
        else
        {
            return defaultValue;
        }
    }


    public bool getBoolByName(XmlNode parentNode, object name)
    {
        return Utility.boolParse(getStringByName(parentNode, name.ToString()));
    }

    public double getDoubleByNameWithHint(XmlNode parentNode, string strName, int indexHint)
    {
        double i;
        // The result of TryParse is ignored, so text that cannot be parsed gives 0, the value
        // TryParse leaves in the out parameter.
        double.TryParse(getStringByNameWithHint(parentNode, strName, indexHint), NumberStyles.Float, NumberFormatInfo.CurrentInfo, out i);
        return i;
    }

    public double getDoubleByName(XmlNode parentNode, string strName)
    {
        double i;
        double.TryParse(getStringByName(parentNode, strName), NumberStyles.Float, NumberFormatInfo.CurrentInfo, out i);
        return i;
    }

    public double getDoubleByName(XmlNode parentNode, object name)
    {
        double i;
        // This passes the object on to the object overload of getStringByName, which converts it
        // with ToString.
        double.TryParse(getStringByName(parentNode, name), NumberStyles.Float, NumberFormatInfo.CurrentInfo, out i);
        return i;
    }

    public  void setDoubleByName(XmlNode parentNode, string strName, double doubleValue)
    {
        setStringByName(parentNode, strName, doubleValue.ToString());
    }

    public  void setDoubleByName(XmlNode parentNode, object name, double doubleValue)
    {
        setStringByName(parentNode, name.ToString(), doubleValue.ToString());
    }

    #endregion

    #region Debugging

    public void dumpAttr(XmlNamedNodeMap map)
    {
        int count = map.Count;
        for (int i = 0; i < count; i++)
        {
            XmlNode attr = map.Item(i);
            Utility.Post("Attribute name: " + attr.Name);
            Utility.Post("Attribute value: " + attr.Value);
        }
    }

    public void dumpNode(XmlNode node)
    {
        // Only elements and processing instructions are walked into; comments, CDATA and
        // whitespace nodes are skipped without output.
        if (node.NodeType == XmlNodeType.Element || node.NodeType == XmlNodeType.ProcessingInstruction)
        {
            Utility.Post("Node name: " + node.Name);
            XmlNamedNodeMap attrs = node.Attributes;

            if (attrs != null)
            {
                dumpAttr(attrs);
            }

            XmlNodeList children = node.ChildNodes;
            if (children != null)
            {
                // Recurses through dumpList, so a very deep tree can overflow the stack.
                dumpList(children);
            }
        }
        else if (node.NodeType == XmlNodeType.Text)
        {
            Utility.Post("Node value: " + node.Value);
        }
    }

    public void dumpList(XmlNodeList list)
    {
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            XmlNode node = list[i];
            if (node != null)
            {
                dumpNode(node);
            }
        }
    }

    #endregion
}
}
