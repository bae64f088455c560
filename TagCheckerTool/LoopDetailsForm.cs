/*
 * Shows one loop record for editing and lets the user approve the tags that MELRADEX lists for it.
 * Populate(loopID) must run before the form is shown. It loads the loop into originalLoop, fills
 * the header controls through the wrapper properties, and then builds the two tag lists through
 * PopulateTagsLists. The approve and remove buttons write through DatabaseUtility and then call
 * reloadLists, which clears both lists and rebuilds them from the stores. Save compares the
 * editable fields with originalLoop and writes the loop back only when one differs.
 * AllApprovedTagsList is the caller's own ArrayList, so approvals and removals here change the
 * list the caller holds.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BeaconRCM;

namespace TagCheckerTool
{
    public class LoopDetailsForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label NameLabel;
        private System.Windows.Forms.Label NameDataLabel;
        private System.Windows.Forms.Label MELRADEXProjectLabel;
        private System.Windows.Forms.Label WiredLabel;
        private System.Windows.Forms.Label SPIIFCForecastedDateLabel;
        private System.Windows.Forms.Label MELRADEXUserIDLabel;
        private System.Windows.Forms.Label AdministratorIDLabel;
        private System.Windows.Forms.Label RevisionDateStampLabel;
        private System.Windows.Forms.Label CommentsLabel;
        private System.Windows.Forms.TextBox MELRADEXProjectTextBox;
        private System.Windows.Forms.CheckBox WiredYesCheckBox;
        private System.Windows.Forms.CheckBox WiredNoCheckBox;
        private System.Windows.Forms.TextBox MELRADEXUserIDTextBox;
        private System.Windows.Forms.Label AdministratorIDDataLabel;
        private System.Windows.Forms.Label RevisionDateStampDataLabel;
        private System.Windows.Forms.TextBox CommentsTextBox;
        /// <summary>
        /// This field hides the inherited Form.CancelButton property, so assigning it in
        /// InitializeComponent gives the form no Escape-key cancel button.
        /// </summary>
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Label JobNumberLabel;
        private System.Windows.Forms.TextBox JobNumberTextBox;
        private System.Windows.Forms.DateTimePicker SPIIFCForecastedDateTimePicker;
        private System.Windows.Forms.Panel ButtonsPanel;
        private System.Windows.Forms.Panel TagsPanel;
        private System.Windows.Forms.SplitContainer TagsSplitContainer;
        private System.Windows.Forms.Label UnApprovedTagsListlabel;
        private System.Windows.Forms.CheckedListBox UnapprovedCheckedListBox;
        private System.Windows.Forms.Label ApprovedLabel;
        private System.Windows.Forms.Button ApproveAllButton;
        private System.Windows.Forms.Button ApproveSelectedButton;
        private System.Windows.Forms.ListBox ApprovedTagsListBox;
        private System.Windows.Forms.Button DeleteButton;
        private System.Windows.Forms.Button RemoveApprovedTagButton;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Set only through SetParent and read only by DeleteButton_Click to refresh the parent's
        /// search after a delete.
        /// </summary>
        private LoopReservationUserControl _parentControl = null;
        /// <summary>
        /// Holds the loop loaded by Populate. Save copies the edited values into this same object
        /// before passing it to UpdateLoop, so it doubles as the "before" snapshot only until Save
        /// runs.
        /// </summary>
        private Loop originalLoop = null;
        /// <summary>
        /// The list reference comes from the constructor, so Add and Remove calls here are visible
        /// to whoever passed it in.
        /// </summary>
        private ArrayList AllApprovedTagsList = null;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The list boxes display an item's ToString result when no DisplayMember is set, so Name
        /// is the visible text and Value carries the tag that the approve and remove handlers act
        /// on.
        /// </summary>
        public class TagListBoxItem
        {
            public string Name;
            public Tag Value;

            public TagListBoxItem(string name, Tag value)
            {
                this.Name = name;
                this.Value = value;
            }

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// Stores the shared list and builds the controls, but loads no loop; Populate does that.
        /// </summary>
        public LoopDetailsForm(ArrayList AllApprovedTagsList)
        {
            this.AllApprovedTagsList = AllApprovedTagsList;
            InitializeComponent();
        }

        /// <summary>
        /// Approved tags come from the local database by loop ID, and MELRADEX tags come by loop
        /// name. For example, with approved {A in P1} and MELRADEX {A in P1, A in P2, B in P1}, the
        /// approved list shows "A (P1)" and the unapproved list shows only "B (P1)".
        /// </summary>
        public void PopulateTagsLists()
        {
            BeaconLogger.post("PopulateTagsLists:");
            // Populate must run first, because this reads originalLoop, which stays null until
            // then.
            ArrayList ApprovedTagsList = DatabaseUtility.GetAssociatedTags(originalLoop.LoopID);
            ArrayList MELRADEXTagsInLoop = AuditUtility.GetAllTagsFromMELRADEX(LoopUtility.GetName(originalLoop));
            // Both lists are sorted with Tag's own comparison, so each list box shows its items in
            // that order.
            ApprovedTagsList.Sort();
            MELRADEXTagsInLoop.Sort();
            
            //first list approved, and then take them out: this second list will be of the MELRADEX tags that don't correspond to a approved tag
            foreach (Tag approvedTag in ApprovedTagsList)
            {
                string name = TagUtility.GetName(approvedTag);
                // Items read as "name (project)", so tags with the same name from different
                // projects can be told apart.
                ApprovedTagsListBox.Items.Add(new TagListBoxItem(name + " (" + approvedTag.MELRADEXProject + ")", approvedTag));
                Tag melradexTagCorrespondingToApprovedTag = null;
                //try to find this approved tag in the MELRADEX, by name and melradex project
                foreach (Tag melradexTag in MELRADEXTagsInLoop)
                {
                    if (name.Equals(TagUtility.GetName(melradexTag)) && approvedTag.MELRADEXProject.Equals(melradexTag.MELRADEXProject))
                    {
                        melradexTagCorrespondingToApprovedTag = melradexTag;
                        break;
                    }
                }

                foreach (Tag approved in ApprovedTagsList)
                {
                    ArrayList remove = new ArrayList();
                    foreach (Tag poorlySeekingTag in MELRADEXTagsInLoop)
                    {
                        // Matching here is by name alone, so same-named tags from every MELRADEX
                        // project are taken out.
                        if (TagUtility.GetName(poorlySeekingTag).Equals(TagUtility.GetName(approved)))
                        {
                            remove.Add(poorlySeekingTag);
                        }
                    }
                    
                    // Removal happens after the inner scan because removing from an ArrayList
                    // while enumerating it throws.
                    foreach (Tag doomedTag in remove)
                    {
                        MELRADEXTagsInLoop.Remove(doomedTag);
                    }
                }
            }

            //now all the remaining melradex tags are unapproved
            foreach (Tag melradexTag in MELRADEXTagsInLoop)
            {
                // Each leftover tag goes in unchecked; CheckOnClick in the designer lets a single
                // click tick it.
                UnapprovedCheckedListBox.Items.Add(new TagListBoxItem(TagUtility.GetName(melradexTag) + " (" + melradexTag.MELRADEXProject + ")", melradexTag));
            }
        }

        /// <summary>
        /// Loads the loop and fills every field. It must be called before the form is shown or any
        /// button is used.
        /// </summary>
        public void Populate(int loopID)
        {
            // Every later step reads originalLoop, so it is assigned before anything else.
            originalLoop = DatabaseUtility.GetLoop(loopID);
            string name = LoopUtility.GetName(originalLoop);
            BeaconLogger.post("Loop Details window opened for Loop: " + name);

            // These assignments go through the wrapper properties, which write straight into the
            // controls.
            this.MELRADEXProject = originalLoop.Project;
            this.Wired = originalLoop.IsWired;
            this.Name = name;
            this.JobNumber = originalLoop.JobNumber;
            // dataHasChanged compares the picker with the unadjusted ForecastedImplementation, so
            // any change adjustYearIfNeeded makes here counts as an edit on Save.
            SPIIFCForecastedDateTimePicker.Value = DatabaseUtility.adjustYearIfNeeded(originalLoop.ForecastedImplementation);

            // When the requestor lookup throws, the raw ID is shown instead of leaving the box
            // empty, so the dialog still opens.
            try
            {
                this.MELRADEXUserIDTextBox.Text = DatabaseUtility.GetMELRADEXUser(originalLoop.MELRADEXUserID).InUserName;
            }
            catch
            {
                this.MELRADEXUserIDTextBox.Text = "ID: " + originalLoop.MELRADEXUserID + " (Unknown username)";
            }

          #region Populate Creator with its User name
            int creatorID = originalLoop.CreatorUserID;
            User creatorUser = null;
           
            // Lookup failures are swallowed on purpose. A null creator then shows the legacy text
            // below.
            try
            {
                creatorUser = DatabaseUtility.GetUser(creatorID);
            }
            catch
            {
            }
            
            if (creatorUser != null)
            {
                this.AdministratorIDDataLabel.Text = creatorUser.Username;
            }
            else
            {
                this.AdministratorIDDataLabel.Text = "Legacy Data - User Unknown";
            }
            #endregion
            
            // Formatted with the same "MMM dd, yyyy" pattern the date picker uses.
            this.RevisionDateStamp = originalLoop.ApprovedDate.ToString("MMM dd, yyyy");
            this.Comments = originalLoop.Comment;
            // Runs last because it needs originalLoop.LoopID and the loop name.
            PopulateTagsLists();
        }

        /// <summary>
        /// Compares the editable fields that Save writes back. When the stored job number is null,
        /// it is compared as empty text.
        /// </summary>
        private bool dataHasChanged()
        {
            bool changed = false;
            // MELRADEXProject is not compared here. DateTime.CompareTo compares ticks, so a
            // differing time of day counts as a change. String.CompareTo(null) is positive, so a
            // stored null Comment always reads as changed, because the text box never returns
            // null.
            if (this.Wired == originalLoop.IsWired
                && this.SPIIFCForecastedDate.CompareTo(originalLoop.ForecastedImplementation) == 0 && this.Comments.CompareTo(originalLoop.Comment) == 0
                && this.JobNumber.CompareTo(originalLoop.JobNumber ?? "") == 0)
            {
                //stays false
            }
            else
            {
                changed = true;
            }
            return changed;
        }

        /// <summary>
        /// This hides Form.Name, so any this.Name assignment in this class writes NameDataLabel,
        /// including the one in InitializeComponent.
        /// </summary>
        public string Name
        {
            set { this.NameDataLabel.Text = value; }
            get { return this.NameDataLabel.Text; }
        }

        /// <summary>
        /// The text box is editable, but OkButton_Click neither compares nor saves this value.
        /// </summary>
        public string MELRADEXProject
        {
            set { this.MELRADEXProjectTextBox.Text = value; }
            get { return this.MELRADEXProjectTextBox.Text; }
        }

        public string JobNumber
        {
            // A null stored job number shows as an empty box, which is why dataHasChanged compares
            // it with "" in that case.
            get { return JobNumberTextBox.Text; }
            set { JobNumberTextBox.Text = value; }
        }

        /// <summary>
        /// The setter always checks exactly one box. The getter reads only the Yes box, so both
        /// boxes unchecked reads as false.
        /// </summary>
        public bool Wired
        {
            set
            {
                if (value)
                {
                    this.WiredYesCheckBox.Checked = true;
                    this.WiredNoCheckBox.Checked = false;
                }
                else
                {
                    this.WiredYesCheckBox.Checked = false;
                    this.WiredNoCheckBox.Checked = true;
                }
            }
            get
            {
                bool ReturnValue = false;
                if (this.WiredYesCheckBox.Checked)
                {
                    ReturnValue = true;
                }
                return ReturnValue;
            }
        }

        /// <summary>
        /// DateTimePicker.Value throws ArgumentOutOfRangeException for dates outside the picker's
        /// MinDate and MaxDate, so this setter can throw too.
        /// </summary>
        public DateTime SPIIFCForecastedDate
        {
            set { this.SPIIFCForecastedDateTimePicker.Value = value; }
            get { return this.SPIIFCForecastedDateTimePicker.Value; }
        }

        /// <summary>
        /// The text box is disabled in the designer, so the requestor shown by Populate is
        /// read-only to the user.
        /// </summary>
        public string MELRADEXUserID
        {
            set { this.MELRADEXUserIDTextBox.Text = value; }
            get { return this.MELRADEXUserIDTextBox.Text; }
        }

        /// <summary>
        /// A label holding the loop's ApprovedDate already formatted by Populate; it is never
        /// parsed back.
        /// </summary>
        public string RevisionDateStamp
        {
            set { this.RevisionDateStampDataLabel.Text = value; }
            get { return this.RevisionDateStampDataLabel.Text; }
        }

        public string Comments
        {
            set { this.CommentsTextBox.Text = value; }
            get { return this.CommentsTextBox.Text; }
        }

        /// <summary>
        /// Writes back only when something changed, so closing an untouched dialog makes no
        /// database call.
        /// </summary>
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            bool changed = false;
            if (dataHasChanged())
            {
                changed = true;
            }
            
            if (changed)
            {
                // The fields are copied onto originalLoop itself, so after UpdateLoop it holds the
                // saved values rather than the loaded ones.
                originalLoop.IsWired = this.Wired;
                originalLoop.ForecastedImplementation = this.SPIIFCForecastedDate;
                originalLoop.Comment = this.Comments;
                originalLoop.JobNumber = this.JobNumber;
                // Resetting LastAudit marks the saved loop as not yet audited.
                originalLoop.LastAudit = DateTime.MinValue;
                DatabaseUtility.UpdateLoop(originalLoop);
                BeaconLogger.post("Loop Details window Closed with data changed, (ok button)");
            }
            else
            {
                BeaconLogger.post("Loop Details window closed with no data changed, (ok button)");
            }
            // The dialog closes on both paths; nothing is kept for a later retry.
            this.Close();
        }

        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            BeaconLogger.post("Loop Details window closed");
            // Unsaved edits are dropped with no prompt, and tag approvals already made by the tag
            // buttons stay in place.
            this.Close();
        }

        /// <summary>
        /// The two handlers keep the boxes mutually exclusive, but unchecking one does not check
        /// the other.
        /// </summary>
        private void WiredYesCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // These handlers also fire when the Wired setter changes the boxes, and the setter
            // already sets both boxes consistently, so they change nothing extra then.
            if (WiredYesCheckBox.Checked)
            {
                this.WiredNoCheckBox.Checked = false;
            }
        }

        private void WiredNoCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (WiredNoCheckBox.Checked)
            {
                this.WiredYesCheckBox.Checked = false;
            }
        }

        /// <summary>
        /// Both lists are cleared first because PopulateTagsLists only appends.
        /// </summary>
        private void reloadLists()
        {
            UnapprovedCheckedListBox.Items.Clear();
            ApprovedTagsListBox.Items.Clear();
            PopulateTagsLists();
        }
        /// <summary>
        /// Approves one tag from the engineering design database. With updateLoop true, the tag is
        /// bound to this dialog's loop. With false, it keeps the LoopID already on melradexTag.
        /// </summary>
        private void markTagApproved(Tag melradexTag, bool updateLoop)
        {
            // Any existing local record for this MELRADEX tag is looked up first, so the same tag
            // is not stored twice.
            ArrayList tags = DatabaseUtility.GetTags(melradexTag);
            
            // An existing record is reused and undeleted rather than added again. Only the first
            // match is used, and it is saved only when the name is valid.
            if (tags.Count > 0)
            {
                // Only the first match is used; any other records that GetTags returns are left
                // untouched.
                Tag tag = (Tag)tags[0];

                if (updateLoop)
                {
                    tag.LoopID = this.originalLoop.LoopID;
                }
                else
                {
                    tag.LoopID = melradexTag.LoopID;
                }
                tag.DeletedState = 0;
                if (TagUtility.NameIsValid(melradexTag))
                {
                    DatabaseUtility.UpdateTag(tag);
                    // The shared list receives the stored record object, not melradexTag.
                    AllApprovedTagsList.Add(tag);
                }
            }
            else
            {
                // A new record is added only when the name is both valid and not already taken.
                // Otherwise the reason is logged and nothing is stored.
                bool valid = TagUtility.NameIsValid(melradexTag);
                bool available = DatabaseUtility.TagNameIsAvailable(melradexTag);
                string name = TagUtility.GetName(melradexTag);

                // The loop ID is set before AddTag so that the new record is stored already bound
                // to the loop.
                if(updateLoop)
                    melradexTag.LoopID = this.originalLoop.LoopID;

                if (valid && available)
                {
                    DatabaseUtility.AddTag(melradexTag);
                    AllApprovedTagsList.Add(melradexTag);
                }
                else 
                if (!valid)
                {
                    BeaconLogger.post(name + " Did not add tag as name is invalid"); 
                }
                else if (!available)
                {
                    BeaconLogger.post(name + " Did not add tag as name is not available"); 
                }
            }
        }

        /// <summary>
        /// The lists are rebuilt once, after the loop, so the CheckedItems being enumerated are not
        /// changed mid-iteration.
        /// </summary>
        private void ApproveSelectedButton_Click(object sender, System.EventArgs e)
        {
            // CheckedItems holds only the ticked entries, so nothing happens when no tag is ticked
            // apart from the rebuild.
            foreach (TagListBoxItem tagItem in UnapprovedCheckedListBox.CheckedItems)
            {
                markTagApproved(tagItem.Value, true);
            }

            reloadLists();
        }

        private void ApproveAllButton_Click(object sender, System.EventArgs e)
        {
            // Items covers every unapproved entry whether it is ticked or not.
            foreach (TagListBoxItem tagItem in UnapprovedCheckedListBox.Items)
            {
                markTagApproved(tagItem.Value, true);
            }
            reloadLists();
        }

        /// <summary>
        /// SetParent must have been called before this runs, or the parent refresh after Close has
        /// no control to use.
        /// </summary>
        private void DeleteButton_Click(object sender, System.EventArgs e)
        {
            DialogResult choice = MessageBox.Show("Are you sure you want to delete the loop?", "Warning", MessageBoxButtons.YesNo);
            if (choice == DialogResult.Yes)
            {
                // The loop is flagged rather than removed, and the dialog's fields are not saved
                // on this path.
                DatabaseUtility.SetLoopDeletedState(originalLoop.LoopID, DatabaseUtilityConstant.DeletedState.DeletedFreeForUse);
                BeaconLogger.post("Loop Details window closed and loop deleted");
                this.Close();
                // The parent is refreshed after Close, so its search sees the loop's new deleted
                // state.
                this._parentControl.RunSearchAgainOnFocusedRow();
            }
        }

        /// <summary>
        /// This marks the tag deleted rather than removing the row, so a later approval of the same
        /// tag reuses it through markTagApproved.
        /// </summary>
        private void RemoveApprovedTagButton_Click(object sender, System.EventArgs e)
        {
            // With an empty list nothing is selected, so the handler returns without any call.
            if (ApprovedTagsListBox.Items.Count > 0)
            {
                // Any failure is swallowed and leaves both lists as they were.
                try
                {
                    // SelectedItem is null when no row is selected, and casting null is allowed,
                    // so the null check below covers that case.
                    TagListBoxItem item = (TagListBoxItem)ApprovedTagsListBox.SelectedItem;
                    if (item != null)
                    {
                        Tag tag = item.Value;
                        DatabaseUtility.SetTagDeletedState(tag.TagID, DatabaseUtilityConstant.DeletedState.DeletedFreeForUse);
                        // ArrayList.Remove uses Equals and removes only the first match; it does
                        // nothing if the tag is absent.
                        AllApprovedTagsList.Remove(tag);
                        reloadLists();
                    }
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Approves tags for every loop in the engineering design database that has a matching
        /// local loop. Loops with no local match are skipped.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            // The button is set Visible = false in the designer, so this handler is reached only
            // if that flag is changed.
            BeaconLogger.post("START TAG APPROVAL:");
            //used to approve all tags at once.
            ArrayList Loops = new ArrayList();
            Loops = MELRADEXDatabaseInterface.GetAllLoops();
            BeaconLogger.post("Got melradex loops:");
            int i = 0;
            foreach (Loop loop in Loops)
            {
                BeaconLogger.post("Get Melradex Loop:(" + LoopUtility.GetName(loop) + ")");
                // This overload finds the local loop that corresponds to the MELRADEX loop; a null
                // result means there is none, and that loop is skipped.
                Loop matchingLoop = DatabaseUtility.GetLoop(loop);
                if (matchingLoop == null)
                {
                }
                else
                {

                    int j = 0;
                    // The counter i counts only matched loops, and j restarts at zero for each
                    // loop; both appear only in log lines.
                    BeaconLogger.post("On Loop:(" + LoopUtility.GetName(matchingLoop) + ")" + i);
                    ArrayList Tags = MELRADEXDatabaseInterface.GetAssociatedTags(loop.MELRADEXLoopID);
                    foreach (Tag melradexTag in Tags)
                    {
                        BeaconLogger.post("On Tag:(" + TagUtility.GetName(melradexTag) + ")" + j);
                        // The tag's LoopID is set before the call because updateLoop is false, so
                        // markTagApproved keeps this value.
                        melradexTag.LoopID = matchingLoop.LoopID;
                        markTagApproved(melradexTag, false);
                        j++;
                    }
                    i++;
                }
            }
            BeaconLogger.post("END TAG APPROVAL:");
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Must be called before DeleteButton_Click can run, since that handler uses the stored
        /// control.
        /// </summary>
        internal void SetParent(LoopReservationUserControl parentControl)
        {
            this._parentControl = parentControl;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        /// <summary>
        /// Runs from the constructor, so every control exists before Populate. Its closing Name
        /// assignment goes through the hiding Name property, which leaves "LoopDetailsForm" in the
        /// name label until Populate replaces it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoopDetailsForm));
            this.NameLabel = new System.Windows.Forms.Label();
            this.NameDataLabel = new System.Windows.Forms.Label();
            this.MELRADEXProjectLabel = new System.Windows.Forms.Label();
            this.WiredLabel = new System.Windows.Forms.Label();
            this.SPIIFCForecastedDateLabel = new System.Windows.Forms.Label();
            this.MELRADEXUserIDLabel = new System.Windows.Forms.Label();
            this.AdministratorIDLabel = new System.Windows.Forms.Label();
            this.RevisionDateStampLabel = new System.Windows.Forms.Label();
            this.CommentsLabel = new System.Windows.Forms.Label();
            this.MELRADEXProjectTextBox = new System.Windows.Forms.TextBox();
            this.WiredYesCheckBox = new System.Windows.Forms.CheckBox();
            this.WiredNoCheckBox = new System.Windows.Forms.CheckBox();
            this.MELRADEXUserIDTextBox = new System.Windows.Forms.TextBox();
            this.AdministratorIDDataLabel = new System.Windows.Forms.Label();
            this.RevisionDateStampDataLabel = new System.Windows.Forms.Label();
            this.CommentsTextBox = new System.Windows.Forms.TextBox();
            this.CancelButton = new System.Windows.Forms.Button();
            this.OkButton = new System.Windows.Forms.Button();
            this.JobNumberLabel = new System.Windows.Forms.Label();
            this.JobNumberTextBox = new System.Windows.Forms.TextBox();
            this.SPIIFCForecastedDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.DeleteButton = new System.Windows.Forms.Button();
            this.TagsPanel = new System.Windows.Forms.Panel();
            this.TagsSplitContainer = new System.Windows.Forms.SplitContainer();
            this.ApproveSelectedButton = new System.Windows.Forms.Button();
            this.ApproveAllButton = new System.Windows.Forms.Button();
            this.UnApprovedTagsListlabel = new System.Windows.Forms.Label();
            this.UnapprovedCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.RemoveApprovedTagButton = new System.Windows.Forms.Button();
            this.ApprovedTagsListBox = new System.Windows.Forms.ListBox();
            this.ApprovedLabel = new System.Windows.Forms.Label();
            this.ButtonsPanel.SuspendLayout();
            this.TagsPanel.SuspendLayout();
            this.TagsSplitContainer.Panel1.SuspendLayout();
            this.TagsSplitContainer.Panel2.SuspendLayout();
            this.TagsSplitContainer.SuspendLayout();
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
            this.NameDataLabel.Size = new System.Drawing.Size(203, 13);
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
            // WiredLabel
            // 
            this.WiredLabel.AutoSize = true;
            this.WiredLabel.Location = new System.Drawing.Point(118, 82);
            this.WiredLabel.Name = "WiredLabel";
            this.WiredLabel.Size = new System.Drawing.Size(38, 13);
            this.WiredLabel.TabIndex = 4;
            this.WiredLabel.Text = "Wired:";
            // 
            // SPIIFCForecastedDateLabel
            // 
            this.SPIIFCForecastedDateLabel.AutoSize = true;
            this.SPIIFCForecastedDateLabel.Location = new System.Drawing.Point(28, 106);
            this.SPIIFCForecastedDateLabel.Name = "SPIIFCForecastedDateLabel";
            this.SPIIFCForecastedDateLabel.Size = new System.Drawing.Size(128, 13);
            this.SPIIFCForecastedDateLabel.TabIndex = 5;
            this.SPIIFCForecastedDateLabel.Text = "MELRADEX IFC Forecasted Date:";
            // 
            // MELRADEXUserIDLabel
            // 
            this.MELRADEXUserIDLabel.AutoSize = true;
            this.MELRADEXUserIDLabel.Location = new System.Drawing.Point(89, 133);
            this.MELRADEXUserIDLabel.Name = "MELRADEXUserIDLabel";
            this.MELRADEXUserIDLabel.Size = new System.Drawing.Size(59, 13);
            this.MELRADEXUserIDLabel.TabIndex = 8;
            this.MELRADEXUserIDLabel.Text = "Requestor:";
            // 
            // AdministratorIDLabel
            // 
            this.AdministratorIDLabel.AutoSize = true;
            this.AdministratorIDLabel.Location = new System.Drawing.Point(71, 163);
            this.AdministratorIDLabel.Name = "AdministratorIDLabel";
            this.AdministratorIDLabel.Size = new System.Drawing.Size(84, 13);
            this.AdministratorIDLabel.TabIndex = 9;
            this.AdministratorIDLabel.Text = "Administrator ID:";
            // 
            // RevisionDateStampLabel
            // 
            this.RevisionDateStampLabel.AutoSize = true;
            this.RevisionDateStampLabel.Location = new System.Drawing.Point(46, 187);
            this.RevisionDateStampLabel.Name = "RevisionDateStampLabel";
            this.RevisionDateStampLabel.Size = new System.Drawing.Size(110, 13);
            this.RevisionDateStampLabel.TabIndex = 10;
            this.RevisionDateStampLabel.Text = "Revision Date Stamp:";
            // 
            // CommentsLabel
            // 
            this.CommentsLabel.AutoSize = true;
            this.CommentsLabel.Location = new System.Drawing.Point(96, 210);
            this.CommentsLabel.Name = "CommentsLabel";
            this.CommentsLabel.Size = new System.Drawing.Size(59, 13);
            this.CommentsLabel.TabIndex = 11;
            this.CommentsLabel.Text = "Comments:";
            // 
            // MELRADEXProjectTextBox
            // 
            this.MELRADEXProjectTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MELRADEXProjectTextBox.Location = new System.Drawing.Point(159, 29);
            this.MELRADEXProjectTextBox.Name = "MELRADEXProjectTextBox";
            this.MELRADEXProjectTextBox.Size = new System.Drawing.Size(200, 20);
            this.MELRADEXProjectTextBox.TabIndex = 12;
            // 
            // WiredYesCheckBox
            // 
            this.WiredYesCheckBox.AutoSize = true;
            this.WiredYesCheckBox.Location = new System.Drawing.Point(159, 82);
            this.WiredYesCheckBox.Name = "WiredYesCheckBox";
            this.WiredYesCheckBox.Size = new System.Drawing.Size(44, 17);
            this.WiredYesCheckBox.TabIndex = 14;
            this.WiredYesCheckBox.Text = "Yes";
            this.WiredYesCheckBox.UseVisualStyleBackColor = true;
            this.WiredYesCheckBox.CheckedChanged += new System.EventHandler(this.WiredYesCheckBox_CheckedChanged);
            // 
            // WiredNoCheckBox
            // 
            this.WiredNoCheckBox.AutoSize = true;
            this.WiredNoCheckBox.Location = new System.Drawing.Point(210, 82);
            this.WiredNoCheckBox.Name = "WiredNoCheckBox";
            this.WiredNoCheckBox.Size = new System.Drawing.Size(40, 17);
            this.WiredNoCheckBox.TabIndex = 15;
            this.WiredNoCheckBox.Text = "No";
            this.WiredNoCheckBox.UseVisualStyleBackColor = true;
            this.WiredNoCheckBox.CheckedChanged += new System.EventHandler(this.WiredNoCheckBox_CheckedChanged);
            // 
            // MELRADEXUserIDTextBox
            // 
            this.MELRADEXUserIDTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MELRADEXUserIDTextBox.Enabled = false;
            this.MELRADEXUserIDTextBox.Location = new System.Drawing.Point(159, 130);
            this.MELRADEXUserIDTextBox.Name = "MELRADEXUserIDTextBox";
            this.MELRADEXUserIDTextBox.Size = new System.Drawing.Size(200, 20);
            this.MELRADEXUserIDTextBox.TabIndex = 19;
            // 
            // AdministratorIDDataLabel
            // 
            this.AdministratorIDDataLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AdministratorIDDataLabel.Location = new System.Drawing.Point(162, 163);
            this.AdministratorIDDataLabel.Name = "AdministratorIDDataLabel";
            this.AdministratorIDDataLabel.Size = new System.Drawing.Size(196, 13);
            this.AdministratorIDDataLabel.TabIndex = 20;
            // 
            // RevisionDateStampDataLabel
            // 
            this.RevisionDateStampDataLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RevisionDateStampDataLabel.Location = new System.Drawing.Point(162, 187);
            this.RevisionDateStampDataLabel.Name = "RevisionDateStampDataLabel";
            this.RevisionDateStampDataLabel.Size = new System.Drawing.Size(196, 13);
            this.RevisionDateStampDataLabel.TabIndex = 21;
            // 
            // CommentsTextBox
            // 
            this.CommentsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CommentsTextBox.Location = new System.Drawing.Point(159, 207);
            this.CommentsTextBox.Multiline = true;
            this.CommentsTextBox.Name = "CommentsTextBox";
            this.CommentsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.CommentsTextBox.Size = new System.Drawing.Size(200, 86);
            this.CommentsTextBox.TabIndex = 22;
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelButton.Location = new System.Drawing.Point(334, 8);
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
            this.OkButton.Location = new System.Drawing.Point(253, 8);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 24;
            this.OkButton.Text = "Save";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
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
            // JobNumberTextBox
            // 
            this.JobNumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.JobNumberTextBox.Location = new System.Drawing.Point(159, 56);
            this.JobNumberTextBox.Name = "JobNumberTextBox";
            this.JobNumberTextBox.Size = new System.Drawing.Size(200, 20);
            this.JobNumberTextBox.TabIndex = 26;
            // 
            // SPIIFCForecastedDateTimePicker
            // 
            this.SPIIFCForecastedDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SPIIFCForecastedDateTimePicker.CustomFormat = "MMM dd, yyyy";
            this.SPIIFCForecastedDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.SPIIFCForecastedDateTimePicker.Location = new System.Drawing.Point(159, 104);
            this.SPIIFCForecastedDateTimePicker.Name = "SPIIFCForecastedDateTimePicker";
            this.SPIIFCForecastedDateTimePicker.Size = new System.Drawing.Size(125, 20);
            this.SPIIFCForecastedDateTimePicker.TabIndex = 27;
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Controls.Add(this.button1);
            this.ButtonsPanel.Controls.Add(this.DeleteButton);
            this.ButtonsPanel.Controls.Add(this.CancelButton);
            this.ButtonsPanel.Controls.Add(this.OkButton);
            this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonsPanel.Location = new System.Drawing.Point(0, 478);
            this.ButtonsPanel.Name = "ButtonsPanel";
            this.ButtonsPanel.Size = new System.Drawing.Size(412, 34);
            this.ButtonsPanel.TabIndex = 28;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(118, 8);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(122, 23);
            this.button1.TabIndex = 30;
            this.button1.Text = "GLOBAL APPROVE";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // DeleteButton
            // 
            this.DeleteButton.Location = new System.Drawing.Point(4, 8);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(95, 23);
            this.DeleteButton.TabIndex = 25;
            this.DeleteButton.Text = "Delete Loop";
            this.DeleteButton.UseVisualStyleBackColor = true;
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // TagsPanel
            // 
            this.TagsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TagsPanel.Controls.Add(this.TagsSplitContainer);
            this.TagsPanel.Location = new System.Drawing.Point(0, 299);
            this.TagsPanel.Name = "TagsPanel";
            this.TagsPanel.Size = new System.Drawing.Size(412, 173);
            this.TagsPanel.TabIndex = 29;
            // 
            // TagsSplitContainer
            // 
            this.TagsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TagsSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.TagsSplitContainer.Name = "TagsSplitContainer";
            // 
            // TagsSplitContainer.Panel1
            // 
            this.TagsSplitContainer.Panel1.Controls.Add(this.ApproveSelectedButton);
            this.TagsSplitContainer.Panel1.Controls.Add(this.ApproveAllButton);
            this.TagsSplitContainer.Panel1.Controls.Add(this.UnApprovedTagsListlabel);
            this.TagsSplitContainer.Panel1.Controls.Add(this.UnapprovedCheckedListBox);
            // 
            // TagsSplitContainer.Panel2
            // 
            this.TagsSplitContainer.Panel2.Controls.Add(this.RemoveApprovedTagButton);
            this.TagsSplitContainer.Panel2.Controls.Add(this.ApprovedTagsListBox);
            this.TagsSplitContainer.Panel2.Controls.Add(this.ApprovedLabel);
            this.TagsSplitContainer.Size = new System.Drawing.Size(412, 173);
            this.TagsSplitContainer.SplitterDistance = 196;
            this.TagsSplitContainer.TabIndex = 0;
            // 
            // ApproveSelectedButton
            // 
            this.ApproveSelectedButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ApproveSelectedButton.Location = new System.Drawing.Point(3, 133);
            this.ApproveSelectedButton.Name = "ApproveSelectedButton";
            this.ApproveSelectedButton.Size = new System.Drawing.Size(109, 24);
            this.ApproveSelectedButton.TabIndex = 2;
            this.ApproveSelectedButton.Text = "Approve Selected";
            this.ApproveSelectedButton.UseVisualStyleBackColor = true;
            this.ApproveSelectedButton.Click += new System.EventHandler(this.ApproveSelectedButton_Click);
            // 
            // ApproveAllButton
            // 
            this.ApproveAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ApproveAllButton.Location = new System.Drawing.Point(117, 133);
            this.ApproveAllButton.Name = "ApproveAllButton";
            this.ApproveAllButton.Size = new System.Drawing.Size(75, 24);
            this.ApproveAllButton.TabIndex = 3;
            this.ApproveAllButton.Text = "Approve All";
            this.ApproveAllButton.UseVisualStyleBackColor = true;
            this.ApproveAllButton.Click += new System.EventHandler(this.ApproveAllButton_Click);
            // 
            // UnApprovedTagsListlabel
            // 
            this.UnApprovedTagsListlabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.UnApprovedTagsListlabel.Location = new System.Drawing.Point(0, 0);
            this.UnApprovedTagsListlabel.Name = "UnApprovedTagsListlabel";
            this.UnApprovedTagsListlabel.Size = new System.Drawing.Size(196, 23);
            this.UnApprovedTagsListlabel.TabIndex = 1;
            this.UnApprovedTagsListlabel.Text = "Unapproved Tags";
            this.UnApprovedTagsListlabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UnapprovedCheckedListBox
            // 
            this.UnapprovedCheckedListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.UnapprovedCheckedListBox.CheckOnClick = true;
            this.UnapprovedCheckedListBox.FormattingEnabled = true;
            this.UnapprovedCheckedListBox.HorizontalScrollbar = true;
            this.UnapprovedCheckedListBox.Location = new System.Drawing.Point(3, 26);
            this.UnapprovedCheckedListBox.Name = "UnapprovedCheckedListBox";
            this.UnapprovedCheckedListBox.Size = new System.Drawing.Size(189, 94);
            this.UnapprovedCheckedListBox.TabIndex = 0;
            // 
            // RemoveApprovedTagButton
            // 
            this.RemoveApprovedTagButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.RemoveApprovedTagButton.Location = new System.Drawing.Point(73, 133);
            this.RemoveApprovedTagButton.Name = "RemoveApprovedTagButton";
            this.RemoveApprovedTagButton.Size = new System.Drawing.Size(132, 24);
            this.RemoveApprovedTagButton.TabIndex = 4;
            this.RemoveApprovedTagButton.Text = "Remove Approved Tag ";
            this.RemoveApprovedTagButton.UseVisualStyleBackColor = true;
            this.RemoveApprovedTagButton.Click += new System.EventHandler(this.RemoveApprovedTagButton_Click);
            // 
            // ApprovedTagsListBox
            // 
            this.ApprovedTagsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ApprovedTagsListBox.FormattingEnabled = true;
            this.ApprovedTagsListBox.HorizontalScrollbar = true;
            this.ApprovedTagsListBox.Location = new System.Drawing.Point(0, 23);
            this.ApprovedTagsListBox.Name = "ApprovedTagsListBox";
            this.ApprovedTagsListBox.Size = new System.Drawing.Size(205, 95);
            this.ApprovedTagsListBox.TabIndex = 1;
            // 
            // ApprovedLabel
            // 
            this.ApprovedLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ApprovedLabel.Location = new System.Drawing.Point(0, 0);
            this.ApprovedLabel.Name = "ApprovedLabel";
            this.ApprovedLabel.Size = new System.Drawing.Size(212, 23);
            this.ApprovedLabel.TabIndex = 0;
            this.ApprovedLabel.Text = "Approved Tags";
            this.ApprovedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LoopDetailsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 512);
            this.ControlBox = false;
            this.Controls.Add(this.TagsPanel);
            this.Controls.Add(this.ButtonsPanel);
            this.Controls.Add(this.SPIIFCForecastedDateTimePicker);
            this.Controls.Add(this.JobNumberTextBox);
            this.Controls.Add(this.JobNumberLabel);
            this.Controls.Add(this.CommentsTextBox);
            this.Controls.Add(this.RevisionDateStampDataLabel);
            this.Controls.Add(this.AdministratorIDDataLabel);
            this.Controls.Add(this.MELRADEXUserIDTextBox);
            this.Controls.Add(this.WiredNoCheckBox);
            this.Controls.Add(this.WiredYesCheckBox);
            this.Controls.Add(this.MELRADEXProjectTextBox);
            this.Controls.Add(this.CommentsLabel);
            this.Controls.Add(this.RevisionDateStampLabel);
            this.Controls.Add(this.AdministratorIDLabel);
            this.Controls.Add(this.MELRADEXUserIDLabel);
            this.Controls.Add(this.SPIIFCForecastedDateLabel);
            this.Controls.Add(this.WiredLabel);
            this.Controls.Add(this.MELRADEXProjectLabel);
            this.Controls.Add(this.NameDataLabel);
            this.Controls.Add(this.NameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoopDetailsForm";
            this.Text = "Beacon - Loop Details";
            this.ButtonsPanel.ResumeLayout(false);
            this.TagsPanel.ResumeLayout(false);
            this.TagsSplitContainer.Panel1.ResumeLayout(false);
            this.TagsSplitContainer.Panel2.ResumeLayout(false);
            this.TagsSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
