namespace TagCheckerTool
{
    partial class LoopReservationNumberGap
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        /// 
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoopReservationNumberGap));
            this.label1 = new System.Windows.Forms.Label();
            this.lastNumberUsedTextBox = new System.Windows.Forms.TextBox();
            this.findOpenLoopNumbersButton = new System.Windows.Forms.Button();
            this.minimumGapRangeTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.useSelectedRangeButton = new System.Windows.Forms.Button();
            this.areaTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.unitTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.measureVariableTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.filterGroupBox = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.numberOfLoopNamesTextBox = new System.Windows.Forms.TextBox();
            this.availableRangeGroupBox = new System.Windows.Forms.GroupBox();
            this.foundRangeGridView = new System.Windows.Forms.DataGridView();
            this.fromColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.filterGroupBox.SuspendLayout();
            this.availableRangeGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.foundRangeGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(430, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Last Number Used:";
            // 
            // lastNumberUsedTextBox
            // 
            this.lastNumberUsedTextBox.Enabled = false;
            this.lastNumberUsedTextBox.Location = new System.Drawing.Point(534, 12);
            this.lastNumberUsedTextBox.Name = "lastNumberUsedTextBox";
            this.lastNumberUsedTextBox.Size = new System.Drawing.Size(100, 20);
            this.lastNumberUsedTextBox.TabIndex = 2;
            // 
            // findOpenLoopNumbersButton
            // 
            this.findOpenLoopNumbersButton.Location = new System.Drawing.Point(493, 66);
            this.findOpenLoopNumbersButton.Name = "findOpenLoopNumbersButton";
            this.findOpenLoopNumbersButton.Size = new System.Drawing.Size(141, 23);
            this.findOpenLoopNumbersButton.TabIndex = 1;
            this.findOpenLoopNumbersButton.Text = "Find Open Loop Numbers";
            this.findOpenLoopNumbersButton.UseVisualStyleBackColor = true;
            this.findOpenLoopNumbersButton.Click += new System.EventHandler(this.findOpenLoopNumbersButton_Click);
            // 
            // minimumGapRangeTextBox
            // 
            this.minimumGapRangeTextBox.Location = new System.Drawing.Point(270, 47);
            this.minimumGapRangeTextBox.Name = "minimumGapRangeTextBox";
            this.minimumGapRangeTextBox.Size = new System.Drawing.Size(100, 20);
            this.minimumGapRangeTextBox.TabIndex = 7;
            this.minimumGapRangeTextBox.Text = "10";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(158, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(109, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Minimum Gap Range:";
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(562, 310);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(72, 23);
            this.closeButton.TabIndex = 6;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // useSelectedRangeButton
            // 
            this.useSelectedRangeButton.Location = new System.Drawing.Point(437, 310);
            this.useSelectedRangeButton.Name = "useSelectedRangeButton";
            this.useSelectedRangeButton.Size = new System.Drawing.Size(119, 23);
            this.useSelectedRangeButton.TabIndex = 5;
            this.useSelectedRangeButton.Text = "Use Selected Range";
            this.useSelectedRangeButton.UseVisualStyleBackColor = true;
            this.useSelectedRangeButton.Click += new System.EventHandler(this.useRangeButton_Click);
            // 
            // areaTextBox
            // 
            this.areaTextBox.Location = new System.Drawing.Point(45, 19);
            this.areaTextBox.Name = "areaTextBox";
            this.areaTextBox.Size = new System.Drawing.Size(100, 20);
            this.areaTextBox.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Area:";
            // 
            // unitTextBox
            // 
            this.unitTextBox.Location = new System.Drawing.Point(45, 47);
            this.unitTextBox.Name = "unitTextBox";
            this.unitTextBox.Size = new System.Drawing.Size(100, 20);
            this.unitTextBox.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 50);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Unit:";
            // 
            // measureVariableTextBox
            // 
            this.measureVariableTextBox.Location = new System.Drawing.Point(270, 19);
            this.measureVariableTextBox.Name = "measureVariableTextBox";
            this.measureVariableTextBox.Size = new System.Drawing.Size(100, 20);
            this.measureVariableTextBox.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(169, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(98, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Measured Variable:";
            // 
            // filterGroupBox
            // 
            this.filterGroupBox.Controls.Add(this.areaTextBox);
            this.filterGroupBox.Controls.Add(this.measureVariableTextBox);
            this.filterGroupBox.Controls.Add(this.label2);
            this.filterGroupBox.Controls.Add(this.label5);
            this.filterGroupBox.Controls.Add(this.unitTextBox);
            this.filterGroupBox.Controls.Add(this.label3);
            this.filterGroupBox.Controls.Add(this.minimumGapRangeTextBox);
            this.filterGroupBox.Controls.Add(this.label4);
            this.filterGroupBox.Location = new System.Drawing.Point(12, 10);
            this.filterGroupBox.Name = "filterGroupBox";
            this.filterGroupBox.Size = new System.Drawing.Size(388, 79);
            this.filterGroupBox.TabIndex = 0;
            this.filterGroupBox.TabStop = false;
            this.filterGroupBox.Text = "Search Conditions";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(203, 315);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(122, 13);
            this.label6.TabIndex = 3;
            this.label6.Text = "Number of Loop Names:";
            // 
            // numberOfLoopNamesTextBox
            // 
            this.numberOfLoopNamesTextBox.Location = new System.Drawing.Point(331, 313);
            this.numberOfLoopNamesTextBox.Name = "numberOfLoopNamesTextBox";
            this.numberOfLoopNamesTextBox.Size = new System.Drawing.Size(100, 20);
            this.numberOfLoopNamesTextBox.TabIndex = 4;
            // 
            // availableRangeGroupBox
            // 
            this.availableRangeGroupBox.Controls.Add(this.foundRangeGridView);
            this.availableRangeGroupBox.Location = new System.Drawing.Point(12, 95);
            this.availableRangeGroupBox.Name = "availableRangeGroupBox";
            this.availableRangeGroupBox.Size = new System.Drawing.Size(620, 209);
            this.availableRangeGroupBox.TabIndex = 2;
            this.availableRangeGroupBox.TabStop = false;
            this.availableRangeGroupBox.Text = "Available Ranges";
            // 
            // foundRangeGridView
            // 
            this.foundRangeGridView.AllowUserToAddRows = false;
            this.foundRangeGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.foundRangeGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.fromColumn,
            this.toColumn});
            this.foundRangeGridView.Location = new System.Drawing.Point(6, 19);
            this.foundRangeGridView.MultiSelect = false;
            this.foundRangeGridView.Name = "foundRangeGridView";
            this.foundRangeGridView.Size = new System.Drawing.Size(608, 184);
            this.foundRangeGridView.TabIndex = 0;
            // 
            // fromColumn
            // 
            this.fromColumn.HeaderText = "From";
            this.fromColumn.Name = "fromColumn";
            // 
            // toColumn
            // 
            this.toColumn.HeaderText = "To";
            this.toColumn.Name = "toColumn";
            // 
            // LoopReservationNumberGap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(644, 341);
            this.Controls.Add(this.availableRangeGroupBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.numberOfLoopNamesTextBox);
            this.Controls.Add(this.filterGroupBox);
            this.Controls.Add(this.useSelectedRangeButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.findOpenLoopNumbersButton);
            this.Controls.Add(this.lastNumberUsedTextBox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LoopReservationNumberGap";
            this.Text = "Loop Number Ranges";
            this.filterGroupBox.ResumeLayout(false);
            this.filterGroupBox.PerformLayout();
            this.availableRangeGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.foundRangeGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox lastNumberUsedTextBox;
        private System.Windows.Forms.Button findOpenLoopNumbersButton;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox measureVariableTextBox;
        private System.Windows.Forms.TextBox unitTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox areaTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox minimumGapRangeTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox numberOfLoopNamesTextBox;
        private System.Windows.Forms.GroupBox filterGroupBox;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button useSelectedRangeButton;
        private System.Windows.Forms.GroupBox availableRangeGroupBox;
        private System.Windows.Forms.DataGridView foundRangeGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn fromColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn toColumn;
    }
}
