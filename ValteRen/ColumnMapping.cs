using System.Xml.Serialization;

namespace ValteRen {
	/// <summary>
	/// ColumnMapping is a class used to define mapped columns for database export,
	/// mapping a source column name to a destination column name.
	/// </summary>
	[XmlRoot("ColumnMapping")]
	public class ColumnMapping {
		/// <summary>
		/// Column name read from the source side of the export.
		/// </summary>
		public string SourceName;
		/// <summary>
		/// Column name written on the destination side.
		/// </summary>
		public string DestinationName;
	}
}
