#pragma warning disable 1591

namespace TagCheckerTool
{
    partial class LoopApprovalUserControl
    {
        private System.Windows.Forms.GroupBox loopGroupBox;
        private System.Windows.Forms.Label loopSearchInProgressLabel;
        private System.Windows.Forms.Button loopDeselectAllButton;
        private System.Windows.Forms.Button loopSelectAllButton;
        private System.Windows.Forms.Button loopUnapproveSeletedButton;
        private System.Windows.Forms.Button loopApproveSelectedButton;
        private System.Windows.Forms.DataGridView loopDataGridView;
        private System.Windows.Forms.GroupBox searchFilterLoopGroupBox;
        private System.Windows.Forms.Button loopStopSearchButton;
        private System.Windows.Forms.Button loopRunSearchButton;
        private System.Windows.Forms.CheckBox includeBeaconOnlyRowsNotInMELRADEX;
        private System.Windows.Forms.CheckBox applyDateFilterCheckBox;      
        private System.Windows.Forms.DataGridViewCheckBoxColumn SelectLoop;
        private System.Windows.Forms.DataGridViewTextBoxColumn LoopName;
        private System.Windows.Forms.DataGridViewTextBoxColumn LoopApproved;
        private System.Windows.Forms.DataGridViewTextBoxColumn LoopProject;
        private System.Windows.Forms.DataGridViewTextBoxColumn LoopIFCDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn LoopConstructionDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn LoopAsBuiltDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReservedInBeacon;
        private System.Windows.Forms.DataGridViewTextBoxColumn LoopMELRADEXUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn HasTagToApprove;
        private System.Windows.Forms.DataGridViewTextBoxColumn loopID;
        private System.Windows.Forms.DataGridViewTextBoxColumn melradexLoopID;
        private System.Windows.Forms.DataGridViewCheckBoxColumn loopFromMELRADEX;
        private System.Windows.Forms.DataGridViewTextBoxColumn imageFlag;
        private System.ComponentModel.IContainer components = null;
                
