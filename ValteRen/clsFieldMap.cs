using System.Xml.Serialization;

namespace ValteRen
{
	// **************************************************************************************
	// Source: clsFieldMap
	// Description: Delineates one field mapping (from source data type to destination data type)
	// **************************************************************************************
	[System.Xml.Serialization.XmlRoot("FieldMap")]
	public class clsFieldMap
	{
		/// <summary>
		/// When Destination is empty, the import writers fall back to Source as the column name.
		/// SourceValue, when set, is written as a constant instead of reading Source from the row.
		/// </summary>
		public string Source;
		public string SourceValue;
		public string Destination;
		public string DestinationType;
	}			
}
