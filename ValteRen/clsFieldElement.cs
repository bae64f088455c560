/*
 * Serializable field reference made of four strings; Clone returns a new instance with all four
 * assigned, so later field changes on either one leave the other alone.
 */
using System.Web;
using System.Xml.Serialization;

namespace ValteRen
{
	[XmlRoot("Field")]
	public class clsFieldElement
	{
        public string FieldName;
		
		public string TableName;

		public string ThisField;

		public string ThisTable;

		public clsFieldElement()
		{
			
		}
		
		public clsFieldElement Clone()
		{
			clsFieldElement val_new = new clsFieldElement();
			val_new.FieldName = FieldName;
			val_new.TableName = TableName;
			val_new.ThisField = ThisField;
			val_new.ThisTable = ThisTable;
			return val_new;
		}
	}
}
