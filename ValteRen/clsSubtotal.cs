using System.Xml.Serialization;

namespace ValteRen
{
	// **************************************************************************************
	// Source: clsSubtotal
	// Description: A subtotal element, used in totalling something row-by-row
	// **************************************************************************************
	public class clsSubtotal
	{
		/// <summary>
		/// Running total for one field. sFunction names how rows are combined into nSubtotal.
		/// </summary>
		public string sTriggerField;
		public string sFunction;
		public decimal nSubtotal;
	}
}
