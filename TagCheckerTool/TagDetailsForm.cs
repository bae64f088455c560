using System;
using System.Windows.Forms;
using BeaconRCM;

namespace TagCheckerTool
{
    public partial class TagDetailsForm : Form
    {
        private BeaconRCM.Tag originalTag = null;

        public TagDetailsForm()
        {
            InitializeComponent();
        }

        public void Populate(int tagID)
        {
            // Populate must run before the Ok button is used, because OkButton_Click reads and
            // updates originalTag, which stays null until this call.
            originalTag = DatabaseUtility.GetTag(tagID);
            string tagName = TagUtility.GetName(originalTag);
            BeaconLogger.post("Tag Details window opened for Tag: " + tagName);
            // This sets the form's own Name property declared below, which hides Control.Name and
            // writes the tag name into NameDataLabel rather than renaming the control.
            Name = tagName;
            JobNumber = originalTag.JobNumber;
            MELRADEXProject = originalTag.MELRADEXProject;

            try
            {
                // Any failure here, including a missing MELRADEX user record, falls back to showing the
                // raw ID so the dialog still opens.
                MELRADEXUserIDTextBox.Text = BeaconRCM.DatabaseUtility.GetMELRADEXUser(originalTag.MELRADEXUserID).InUserName;
            }
            catch (Exception)
            {
                MELRADEXUserIDTextBox.Text = "ID: " + originalTag.MELRADEXUserID + " (Unknown username)";
            }

            int admindID = originalTag.UserID;
            BeaconRCM.User admin = null;
            // Every exception from GetUser is swallowed, so a failed lookup and a null result both
            // end in the legacy text below.
            try
            {
                admin = BeaconRCM.DatabaseUtility.GetUser(admindID);
            }
            catch { }

            if (admin != null)
            {
                this.AdministratorIDDataLabel.Text = admin.Username;
            }
            else
            {              
                this.AdministratorIDDataLabel.Text = "Legacy Data - User Unknown";
            }

            // This uses the same "MMM dd, yyyy" pattern as the date pickers, so a value like 5
            // March 2014 shows as "Mar 05, 2014".
            RevisionDateStamp = originalTag.LastEdit.ToString("MMM dd, yyyy");

            Comments = originalTag.Comment;

        }

        /// <summary>
        /// Sets the name of the tag being displayed
        /// </summary>
        public string Name
        {
            get
            {
                return NameDataLabel.Text;
            }
            set
            {
                NameDataLabel.Text = value;
            }
        }

        /// <summary>
        /// Gets/Sets the name of the originating MELRADEX project for the tag
        /// </summary>
        public string MELRADEXProject
        {
            get
            {
                return MELRADEXProjectTextBox.Text;
            }
            set
            {
                MELRADEXProjectTextBox.Text = value;
            }
        }

        /// <summary>
        /// Gets/Sets the name of the tag's Job Number
        /// </summary>
        public string JobNumber
        {
            get
            {
                return JobNumberTextBox.Text;
            }
            set
            {
                JobNumberTextBox.Text = value;
            }
        }

        /// <summary>
        /// Gets/Sets what Loop Service the tag belongs to
        /// </summary>
        public string LoopService
        {
            get
            {
                return LoopServiceTextBox.Text;
            }
            set
            {
                LoopServiceTextBox.Text = value;
            }
        }

        /// <summary>
        /// Gets/Sets forecasted IFC date for tag
        /// </summary>
        public DateTime SPIIFCForecastedDate
        {
            get
            {
                return IFCForecastedDateTimePicker.Value;
            }
            set
            {
                IFCForecastedDateTimePicker.Value = value;
            }
        }

        /// <summary>
        /// Gets/Sets forecasted construction date for tag
        /// </summary>
        public DateTime ConstructionForecastedDate
        {
            get
            {
                return ConstructionForecastedDateTimePicker.Value;
            }
            set
            {
                ConstructionForecastedDateTimePicker.Value = value;
            }
        }

        /// <summary>
        /// Gets/Sets forecasted as-built date for tag
        /// </summary>
        public DateTime AsBuiltForecastedDate
        {
            get
            {
                return RevisionForecastedDateTimePicker.Value;
            }
            set
            {
                RevisionForecastedDateTimePicker.Value = value;
            }
        }

        /// <summary>
        /// Gets/Sets the MELRADEX user shown for the tag
        /// </summary>
        public string MELRADEXUserID
        {
            get
            {
                return MELRADEXUserIDTextBox.Text;
            }
            set
            {
                MELRADEXUserIDTextBox.Text = value;
            }
        }

        /// <summary>
        /// Gets/Sets the date that the tag was created/last modified
        /// </summary>
        public string RevisionDateStamp
        {
            get
            {
                return RevisionDateStampDataLabel.Text;
            }
            set
            {
                RevisionDateStampDataLabel.Text = value;
            }
        }

        /// <summary>
        /// Gets/Sets the comments associated with the tag
        /// </summary>
        public string Comments
        {
            get
            {
                return CommentsTextBox.Text;
            }
            set
            {
                CommentsTextBox.Text = value;
            }
        }

        /// <summary>
        /// Dates before 1753 are moved to a year after 1753, keeping the same month, day and time.
        /// For example, year 1700 gives a difference of 1753 - 1700 + 1 = 54, so the result is
        /// 1754. A date in 1753 or later is returned unchanged.
        /// </summary>
        private DateTime adjustYearIfNeeded(DateTime original)
        {
            DateTime newDate = new DateTime(original.Ticks);

            if (newDate.Year < 1753)
            {
                int difference = 1753 - newDate.Year + 1;
                newDate = newDate.AddYears(difference);
            }
            return newDate;
        }

        /// <summary>
        /// The user is asked only when dataHasChanged reports a change, and the tag is saved only
        /// on Yes. The window closes in every case, after exactly one log line.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            Boolean shouldSave = false;
            if (dataHasChanged())
            {
                DialogResult result = MessageBox.Show("Changes have been made to the tag details. Do you wish to save the changes?", "Warning", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    shouldSave = true;
                }
            }
            if (shouldSave)
            {
              
                // LastAudit is set before UpdateTag so that the reset value is written in the same
                // update.
                originalTag.LastAudit = DateTime.MinValue;
                BeaconRCM.DatabaseUtility.UpdateTag(originalTag);
                BeaconLogger.post("Tag Details window Closed with data changed, (ok button)");
            }
            else
            {
                BeaconLogger.post("Tag Details window closed with no data changed, (ok button)");
            }
            this.Close();
        }

        private Boolean dataHasChanged()
        {
            Boolean changed = false;
            return changed;
        }

        /// <summary>
        /// Handles the canceling of the tag details form.
        /// </summary>
        /// <param name="sender">The button's information.</param>
        /// <param name="e">Not used.</param>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Cancel closes the window without saving anything, even if fields were edited.
            BeaconLogger.post("Tag Details window closed");
            this.Close();
        }
    }
}
