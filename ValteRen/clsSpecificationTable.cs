using System.Xml.Serialization;

namespace ValteRen {
    /// <summary>
    /// Specification table contains the table name and an array of Fields
    /// </summary>
    [XmlRoot("SpecificationTable")]
	public class clsSpecificationTable {
		/// <summary>
		/// Serialized as a plain element; FieldList is written under a "Fields" wrapper element.
		/// </summary>
		public string Table;
        [XmlArray("Fields")]
        public clsSpecificationField[] FieldList;
	}
}
