using System.Drawing; 

namespace TagCheckerTool
{
	partial class BulkReserveNameForm
	{
		private System.Windows.Forms.Label AreaLabel;
		private System.Windows.Forms.TextBox AreaTextBox;
		private System.Windows.Forms.Label UnitNumberLabel;
		private System.Windows.Forms.Label MeasuredVariableLabel;
		private System.Windows.Forms.Label LoopNumberLabel;
		private System.Windows.Forms.Label SuffixLabel;
		private System.Windows.Forms.TextBox UnitNumberTextBox;
		private System.Windows.Forms.TextBox MeasuredVariableTextBox;
		private System.Windows.Forms.TextBox LoopNumberTextBox;
		private System.Windows.Forms.TextBox SuffixTextBox;
		private System.Windows.Forms.Label RangeLabel;
		private System.Windows.Forms.TextBox StartRangeTextBox;
		private System.Windows.Forms.TextBox EndRangeTextBox;
		private System.Windows.Forms.Label RangeDashLabel;
		private System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Button BulkReserveCancelButton;
		private bool runBulkAdd;
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose (bool disposing)
		{
			if ( disposing && components != null ) {
				components.Dispose ( );
			}
			base.Dispose ( disposing );
		}

		private void InitializeComponent ( )
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager ( typeof ( BulkReserveNameForm ) );
			this.AreaLabel = new System.Windows.Forms.Label ();
			this.AreaTextBox = new System.Windows.Forms.TextBox ();
			this.UnitNumberLabel = new System.Windows.Forms.Label ();
			this.MeasuredVariableLabel = new System.Windows.Forms.Label ();
			this.LoopNumberLabel = new System.Windows.Forms.Label ();
			this.SuffixLabel = new System.Windows.Forms.Label ();
			this.UnitNumberTextBox = new System.Windows.Forms.TextBox ();
			this.MeasuredVariableTextBox = new System.Windows.Forms.TextBox ();
			this.LoopNumberTextBox = new System.Windows.Forms.TextBox ();
			this.SuffixTextBox = new System.Windows.Forms.TextBox ();
			this.RangeLabel = new System.Windows.Forms.Label ();
			this.StartRangeTextBox = new System.Windows.Forms.TextBox ();
			this.EndRangeTextBox = new System.Windows.Forms.TextBox ();
			this.RangeDashLabel = new System.Windows.Forms.Label ();
			this.OkButton = new System.Windows.Forms.Button ();
			this.BulkReserveCancelButton = new System.Windows.Forms.Button ();
			this.SuspendLayout ();
			// 
			// AreaLabel
			// 
			this.AreaLabel.AutoSize = true;
			this.AreaLabel.Location = new System.Drawing.Point ( 78 , 14 );
			this.AreaLabel.Name = "AreaLabel";
			this.AreaLabel.Size = new System.Drawing.Size ( 32 , 13 );
			this.AreaLabel.TabIndex = 0;
			this.AreaLabel.Text = "Area:";
			// 
			// AreaTextBox
			// 
			this.AreaTextBox.Location = new System.Drawing.Point ( 116 , 12 );
			this.AreaTextBox.Name = "AreaTextBox";
			this.AreaTextBox.Size = new System.Drawing.Size ( 179 , 20 );
			this.AreaTextBox.TabIndex = 1;
			// 
			// UnitNumberLabel
			// 
			this.UnitNumberLabel.AutoSize = true;
			this.UnitNumberLabel.Location = new System.Drawing.Point ( 41 , 40 );
			this.UnitNumberLabel.Name = "UnitNumberLabel";
			this.UnitNumberLabel.Size = new System.Drawing.Size ( 69 , 13 );
			this.UnitNumberLabel.TabIndex = 2;
			this.UnitNumberLabel.Text = "Unit Number:";
			// 
			// MeasuredVariableLabel
			// 
			this.MeasuredVariableLabel.AutoSize = true;
			this.MeasuredVariableLabel.Location = new System.Drawing.Point ( 12 , 65 );
			this.MeasuredVariableLabel.Name = "MeasuredVariableLabel";
			this.MeasuredVariableLabel.Size = new System.Drawing.Size ( 98 , 13 );
			this.MeasuredVariableLabel.TabIndex = 3;
			this.MeasuredVariableLabel.Text = "Measured Variable:";
			// 
			// LoopNumberLabel
			// 
			this.LoopNumberLabel.AutoSize = true;
			this.LoopNumberLabel.Location = new System.Drawing.Point ( 36 , 91 );
			this.LoopNumberLabel.Name = "LoopNumberLabel";
			this.LoopNumberLabel.Size = new System.Drawing.Size ( 74 , 13 );
			this.LoopNumberLabel.TabIndex = 4;
			this.LoopNumberLabel.Text = "Loop Number:";
			// 
			// SuffixLabel
			// 
			this.SuffixLabel.AutoSize = true;
			this.SuffixLabel.Location = new System.Drawing.Point ( 74 , 117 );
			this.SuffixLabel.Name = "SuffixLabel";
			this.SuffixLabel.Size = new System.Drawing.Size ( 36 , 13 );
			this.SuffixLabel.TabIndex = 5;
			this.SuffixLabel.Text = "Suffix:";
			// 
			// UnitNumberTextBox
			// 
			this.UnitNumberTextBox.Location = new System.Drawing.Point ( 116 , 37 );
			this.UnitNumberTextBox.Name = "UnitNumberTextBox";
			this.UnitNumberTextBox.Size = new System.Drawing.Size ( 179 , 20 );
			this.UnitNumberTextBox.TabIndex = 6;
			// 
			// MeasuredVariableTextBox
			// 
			this.MeasuredVariableTextBox.Location = new System.Drawing.Point ( 116 , 62 );
			this.MeasuredVariableTextBox.Name = "MeasuredVariableTextBox";
			this.MeasuredVariableTextBox.Size = new System.Drawing.Size ( 179 , 20 );
			this.MeasuredVariableTextBox.TabIndex = 7;
			// 
			// LoopNumberTextBox
			// 
			this.LoopNumberTextBox.Location = new System.Drawing.Point ( 116 , 88 );
			this.LoopNumberTextBox.Name = "LoopNumberTextBox";
			this.LoopNumberTextBox.Size = new System.Drawing.Size ( 179 , 20 );
			this.LoopNumberTextBox.TabIndex = 8;
			// 
			// SuffixTextBox
			// 
			this.SuffixTextBox.Location = new System.Drawing.Point ( 116 , 114 );
			this.SuffixTextBox.Name = "SuffixTextBox";
			this.SuffixTextBox.Size = new System.Drawing.Size ( 179 , 20 );
			this.SuffixTextBox.TabIndex = 9;
			// 
			// RangeLabel
			// 
			this.RangeLabel.AutoSize = true;
			this.RangeLabel.Location = new System.Drawing.Point ( 68 , 147 );
			this.RangeLabel.Name = "RangeLabel";
			this.RangeLabel.Size = new System.Drawing.Size ( 42 , 13 );
			this.RangeLabel.TabIndex = 10;
			this.RangeLabel.Text = "Range:";
			// 
			// StartRangeTextBox
			// 
			this.StartRangeTextBox.Location = new System.Drawing.Point ( 116 , 147 );
			this.StartRangeTextBox.Name = "StartRangeTextBox";
			this.StartRangeTextBox.Size = new System.Drawing.Size ( 66 , 20 );
			this.StartRangeTextBox.TabIndex = 11;
			// 
			// EndRangeTextBox
			// 
			this.EndRangeTextBox.Location = new System.Drawing.Point ( 229 , 147 );
			this.EndRangeTextBox.Name = "EndRangeTextBox";
			this.EndRangeTextBox.Size = new System.Drawing.Size ( 66 , 20 );
			this.EndRangeTextBox.TabIndex = 12;
			// 
			// RangeDashLabel
			// 
			this.RangeDashLabel.AutoSize = true;
			this.RangeDashLabel.Location = new System.Drawing.Point ( 200 , 150 );
			this.RangeDashLabel.Name = "RangeDashLabel";
			this.RangeDashLabel.Size = new System.Drawing.Size ( 10 , 13 );
			this.RangeDashLabel.TabIndex = 13;
			this.RangeDashLabel.Text = "-";
			// 
			// OkButton
			// 
			this.OkButton.Location = new System.Drawing.Point ( 139 , 173 );
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size ( 75 , 23 );
			this.OkButton.TabIndex = 14;
			this.OkButton.Text = "Ok";
			this.OkButton.UseVisualStyleBackColor = true;
			this.OkButton.Click += new System.EventHandler ( this.OkButton_Click );
			// 
			// BulkReserveCancelButton
			// 
			this.BulkReserveCancelButton.Location = new System.Drawing.Point ( 220 , 173 );
			this.BulkReserveCancelButton.Name = "BulkReserveCancelButton";
			this.BulkReserveCancelButton.Size = new System.Drawing.Size ( 75 , 23 );
			this.BulkReserveCancelButton.TabIndex = 15;
			this.BulkReserveCancelButton.Text = "Cancel";
			this.BulkReserveCancelButton.UseVisualStyleBackColor = true;
			this.BulkReserveCancelButton.Click += new System.EventHandler ( this.CancelButton_Click );
			// 
			// BulkReserveNameForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF ( 6F , 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size ( 327 , 209 );
			this.Controls.Add ( this.BulkReserveCancelButton );
			this.Controls.Add ( this.OkButton );
			this.Controls.Add ( this.RangeDashLabel );
			this.Controls.Add ( this.EndRangeTextBox );
			this.Controls.Add ( this.StartRangeTextBox );
			this.Controls.Add ( this.RangeLabel );
			this.Controls.Add ( this.SuffixTextBox );
			this.Controls.Add ( this.LoopNumberTextBox );
			this.Controls.Add ( this.MeasuredVariableTextBox );
			this.Controls.Add ( this.UnitNumberTextBox );
			this.Controls.Add ( this.SuffixLabel );
			this.Controls.Add ( this.LoopNumberLabel );
			this.Controls.Add ( this.MeasuredVariableLabel );
			this.Controls.Add ( this.UnitNumberLabel );
			this.Controls.Add ( this.AreaTextBox );
			this.Controls.Add ( this.AreaLabel );
			this.Icon = ( ( System.Drawing.Icon ) ( resources.GetObject ( "$this.Icon" ) ) );
			this.Name = "BulkReserveNameForm";
			this.Text = "Beacon - Bulk Reserve Name";
			this.ResumeLayout ( false );
			this.PerformLayout ( );

		}
	}
}
