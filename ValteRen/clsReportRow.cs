/*
 * Holds one report row, a defined name and its fields, serialized to XML.
 */
using System.Xml.Serialization;

namespace ValteRen
{
	// **************************************************************************************
	// Source: clsReportRow
	// Description: Holds the fields of one report row
	// **************************************************************************************
	[System.Xml.Serialization.XmlRoot("ReportRow")]
	public class clsReportRow
	{
		public string DefinedName;
		[System.Xml.Serialization.XmlArray("ReportFields")]
		public clsReportField[] ReportField;

		/// <summary>
		/// Shallow copy: the new row gets its own array, but both arrays refer to the same
		/// clsReportField objects; a null ReportField throws.
		/// </summary>
		public clsReportRow Clone()
		{
			clsReportRow row = new clsReportRow();
			row.DefinedName = DefinedName;
			row.ReportField = (clsReportField[])ReportField.Clone();

			return row;
		}
	}
}
