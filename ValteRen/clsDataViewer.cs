/*
 * Pairs a Label with a DataGridView so both travel as one object.
 */
using System.Windows.Forms;


namespace ValteRen
{
	// **************************************************************************************
	// This module is used for labeling
	// **************************************************************************************
	public class clsDataViewer
	{
		public Label label;
		public DataGridView grid;
	}
}
