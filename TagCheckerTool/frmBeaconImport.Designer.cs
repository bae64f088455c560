namespace TagCheckerTool
{
	using System;
	using System.Windows.Forms;

	public partial class frmBeaconImport : System.Windows.Forms.Form
	{
		#region Generated

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">
		/// True if managed resources should be disposed; otherwise, false.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// Only disposes the designer's components container. The worker thread is not stopped
			// when the form is disposed.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(
					typeof(frmBeaconImport));
			this.importRichTextBox = new System.Windows.Forms.RichTextBox();
			this.startImportButton = new System.Windows.Forms.Button();
			this.stopImportButton = new System.Windows.Forms.Button();
			this.importTypeLabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// importRichTextBox
			// 
			this.importRichTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.importRichTextBox.Location = new System.Drawing.Point(12, 69);
			this.importRichTextBox.Name = "importRichTextBox";
			this.importRichTextBox.ReadOnly = true;
			this.importRichTextBox.Size = new System.Drawing.Size(463, 229);
			this.importRichTextBox.TabIndex = 0;
			this.importRichTextBox.Text = "";
			// 
			// startImportButton
			// 
			this.startImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.startImportButton.Location = new System.Drawing.Point(316, 12);
			this.startImportButton.Name = "startImportButton";
			this.startImportButton.Size = new System.Drawing.Size(75, 23);
			this.startImportButton.TabIndex = 1;
			this.startImportButton.Text = "Start Import";
			this.startImportButton.UseVisualStyleBackColor = true;
			this.startImportButton.Click += new System.EventHandler(this.startImportButton_Click);
			// 
			// stopImportButton
			// 
			this.stopImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.stopImportButton.Enabled = false;
			this.stopImportButton.Location = new System.Drawing.Point(401, 12);
			this.stopImportButton.Name = "stopImportButton";
			this.stopImportButton.Size = new System.Drawing.Size(75, 23);
			this.stopImportButton.TabIndex = 2;
			this.stopImportButton.Text = "Stop Import";
			this.stopImportButton.UseVisualStyleBackColor = true;
			this.stopImportButton.Click += new System.EventHandler(this.stopImportButton_Click);
			// 
			// importTypeLabel
			// 
			this.importTypeLabel.AutoSize = true;
			this.importTypeLabel.Location = new System.Drawing.Point(10, 17);
			this.importTypeLabel.Name = "importTypeLabel";
			this.importTypeLabel.Size = new System.Drawing.Size(146, 13);
			this.importTypeLabel.TabIndex = 3;
			this.importTypeLabel.Text = "Press start to begin the import";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 53);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(403, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "Imports all loops, loop revisions, tags and tag revisions directly from MELRADEX into " +
				"Beacon.";
			// 
			// frmBeaconImport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(488, 294);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.importTypeLabel);
			this.Controls.Add(this.stopImportButton);
			this.Controls.Add(this.startImportButton);
			this.Controls.Add(this.importRichTextBox);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(496, 300);
			this.Name = "frmBeaconImport";
			this.Text = "Beacon Import";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion Generated
	}
}
