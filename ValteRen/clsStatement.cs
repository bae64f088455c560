/*
 * Holds an operator and statement text, serialized as a Statement XML element; Clone returns a new
 * instance with both fields copied.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ValteRen
{
    [XmlRoot("Statement")]
    public class clsStatement
    {
        public string Operator;
        public string Statement;

		#region Methods

        public clsStatement Clone()
        {
            return new clsStatement
            {
                Operator = Operator,
                Statement = Statement
            };
        }

        #endregion
    }
}
