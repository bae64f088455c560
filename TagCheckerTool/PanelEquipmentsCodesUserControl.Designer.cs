namespace TagCheckerTool
{
    partial class PanelEquipmentsCodesUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.EquipmentCodeListGroupBox = new System.Windows.Forms.GroupBox();
            this.ImportCodesButton = new System.Windows.Forms.Button();
            this.RemoveSelectedCodesButton = new System.Windows.Forms.Button();
            this.AddCodeButton = new System.Windows.Forms.Button();
            this.NewCodeTextBox = new System.Windows.Forms.TextBox();
            this.NewCodeLabel = new System.Windows.Forms.Label();
            this.ValidEquipmentCodesLabel = new System.Windows.Forms.Label();
            this.EquipmentCodesCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.EquipmentCodeListGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // EquipmentCodeListGroupBox
            // 
            this.EquipmentCodeListGroupBox.Controls.Add(this.ImportCodesButton);
            this.EquipmentCodeListGroupBox.Controls.Add(this.RemoveSelectedCodesButton);
            this.EquipmentCodeListGroupBox.Controls.Add(this.AddCodeButton);
            this.EquipmentCodeListGroupBox.Controls.Add(this.NewCodeTextBox);
            this.EquipmentCodeListGroupBox.Controls.Add(this.NewCodeLabel);
            this.EquipmentCodeListGroupBox.Controls.Add(this.ValidEquipmentCodesLabel);
            this.EquipmentCodeListGroupBox.Controls.Add(this.EquipmentCodesCheckedListBox);
            this.EquipmentCodeListGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EquipmentCodeListGroupBox.Location = new System.Drawing.Point(0, 0);
            this.EquipmentCodeListGroupBox.Name = "EquipmentCodeListGroupBox";
            this.EquipmentCodeListGroupBox.Size = new System.Drawing.Size(718, 501);
            this.EquipmentCodeListGroupBox.TabIndex = 0;
            this.EquipmentCodeListGroupBox.TabStop = false;
            this.EquipmentCodeListGroupBox.Text = "Panel Equipment Code List";
            // 
            // ImportCodesButton
            // 
            this.ImportCodesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportCodesButton.Location = new System.Drawing.Point(441, 472);
            this.ImportCodesButton.Name = "ImportCodesButton";
            this.ImportCodesButton.Size = new System.Drawing.Size(137, 23);
            this.ImportCodesButton.TabIndex = 6;
            this.ImportCodesButton.Text = "Import Equipment Codes";
            this.ImportCodesButton.UseVisualStyleBackColor = true;
            this.ImportCodesButton.Click += new System.EventHandler(this.ImportCodesButton_Click);
            // 
            // RemoveSelectedCodesButton
            // 
            this.RemoveSelectedCodesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RemoveSelectedCodesButton.Location = new System.Drawing.Point(150, 472);
            this.RemoveSelectedCodesButton.Name = "RemoveSelectedCodesButton";
            this.RemoveSelectedCodesButton.Size = new System.Drawing.Size(137, 23);
            this.RemoveSelectedCodesButton.TabIndex = 5;
            this.RemoveSelectedCodesButton.Text = "Remove Selected Codes";
            this.RemoveSelectedCodesButton.UseVisualStyleBackColor = true;
            this.RemoveSelectedCodesButton.Click += new System.EventHandler(this.RemoveSelectedCodesButton_Click);
            // 
            // AddCodeButton
            // 
            this.AddCodeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AddCodeButton.Location = new System.Drawing.Point(441, 62);
            this.AddCodeButton.Name = "AddCodeButton";
            this.AddCodeButton.Size = new System.Drawing.Size(137, 23);
            this.AddCodeButton.TabIndex = 4;
            this.AddCodeButton.Text = "Add Equipment Code";
            this.AddCodeButton.UseVisualStyleBackColor = true;
            this.AddCodeButton.Click += new System.EventHandler(this.AddCodeButton_Click);
            // 
            // NewCodeTextBox
            // 
            this.NewCodeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NewCodeTextBox.Location = new System.Drawing.Point(219, 64);
            this.NewCodeTextBox.Name = "NewCodeTextBox";
            this.NewCodeTextBox.Size = new System.Drawing.Size(211, 20);
            this.NewCodeTextBox.TabIndex = 3;
            // 
            // NewCodeLabel
            // 
            this.NewCodeLabel.AutoSize = true;
            this.NewCodeLabel.Location = new System.Drawing.Point(147, 67);
            this.NewCodeLabel.Name = "NewCodeLabel";
            this.NewCodeLabel.Size = new System.Drawing.Size(60, 13);
            this.NewCodeLabel.TabIndex = 2;
            this.NewCodeLabel.Text = "New Code:";
            // 
            // ValidEquipmentCodesLabel
            // 
            this.ValidEquipmentCodesLabel.AutoSize = true;
            this.ValidEquipmentCodesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ValidEquipmentCodesLabel.Location = new System.Drawing.Point(6, 16);
            this.ValidEquipmentCodesLabel.Name = "ValidEquipmentCodesLabel";
            this.ValidEquipmentCodesLabel.Size = new System.Drawing.Size(324, 25);
            this.ValidEquipmentCodesLabel.TabIndex = 1;
            this.ValidEquipmentCodesLabel.Text = "Valid Panel Equipment Codes";
            this.ValidEquipmentCodesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // EquipmentCodesCheckedListBox
            // 
            this.EquipmentCodesCheckedListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EquipmentCodesCheckedListBox.FormattingEnabled = true;
            this.EquipmentCodesCheckedListBox.Location = new System.Drawing.Point(150, 102);
            this.EquipmentCodesCheckedListBox.Name = "EquipmentCodesCheckedListBox";
            this.EquipmentCodesCheckedListBox.Size = new System.Drawing.Size(428, 364);
            this.EquipmentCodesCheckedListBox.Sorted = true;
            this.EquipmentCodesCheckedListBox.TabIndex = 0;
            // 
            // PanelEquipmentsCodesUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            this.Controls.Add(this.EquipmentCodeListGroupBox);
            this.Name = "PanelEquipmentsCodesUserControl";
            this.Size = new System.Drawing.Size(718, 501);
            this.EquipmentCodeListGroupBox.ResumeLayout(false);
            this.EquipmentCodeListGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox EquipmentCodeListGroupBox;
        private System.Windows.Forms.CheckedListBox EquipmentCodesCheckedListBox;
        private System.Windows.Forms.TextBox NewCodeTextBox;
        private System.Windows.Forms.Label NewCodeLabel;
        private System.Windows.Forms.Label ValidEquipmentCodesLabel;
        private System.Windows.Forms.Button RemoveSelectedCodesButton;
        private System.Windows.Forms.Button AddCodeButton;
        private System.Windows.Forms.Button ImportCodesButton;
    }
}
