/*
 * Contract for objects that write themselves into XML, read themselves back from a node, and copy
 * themselves.
 */
using System.Xml;

namespace CoreData.Net2
{
	/// <summary>
	/// Summary description for ICDObject.
	/// </summary>
	public interface ICDObject
	{
		void serialize (XmlDocument doc, XmlElement element);
		void deserialize (XmlNode node);
      void deserializeWithHint(XmlNode node, int indexHint);
      CDObject createCopy ();
   }
}
