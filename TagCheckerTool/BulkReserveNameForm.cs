/*
 * Collects the parts of a name (area, unit number, measured variable, loop number, suffix) and a
 * start and end range as raw, unchecked text, and records which button closed the dialog. Callers
 * read the properties after the form closes.
 */
using System;
using System.Windows.Forms;

using BeaconRCM;

namespace TagCheckerTool
{
	public partial class BulkReserveNameForm : Form
	{
		public BulkReserveNameForm ( )
		{
			this.InitializeComponent ( );
		}

		public string Area
		{
			get { return this.AreaTextBox.Text; }
		}
		public string UnitNumber
		{
			get { return this.UnitNumberTextBox.Text; }
		}
		public string MeasuredVariable
		{
			get { return this.MeasuredVariableTextBox.Text; }
		}
		public string LoopNumber
		{
			get { return this.LoopNumberTextBox.Text; }
		}
		public string Suffix
		{
			get { return this.SuffixTextBox.Text; }
		}
		public string StartRange
		{
			get { return this.StartRangeTextBox.Text; }
		}
		public string EndRange
		{
			get { return this.EndRangeTextBox.Text; }
		}

		/// <summary>
		/// True only after Ok was clicked; Cancel sets it false, and closing the window any other
		/// way leaves the field at its default of false.
		/// </summary>
		public bool RunBulkAdd
		{
			get { return this.runBulkAdd; }
		}

		void OkButton_Click ( object sender , EventArgs e )
		{
			this.runBulkAdd = true;
			this.Close ( );
		}
		void CancelButton_Click ( object sender , EventArgs e )
		{
			this.runBulkAdd = false;
			this.Close ( );
		}
	}
}
