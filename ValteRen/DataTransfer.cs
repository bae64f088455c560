/*
 * Describes one data transfer as an XML-serializable record: a name, input and output connection
 * types and information, and the table mappings to apply.
 */
using System.Xml.Serialization;

namespace ValteRen
{
	// **************************************************************************************
	// Source: DataTransfer
	// Description: Holds information about one data transfer
	// **************************************************************************************
	[System.Xml.Serialization.XmlRoot("DataTransfer")]
	public class DataTransfer
	{
		public string Name;
		public string InputConnectionType;
		public string OutputConnectionType;
		public string InputConnectionInformation;
		public string OutputConnectionInformation;
		/// <summary>
		/// Serialized as a TableTranslation element that wraps the TableMapping entries.
		/// </summary>
		[System.Xml.Serialization.XmlArray("TableTranslation")]
		public TableMapping[] TableTranslations;

	}
}
