namespace TagCheckerTool
{
    partial class PanelTagTypesUserControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tabTaskTypes = new System.Windows.Forms.TabControl();
            this.pageInstrument = new System.Windows.Forms.TabPage();
            this.buttonTagCodesRemove = new System.Windows.Forms.Button();
            this.buttonTagCodesApprove = new System.Windows.Forms.Button();
            this.buttonTagCodesDeselectAll = new System.Windows.Forms.Button();
            this.buttonTagCodesSelectAll = new System.Windows.Forms.Button();
            this.checkShowMELRADEXTagCodes = new System.Windows.Forms.CheckBox();
            this.listTagCodes = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.pageLoop = new System.Windows.Forms.TabPage();
            this.splitLoop = new System.Windows.Forms.SplitContainer();
            this.buttonLoopMeasureVariableRemove = new System.Windows.Forms.Button();
            this.buttonLoopMeasureVariableApprove = new System.Windows.Forms.Button();
            this.buttonLoopMeasureVariableDeselectAll = new System.Windows.Forms.Button();
            this.buttonLoopMeasureVariableSelectAll = new System.Windows.Forms.Button();
            this.checkShowSPILLoopMeasureVariableCodes = new System.Windows.Forms.CheckBox();
            this.listLoopMeasureVariable = new System.Windows.Forms.ListView();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonLoopFunctionIDRemove = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonLoopFunctionIDApprove = new System.Windows.Forms.Button();
            this.listLoopFunctionID = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.buttonLoopFunctionIDDeselectAll = new System.Windows.Forms.Button();
            this.checkShowMELRADEXLoopFunctionIDCodes = new System.Windows.Forms.CheckBox();
            this.buttonLoopFunctionIDSelectAll = new System.Windows.Forms.Button();
            this.pagePanel = new System.Windows.Forms.TabPage();
            this.textDescription = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.listPanelEquipmentCodes = new System.Windows.Forms.ListView();
            this.columnCode = new System.Windows.Forms.ColumnHeader();
            this.columnDescription = new System.Windows.Forms.ColumnHeader();
            this.columnState = new System.Windows.Forms.ColumnHeader();
            this.columnMELRADEXUser = new System.Windows.Forms.ColumnHeader();
            this.columnMELRADEXChangeDate = new System.Windows.Forms.ColumnHeader();
            this.buttonImportEquipmentCodes = new System.Windows.Forms.Button();
            this.buttonRemoveEquipmentCodes = new System.Windows.Forms.Button();
            this.buttonAddEquipmentCode = new System.Windows.Forms.Button();
            this.textNewCode = new System.Windows.Forms.TextBox();
            this.NewCodeLabel = new System.Windows.Forms.Label();
            this.ValidEquipmentCodesLabel = new System.Windows.Forms.Label();
            this.dialogImportEquipmentCodes = new System.Windows.Forms.OpenFileDialog();
            this.tabTaskTypes.SuspendLayout();
            this.pageInstrument.SuspendLayout();
            this.pageLoop.SuspendLayout();
            this.splitLoop.Panel1.SuspendLayout();
            this.splitLoop.Panel2.SuspendLayout();
            this.splitLoop.SuspendLayout();
            this.pagePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabTaskTypes
            // 
            this.tabTaskTypes.Controls.Add(this.pageInstrument);
            this.tabTaskTypes.Controls.Add(this.pageLoop);
            this.tabTaskTypes.Controls.Add(this.pagePanel);
            this.tabTaskTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabTaskTypes.Location = new System.Drawing.Point(0, 0);
            this.tabTaskTypes.Name = "tabTaskTypes";
            this.tabTaskTypes.SelectedIndex = 0;
            this.tabTaskTypes.Size = new System.Drawing.Size(718, 501);
            this.tabTaskTypes.TabIndex = 0;
            // 
            // pageInstrument
            // 
            this.pageInstrument.Controls.Add(this.buttonTagCodesRemove);
            this.pageInstrument.Controls.Add(this.buttonTagCodesApprove);
            this.pageInstrument.Controls.Add(this.buttonTagCodesDeselectAll);
            this.pageInstrument.Controls.Add(this.buttonTagCodesSelectAll);
            this.pageInstrument.Controls.Add(this.checkShowMELRADEXTagCodes);
            this.pageInstrument.Controls.Add(this.listTagCodes);
            this.pageInstrument.Controls.Add(this.label2);
            this.pageInstrument.Location = new System.Drawing.Point(4, 22);
            this.pageInstrument.Name = "pageInstrument";
            this.pageInstrument.Padding = new System.Windows.Forms.Padding(3);
            this.pageInstrument.Size = new System.Drawing.Size(710, 475);
            this.pageInstrument.TabIndex = 1;
            this.pageInstrument.Text = "Instrument";
            this.pageInstrument.UseVisualStyleBackColor = true;
            // 
            // buttonTagCodesRemove
            // 
            this.buttonTagCodesRemove.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonTagCodesRemove.Enabled = false;
            this.buttonTagCodesRemove.Location = new System.Drawing.Point(585, 446);
            this.buttonTagCodesRemove.Name = "buttonTagCodesRemove";
            this.buttonTagCodesRemove.Size = new System.Drawing.Size(117, 23);
            this.buttonTagCodesRemove.TabIndex = 5;
            this.buttonTagCodesRemove.Text = "Remove Selected";
            this.buttonTagCodesRemove.UseVisualStyleBackColor = true;
            this.buttonTagCodesRemove.Click += new System.EventHandler(this.buttonTagCodesRemove_Click);
            // 
            // buttonTagCodesApprove
            // 
            this.buttonTagCodesApprove.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonTagCodesApprove.Enabled = false;
            this.buttonTagCodesApprove.Location = new System.Drawing.Point(384, 446);
            this.buttonTagCodesApprove.Name = "buttonTagCodesApprove";
            this.buttonTagCodesApprove.Size = new System.Drawing.Size(117, 23);
            this.buttonTagCodesApprove.TabIndex = 4;
            this.buttonTagCodesApprove.Text = "Approve Selected";
            this.buttonTagCodesApprove.UseVisualStyleBackColor = true;
            this.buttonTagCodesApprove.Click += new System.EventHandler(this.buttonTagCodesApprove_Click);
            // 
            // buttonTagCodesDeselectAll
            // 
            this.buttonTagCodesDeselectAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonTagCodesDeselectAll.Enabled = false;
            this.buttonTagCodesDeselectAll.Location = new System.Drawing.Point(195, 446);
            this.buttonTagCodesDeselectAll.Name = "buttonTagCodesDeselectAll";
            this.buttonTagCodesDeselectAll.Size = new System.Drawing.Size(105, 23);
            this.buttonTagCodesDeselectAll.TabIndex = 3;
            this.buttonTagCodesDeselectAll.Text = "Deselect All";
            this.buttonTagCodesDeselectAll.UseVisualStyleBackColor = true;
            this.buttonTagCodesDeselectAll.Click += new System.EventHandler(this.buttonTagCodesDeselectAll_Click);
            // 
            // buttonTagCodesSelectAll
            // 
            this.buttonTagCodesSelectAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonTagCodesSelectAll.Location = new System.Drawing.Point(6, 446);
            this.buttonTagCodesSelectAll.Name = "buttonTagCodesSelectAll";
            this.buttonTagCodesSelectAll.Size = new System.Drawing.Size(105, 23);
            this.buttonTagCodesSelectAll.TabIndex = 2;
            this.buttonTagCodesSelectAll.Text = "Select All";
            this.buttonTagCodesSelectAll.UseVisualStyleBackColor = true;
            this.buttonTagCodesSelectAll.Click += new System.EventHandler(this.buttonTagCodesSelectAll_Click);
            // 
            // checkShowMELRADEXTagCodes
            // 
            this.checkShowMELRADEXTagCodes.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.checkShowMELRADEXTagCodes.AutoSize = true;
            this.checkShowMELRADEXTagCodes.Location = new System.Drawing.Point(576, 423);
            this.checkShowMELRADEXTagCodes.Name = "checkShowMELRADEXTagCodes";
            this.checkShowMELRADEXTagCodes.Size = new System.Drawing.Size(128, 17);
            this.checkShowMELRADEXTagCodes.TabIndex = 1;
            this.checkShowMELRADEXTagCodes.Text = "Show codes from MELRADEX";
            this.checkShowMELRADEXTagCodes.UseVisualStyleBackColor = true;
            this.checkShowMELRADEXTagCodes.CheckedChanged += new System.EventHandler(this.checkShowMELRADEXTagCodes_CheckedChanged);
            // 
            // listTagCodes
            // 
            this.listTagCodes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listTagCodes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listTagCodes.CheckBoxes = true;
            this.listTagCodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.listTagCodes.FullRowSelect = true;
            this.listTagCodes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listTagCodes.HideSelection = false;
            this.listTagCodes.Location = new System.Drawing.Point(6, 31);
            this.listTagCodes.Name = "listTagCodes";
            this.listTagCodes.Size = new System.Drawing.Size(698, 386);
            this.listTagCodes.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listTagCodes.TabIndex = 0;
            this.listTagCodes.UseCompatibleStateImageBehavior = false;
            this.listTagCodes.View = System.Windows.Forms.View.Details;
            this.listTagCodes.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listTagCodes_ItemChecked);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Code";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Description";
            this.columnHeader2.Width = 100;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Code State";
            this.columnHeader3.Width = 100;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "MELRADEX User";
            this.columnHeader4.Width = 100;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "MELRADEX Change Date";
            this.columnHeader5.Width = 100;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(6, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(303, 25);
            this.label2.TabIndex = 9;
            this.label2.Text = "Valid Instrument Tag Codes";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pageLoop
            // 
            this.pageLoop.Controls.Add(this.splitLoop);
            this.pageLoop.Location = new System.Drawing.Point(4, 22);
            this.pageLoop.Name = "pageLoop";
            this.pageLoop.Padding = new System.Windows.Forms.Padding(3);
            this.pageLoop.Size = new System.Drawing.Size(710, 475);
            this.pageLoop.TabIndex = 2;
            this.pageLoop.Text = "Loop";
            this.pageLoop.UseVisualStyleBackColor = true;
            // 
            // splitLoop
            // 
            this.splitLoop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitLoop.IsSplitterFixed = true;
            this.splitLoop.Location = new System.Drawing.Point(3, 3);
            this.splitLoop.Name = "splitLoop";
            this.splitLoop.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitLoop.Panel1
            // 
            this.splitLoop.Panel1.Controls.Add(this.buttonLoopMeasureVariableRemove);
            this.splitLoop.Panel1.Controls.Add(this.buttonLoopMeasureVariableApprove);
            this.splitLoop.Panel1.Controls.Add(this.buttonLoopMeasureVariableDeselectAll);
            this.splitLoop.Panel1.Controls.Add(this.buttonLoopMeasureVariableSelectAll);
            this.splitLoop.Panel1.Controls.Add(this.checkShowSPILLoopMeasureVariableCodes);
            this.splitLoop.Panel1.Controls.Add(this.listLoopMeasureVariable);
            this.splitLoop.Panel1.Controls.Add(this.label4);
            // 
            // splitLoop.Panel2
            // 
            this.splitLoop.Panel2.Controls.Add(this.buttonLoopFunctionIDRemove);
            this.splitLoop.Panel2.Controls.Add(this.label3);
            this.splitLoop.Panel2.Controls.Add(this.buttonLoopFunctionIDApprove);
            this.splitLoop.Panel2.Controls.Add(this.listLoopFunctionID);
            this.splitLoop.Panel2.Controls.Add(this.buttonLoopFunctionIDDeselectAll);
            this.splitLoop.Panel2.Controls.Add(this.checkShowMELRADEXLoopFunctionIDCodes);
            this.splitLoop.Panel2.Controls.Add(this.buttonLoopFunctionIDSelectAll);
            this.splitLoop.Size = new System.Drawing.Size(704, 469);
            this.splitLoop.SplitterDistance = 234;
            this.splitLoop.SplitterWidth = 6;
            this.splitLoop.TabIndex = 17;
            // 
            // buttonLoopMeasureVariableRemove
            // 
            this.buttonLoopMeasureVariableRemove.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonLoopMeasureVariableRemove.Enabled = false;
            this.buttonLoopMeasureVariableRemove.Location = new System.Drawing.Point(582, 207);
            this.buttonLoopMeasureVariableRemove.Name = "buttonLoopMeasureVariableRemove";
            this.buttonLoopMeasureVariableRemove.Size = new System.Drawing.Size(117, 23);
            this.buttonLoopMeasureVariableRemove.TabIndex = 5;
            this.buttonLoopMeasureVariableRemove.Text = "Remove Selected";
            this.buttonLoopMeasureVariableRemove.UseVisualStyleBackColor = true;
            this.buttonLoopMeasureVariableRemove.Click += new System.EventHandler(this.buttonLoopMeasureVariableRemove_Click);
            // 
            // buttonLoopMeasureVariableApprove
            // 
            this.buttonLoopMeasureVariableApprove.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonLoopMeasureVariableApprove.Enabled = false;
            this.buttonLoopMeasureVariableApprove.Location = new System.Drawing.Point(381, 207);
            this.buttonLoopMeasureVariableApprove.Name = "buttonLoopMeasureVariableApprove";
            this.buttonLoopMeasureVariableApprove.Size = new System.Drawing.Size(117, 23);
            this.buttonLoopMeasureVariableApprove.TabIndex = 4;
            this.buttonLoopMeasureVariableApprove.Text = "Approve Selected";
            this.buttonLoopMeasureVariableApprove.UseVisualStyleBackColor = true;
            this.buttonLoopMeasureVariableApprove.Click += new System.EventHandler(this.buttonLoopMeasureVariableApprove_Click);
            // 
            // buttonLoopMeasureVariableDeselectAll
            // 
            this.buttonLoopMeasureVariableDeselectAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonLoopMeasureVariableDeselectAll.Enabled = false;
            this.buttonLoopMeasureVariableDeselectAll.Location = new System.Drawing.Point(192, 207);
            this.buttonLoopMeasureVariableDeselectAll.Name = "buttonLoopMeasureVariableDeselectAll";
            this.buttonLoopMeasureVariableDeselectAll.Size = new System.Drawing.Size(105, 23);
            this.buttonLoopMeasureVariableDeselectAll.TabIndex = 3;
            this.buttonLoopMeasureVariableDeselectAll.Text = "Deselect All";
            this.buttonLoopMeasureVariableDeselectAll.UseVisualStyleBackColor = true;
            this.buttonLoopMeasureVariableDeselectAll.Click += new System.EventHandler(this.buttonLoopMeasureVariableDeselectAll_Click);
            // 
            // buttonLoopMeasureVariableSelectAll
            // 
            this.buttonLoopMeasureVariableSelectAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonLoopMeasureVariableSelectAll.Location = new System.Drawing.Point(3, 207);
            this.buttonLoopMeasureVariableSelectAll.Name = "buttonLoopMeasureVariableSelectAll";
            this.buttonLoopMeasureVariableSelectAll.Size = new System.Drawing.Size(105, 23);
            this.buttonLoopMeasureVariableSelectAll.TabIndex = 2;
            this.buttonLoopMeasureVariableSelectAll.Text = "Select All";
            this.buttonLoopMeasureVariableSelectAll.UseVisualStyleBackColor = true;
            this.buttonLoopMeasureVariableSelectAll.Click += new System.EventHandler(this.buttonLoopMeasureVariableSelectAll_Click);
            // 
            // checkShowSPILLoopMeasureVariableCodes
            // 
            this.checkShowSPILLoopMeasureVariableCodes.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.checkShowSPILLoopMeasureVariableCodes.AutoSize = true;
            this.checkShowSPILLoopMeasureVariableCodes.Location = new System.Drawing.Point(573, 184);
            this.checkShowSPILLoopMeasureVariableCodes.Name = "checkShowSPILLoopMeasureVariableCodes";
            this.checkShowSPILLoopMeasureVariableCodes.Size = new System.Drawing.Size(128, 17);
            this.checkShowSPILLoopMeasureVariableCodes.TabIndex = 1;
            this.checkShowSPILLoopMeasureVariableCodes.Text = "Show codes from MELRADEX";
            this.checkShowSPILLoopMeasureVariableCodes.UseVisualStyleBackColor = true;
            this.checkShowSPILLoopMeasureVariableCodes.CheckedChanged += new System.EventHandler(this.checkShowSPILLoopMeasureVariableCodes_CheckedChanged);
            // 
            // listLoopMeasureVariable
            // 
            this.listLoopMeasureVariable.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listLoopMeasureVariable.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listLoopMeasureVariable.CheckBoxes = true;
            this.listLoopMeasureVariable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15});
            this.listLoopMeasureVariable.FullRowSelect = true;
            this.listLoopMeasureVariable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listLoopMeasureVariable.HideSelection = false;
            this.listLoopMeasureVariable.Location = new System.Drawing.Point(3, 28);
            this.listLoopMeasureVariable.Name = "listLoopMeasureVariable";
            this.listLoopMeasureVariable.Size = new System.Drawing.Size(698, 150);
            this.listLoopMeasureVariable.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listLoopMeasureVariable.TabIndex = 0;
            this.listLoopMeasureVariable.UseCompatibleStateImageBehavior = false;
            this.listLoopMeasureVariable.View = System.Windows.Forms.View.Details;
            this.listLoopMeasureVariable.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listLoopMeasureVariable_ItemChecked);
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Code";
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Description";
            this.columnHeader12.Width = 100;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Code State";
            this.columnHeader13.Width = 100;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "MELRADEX User";
            this.columnHeader14.Width = 100;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "MELRADEX Change Date";
            this.columnHeader15.Width = 100;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(403, 25);
            this.label4.TabIndex = 23;
            this.label4.Text = "Valid Loop Measured Variable Codes";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonLoopFunctionIDRemove
            // 
            this.buttonLoopFunctionIDRemove.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonLoopFunctionIDRemove.Enabled = false;
            this.buttonLoopFunctionIDRemove.Location = new System.Drawing.Point(582, 203);
            this.buttonLoopFunctionIDRemove.Name = "buttonLoopFunctionIDRemove";
            this.buttonLoopFunctionIDRemove.Size = new System.Drawing.Size(117, 23);
            this.buttonLoopFunctionIDRemove.TabIndex = 5;
            this.buttonLoopFunctionIDRemove.Text = "Remove Selected";
            this.buttonLoopFunctionIDRemove.UseVisualStyleBackColor = true;
            this.buttonLoopFunctionIDRemove.Click += new System.EventHandler(this.buttonLoopFunctionIDRemove_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(395, 25);
            this.label3.TabIndex = 16;
            this.label3.Text = "Valid Loop Function Identifier Codes";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonLoopFunctionIDApprove
            // 
            this.buttonLoopFunctionIDApprove.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonLoopFunctionIDApprove.Enabled = false;
            this.buttonLoopFunctionIDApprove.Location = new System.Drawing.Point(381, 203);
            this.buttonLoopFunctionIDApprove.Name = "buttonLoopFunctionIDApprove";
            this.buttonLoopFunctionIDApprove.Size = new System.Drawing.Size(117, 23);
            this.buttonLoopFunctionIDApprove.TabIndex = 4;
            this.buttonLoopFunctionIDApprove.Text = "Approve Selected";
            this.buttonLoopFunctionIDApprove.UseVisualStyleBackColor = true;
            this.buttonLoopFunctionIDApprove.Click += new System.EventHandler(this.buttonLoopFunctionIDApprove_Click);
            // 
            // listLoopFunctionID
            // 
            this.listLoopFunctionID.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listLoopFunctionID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listLoopFunctionID.CheckBoxes = true;
            this.listLoopFunctionID.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10});
            this.listLoopFunctionID.FullRowSelect = true;
            this.listLoopFunctionID.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listLoopFunctionID.HideSelection = false;
            this.listLoopFunctionID.Location = new System.Drawing.Point(3, 28);
            this.listLoopFunctionID.Name = "listLoopFunctionID";
            this.listLoopFunctionID.Size = new System.Drawing.Size(698, 146);
            this.listLoopFunctionID.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listLoopFunctionID.TabIndex = 0;
            this.listLoopFunctionID.UseCompatibleStateImageBehavior = false;
            this.listLoopFunctionID.View = System.Windows.Forms.View.Details;
            this.listLoopFunctionID.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listLoopFunctionID_ItemChecked);
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Code";
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Description";
            this.columnHeader7.Width = 100;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Code State";
            this.columnHeader8.Width = 100;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "MELRADEX User";
            this.columnHeader9.Width = 100;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "MELRADEX Change Date";
            this.columnHeader10.Width = 100;
            // 
            // buttonLoopFunctionIDDeselectAll
            // 
            this.buttonLoopFunctionIDDeselectAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonLoopFunctionIDDeselectAll.Enabled = false;
            this.buttonLoopFunctionIDDeselectAll.Location = new System.Drawing.Point(192, 203);
            this.buttonLoopFunctionIDDeselectAll.Name = "buttonLoopFunctionIDDeselectAll";
            this.buttonLoopFunctionIDDeselectAll.Size = new System.Drawing.Size(105, 23);
            this.buttonLoopFunctionIDDeselectAll.TabIndex = 3;
            this.buttonLoopFunctionIDDeselectAll.Text = "Deselect All";
            this.buttonLoopFunctionIDDeselectAll.UseVisualStyleBackColor = true;
            this.buttonLoopFunctionIDDeselectAll.Click += new System.EventHandler(this.buttonLoopFunctionIDDeselectAll_Click);
            // 
            // checkShowMELRADEXLoopFunctionIDCodes
            // 
            this.checkShowMELRADEXLoopFunctionIDCodes.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.checkShowMELRADEXLoopFunctionIDCodes.AutoSize = true;
            this.checkShowMELRADEXLoopFunctionIDCodes.Location = new System.Drawing.Point(573, 180);
            this.checkShowMELRADEXLoopFunctionIDCodes.Name = "checkShowMELRADEXLoopFunctionIDCodes";
            this.checkShowMELRADEXLoopFunctionIDCodes.Size = new System.Drawing.Size(128, 17);
            this.checkShowMELRADEXLoopFunctionIDCodes.TabIndex = 1;
            this.checkShowMELRADEXLoopFunctionIDCodes.Text = "Show codes from MELRADEX";
            this.checkShowMELRADEXLoopFunctionIDCodes.UseVisualStyleBackColor = true;
            this.checkShowMELRADEXLoopFunctionIDCodes.CheckedChanged += new System.EventHandler(this.checkShowMELRADEXLoopFunctionIDCodes_CheckedChanged);
            // 
            // buttonLoopFunctionIDSelectAll
            // 
            this.buttonLoopFunctionIDSelectAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonLoopFunctionIDSelectAll.Location = new System.Drawing.Point(3, 203);
            this.buttonLoopFunctionIDSelectAll.Name = "buttonLoopFunctionIDSelectAll";
            this.buttonLoopFunctionIDSelectAll.Size = new System.Drawing.Size(105, 23);
            this.buttonLoopFunctionIDSelectAll.TabIndex = 2;
            this.buttonLoopFunctionIDSelectAll.Text = "Select All";
            this.buttonLoopFunctionIDSelectAll.UseVisualStyleBackColor = true;
            this.buttonLoopFunctionIDSelectAll.Click += new System.EventHandler(this.buttonLoopFunctionIDSelectAll_Click);
            // 
            // pagePanel
            // 
            this.pagePanel.Controls.Add(this.textDescription);
            this.pagePanel.Controls.Add(this.label1);
            this.pagePanel.Controls.Add(this.listPanelEquipmentCodes);
            this.pagePanel.Controls.Add(this.buttonImportEquipmentCodes);
            this.pagePanel.Controls.Add(this.buttonRemoveEquipmentCodes);
            this.pagePanel.Controls.Add(this.buttonAddEquipmentCode);
            this.pagePanel.Controls.Add(this.textNewCode);
            this.pagePanel.Controls.Add(this.NewCodeLabel);
            this.pagePanel.Controls.Add(this.ValidEquipmentCodesLabel);
            this.pagePanel.Location = new System.Drawing.Point(4, 22);
            this.pagePanel.Name = "pagePanel";
            this.pagePanel.Padding = new System.Windows.Forms.Padding(3);
            this.pagePanel.Size = new System.Drawing.Size(710, 475);
            this.pagePanel.TabIndex = 0;
            this.pagePanel.Text = "Panel";
            this.pagePanel.UseVisualStyleBackColor = true;
            // 
            // textDescription
            // 
            this.textDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textDescription.Location = new System.Drawing.Point(259, 35);
            this.textDescription.Name = "textDescription";
            this.textDescription.Size = new System.Drawing.Size(302, 20);
            this.textDescription.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(190, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Description:";
            // 
            // listPanelEquipmentCodes
            // 
            this.listPanelEquipmentCodes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listPanelEquipmentCodes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listPanelEquipmentCodes.CheckBoxes = true;
            this.listPanelEquipmentCodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnCode,
            this.columnDescription,
            this.columnState,
            this.columnMELRADEXUser,
            this.columnMELRADEXChangeDate});
            this.listPanelEquipmentCodes.FullRowSelect = true;
            this.listPanelEquipmentCodes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listPanelEquipmentCodes.HideSelection = false;
            this.listPanelEquipmentCodes.Location = new System.Drawing.Point(6, 62);
            this.listPanelEquipmentCodes.Name = "listPanelEquipmentCodes";
            this.listPanelEquipmentCodes.Size = new System.Drawing.Size(698, 378);
            this.listPanelEquipmentCodes.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listPanelEquipmentCodes.TabIndex = 3;
            this.listPanelEquipmentCodes.UseCompatibleStateImageBehavior = false;
            this.listPanelEquipmentCodes.View = System.Windows.Forms.View.Details;
            this.listPanelEquipmentCodes.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listPanelEquipmentCodes_ItemChecked);
            // 
            // columnCode
            // 
            this.columnCode.Text = "Code";
            // 
            // columnDescription
            // 
            this.columnDescription.Text = "Description";
            this.columnDescription.Width = 100;
            // 
            // columnState
            // 
            this.columnState.Text = "Code State";
            this.columnState.Width = 100;
            // 
            // columnMELRADEXUser
            // 
            this.columnMELRADEXUser.Text = "MELRADEX User";
            this.columnMELRADEXUser.Width = 100;
            // 
            // columnMELRADEXChangeDate
            // 
            this.columnMELRADEXChangeDate.Text = "MELRADEX Change Date";
            this.columnMELRADEXChangeDate.Width = 100;
            // 
            // buttonImportEquipmentCodes
            // 
            this.buttonImportEquipmentCodes.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonImportEquipmentCodes.Location = new System.Drawing.Point(567, 446);
            this.buttonImportEquipmentCodes.Name = "buttonImportEquipmentCodes";
            this.buttonImportEquipmentCodes.Size = new System.Drawing.Size(137, 23);
            this.buttonImportEquipmentCodes.TabIndex = 5;
            this.buttonImportEquipmentCodes.Text = "Import Equipment Codes";
            this.buttonImportEquipmentCodes.UseVisualStyleBackColor = true;
            this.buttonImportEquipmentCodes.Click += new System.EventHandler(this.buttonImportEquipmentCodes_Click);
            // 
            // buttonRemoveEquipmentCodes
            // 
            this.buttonRemoveEquipmentCodes.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonRemoveEquipmentCodes.Enabled = false;
            this.buttonRemoveEquipmentCodes.Location = new System.Drawing.Point(6, 446);
            this.buttonRemoveEquipmentCodes.Name = "buttonRemoveEquipmentCodes";
            this.buttonRemoveEquipmentCodes.Size = new System.Drawing.Size(137, 23);
            this.buttonRemoveEquipmentCodes.TabIndex = 4;
            this.buttonRemoveEquipmentCodes.Text = "Remove Selected Codes";
            this.buttonRemoveEquipmentCodes.UseVisualStyleBackColor = true;
            this.buttonRemoveEquipmentCodes.Click += new System.EventHandler(this.buttonRemoveEquipmentCodes_Click);
            // 
            // buttonAddEquipmentCode
            // 
            this.buttonAddEquipmentCode.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonAddEquipmentCode.Enabled = false;
            this.buttonAddEquipmentCode.Location = new System.Drawing.Point(567, 33);
            this.buttonAddEquipmentCode.Name = "buttonAddEquipmentCode";
            this.buttonAddEquipmentCode.Size = new System.Drawing.Size(137, 23);
            this.buttonAddEquipmentCode.TabIndex = 2;
            this.buttonAddEquipmentCode.Text = "Add Equipment Code";
            this.buttonAddEquipmentCode.UseVisualStyleBackColor = true;
            this.buttonAddEquipmentCode.Click += new System.EventHandler(this.buttonAddEquipmentCode_Click);
            // 
            // textNewCode
            // 
            this.textNewCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textNewCode.Location = new System.Drawing.Point(72, 35);
            this.textNewCode.Name = "textNewCode";
            this.textNewCode.Size = new System.Drawing.Size(112, 20);
            this.textNewCode.TabIndex = 0;
            this.textNewCode.TextChanged += new System.EventHandler(this.textNewCode_TextChanged);
            // 
            // NewCodeLabel
            // 
            this.NewCodeLabel.AutoSize = true;
            this.NewCodeLabel.Location = new System.Drawing.Point(6, 38);
            this.NewCodeLabel.Name = "NewCodeLabel";
            this.NewCodeLabel.Size = new System.Drawing.Size(60, 13);
            this.NewCodeLabel.TabIndex = 8;
            this.NewCodeLabel.Text = "New Code:";
            // 
            // ValidEquipmentCodesLabel
            // 
            this.ValidEquipmentCodesLabel.AutoSize = true;
            this.ValidEquipmentCodesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ValidEquipmentCodesLabel.Location = new System.Drawing.Point(6, 3);
            this.ValidEquipmentCodesLabel.Name = "ValidEquipmentCodesLabel";
            this.ValidEquipmentCodesLabel.Size = new System.Drawing.Size(324, 25);
            this.ValidEquipmentCodesLabel.TabIndex = 7;
            this.ValidEquipmentCodesLabel.Text = "Valid Panel Equipment Codes";
            this.ValidEquipmentCodesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dialogImportEquipmentCodes
            // 
            this.dialogImportEquipmentCodes.Filter = "Microsoft Excel (97-2003) Spreadsheet (*.xls)|*.xls";
            this.dialogImportEquipmentCodes.Title = "Select an Excel spreadsheet to import.";
            // 
            // PanelTagTypesUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabTaskTypes);
            this.Name = "PanelTagTypesUserControl";
            this.Size = new System.Drawing.Size(718, 501);
            this.tabTaskTypes.ResumeLayout(false);
            this.pageInstrument.ResumeLayout(false);
            this.pageInstrument.PerformLayout();
            this.pageLoop.ResumeLayout(false);
            this.splitLoop.Panel1.ResumeLayout(false);
            this.splitLoop.Panel1.PerformLayout();
            this.splitLoop.Panel2.ResumeLayout(false);
            this.splitLoop.Panel2.PerformLayout();
            this.splitLoop.ResumeLayout(false);
            this.pagePanel.ResumeLayout(false);
            this.pagePanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabTaskTypes;
        private System.Windows.Forms.TabPage pagePanel;
        private System.Windows.Forms.ListView listPanelEquipmentCodes;
        private System.Windows.Forms.Button buttonImportEquipmentCodes;
        private System.Windows.Forms.Button buttonRemoveEquipmentCodes;
        private System.Windows.Forms.Button buttonAddEquipmentCode;
        private System.Windows.Forms.TextBox textNewCode;
        private System.Windows.Forms.Label NewCodeLabel;
        private System.Windows.Forms.Label ValidEquipmentCodesLabel;
        private System.Windows.Forms.ColumnHeader columnCode;
        private System.Windows.Forms.ColumnHeader columnDescription;
        private System.Windows.Forms.ColumnHeader columnState;
        private System.Windows.Forms.ColumnHeader columnMELRADEXUser;
        private System.Windows.Forms.ColumnHeader columnMELRADEXChangeDate;
        private System.Windows.Forms.TextBox textDescription;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.OpenFileDialog dialogImportEquipmentCodes;
        private System.Windows.Forms.TabPage pageInstrument;
        private System.Windows.Forms.TabPage pageLoop;
        private System.Windows.Forms.ListView listTagCodes;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonTagCodesDeselectAll;
        private System.Windows.Forms.Button buttonTagCodesSelectAll;
        private System.Windows.Forms.CheckBox checkShowMELRADEXTagCodes;
        private System.Windows.Forms.Button buttonTagCodesRemove;
        private System.Windows.Forms.Button buttonTagCodesApprove;
        private System.Windows.Forms.Button buttonLoopFunctionIDRemove;
        private System.Windows.Forms.Button buttonLoopFunctionIDApprove;
        private System.Windows.Forms.Button buttonLoopFunctionIDDeselectAll;
        private System.Windows.Forms.Button buttonLoopFunctionIDSelectAll;
        private System.Windows.Forms.CheckBox checkShowMELRADEXLoopFunctionIDCodes;
        private System.Windows.Forms.ListView listLoopFunctionID;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.SplitContainer splitLoop;
        private System.Windows.Forms.Button buttonLoopMeasureVariableRemove;
        private System.Windows.Forms.Button buttonLoopMeasureVariableApprove;
        private System.Windows.Forms.Button buttonLoopMeasureVariableDeselectAll;
        private System.Windows.Forms.Button buttonLoopMeasureVariableSelectAll;
        private System.Windows.Forms.CheckBox checkShowSPILLoopMeasureVariableCodes;
        private System.Windows.Forms.ListView listLoopMeasureVariable;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.Label label4;
    }
}