        private enum LoopTableColumns
        {          
            LoopName = 0,
            LoopProject,
            LoopIFCDate,
            LoopConstructionDate,
            LoopAsBuiltDate,            
            ReservedInBeacon,
            LoopApproved,
            LoopMELRADEXUser,
            HasTagToApprove,
            loopID,             //hidden field
            melradexLoopID,           //hidden field
            loopFromMELRADEX,         //hidden field
            SelectLoop,
            imageFlag
        };

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {

            if (disposing && (components != null)) {
                components.Dispose();
            }
          
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            loopSearchCompleteTimer = new System.Windows.Forms.Timer(this.components);
            loopGroupBox = new System.Windows.Forms.GroupBox();
            loopSearchInProgressLabel = new System.Windows.Forms.Label();
            loopDeselectAllButton = new System.Windows.Forms.Button();
            loopSelectAllButton = new System.Windows.Forms.Button();
            loopUnapproveSeletedButton = new System.Windows.Forms.Button();
            loopApproveSelectedButton = new System.Windows.Forms.Button();
            loopDataGridView = new System.Windows.Forms.DataGridView();
            searchFilterLoopGroupBox = new System.Windows.Forms.GroupBox();
            applyDateFilterCheckBox = new System.Windows.Forms.CheckBox();
            includeBeaconOnlyRowsNotInMELRADEX = new System.Windows.Forms.CheckBox();
            loopStopSearchButton = new System.Windows.Forms.Button();
            loopRunSearchButton = new System.Windows.Forms.Button();
            SelectLoop = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            LoopName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            LoopApproved = new System.Windows.Forms.DataGridViewTextBoxColumn();
            LoopProject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            LoopIFCDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            LoopConstructionDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            LoopAsBuiltDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ReservedInBeacon = new System.Windows.Forms.DataGridViewTextBoxColumn();
            LoopMELRADEXUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            HasTagToApprove = new System.Windows.Forms.DataGridViewTextBoxColumn();
            loopID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            melradexLoopID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            loopFromMELRADEX = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            imageFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            loopGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loopDataGridView)).BeginInit();
            this.searchFilterLoopGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // loopSearchCompleteTimer
            // 
            this.loopSearchCompleteTimer.Tick += new System.EventHandler(this.loopSearchCompleteTimer_Tick);
            // 
            // loopGroupBox
            // 
            loopGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            loopGroupBox.Controls.Add(loopSearchInProgressLabel);
            loopGroupBox.Controls.Add(loopDeselectAllButton);
            loopGroupBox.Controls.Add(loopSelectAllButton);
            loopGroupBox.Controls.Add(loopUnapproveSeletedButton);
            loopGroupBox.Controls.Add(loopApproveSelectedButton);
            loopGroupBox.Controls.Add(loopDataGridView);
            loopGroupBox.Location = new System.Drawing.Point(0, 0);
            loopGroupBox.Name = "loopGroupBox";
            loopGroupBox.Size = new System.Drawing.Size(669, 479);
            loopGroupBox.TabIndex = 25;
            loopGroupBox.TabStop = false;
            loopGroupBox.Text = "Loops";
            // 
            // loopSearchInProgressLabel
            // 
            loopSearchInProgressLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            loopSearchInProgressLabel.BackColor = System.Drawing.Color.SkyBlue;
            loopSearchInProgressLabel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            loopSearchInProgressLabel.Image = global::TagCheckerTool.Properties.Resources.Loader2;
            loopSearchInProgressLabel.Location = new System.Drawing.Point(301, 160);
            loopSearchInProgressLabel.Name = "loopSearchInProgressLabel";
            loopSearchInProgressLabel.Size = new System.Drawing.Size(68, 68);
            loopSearchInProgressLabel.TabIndex = 22;
            loopSearchInProgressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            loopSearchInProgressLabel.Visible = false;
            // 
            // loopDeselectAllButton
            // 
            loopDeselectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            loopDeselectAllButton.Location = new System.Drawing.Point(87, 449);
            loopDeselectAllButton.Name = "loopDeselectAllButton";
            loopDeselectAllButton.Size = new System.Drawing.Size(91, 24);
            loopDeselectAllButton.TabIndex = 14;
            loopDeselectAllButton.Text = "Deselect All";
            loopDeselectAllButton.UseVisualStyleBackColor = true;
            loopDeselectAllButton.Click += new System.EventHandler(this.loopDeselectAllButton_Click);
            // 
            // loopSelectAllButton
            // 
            loopSelectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            loopSelectAllButton.Location = new System.Drawing.Point(6, 449);
            loopSelectAllButton.Name = "loopSelectAllButton";
            loopSelectAllButton.Size = new System.Drawing.Size(75, 24);
            loopSelectAllButton.TabIndex = 12;
            loopSelectAllButton.Text = "Select All";
            loopSelectAllButton.UseVisualStyleBackColor = true;
            loopSelectAllButton.Click += new System.EventHandler(this.loopSelectAllButton_Click);
            // 
            // loopUnapproveSeletedButton
            // 
            loopUnapproveSeletedButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            loopUnapproveSeletedButton.Location = new System.Drawing.Point(542, 449);
            loopUnapproveSeletedButton.Name = "loopUnapproveSeletedButton";
            loopUnapproveSeletedButton.Size = new System.Drawing.Size(118, 24);
            loopUnapproveSeletedButton.TabIndex = 13;
            loopUnapproveSeletedButton.Text = "Unapprove selected";
            loopUnapproveSeletedButton.UseVisualStyleBackColor = true;
            loopUnapproveSeletedButton.Click += new System.EventHandler(this.loopUnapproveSeletedButton_Click);
            // 
            // loopApproveSelectedButton
            // 
            loopApproveSelectedButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            loopApproveSelectedButton.Location = new System.Drawing.Point(427, 449);
            loopApproveSelectedButton.Name = "loopApproveSelectedButton";
            loopApproveSelectedButton.Size = new System.Drawing.Size(109, 24);
            loopApproveSelectedButton.TabIndex = 11;
            loopApproveSelectedButton.Text = "Approve Selected";
            loopApproveSelectedButton.UseVisualStyleBackColor = true;
            loopApproveSelectedButton.Click += new System.EventHandler(this.loopApproveSelectedButton_Click);
            // 
            // loopDataGridView
            // 
            this.loopDataGridView.AllowUserToAddRows = false;
            this.loopDataGridView.AllowUserToDeleteRows = false;
            this.loopDataGridView.AllowUserToResizeRows = false;
            loopDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            loopDataGridView.BackgroundColor = System.Drawing.Color.White;
            loopDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            loopDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SelectLoop,
            this.LoopName,
            this.LoopApproved,
            this.LoopProject,
            this.LoopIFCDate,
            this.LoopConstructionDate,
            this.LoopAsBuiltDate,
            this.ReservedInBeacon,
            this.LoopMELRADEXUser,
            this.HasTagToApprove,
            this.loopID,
            this.melradexLoopID,
            this.loopFromMELRADEX,
            this.imageFlag});
            loopDataGridView.Location = new System.Drawing.Point(0, 19);
            loopDataGridView.Name = "loopDataGridView";
            loopDataGridView.Size = new System.Drawing.Size(665, 424);
            loopDataGridView.TabIndex = 10;
            this.loopDataGridView.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.loopDataGridView_RowPostPaint);
            this.loopDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.loopDataGridView_CellClick);
            // 
            // searchFilterLoopGroupBox
            // 
            this.searchFilterLoopGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.searchFilterLoopGroupBox.Controls.Add(applyDateFilterCheckBox);
            this.searchFilterLoopGroupBox.Controls.Add(includeBeaconOnlyRowsNotInMELRADEX);
            this.searchFilterLoopGroupBox.Controls.Add(loopStopSearchButton);
            this.searchFilterLoopGroupBox.Controls.Add(loopRunSearchButton);
            this.searchFilterLoopGroupBox.Location = new System.Drawing.Point(672, 0);
            this.searchFilterLoopGroupBox.Name = "searchFilterLoopGroupBox";
            this.searchFilterLoopGroupBox.Size = new System.Drawing.Size(216, 479);
            this.searchFilterLoopGroupBox.TabIndex = 26;
            this.searchFilterLoopGroupBox.TabStop = false;
            this.searchFilterLoopGroupBox.Text = "Search Filter";
            // 
            // applyDateFilterCheckBox
            // 
            this.applyDateFilterCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.applyDateFilterCheckBox.AutoSize = true;
            this.applyDateFilterCheckBox.Location = new System.Drawing.Point(7, 402);
            this.applyDateFilterCheckBox.Name = "applyDateFilterCheckBox";
            this.applyDateFilterCheckBox.Size = new System.Drawing.Size(103, 17);
            this.applyDateFilterCheckBox.TabIndex = 100;
            this.applyDateFilterCheckBox.Text = "Apply Date Filter";
            this.applyDateFilterCheckBox.UseVisualStyleBackColor = true;
            this.applyDateFilterCheckBox.CheckedChanged += new System.EventHandler(this.applyDateFilterCheckBox_CheckedChanged);
            // 
            // includeBeaconOnlyRowsNotInMELRADEX
            // 
            this.includeBeaconOnlyRowsNotInMELRADEX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.includeBeaconOnlyRowsNotInMELRADEX.AutoSize = true;
            this.includeBeaconOnlyRowsNotInMELRADEX.Location = new System.Drawing.Point(7, 425);
            this.includeBeaconOnlyRowsNotInMELRADEX.Name = "includeBeaconOnlyRowsNotInMELRADEX";
            this.includeBeaconOnlyRowsNotInMELRADEX.Size = new System.Drawing.Size(175, 17);
            this.includeBeaconOnlyRowsNotInMELRADEX.TabIndex = 13;
            this.includeBeaconOnlyRowsNotInMELRADEX.Text = "Include Beacon rows not in MELRADEX";
            this.includeBeaconOnlyRowsNotInMELRADEX.UseVisualStyleBackColor = true;
            // 
            // loopStopSearchButton
            // 
            this.loopStopSearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.loopStopSearchButton.Location = new System.Drawing.Point(110, 448);
            this.loopStopSearchButton.Name = "loopStopSearchButton";
            this.loopStopSearchButton.Size = new System.Drawing.Size(100, 25);
            this.loopStopSearchButton.TabIndex = 12;
            this.loopStopSearchButton.Text = "Stop Search";
            this.loopStopSearchButton.UseVisualStyleBackColor = true;
            this.loopStopSearchButton.Click += new System.EventHandler(this.loopStopSearchButton_Click);
            // 
            // loopRunSearchButton
            // 
            this.loopRunSearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.loopRunSearchButton.Location = new System.Drawing.Point(6, 448);
            this.loopRunSearchButton.Name = "loopRunSearchButton";
            this.loopRunSearchButton.Size = new System.Drawing.Size(100, 25);
            this.loopRunSearchButton.TabIndex = 10;
            this.loopRunSearchButton.Text = "Run Search";
            this.loopRunSearchButton.UseVisualStyleBackColor = true;
            this.loopRunSearchButton.Click += new System.EventHandler(this.loopRunSearchButton_Click);
            // 
            // SelectLoop
            // 
            this.SelectLoop.HeaderText = "";
            this.SelectLoop.Name = "SelectLoop";
            // 
            // LoopName
            // 
            this.LoopName.HeaderText = "Loop Name";
            this.LoopName.Name = "LoopName";
            this.LoopName.ReadOnly = true;
            // 
            // LoopApproved
            // 
            this.LoopApproved.HeaderText = "Approved";
            this.LoopApproved.Name = "LoopApproved";
            this.LoopApproved.ReadOnly = true;
            this.LoopApproved.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.LoopApproved.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // LoopProject
            // 
            this.LoopProject.HeaderText = "Project";
            this.LoopProject.Name = "LoopProject";
            this.LoopProject.ReadOnly = true;
            // 
            // LoopIFCDate
            // 
            this.LoopIFCDate.HeaderText = "IFC Date";
            this.LoopIFCDate.Name = "LoopIFCDate";
            // 
            // LoopConstructionDate
            // 
            this.LoopConstructionDate.HeaderText = "Construction Date";
            this.LoopConstructionDate.Name = "LoopConstructionDate";
            // 
            // LoopAsBuiltDate
            // 
            this.LoopAsBuiltDate.HeaderText = "As-Built Date";
            this.LoopAsBuiltDate.Name = "LoopAsBuiltDate";
            // 
            // ReservedInBeacon
            // 
            this.ReservedInBeacon.HeaderText = "Reserved In Beacon";
            this.ReservedInBeacon.Name = "ReservedInBeacon";
            this.ReservedInBeacon.ReadOnly = true;
            // 
            // LoopMELRADEXUser
            // 
            this.LoopMELRADEXUser.HeaderText = "MELRADEX User";
            this.LoopMELRADEXUser.Name = "LoopMELRADEXUser";
            this.LoopMELRADEXUser.ReadOnly = true;
            // 
            // HasTagToApprove
            // 
            this.HasTagToApprove.HeaderText = "Tags to Approve";
            this.HasTagToApprove.Name = "HasTagToApprove";
            this.HasTagToApprove.ReadOnly = true;
            this.HasTagToApprove.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // loopID
            // 
            this.loopID.HeaderText = "Loop ID";
            this.loopID.Name = "loopID";
            this.loopID.ReadOnly = true;
            this.loopID.Visible = false;
            // 
            // melradexLoopID
            // 
            this.melradexLoopID.HeaderText = "MELRADEX Loop ID";
            this.melradexLoopID.Name = "melradexLoopID";
            this.melradexLoopID.ReadOnly = true;
            this.melradexLoopID.Visible = false;
            // 
            // loopFromMELRADEX
            // 
            this.loopFromMELRADEX.HeaderText = "From MELRADEX";
            this.loopFromMELRADEX.Name = "loopFromMELRADEX";
            this.loopFromMELRADEX.ReadOnly = true;
            this.loopFromMELRADEX.Visible = false;
            // 
            // imageFlag
            // 
            this.imageFlag.HeaderText = "Image Flag";
            this.imageFlag.Name = "imageFlag";
            this.imageFlag.ReadOnly = true;
            this.imageFlag.Visible = false;
            // 
            // LoopApprovalUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.searchFilterLoopGroupBox);
            this.Controls.Add(loopGroupBox);
            this.Name = "LoopApprovalUserControl";
            this.Size = new System.Drawing.Size(890, 480);
            loopGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.loopDataGridView)).EndInit();
            this.searchFilterLoopGroupBox.ResumeLayout(false);
            this.searchFilterLoopGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion        
    }
}
#pragma warning restore 1591
