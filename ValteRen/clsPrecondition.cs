/*
 * Wraps a serializable statement list; Clone makes a same-length array, clones each non-null
 * statement and leaves null slots null.
 */
using System;
using System.Web;
using System.Xml.Serialization;

namespace ValteRen
{
    [XmlRoot("Output")]
    public class clsPrecondition
    {
        /// <summary>
        /// The XmlArray attribute applies to the Statement field across the blank line.
        /// </summary>
        [XmlArray(ElementName = "StatementList")]

        public clsStatement[] Statement;

        public clsPrecondition Clone()
        {
            clsPrecondition clone = new clsPrecondition();
            if(Statement != null)
            {
                clone.Statement = (clsStatement[])Array.CreateInstance(typeof(clsStatement), Statement.Length);
                for (int i = 0; i < Statement.Length; i++)
                {
                    if (Statement[i] != null)
                        clone.Statement[i] = Statement[i].Clone();
                }
            }
            return clone;
        }
    }
}
