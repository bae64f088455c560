namespace TagCheckerTool
{
    partial class frmTags
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTags));
            this.txtUDF = new System.Windows.Forms.TextBox();
            this.cmdStop = new System.Windows.Forms.Button();
            this.cmdReport = new System.Windows.Forms.Button();
            this.cboTargetProject = new System.Windows.Forms.ComboBox();
            this.cmdGetTags = new System.Windows.Forms.Button();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.cboSourceProject = new System.Windows.Forms.ComboBox();
            this.cmdRemove = new System.Windows.Forms.Button();
            this.cmdAdd = new System.Windows.Forms.Button();
            this.cmdRemoveAll = new System.Windows.Forms.Button();
            this.lstTarget = new System.Windows.Forms.ListBox();
            this.lstSource = new System.Windows.Forms.ListBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.lblTargetTagID = new System.Windows.Forms.Label();
            this.lblTargetTagNo = new System.Windows.Forms.Label();
            this.lblTargetRevNo = new System.Windows.Forms.Label();
            this.lblTargetSpecForm = new System.Windows.Forms.Label();
            this.lblSourceSpecForm = new System.Windows.Forms.Label();
            this.shpTargetRectangle = new System.Windows.Forms.Label();
            this.lblTargetProject = new System.Windows.Forms.Label();
            this.lblTarget = new System.Windows.Forms.Label();
            this.lblSourceTagCount = new System.Windows.Forms.Label();
            this.shpSourceRectangle = new System.Windows.Forms.Label();
            this.lblSource = new System.Windows.Forms.Label();
            this.lblFilter = new System.Windows.Forms.Label();
            this.lblSourceProject = new System.Windows.Forms.Label();
            this.lblTargetTagCount = new System.Windows.Forms.Label();
            this.lblSourceRevNo = new System.Windows.Forms.Label();
            this.lblSourceTagNo = new System.Windows.Forms.Label();
            this.lblSourceTagID = new System.Windows.Forms.Label();
            this.MainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.mnuFile = new System.Windows.Forms.MenuItem();
            this.mnuFileClose = new System.Windows.Forms.MenuItem();
            this.mnuSettings = new System.Windows.Forms.MenuItem();
            this.mnuSettingsShowStatus = new System.Windows.Forms.MenuItem();
            this.mnuSettingsClearDuplicates = new System.Windows.Forms.MenuItem();
            this.mnuDiv1 = new System.Windows.Forms.MenuItem();
            this.mnuMergeRevNo = new System.Windows.Forms.MenuItem();
            this.mnuMergeRevID = new System.Windows.Forms.MenuItem();
            this.mnuHelp = new System.Windows.Forms.MenuItem();
            this.mnuHelpManual = new System.Windows.Forms.MenuItem();
            this.mnuHelpAbout = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // txtUDF
            // 
            this.txtUDF.BackColor = System.Drawing.SystemColors.Window;
            this.txtUDF.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtUDF.Location = new System.Drawing.Point(178, 121);
            this.txtUDF.Name = "txtUDF";
            this.txtUDF.Size = new System.Drawing.Size(130, 20);
            this.txtUDF.TabIndex = 26;
            // 
            // cmdStop
            // 
            this.cmdStop.BackColor = System.Drawing.SystemColors.Control;
            this.cmdStop.Enabled = false;
            this.cmdStop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdStop.Image = ((System.Drawing.Image)(resources.GetObject("cmdStop.Image")));
            this.cmdStop.Location = new System.Drawing.Point(558, 437);
            this.cmdStop.Name = "cmdStop";
            this.cmdStop.Size = new System.Drawing.Size(98, 25);
            this.cmdStop.TabIndex = 25;
            this.cmdStop.UseVisualStyleBackColor = false;
            this.cmdStop.Click += new System.EventHandler(this.cmdStop_Click);
            // 
            // cmdReport
            // 
            this.cmdReport.BackColor = System.Drawing.SystemColors.Control;
            this.cmdReport.Enabled = false;
            this.cmdReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdReport.Image = ((System.Drawing.Image)(resources.GetObject("cmdReport.Image")));
            this.cmdReport.Location = new System.Drawing.Point(558, 396);
            this.cmdReport.Name = "cmdReport";
            this.cmdReport.Size = new System.Drawing.Size(98, 25);
            this.cmdReport.TabIndex = 24;
            this.cmdReport.UseVisualStyleBackColor = false;
            this.cmdReport.Click += new System.EventHandler(this.cmdReport_Click);
            // 
            // cboTargetProject
            // 
            this.cboTargetProject.BackColor = System.Drawing.SystemColors.Window;
            this.cboTargetProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTargetProject.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboTargetProject.Location = new System.Drawing.Point(841, 49);
            this.cboTargetProject.Name = "cboTargetProject";
            this.cboTargetProject.Size = new System.Drawing.Size(260, 21);
            this.cboTargetProject.TabIndex = 16;
            this.cboTargetProject.TextChanged += new System.EventHandler(this.cboTargetProject_TextChanged);
            // 
            // cmdGetTags
            // 
            this.cmdGetTags.BackColor = System.Drawing.SystemColors.Control;
            this.cmdGetTags.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdGetTags.Location = new System.Drawing.Point(178, 154);
            this.cmdGetTags.Name = "cmdGetTags";
            this.cmdGetTags.Size = new System.Drawing.Size(130, 25);
            this.cmdGetTags.TabIndex = 13;
            this.cmdGetTags.Text = "Get Tags";
            this.cmdGetTags.UseVisualStyleBackColor = false;
            this.cmdGetTags.Click += new System.EventHandler(this.cmdGetTags_Click);
            // 
            // txtFilter
            // 
            this.txtFilter.BackColor = System.Drawing.SystemColors.Window;
            this.txtFilter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtFilter.Location = new System.Drawing.Point(178, 81);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(130, 20);
            this.txtFilter.TabIndex = 12;
            this.txtFilter.Click += new System.EventHandler(this.txtFilter_Click);
            this.txtFilter.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txtFilter_MouseClick);
            // 
            // cboSourceProject
            // 
            this.cboSourceProject.BackColor = System.Drawing.SystemColors.Window;
            this.cboSourceProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSourceProject.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboSourceProject.Location = new System.Drawing.Point(178, 49);
            this.cboSourceProject.Name = "cboSourceProject";
            this.cboSourceProject.Size = new System.Drawing.Size(260, 21);
            this.cboSourceProject.TabIndex = 9;
            this.cboSourceProject.SelectedIndexChanged += new System.EventHandler(this.cboSourceProject_SelectedIndexChanged);
            // 
            // cmdRemove
            // 
            this.cmdRemove.BackColor = System.Drawing.SystemColors.Control;
            this.cmdRemove.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdRemove.Image = ((System.Drawing.Image)(resources.GetObject("cmdRemove.Image")));
            this.cmdRemove.Location = new System.Drawing.Point(558, 258);
            this.cmdRemove.Name = "cmdRemove";
            this.cmdRemove.Size = new System.Drawing.Size(98, 25);
            this.cmdRemove.TabIndex = 7;
            this.cmdRemove.UseVisualStyleBackColor = false;
            this.cmdRemove.Click += new System.EventHandler(this.cmdRemove_Click);
            // 
            // cmdAdd
            // 
            this.cmdAdd.BackColor = System.Drawing.SystemColors.Control;
            this.cmdAdd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdAdd.Image = ((System.Drawing.Image)(resources.GetObject("cmdAdd.Image")));
            this.cmdAdd.Location = new System.Drawing.Point(558, 227);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Size = new System.Drawing.Size(98, 25);
            this.cmdAdd.TabIndex = 6;
            this.cmdAdd.UseVisualStyleBackColor = false;
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            // 
            // cmdRemoveAll
            // 
            this.cmdRemoveAll.BackColor = System.Drawing.SystemColors.Control;
            this.cmdRemoveAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdRemoveAll.Image = ((System.Drawing.Image)(resources.GetObject("cmdRemoveAll.Image")));
            this.cmdRemoveAll.Location = new System.Drawing.Point(558, 315);
            this.cmdRemoveAll.Name = "cmdRemoveAll";
            this.cmdRemoveAll.Size = new System.Drawing.Size(98, 25);
            this.cmdRemoveAll.TabIndex = 2;
            this.cmdRemoveAll.UseVisualStyleBackColor = false;
            this.cmdRemoveAll.Click += new System.EventHandler(this.cmdRemoveAll_Click);
            // 
            // lstTarget
            // 
            this.lstTarget.BackColor = System.Drawing.SystemColors.Window;
            this.lstTarget.Font = new System.Drawing.Font("Lucida Console", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lstTarget.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstTarget.ItemHeight = 12;
            this.lstTarget.Location = new System.Drawing.Point(671, 210);
            this.lstTarget.Name = "lstTarget";
            this.lstTarget.Size = new System.Drawing.Size(536, 460);
            this.lstTarget.Sorted = true;
            this.lstTarget.TabIndex = 1;
            // 
            // lstSource
            // 
            this.lstSource.BackColor = System.Drawing.SystemColors.Window;
            this.lstSource.ColumnWidth = 134;
            this.lstSource.Font = new System.Drawing.Font("Lucida Console", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstSource.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstSource.ItemHeight = 12;
            this.lstSource.Location = new System.Drawing.Point(8, 210);
            this.lstSource.Name = "lstSource";
            this.lstSource.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstSource.Size = new System.Drawing.Size(536, 460);
            this.lstSource.TabIndex = 0;
            // 
            // Label1
            // 
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label1.Location = new System.Drawing.Point(57, 125);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(114, 17);
            this.Label1.TabIndex = 27;
            this.Label1.Text = "UDF_C131: ";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblTargetTagID
            // 
            this.lblTargetTagID.BackColor = System.Drawing.SystemColors.Control;
            this.lblTargetTagID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblTargetTagID.ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);
            this.lblTargetTagID.Location = new System.Drawing.Point(1141, 194);
            this.lblTargetTagID.Name = "lblTargetTagID";
            this.lblTargetTagID.Size = new System.Drawing.Size(41, 17);
            this.lblTargetTagID.TabIndex = 23;
            this.lblTargetTagID.Text = "Tag ID";
            this.lblTargetTagID.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblTargetTagNo
            // 
            this.lblTargetTagNo.BackColor = System.Drawing.SystemColors.Control;
            this.lblTargetTagNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblTargetTagNo.ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);
            this.lblTargetTagNo.Location = new System.Drawing.Point(712, 194);
            this.lblTargetTagNo.Name = "lblTargetTagNo";
            this.lblTargetTagNo.Size = new System.Drawing.Size(66, 17);
            this.lblTargetTagNo.TabIndex = 22;
            this.lblTargetTagNo.Text = "Tag Name";
            this.lblTargetTagNo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblTargetRevNo
            // 
            this.lblTargetRevNo.BackColor = System.Drawing.SystemColors.Control;
            this.lblTargetRevNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblTargetRevNo.ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);
            this.lblTargetRevNo.Location = new System.Drawing.Point(922, 194);
            this.lblTargetRevNo.Name = "lblTargetRevNo";
            this.lblTargetRevNo.Size = new System.Drawing.Size(41, 17);
            this.lblTargetRevNo.TabIndex = 21;
            this.lblTargetRevNo.Text = "Rev";
            this.lblTargetRevNo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblTargetSpecForm
            // 
            this.lblTargetSpecForm.BackColor = System.Drawing.SystemColors.Control;
            this.lblTargetSpecForm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblTargetSpecForm.ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);
            this.lblTargetSpecForm.Location = new System.Drawing.Point(979, 194);
            this.lblTargetSpecForm.Name = "lblTargetSpecForm";
            this.lblTargetSpecForm.Size = new System.Drawing.Size(66, 17);
            this.lblTargetSpecForm.TabIndex = 20;
            this.lblTargetSpecForm.Text = "Spec Form";
            this.lblTargetSpecForm.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblSourceSpecForm
            // 
            this.lblSourceSpecForm.BackColor = System.Drawing.SystemColors.Control;
            this.lblSourceSpecForm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSourceSpecForm.ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);
            this.lblSourceSpecForm.Location = new System.Drawing.Point(316, 194);
            this.lblSourceSpecForm.Name = "lblSourceSpecForm";
            this.lblSourceSpecForm.Size = new System.Drawing.Size(66, 17);
            this.lblSourceSpecForm.TabIndex = 19;
            this.lblSourceSpecForm.Text = "Spec Form";
            this.lblSourceSpecForm.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // shpTargetRectangle
            // 
            this.shpTargetRectangle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.shpTargetRectangle.Location = new System.Drawing.Point(671, 32);
            this.shpTargetRectangle.Name = "shpTargetRectangle";
            this.shpTargetRectangle.Size = new System.Drawing.Size(535, 155);
            this.shpTargetRectangle.TabIndex = 28;
            // 
            // lblTargetProject
            // 
            this.lblTargetProject.BackColor = System.Drawing.SystemColors.Control;
            this.lblTargetProject.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblTargetProject.Location = new System.Drawing.Point(760, 53);
            this.lblTargetProject.Name = "lblTargetProject";
            this.lblTargetProject.Size = new System.Drawing.Size(74, 17);
            this.lblTargetProject.TabIndex = 18;
            this.lblTargetProject.Text = "Project: ";
            this.lblTargetProject.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblTarget
            // 
            this.lblTarget.BackColor = System.Drawing.SystemColors.Control;
            this.lblTarget.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblTarget.ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);
            this.lblTarget.Location = new System.Drawing.Point(874, 8);
            this.lblTarget.Name = "lblTarget";
            this.lblTarget.Size = new System.Drawing.Size(130, 25);
            this.lblTarget.TabIndex = 17;
            this.lblTarget.Text = "TARGET";
            this.lblTarget.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblSourceTagCount
            // 
            this.lblSourceTagCount.BackColor = System.Drawing.SystemColors.Control;
            this.lblSourceTagCount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSourceTagCount.Location = new System.Drawing.Point(16, 696);
            this.lblSourceTagCount.Name = "lblSourceTagCount";
            this.lblSourceTagCount.Size = new System.Drawing.Size(470, 17);
            this.lblSourceTagCount.TabIndex = 15;
            this.lblSourceTagCount.Text = "0 tags in the Source list.";
            // 
            // shpSourceRectangle
            // 
            this.shpSourceRectangle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.shpSourceRectangle.Location = new System.Drawing.Point(8, 32);
            this.shpSourceRectangle.Name = "shpSourceRectangle";
            this.shpSourceRectangle.Size = new System.Drawing.Size(535, 155);
            this.shpSourceRectangle.TabIndex = 29;
            // 
            // lblSource
            // 
            this.lblSource.BackColor = System.Drawing.SystemColors.Control;
            this.lblSource.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSource.ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);
            this.lblSource.Location = new System.Drawing.Point(202, 8);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(130, 25);
            this.lblSource.TabIndex = 14;
            this.lblSource.Text = "SOURCE";
            this.lblSource.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblFilter
            // 
            this.lblFilter.BackColor = System.Drawing.SystemColors.Control;
            this.lblFilter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFilter.Location = new System.Drawing.Point(57, 85);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(114, 17);
            this.lblFilter.TabIndex = 11;
            this.lblFilter.Text = "Tag Name Filter: ";
            this.lblFilter.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblSourceProject
            // 
            this.lblSourceProject.BackColor = System.Drawing.SystemColors.Control;
            this.lblSourceProject.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSourceProject.Location = new System.Drawing.Point(97, 53);
            this.lblSourceProject.Name = "lblSourceProject";
            this.lblSourceProject.Size = new System.Drawing.Size(74, 17);
            this.lblSourceProject.TabIndex = 10;
            this.lblSourceProject.Text = "Project: ";
            this.lblSourceProject.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblTargetTagCount
            // 
            this.lblTargetTagCount.BackColor = System.Drawing.SystemColors.Control;
            this.lblTargetTagCount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblTargetTagCount.Location = new System.Drawing.Point(680, 696);
            this.lblTargetTagCount.Name = "lblTargetTagCount";
            this.lblTargetTagCount.Size = new System.Drawing.Size(470, 17);
            this.lblTargetTagCount.TabIndex = 8;
            this.lblTargetTagCount.Text = "0 tags in the Target list.";
            // 
            // lblSourceRevNo
            // 
            this.lblSourceRevNo.BackColor = System.Drawing.SystemColors.Control;
            this.lblSourceRevNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSourceRevNo.ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);
            this.lblSourceRevNo.Location = new System.Drawing.Point(259, 194);
            this.lblSourceRevNo.Name = "lblSourceRevNo";
            this.lblSourceRevNo.Size = new System.Drawing.Size(41, 17);
            this.lblSourceRevNo.TabIndex = 5;
            this.lblSourceRevNo.Text = "Rev";
            this.lblSourceRevNo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblSourceTagNo
            // 
            this.lblSourceTagNo.BackColor = System.Drawing.SystemColors.Control;
            this.lblSourceTagNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSourceTagNo.ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);
            this.lblSourceTagNo.Location = new System.Drawing.Point(49, 194);
            this.lblSourceTagNo.Name = "lblSourceTagNo";
            this.lblSourceTagNo.Size = new System.Drawing.Size(66, 17);
            this.lblSourceTagNo.TabIndex = 4;
            this.lblSourceTagNo.Text = "Tag Name";
            this.lblSourceTagNo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblSourceTagID
            // 
            this.lblSourceTagID.BackColor = System.Drawing.SystemColors.Control;
            this.lblSourceTagID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSourceTagID.ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);
            this.lblSourceTagID.Location = new System.Drawing.Point(477, 194);
            this.lblSourceTagID.Name = "lblSourceTagID";
            this.lblSourceTagID.Size = new System.Drawing.Size(41, 17);
            this.lblSourceTagID.TabIndex = 3;
            this.lblSourceTagID.Text = "Tag ID";
            this.lblSourceTagID.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // MainMenu1
            // 
            this.MainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuFile,
                this.mnuSettings,
                this.mnuHelp});
            // 
            // mnuFile
            // 
            this.mnuFile.Index = 0;
            this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuFileClose});
            this.mnuFile.Text = "File";
            // 
            // mnuFileClose
            // 
            this.mnuFileClose.Index = 0;
            this.mnuFileClose.Text = "Close";
            this.mnuFileClose.Click += new System.EventHandler(this.mnuFileClose_Click);
            // 
            // mnuSettings
            // 
            this.mnuSettings.Index = 1;
            this.mnuSettings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuSettingsShowStatus,
                this.mnuSettingsClearDuplicates,
                this.mnuDiv1,
                this.mnuMergeRevNo,
                this.mnuMergeRevID});
            this.mnuSettings.Text = "Settings";
            // 
            // mnuSettingsShowStatus
            // 
            this.mnuSettingsShowStatus.Checked = true;
            this.mnuSettingsShowStatus.Index = 0;
            this.mnuSettingsShowStatus.Text = "Show Status window";
            this.mnuSettingsShowStatus.Visible = false;
            this.mnuSettingsShowStatus.Click += new System.EventHandler(this.mnuSettingsShowStatus_Click);
            // 
            // mnuSettingsClearDuplicates
            // 
            this.mnuSettingsClearDuplicates.Index = 1;
            this.mnuSettingsClearDuplicates.Text = "ClearDuplicateCells";
            this.mnuSettingsClearDuplicates.Click += new System.EventHandler(this.mnuSettingsClearDuplicates_Click);
            // 
            // mnuDiv1
            // 
            this.mnuDiv1.Index = 2;
            this.mnuDiv1.Text = "-";
            // 
            // mnuMergeRevNo
            // 
            this.mnuMergeRevNo.Checked = true;
            this.mnuMergeRevNo.Index = 3;
            this.mnuMergeRevNo.Text = "Merge By RevNo";
            this.mnuMergeRevNo.Click += new System.EventHandler(this.mnuMergeRevNo_Click);
            // 
            // mnuMergeRevID
            // 
            this.mnuMergeRevID.Enabled = false;
            this.mnuMergeRevID.Index = 4;
            this.mnuMergeRevID.Text = "Merge By RevID";
            this.mnuMergeRevID.Click += new System.EventHandler(this.mnuMergeRevID_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.Index = 2;
            this.mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuHelpManual,
                this.mnuHelpAbout});
            this.mnuHelp.Text = "Help";
            // 
            // mnuHelpManual
            // 
            this.mnuHelpManual.Index = 0;
            this.mnuHelpManual.Text = "Help Manual";
            this.mnuHelpManual.Click += new System.EventHandler(this.mnuHelpManual_Click);
            // 
            // mnuHelpAbout
            // 
            this.mnuHelpAbout.Index = 1;
            this.mnuHelpAbout.Text = "About";
            this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
            // 
            // frmTags
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1172, 673);
            this.Controls.Add(this.txtUDF);
            this.Controls.Add(this.cmdStop);
            this.Controls.Add(this.cmdReport);
            this.Controls.Add(this.cboTargetProject);
            this.Controls.Add(this.cmdGetTags);
            this.Controls.Add(this.txtFilter);
            this.Controls.Add(this.cboSourceProject);
            this.Controls.Add(this.cmdRemove);
            this.Controls.Add(this.cmdAdd);
            this.Controls.Add(this.cmdRemoveAll);
            this.Controls.Add(this.lstTarget);
            this.Controls.Add(this.lstSource);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.lblTargetTagID);
            this.Controls.Add(this.lblTargetTagNo);
            this.Controls.Add(this.lblTargetRevNo);
            this.Controls.Add(this.lblTargetSpecForm);
            this.Controls.Add(this.lblSourceSpecForm);
            this.Controls.Add(this.shpTargetRectangle);
            this.Controls.Add(this.lblTargetProject);
            this.Controls.Add(this.lblTarget);
            this.Controls.Add(this.lblSourceTagCount);
            this.Controls.Add(this.shpSourceRectangle);
            this.Controls.Add(this.lblSource);
            this.Controls.Add(this.lblFilter);
            this.Controls.Add(this.lblSourceProject);
            this.Controls.Add(this.lblTargetTagCount);
            this.Controls.Add(this.lblSourceRevNo);
            this.Controls.Add(this.lblSourceTagNo);
            this.Controls.Add(this.lblSourceTagID);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.MainMenu1;
            this.Name = "frmTags";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Tags";
            this.Load += new System.EventHandler(this.frmTags_Load);
            this.Activated += new System.EventHandler(this.frmTags_Activated);
            this.Resize += new System.EventHandler(this.frmTags_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtUDF;
        private System.Windows.Forms.Button cmdStop;
        private System.Windows.Forms.Button cmdReport;
        private System.Windows.Forms.ComboBox cboTargetProject;
        private System.Windows.Forms.Button cmdGetTags;
        private System.Windows.Forms.TextBox txtFilter;
        private System.Windows.Forms.ComboBox cboSourceProject;
        private System.Windows.Forms.Button cmdRemove;
        private System.Windows.Forms.Button cmdAdd;
        private System.Windows.Forms.Button cmdRemoveAll;
        private System.Windows.Forms.ListBox lstTarget;
        private System.Windows.Forms.ListBox lstSource;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.Label lblTargetTagID;
        private System.Windows.Forms.Label lblTargetTagNo;
        private System.Windows.Forms.Label lblTargetRevNo;
        private System.Windows.Forms.Label lblTargetSpecForm;
        private System.Windows.Forms.Label lblSourceSpecForm;
        private System.Windows.Forms.Label shpTargetRectangle;
        private System.Windows.Forms.Label lblTargetProject;
        private System.Windows.Forms.Label lblTarget;
        private System.Windows.Forms.Label lblSourceTagCount;
        private System.Windows.Forms.Label shpSourceRectangle;
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.Label lblSourceProject;
        private System.Windows.Forms.Label lblTargetTagCount;
        private System.Windows.Forms.Label lblSourceRevNo;
        private System.Windows.Forms.Label lblSourceTagNo;
        private System.Windows.Forms.Label lblSourceTagID;
        private System.Windows.Forms.MainMenu MainMenu1;
        private System.Windows.Forms.MenuItem mnuFile;
        private System.Windows.Forms.MenuItem mnuFileClose;
        private System.Windows.Forms.MenuItem mnuSettings;
        private System.Windows.Forms.MenuItem mnuSettingsShowStatus;
        private System.Windows.Forms.MenuItem mnuSettingsClearDuplicates;
        private System.Windows.Forms.MenuItem mnuDiv1;
        private System.Windows.Forms.MenuItem mnuMergeRevNo;
        private System.Windows.Forms.MenuItem mnuMergeRevID;
        private System.Windows.Forms.MenuItem mnuHelp;
        private System.Windows.Forms.MenuItem mnuHelpManual;
        private System.Windows.Forms.MenuItem mnuHelpAbout;
    }
}
