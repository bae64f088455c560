/*
 * Exception that CDXml's node lookups throw when no child has the requested name.
 */
namespace CoreData.Net2
{
    public class XmlNodeNotFoundException : CDException
    {
        /// <summary>
        /// Wraps the message in an Error with source "CDXml" and code 10.
        /// </summary>
        public XmlNodeNotFoundException(string message)
            : base (new Error("CDXml", 10, message))
        {

        }
    }
}
