/*
 * Shows one loop revision in a fixed-size dialog and lets the user edit its two dates, job number
 * and comments. A caller builds the form and then calls Populate with a revision ID. Populate
 * loads the revision and its loop and fills the controls through the properties. Save compares the
 * editable fields with the loaded revision. Only when one differs does it write them into that
 * same object and send it to the database. Both buttons log and close the dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BeaconRCM;


namespace TagCheckerTool
{
    public class LoopRevisionDetailsForm : Form
    {
        //--------DECLARATIONS
        #region DECLARATIONS

        private Label NameLabel;
        private Label NameDataLabel;
        private Label MELRADEXProjectLabel;
        private Label SPIIFCForecastedDateLabel;
        private Label MELRADEXUserIDLabel;
        private Label RevisionDateStampLabel;
        private Label CommentsLabel;
        private TextBox MELRADEXProjectTextBox;
        private TextBox MELRADEXUserIDTextBox;
        private Label RevisionDateStampDataLabel;
        private TextBox CommentsTextBox;
        private Button CancelButton;
        private Button OkButton;
        private DateTimePicker SPIIFCForecastedDateTimePicker;
        private Panel ButtonsPanel;
        private TextBox JobNumberTextBox;
        private Label JobNumberLabel;
        private DateTimePicker asBuiltDateTimePicker;
        private Label ConstructionDatelabel;
        private Label AdministratorIDDataLabel;
        private Label AdministratorIDLabel;

        #endregion


        /// <summary>
        /// Stays null until Populate runs. After that it is both the comparison baseline for
        /// dataHasChanged and the object that Save edits and sends back.
        /// </summary>
        private LoopRevision originalLoopRev = null;

        #region Constructor & Dispose
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Only builds the controls; every field stays blank until Populate is called.
        /// </summary>
        public LoopRevisionDetailsForm()
        {
            InitializeComponent();
        }



        /// <summary>
        /// Creates and places the controls between SuspendLayout and ResumeLayout so layout runs
        /// once at the end. The project and requestor boxes are disabled, so the user can read but
        /// not edit them. ControlBox is false, which leaves Save and Cancel as the dialog's own
        /// ways to close. The window icon comes from the form's resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoopRevisionDetailsForm));
            this.NameLabel = new System.Windows.Forms.Label();
            this.NameDataLabel = new System.Windows.Forms.Label();
            this.MELRADEXProjectLabel = new System.Windows.Forms.Label();
            this.SPIIFCForecastedDateLabel = new System.Windows.Forms.Label();
            this.MELRADEXUserIDLabel = new System.Windows.Forms.Label();
            this.RevisionDateStampLabel = new System.Windows.Forms.Label();
            this.CommentsLabel = new System.Windows.Forms.Label();
            this.MELRADEXProjectTextBox = new System.Windows.Forms.TextBox();
            this.MELRADEXUserIDTextBox = new System.Windows.Forms.TextBox();
            this.RevisionDateStampDataLabel = new System.Windows.Forms.Label();
            this.CommentsTextBox = new System.Windows.Forms.TextBox();
            this.CancelButton = new System.Windows.Forms.Button();
            this.OkButton = new System.Windows.Forms.Button();
            this.SPIIFCForecastedDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.JobNumberTextBox = new System.Windows.Forms.TextBox();
            this.JobNumberLabel = new System.Windows.Forms.Label();
            this.asBuiltDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.ConstructionDatelabel = new System.Windows.Forms.Label();
            this.AdministratorIDDataLabel = new System.Windows.Forms.Label();
            this.AdministratorIDLabel = new System.Windows.Forms.Label();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // NameLabel
            // 
            this.NameLabel.AutoSize = true;
            this.NameLabel.Location = new System.Drawing.Point(119, 8);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new System.Drawing.Size(41, 13);
            this.NameLabel.TabIndex = 0;
            this.NameLabel.Text = "Name: ";
            // 
            // NameDataLabel
            // 
            this.NameDataLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.NameDataLabel.Location = new System.Drawing.Point(156, 9);
            this.NameDataLabel.Name = "NameDataLabel";
            this.NameDataLabel.Size = new System.Drawing.Size(206, 13);
            this.NameDataLabel.TabIndex = 1;
            // 
            // MELRADEXProjectLabel
            // 
            this.MELRADEXProjectLabel.AutoSize = true;
            this.MELRADEXProjectLabel.Location = new System.Drawing.Point(40, 32);
            this.MELRADEXProjectLabel.Name = "MELRADEXProjectLabel";
            this.MELRADEXProjectLabel.Size = new System.Drawing.Size(110, 13);
            this.MELRADEXProjectLabel.TabIndex = 2;
            this.MELRADEXProjectLabel.Text = "Reserved For Project:";
            // 
            // SPIIFCForecastedDateLabel
            // 
            this.SPIIFCForecastedDateLabel.AutoSize = true;
            this.SPIIFCForecastedDateLabel.Location = new System.Drawing.Point(18, 85);
            this.SPIIFCForecastedDateLabel.Name = "SPIIFCForecastedDateLabel";
            this.SPIIFCForecastedDateLabel.Size = new System.Drawing.Size(138, 13);
            this.SPIIFCForecastedDateLabel.TabIndex = 5;
            this.SPIIFCForecastedDateLabel.Text = "Issue for Construction Date:";
            // 
            // MELRADEXUserIDLabel
            // 
            this.MELRADEXUserIDLabel.AutoSize = true;
            this.MELRADEXUserIDLabel.Location = new System.Drawing.Point(90, 136);
            this.MELRADEXUserIDLabel.Name = "MELRADEXUserIDLabel";
            this.MELRADEXUserIDLabel.Size = new System.Drawing.Size(59, 13);
            this.MELRADEXUserIDLabel.TabIndex = 8;
            this.MELRADEXUserIDLabel.Text = "Requestor:";
            // 
            // RevisionDateStampLabel
            // 
            this.RevisionDateStampLabel.AutoSize = true;
            this.RevisionDateStampLabel.Location = new System.Drawing.Point(46, 193);
            this.RevisionDateStampLabel.Name = "RevisionDateStampLabel";
            this.RevisionDateStampLabel.Size = new System.Drawing.Size(110, 13);
            this.RevisionDateStampLabel.TabIndex = 10;
            this.RevisionDateStampLabel.Text = "Revision Date Stamp:";
            // 
            // CommentsLabel
            // 
            this.CommentsLabel.AutoSize = true;
            this.CommentsLabel.Location = new System.Drawing.Point(97, 215);
            this.CommentsLabel.Name = "CommentsLabel";
            this.CommentsLabel.Size = new System.Drawing.Size(59, 13);
            this.CommentsLabel.TabIndex = 11;
            this.CommentsLabel.Text = "Comments:";
            // 
            // MELRADEXProjectTextBox
            // 
            this.MELRADEXProjectTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.MELRADEXProjectTextBox.Enabled = false;
            this.MELRADEXProjectTextBox.Location = new System.Drawing.Point(159, 29);
            this.MELRADEXProjectTextBox.Name = "MELRADEXProjectTextBox";
            this.MELRADEXProjectTextBox.Size = new System.Drawing.Size(203, 20);
            this.MELRADEXProjectTextBox.TabIndex = 12;
            // 
            // MELRADEXUserIDTextBox
            // 
            this.MELRADEXUserIDTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.MELRADEXUserIDTextBox.Enabled = false;
            this.MELRADEXUserIDTextBox.Location = new System.Drawing.Point(159, 133);
            this.MELRADEXUserIDTextBox.Name = "MELRADEXUserIDTextBox";
            this.MELRADEXUserIDTextBox.Size = new System.Drawing.Size(203, 20);
            this.MELRADEXUserIDTextBox.TabIndex = 19;
            // 
            // RevisionDateStampDataLabel
            // 
            this.RevisionDateStampDataLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.RevisionDateStampDataLabel.Location = new System.Drawing.Point(159, 193);
            this.RevisionDateStampDataLabel.Name = "RevisionDateStampDataLabel";
            this.RevisionDateStampDataLabel.Size = new System.Drawing.Size(199, 13);
            this.RevisionDateStampDataLabel.TabIndex = 21;
            // 
            // CommentsTextBox
            // 
            this.CommentsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CommentsTextBox.Location = new System.Drawing.Point(159, 215);
            this.CommentsTextBox.Multiline = true;
            this.CommentsTextBox.Name = "CommentsTextBox";
            this.CommentsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.CommentsTextBox.Size = new System.Drawing.Size(203, 86);
            this.CommentsTextBox.TabIndex = 22;
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelButton.Location = new System.Drawing.Point(337, 8);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.TabIndex = 23;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.Location = new System.Drawing.Point(256, 8);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 24;
            this.OkButton.Text = "Save";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // SPIIFCForecastedDateTimePicker
            // 
            this.SPIIFCForecastedDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.SPIIFCForecastedDateTimePicker.CustomFormat = "MMM dd, yyyy";
            this.SPIIFCForecastedDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.SPIIFCForecastedDateTimePicker.Location = new System.Drawing.Point(159, 81);
            this.SPIIFCForecastedDateTimePicker.Name = "SPIIFCForecastedDateTimePicker";
            this.SPIIFCForecastedDateTimePicker.Size = new System.Drawing.Size(125, 20);
            this.SPIIFCForecastedDateTimePicker.TabIndex = 27;
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Controls.Add(this.CancelButton);
            this.ButtonsPanel.Controls.Add(this.OkButton);
            this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonsPanel.Location = new System.Drawing.Point(0, 307);
            this.ButtonsPanel.Name = "ButtonsPanel";
            this.ButtonsPanel.Size = new System.Drawing.Size(415, 34);
            this.ButtonsPanel.TabIndex = 28;
            // 
            // JobNumberTextBox
            // 
            this.JobNumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.JobNumberTextBox.Location = new System.Drawing.Point(159, 56);
            this.JobNumberTextBox.Name = "JobNumberTextBox";
            this.JobNumberTextBox.Size = new System.Drawing.Size(203, 20);
            this.JobNumberTextBox.TabIndex = 26;
            // 
            // JobNumberLabel
            // 
            this.JobNumberLabel.AutoSize = true;
            this.JobNumberLabel.Location = new System.Drawing.Point(89, 63);
            this.JobNumberLabel.Name = "JobNumberLabel";
            this.JobNumberLabel.Size = new System.Drawing.Size(67, 13);
            this.JobNumberLabel.TabIndex = 25;
            this.JobNumberLabel.Text = "Job Number:";
            // 
            // asBuiltDateTimePicker
            // 
            this.asBuiltDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.asBuiltDateTimePicker.CustomFormat = "MMM dd, yyyy";
            this.asBuiltDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.asBuiltDateTimePicker.Location = new System.Drawing.Point(159, 107);
            this.asBuiltDateTimePicker.Name = "asBuiltDateTimePicker";
            this.asBuiltDateTimePicker.Size = new System.Drawing.Size(125, 20);
            this.asBuiltDateTimePicker.TabIndex = 30;
            // 
            // ConstructionDatelabel
            // 
            this.ConstructionDatelabel.AutoSize = true;
            this.ConstructionDatelabel.Location = new System.Drawing.Point(37, 111);
            this.ConstructionDatelabel.Name = "ConstructionDatelabel";
            this.ConstructionDatelabel.Size = new System.Drawing.Size(119, 13);
            this.ConstructionDatelabel.TabIndex = 29;
            this.ConstructionDatelabel.Text = "Expected As Built Date:";
            // 
            // AdministratorIDDataLabel
            // 
            this.AdministratorIDDataLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.AdministratorIDDataLabel.Location = new System.Drawing.Point(159, 163);
            this.AdministratorIDDataLabel.Name = "AdministratorIDDataLabel";
            this.AdministratorIDDataLabel.Size = new System.Drawing.Size(203, 15);
            this.AdministratorIDDataLabel.TabIndex = 32;
            // 
            // AdministratorIDLabel
            // 
            this.AdministratorIDLabel.AutoSize = true;
            this.AdministratorIDLabel.Location = new System.Drawing.Point(72, 165);
            this.AdministratorIDLabel.Name = "AdministratorIDLabel";
            this.AdministratorIDLabel.Size = new System.Drawing.Size(84, 13);
            this.AdministratorIDLabel.TabIndex = 31;
            this.AdministratorIDLabel.Text = "Administrator ID:";
            // 
            // LoopRevisionDetailsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(415, 341);
            this.ControlBox = false;
            this.Controls.Add(this.AdministratorIDDataLabel);
            this.Controls.Add(this.AdministratorIDLabel);
            this.Controls.Add(this.asBuiltDateTimePicker);
            this.Controls.Add(this.ConstructionDatelabel);
            this.Controls.Add(this.ButtonsPanel);
            this.Controls.Add(this.SPIIFCForecastedDateTimePicker);
            this.Controls.Add(this.JobNumberTextBox);
            this.Controls.Add(this.JobNumberLabel);
            this.Controls.Add(this.CommentsTextBox);
            this.Controls.Add(this.RevisionDateStampDataLabel);
            this.Controls.Add(this.MELRADEXUserIDTextBox);
            this.Controls.Add(this.MELRADEXProjectTextBox);
            this.Controls.Add(this.CommentsLabel);
            this.Controls.Add(this.RevisionDateStampLabel);
            this.Controls.Add(this.MELRADEXUserIDLabel);
            this.Controls.Add(this.SPIIFCForecastedDateLabel);
            this.Controls.Add(this.MELRADEXProjectLabel);
            this.Controls.Add(this.NameDataLabel);
            this.Controls.Add(this.NameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoopRevisionDetailsForm";
            this.Text = "Beacon - Loop Revision Details";
            this.ButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it is non-null; the base call still releases the
            // form and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region public methods

        public void Populate(int loopRevID)
        {
            // Populate must run before Save, because OkButton_Click and dataHasChanged both read
            // originalLoopRev.
            originalLoopRev = DatabaseUtility.GetLoopRevision(loopRevID);
            // The revision's LoopID is used to fetch its loop, and the loop is only used to build
            // the name shown at the top.
            Loop loop = DatabaseUtility.GetLoop(originalLoopRev.LoopID);

            this.NameData = LoopUtility.GetName(loop);
            this.MELRADEXProject = originalLoopRev.Project;
            this.JobNumber = originalLoopRev.JobNumber;
            // Both pickers pass through adjustYearIfNeeded on load, but dataHasChanged compares
            // them against the unadjusted stored dates, so an adjusted date counts as an edit.
            this.ForecastedDate = DatabaseUtility.adjustYearIfNeeded(originalLoopRev.ForecastDate);
            this.AsBuiltDate = DatabaseUtility.adjustYearIfNeeded(originalLoopRev.RevisionDate);

            // A fixed en-US culture with the "d" format gives a month/day/year stamp whatever the
            // machine's regional settings are.
            System.Globalization.CultureInfo cultInfo = new System.Globalization.CultureInfo("en-US", false);
            // ApprovedDate is only displayed in a label and is never compared or saved.
            this.RevisionDateStamp = originalLoopRev.ApprovedDate.ToString("d", cultInfo);

            // When the requestor lookup throws, the raw numeric ID is shown instead so the dialog
            // still opens.
            try
            {
                this.MELRADEXUserID = DatabaseUtility.GetMELRADEXUser(originalLoopRev.MELRADEXUserID).InUserName;
            }
            catch (Exception)
            {
                this.MELRADEXUserID = "ID: " + originalLoopRev.MELRADEXUserID + " (Unknown username)";
            }
            // UserID is the administrator shown in its own label, separate from the requestor's
            // MELRADEXUserID above.
            int administratorID = originalLoopRev.UserID;
            BeaconRCM.User user = null;
            // A failed administrator lookup leaves user null, which is shown below as legacy data.
            try
            {
                user = DatabaseUtility.GetUser(administratorID);
            }
            catch (Exception)
            {
                //DO NOTHING WE HAVE NO USER ID
            }

            if (user != null)
            {
                this.AdministratorIDDataLabel.Text = user.Username;
            }
            else
            {
                this.AdministratorIDDataLabel.Text = "Legacy Data - User Unknown";
            }
            // Comments is set last, so every other field is filled even when this value is empty.
            this.Comments = originalLoopRev.Comment;
        }

        /// <summary>
        /// Only the fields the user can edit are compared: both dates, comments and job number.
        /// Project and requestor are disabled and never saved back.
        /// </summary>
        private bool dataHasChanged()
        {
            // One differing field is enough to report a change. For example, a job number edited
            // from "" to "A1" gives true even if the dates and comments are untouched.
            bool dataHasChanged = false;
            //Compare the values that the user has editing.
            if ((this.ForecastedDate.CompareTo(originalLoopRev.ForecastDate) == 0) 
                && (this.AsBuiltDate.CompareTo(originalLoopRev.RevisionDate) == 0)
                && (this.Comments.CompareTo(originalLoopRev.Comment) == 0)
                && (this.JobNumber.CompareTo(originalLoopRev.JobNumber ?? string.Empty) == 0))
            {
                //Data has not changed.
            }
            else
            {
                dataHasChanged = true;
            }
            
            return dataHasChanged;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Each property reads or writes its control directly, so a getter returns what is on
        /// screen now, including unsaved edits.
        /// </summary>
        public string NameData
        {
            get { return NameDataLabel.Text; }
            set { NameDataLabel.Text = value; }
        }
        public string MELRADEXProject
        {
            get { return MELRADEXProjectTextBox.Text; }
            set { MELRADEXProjectTextBox.Text = value; }
        }

        public string JobNumber
        {
            get { return JobNumberTextBox.Text; }
            set { JobNumberTextBox.Text = value; }
        }
        /// <summary>
        /// The picker keeps the full DateTime, so the comparison in dataHasChanged also sees the
        /// time of day and not just the calendar date shown.
        /// </summary>
        public DateTime ForecastedDate
        {
            get { return SPIIFCForecastedDateTimePicker.Value; }
            set { SPIIFCForecastedDateTimePicker.Value = value; }
        }
        public DateTime AsBuiltDate
        {
            get { return asBuiltDateTimePicker.Value; }
            set { asBuiltDateTimePicker.Value = value; }
        }
        /// <summary>
        /// Holds the requestor's user name, or the "ID: ... (Unknown username)" text that Populate
        /// sets when the lookup fails.
        /// </summary>
        public string MELRADEXUserID
        {
            get { return MELRADEXUserIDTextBox.Text; }
            set { MELRADEXUserIDTextBox.Text = value; }
        }
        public string RevisionDateStamp
        {
            get { return RevisionDateStampDataLabel.Text; }
            set { RevisionDateStampDataLabel.Text = value; }
        }
        public string Comments
        {
            get { return CommentsTextBox.Text; }
            set { CommentsTextBox.Text = value; }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Requires Populate to have run; otherwise dataHasChanged reads a null originalLoopRev.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
           bool hasChanged = false;
            //the user clicked saved

            if(dataHasChanged())
                hasChanged = true;
 
            //if someone has changed the data and clicked the OK button, then we need to save it
            if (hasChanged) 
            {
                //make sure the reservation information has been updated in the object.
                this.originalLoopRev.Comment = this.Comments;
                // The edited values are written into the loaded object itself, so it is the same
                // instance that goes to the update call.
                this.originalLoopRev.ForecastDate = ForecastedDate;
                // The as-built picker's value is stored in RevisionDate, the same field Populate
                // read it from.
                this.originalLoopRev.RevisionDate = this.AsBuiltDate;
                this.originalLoopRev.JobNumber = this.JobNumber;
                // LastEdit is set to DateTime.MinValue before the update is sent.
                this.originalLoopRev.LastEdit = DateTime.MinValue;
                
                // The update sends the whole revision object. The project, requestor and approved
                // date go with it unchanged, just as they were loaded.
                DatabaseUtility.UpdateLoopRevision(this.originalLoopRev);

                BeaconLogger.post("Loop Revision Details window Closed with data changed, (ok button)");
            }
            else
            {
                BeaconLogger.post("Loop Revision Details window closed with no data changed, (ok button)");
            }

            // The dialog closes whether or not anything was saved, and a failing update throws
            // before Close is reached.
            Close();
        }


        /// <summary>
        /// Closes without writing anything. Any edits stay only in the controls and never reach
        /// originalLoopRev.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            BeaconLogger.post("Loop Revision Details window closed");
            Close();
        }
        #endregion

    }
}
