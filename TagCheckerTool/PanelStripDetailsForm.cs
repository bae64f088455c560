/*
 * Shows a panel, a strip or a single strip revision in a dialog. It compares names against
 * MELRADEX and lists the strip's revisions in a grid whose last three date columns can be edited.
 * Populate must run after construction: it stores the passed panel, strip and revision in fields,
 * fills the labels, then calls populateRevs, which builds both the grid rows and the parallel
 * allRevs list. Save calls dataHasChanged, which compares grid cells back to the stored objects,
 * and writes the strip and its revisions only when something differs. Clicking a grid cell either
 * deletes a revision at once through DatabaseUtility or opens a date picker for that cell. Whether
 * a single revision was passed to Populate decides which rows are read, written or deleted.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using BeaconRCM;

namespace TagCheckerTool
{
    public partial class PanelStripDetailsForm : Form
    {
        /// <summary>
        /// Set only by Populate and read by every other method. A null originalStrip leaves the
        /// grid empty and makes Save close without writing.
        /// </summary>
        WiringPanel originalPanel = null;
        Strip originalStrip = null;
        /// <summary>
        /// When non-null, the form works on this one revision. The grid shows only rows with its
        /// revision number, and change detection, save and delete read grid row 0 and this object
        /// instead of walking allRevs.
        /// </summary>
        StripRevision originalStripRevision = null;

        /// <summary>
        /// Only builds the controls. Labels, project box, comments and grid stay unfilled until
        /// Populate is called.
        /// </summary>
        public PanelStripDetailsForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Panel must be non-null, since its name is read on every path, including the catch below.
        /// Strip and stripRevision may be null, and the most specific non-null one decides the
        /// detail type shown.
        /// </summary>
        public void Populate(WiringPanel Panel, Strip strip, StripRevision stripRevision)
        {
            originalPanel = Panel;
            originalStrip = strip;
            originalStripRevision = stripRevision;

            try
            {
                // The panel is looked up again in MELRADEX by its MELRADEX ID so the label can show both
                // names when they differ. Any failure in this block, including a missing MELRADEX
                // panel, falls back to the local name at line 52.
                WiringPanel MELRADEXDatabasePanel = MELRADEXDatabaseInterface.GetPanel(originalPanel.MELRADEXPanelID);
                // String Equals is a case-sensitive ordinal comparison, so names that differ only
                // in letter case still get the MELRADEX note.
                if (!MELRADEXDatabasePanel.PanelName.Equals(originalPanel.PanelName))
                {
                    // Example: a local name A1 with a MELRADEX name A-1 gives the label "A1 (Name
                    // in MELRADEX:A-1)".
                    PanelNameDataLabel.Text = originalPanel.PanelName + " (Name in MELRADEX:" + MELRADEXDatabasePanel.PanelName + ")";
                }
                else
                {
                    PanelNameDataLabel.Text = originalPanel.PanelName;
                }

                // An empty string means no alternate name; any non-empty result is appended after
                // the MELRADEX name note.
                string panelNameVariance = AuditUtility.PanelNameVarianceInMELRADEX(originalPanel);
                if (panelNameVariance.Length > 0)
                {
                    // Appended to whatever the previous step produced, so the MELRADEX name note
                    // and the alternate name note can both appear.
                    PanelNameDataLabel.Text = PanelNameDataLabel.Text + " (Alt Name in MELRADEX:" + panelNameVariance + ")";
                }

            }
            catch
            {
                // Overwrites any partial text built before the failure, so a failed variance
                // lookup also drops an already added MELRADEX name note.
                PanelNameDataLabel.Text = originalPanel.PanelName;
            }

            // Checks run from most to least specific. A revision wins even when strip is null, and
            // the form calls itself a panel view only when both are null.
            if (stripRevision != null)
            {
                DetailTypeDataLabel.Text = "Strip Revision";
            }
            else if(strip != null)
            {
                DetailTypeDataLabel.Text = "Strip";
            }
            else
            {
                DetailTypeDataLabel.Text = "Panel";
            }

            // Tests the stored strip, which is the same reference as the strip parameter used in
            // the log line and for the project box below.
            if (originalStrip != null)
            {
                BeaconLogger.post("Panel/Strip Details window opened for Strip melradexID: " + strip.MELRADEXStripID);

                StripNameDataLabel.Text = originalStrip.StripName;
                // A StripID of zero or less marks a strip that exists only in MELRADEX. Such a strip is
                // never saved by OkButton_Click, which checks the same condition.
                if (originalStrip.StripID <= 0)
                {
                    // Example: a strip named S1 with StripID 0 shows "S1 (ONLY IN MELRADEX)", and
                    // any name notes below are appended after this suffix.
                    StripNameDataLabel.Text = originalStrip.StripName + " (ONLY IN MELRADEX)";
                }
                else
                {
                    StripNameDataLabel.Text = originalStrip.StripName;
                }

                // Failures while comparing against MELRADEX are swallowed, so the strip label keeps
                // whatever text was built before the failure.
                try
                {
                    Strip MELRADEXDatabaseStrip = MELRADEXDatabaseInterface.GetStrip(originalStrip.MELRADEXStripID);
                    // Uses the same case-sensitive comparison as the panel name, applied to the
                    // strip fetched by its MELRADEX ID.
                    if (!MELRADEXDatabaseStrip.StripName.Equals(originalStrip.StripName))
                    {
                        StripNameDataLabel.Text = StripNameDataLabel.Text + " (Name in Beacon:" + MELRADEXDatabaseStrip.StripName + ")";
                    }
                    BeaconLogger.post("Working on Strip:" + originalStrip.MELRADEXStripID);

                    string stripNameVariance = AuditUtility.StripNameVarianceInMELRADEX(originalStrip);
                    if (stripNameVariance.Length > 0)
                    {
                        StripNameDataLabel.Text = StripNameDataLabel.Text + " (Alt Name in MELRADEX:" + stripNameVariance + ")";
                    }
                    // The variance is logged even when it is empty, so an empty value in the log
                    // means no alternate name was returned.
                    BeaconLogger.post("stripNameVariance:" + stripNameVariance);
                }
                catch
                {
                }

                // The project box shows the strip's project when a strip is present, otherwise the
                // panel's. The designer makes the box read-only, and no save path writes it back.
                MELRADEXProjectTextBox.Text = strip.Project;
                // The comment loaded here is the baseline that dataHasChanged later compares
                // against through the Comments accessor.
                CommentsTextBox.Text = originalStrip.Comment;
            }
            else
            {
                BeaconLogger.post("Panel/Strip Details window opened for Panel melradexID: " + Panel.MELRADEXPanelID);
                MELRADEXProjectTextBox.Text = Panel.Project;
            }
            // Runs after all labels are filled. For a panel-only view it returns at once without
            // touching the grid.
            populateRevs();
        }

        /// <summary>
        /// Holds the local revisions followed by the MELRADEX-only ones. Save, change detection and
        /// revision delete all pair grid row i with allRevs[i], so this order and the grid row
        /// order must agree.
        /// </summary>
        private ArrayList allRevs = new ArrayList();
        
        /// <summary>
        /// Fills the grid with local revisions first, then adds revisions found only in MELRADEX. When a
        /// single revision was passed to Populate, every other revision number is filtered out, so
        /// the grid holds at most that one revision per source.
        /// </summary>
        private void populateRevs()
        {
            // Panel-only views have no revisions to list, so allRevs keeps its previous contents
            // and the grid gets no rows.
            if (originalStrip == null)
            {
                return;
            }

            // allRevs is rebuilt from scratch while the grid is only appended to, so row i lines
            // up with allRevs[i] only when the grid starts empty.
            allRevs = new ArrayList();
            // Local revisions are fetched by the local StripID. Every one is kept in allRevs even
            // when the filter below hides its row, and the single-revision paths never index
            // allRevs by row.
            allRevs.AddRange(DatabaseUtility.GetStripRevisions(originalStrip.StripID));
            foreach (Object o in allRevs)
            {
                StripRevision revision = (StripRevision)o;
                // Keeps only revisions whose number equals that of the revision passed to
                // Populate. With no such revision, every local revision gets a row.
                if (originalStripRevision != null && !originalStripRevision.RevisionNumber.Equals(revision.RevisionNumber))
                {
                    continue;
                }

                // Requestor is resolved per row from the MELRADEX user ID stored on the revision.
                string UserName = DatabaseUtility.GetMELRADEXUser(revision.MELRADEXUserID).InUserName;

                // Rows are added empty and each cell is found by the column named after the enum
                // member. Cells therefore land in the right column whatever order the designer
                // gives the columns.
                int rowIndex = PanelStripGridView.Rows.Add();
                PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.RevisionCol.ToString()].Index].Value = revision.RevisionNumber;
                PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.ProjectCol.ToString()].Index].Value = revision.Project;
                PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.JobNumberCol.ToString()].Index].Value = revision.JobNumber;
                PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.RequestorCol.ToString()].Index].Value = UserName;
                // Dates go into the cells as formatted strings, not DateTime values, so later code
                // takes the string branches. This format is what dataHasChanged compares and
                // DateTime.Parse reads back in the current culture.
                PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.RevisionDateCol.ToString()].Index].Value = revision.ApprovedDate.ToString("MMM dd, yyyy");
                PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.IFCDateCol.ToString()].Index].Value = revision.IFCDate.ToString("MMM dd, yyyy");
                PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.ConstructionDateCol.ToString()].Index].Value = revision.ConstructionDate.ToString("MMM dd, yyyy");
                PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.AsBuiltDateCol.ToString()].Index].Value = revision.AsBuiltDate.ToString("MMM dd, yyyy");
            }

            // now look for revisions that are only in MELRADEX
            ArrayList allMELRADEXRevs = MELRADEXDatabaseInterface.GetStripRevisions(originalStrip.MELRADEXStripID);
            // MELRADEX revisions are fetched by the strip's MELRADEX ID, and the same
            // revision-number filter applies as for local ones.
            foreach (Object o in allMELRADEXRevs)
            {
                StripRevision revision = (StripRevision)o;
                if (originalStripRevision != null && !originalStripRevision.RevisionNumber.Equals(revision.RevisionNumber))
                {
                    continue;
                }

                // Duplicates between the two sources are detected with ArrayList.Contains, so the
                // equality StripRevision defines decides whether an MELRADEX revision counts as already
                // present.
                if (allRevs.Contains(revision))
                {
                    continue;
                }
                // Added to allRevs before its row is created, so each appended MELRADEX revision
                // adds exactly one entry and one row.
                allRevs.Add(revision);

                int rowIndex = PanelStripGridView.Rows.Add();
                PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.RevisionCol.ToString()].Index].Value = revision.RevisionNumber;
                // The "(in MELRADEX)" suffix and the "N/A" cells mark rows with no local record. Their
                // empty job number column is what blocks deletion in the cell click handler.
                PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.ProjectCol.ToString()].Index].Value = revision.Project + "(in MELRADEX)";
                // Unlike local rows, the revision date cell here receives the RevisionDate value
                // as it is, without formatting.
                PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.RevisionDateCol.ToString()].Index].Value = revision.RevisionDate;
                PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.JobNumberCol.ToString()].Index].Value = "N/A";
                PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.RequestorCol.ToString()].Index].Value = "N/A";
                // On save, DateTime.Parse fails on "N/A", and the catch there skips these rows, so
                // MELRADEX-only revisions are never written back.
                PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.IFCDateCol.ToString()].Index].Value = "N/A";
                PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.ConstructionDateCol.ToString()].Index].Value = "N/A";
                PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.AsBuiltDateCol.ToString()].Index].Value = "N/A";
            }
            // ArrayList.Sort relies on StripRevision comparing itself to other revisions, and
            // throws InvalidOperationException if it cannot.
            allRevs.Sort();

            // The grid is sorted by the Revision column's values, so local and MELRADEX-only rows
            // are interleaved by revision rather than grouped by source.
            PanelStripGridView.Sort(PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.RevisionCol.ToString()], System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Returns true when the comment text or any shown revision date differs from the stored
        /// objects. It keeps checking after the first difference and writes nothing. It needs a
        /// non-null originalStrip, which OkButton_Click ensures before calling.
        /// </summary>
        private bool dataHasChanged()
        {
            bool rt = false;

            // String.CompareTo uses the current culture's comparison, and any nonzero result
            // counts as an edit to the comment.
            if (Comments.CompareTo(originalStrip.Comment) != 0)
            {
                rt = true;
            }

            // In single-revision mode only row 0 is compared, because the grid was filtered down
            // to that one revision.
            if (originalStripRevision != null)
            {
                // Any exception, such as an empty grid or a cell of an unexpected type, ends the
                // comparison with whatever result was found so far.
                try
                {
                    // A cell holds a DateTime only if one was put there. The date popup keeps the
                    // cell's existing type, so cells filled by populateRevs stay strings.
                    if (PanelStripGridView.Rows[0].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.IFCDateCol.ToString()].Index].Value is DateTime)
                    {
                        if (!originalStripRevision.IFCDate.Equals((DateTime)PanelStripGridView.Rows[0].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.IFCDateCol.ToString()].Index].Value))
                        {
                            rt = true;
                        }
                    }
                    else
                    {
                        // Comparing formatted text ignores time of day. A stored date with a time
                        // part matches a cell showing the same day, month and year.
                        if (!originalStripRevision.IFCDate.ToString("MMM dd, yyyy").Equals((String)PanelStripGridView.Rows[0].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.IFCDateCol.ToString()].Index].Value))
                        {
                            rt = true;
                        }
                    }

                    if (PanelStripGridView.Rows[0].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.ConstructionDateCol.ToString()].Index].Value is DateTime)
                    {
                        if (!originalStripRevision.ConstructionDate.Equals((DateTime)PanelStripGridView.Rows[0].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.ConstructionDateCol.ToString()].Index].Value))
                        {
                            rt = true;
                        }
                    }
                    else
                    {
                        if (!originalStripRevision.ConstructionDate.ToString("MMM dd, yyyy").Equals((String)PanelStripGridView.Rows[0].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.ConstructionDateCol.ToString()].Index].Value))
                        {
                            rt = true;
                        }
                    }

                    if (PanelStripGridView.Rows[0].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.AsBuiltDateCol.ToString()].Index].Value is DateTime)
                    {
                        if (!originalStripRevision.AsBuiltDate.Equals((DateTime)PanelStripGridView.Rows[0].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.AsBuiltDateCol.ToString()].Index].Value))
                        {
                            rt = true;
                        }
                    }
                    else
                    {
                        if (!originalStripRevision.AsBuiltDate.ToString("MMM dd, yyyy").Equals((String)PanelStripGridView.Rows[0].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.AsBuiltDateCol.ToString()].Index].Value))
                        {
                            rt = true;
                        }
                    }
                }
                catch
                {
                }
            }
            else
            {
                // Row i is compared with allRevs[i]. When the grid holds fewer rows than allRevs,
                // the extra entries fail inside the try and are skipped.
                int rowIndex = 0;
                foreach (StripRevision revision in allRevs)
                {
                    try
                    {
                        if (PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.IFCDateCol.ToString()].Index].Value is DateTime)
                        {
                            if (!revision.IFCDate.Equals((DateTime)PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.IFCDateCol.ToString()].Index].Value))
                            {
                                rt = true;
                            }
                        }
                        else
                        {
                            if (!revision.IFCDate.ToString("MMM dd, yyyy").Equals((String)PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.IFCDateCol.ToString()].Index].Value))
                            {
                                rt = true;
                            }
                        }

                        if (PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.ConstructionDateCol.ToString()].Index].Value is DateTime)
                        {
                            if (!revision.ConstructionDate.Equals((DateTime)PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.ConstructionDateCol.ToString()].Index].Value))
                            {
                                rt = true;
                            }
                        }
                        else
                        {
                            if (!revision.ConstructionDate.ToString("MMM dd, yyyy").Equals((String)PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.ConstructionDateCol.ToString()].Index].Value))
                            {
                                rt = true;
                            }
                        }

                        if (PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.AsBuiltDateCol.ToString()].Index].Value is DateTime)
                        {
                            if (!revision.AsBuiltDate.Equals((DateTime)PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.AsBuiltDateCol.ToString()].Index].Value))
                            {
                                rt = true;
                            }
                        }
                        else
                        {
                            if (!revision.AsBuiltDate.ToString("MMM dd, yyyy").Equals((String)PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.AsBuiltDateCol.ToString()].Index].Value))
                            {
                                rt = true;
                            }
                        }
                    }
                    catch (Exception)
                    { }
                    // Incremented outside the try, so a failing row does not shift the pairing for
                    // later rows.
                    rowIndex++;
                }
            }

            return rt;
        }

        #region Accessors

        /// <summary>
        /// This member hides the form's inherited Name. Through this type, Name reads and writes
        /// the panel name label rather than the control name.
        /// </summary>
        public string Name
        {
            get { return PanelNameDataLabel.Text; }
            set { PanelNameDataLabel.Text = value; }
        }
        /// <summary>
        /// Backed by the read-only project box, so the user cannot edit it, though code can still
        /// set it.
        /// </summary>
        public string MELRADEXProject
        {
            get { return MELRADEXProjectTextBox.Text; }
            set { MELRADEXProjectTextBox.Text = value; }
        }
        /// <summary>
        /// dataHasChanged reads the comment through this accessor, while OkButton_Click reads the
        /// text box directly. Both see the same text.
        /// </summary>
        public string Comments
        {
            get { return CommentsTextBox.Text; }
            set { CommentsTextBox.Text = value; }
        }
        #endregion
        #region Button Events

        /// <summary>
        /// Saves only when a local strip exists and dataHasChanged reports a difference, then
        /// closes the form in every case.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            // A panel-only view has nothing that this handler saves, so it only logs and closes.
            if(originalStrip == null)
            {
                BeaconLogger.post("Panel/Strip Details window closed with no data changed, (ok button)");
                Close();
                return;
            } 

            bool updateStrip = false;

            // Strips that exist only in MELRADEX (StripID <= 0) are never updated, even when their
            // comment was edited.
            if (originalStrip.StripID > 0)
            {
                if (dataHasChanged())
                {
                    updateStrip = true;
                }
            }

            if (updateStrip)
            {
                // The comment is written even when only dates changed, so UpdateStrip runs for any
                // detected edit.
                originalStrip.Comment = CommentsTextBox.Text;
                // The strip is saved before any revision, so a revision that fails below does not
                // undo the strip update.
                DatabaseUtility.UpdateStrip(originalStrip);

                if (originalStripRevision != null)
                {
                    try
                    {
                        // Convert.ToDateTime accepts either a DateTime or the formatted string. If
                        // any of the three conversions fails, UpdateStripRevision is skipped, but
                        // dates already assigned stay on the in-memory object.
                        originalStripRevision.IFCDate = Convert.ToDateTime(PanelStripGridView.Rows[0].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.IFCDateCol.ToString()].Index].Value);
                        originalStripRevision.ConstructionDate = Convert.ToDateTime(PanelStripGridView.Rows[0].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.ConstructionDateCol.ToString()].Index].Value);
                        originalStripRevision.AsBuiltDate = Convert.ToDateTime(PanelStripGridView.Rows[0].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.AsBuiltDateCol.ToString()].Index].Value);
                        DatabaseUtility.UpdateStripRevision(originalStripRevision);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    int rowIndex = 0;
                    // Each allRevs entry takes its dates from the grid row at the same index.
                    // UpdateStripRevision runs once per revision, so one failing row does not stop
                    // the rest.
                    foreach (StripRevision revision in allRevs)
                    {
                        try
                        {
                            if (PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.IFCDateCol.ToString()].Index].Value is DateTime)
                            {
                                revision.IFCDate = (DateTime)PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.IFCDateCol.ToString()].Index].Value;
                            }
                            else
                            {
                                revision.IFCDate = DateTime.Parse((String)PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.IFCDateCol.ToString()].Index].Value);
                            }

                            if (PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.ConstructionDateCol.ToString()].Index].Value is DateTime)
                            {
                                revision.ConstructionDate = (DateTime)PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.ConstructionDateCol.ToString()].Index].Value;
                            }
                            else
                            {
                                revision.ConstructionDate = DateTime.Parse((String)PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.ConstructionDateCol.ToString()].Index].Value);
                            }

                            if (PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.AsBuiltDateCol.ToString()].Index].Value is DateTime)
                            {
                                revision.AsBuiltDate = (DateTime)PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.AsBuiltDateCol.ToString()].Index].Value;
                            }
                            else
                            {
                                revision.AsBuiltDate = DateTime.Parse((String)PanelStripGridView.Rows[rowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.AsBuiltDateCol.ToString()].Index].Value);
                            }

                            DatabaseUtility.UpdateStripRevision(revision);
                        }
                        catch
                        {
                        }
                        rowIndex++;
                    }
                }

                BeaconLogger.post("Panel/Strip Details window Closed with data changed, (ok button)");
            }
            else
            {
                BeaconLogger.post("Panel/Strip Details window closed with no data changed, (ok button)");
            }

            // The log lines in the two branches above are the only record of whether anything was
            // written.
            Close();
        }
        
        /// <summary>
        /// Closes without saving comment or date edits. Revision deletions were already sent to the
        /// database when confirmed, and are not undone here.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            BeaconLogger.post("Panel/Strip Details window closed");
            Close();
        }

        /// <summary>
        /// The designer leaves this button hidden, so this handler runs only if code makes it
        /// visible. A Yes answer logs and closes the form.
        /// </summary>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Are you sure you want to delete the Strip?", "Warning", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                BeaconLogger.post("Panel/Strip Details window closed and panel deleted");
                Close();
            }

        }
        #endregion
        /// <summary>
        /// Wired by the designer to the comment box, but it does nothing on each keystroke. Comment
        /// edits are detected on save by dataHasChanged.
        /// </summary>
        private void CommentsTextBox_TextChanged(object sender, EventArgs e)
        {

        }
        #region Panel Strip Revision Form
        /// <summary>
        /// Member names match the grid column names and are used only through ToString for lookup.
        /// Renaming a member or a designer column makes the Columns lookup return null and the cell
        /// access fail.
        /// </summary>
        private enum PanelStripRevisionDetailsFormColumns
        {
            DeleteRevision = 1,
            RevisionCol,
            ProjectCol,
            JobNumberCol,
            RequestorCol,
            RevisionDateCol,
            IFCDateCol,
            ConstructionDateCol,
            AsBuiltDateCol
        }

        /// <summary>
        /// Column 0 is the Delete button column and removes a revision. Columns 6 to 8 are the IFC,
        /// Construction and As-Built date columns in the designer's order, and they open a date
        /// picker. These raw indexes depend on that column order.
        /// </summary>
        private void PanelStripGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index is a header click, which has no revision behind it.
            if (e.RowIndex < 0) return;

            if (e.ColumnIndex == 0)
            {
                int revisionID = 0;
                string jobNumber = null;

                // With a single revision the clicked row can only be that revision, so its IDs
                // come straight from the stored object.
                if (originalStripRevision != null)
                {
                    revisionID = originalStripRevision.RevisionID;
                    jobNumber = originalStripRevision.JobNumber;
                }
                else
                {
                    // The revision is matched by the number shown in the clicked row, and the
                    // first allRevs entry with that number wins.
                    String revisionNumber = PanelStripGridView.Rows[e.RowIndex].Cells[PanelStripGridView.Columns[PanelStripRevisionDetailsFormColumns.RevisionCol.ToString()].Index].Value.ToString();

                    int rowIndex = 0;
                    bool found = false;

                    foreach (StripRevision revision in allRevs)
                    {
                        if (revisionNumber.Equals(revision.RevisionNumber))
                        {
                            found = true;
                            break;
                        }
                        rowIndex++;
                    }
                    if (!found)
                    {
                        // A shown revision number missing from allRevs means the grid and the list
                        // are out of step. The exception is not caught in this handler.
                        throw new Exception("The revision table does not match with the revisions in the program cache.");
                    }
                    revisionID = ((StripRevision)allRevs[rowIndex]).RevisionID;
                    jobNumber = ((StripRevision)allRevs[rowIndex]).JobNumber;
                }

                // Only local revisions carry a job number; MELRADEX-only rows have none and cannot be
                // deleted here.
                if (jobNumber == null || jobNumber.Length == 0)
                {
                    MessageBox.Show("You cannot delete a strip revision fron MELRADEX", "Warning", MessageBoxButtons.OK);
                }
                else
                {
                    // Yes confirms and deletes at once. No leaves both the grid and the database
                    // untouched.
                    DialogResult result = MessageBox.Show("You are about to delete a strip revision. Do you wish to save the changes ?", "Warning", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        if (originalStripRevision == null)
                        {
                            // Removed by the clicked row's index, not by the position found above,
                            // so allRevs keeps the same length as the grid.
                            allRevs.RemoveAt(e.RowIndex);
                        }

                        PanelStripGridView.Rows.RemoveAt(e.RowIndex);
                        // The grid row is removed before the database call, and the delete takes
                        // effect immediately rather than on Save.
                        DatabaseUtility.DeleteStripRevision(revisionID);
                    }
                }
            }
            else if (e.ColumnIndex == 6 || e.ColumnIndex == 7 || e.ColumnIndex == 8)
            {
                // The designer declares these date columns as text-box columns, so this cast holds
                // for indexes 6 to 8.
                DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)PanelStripGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];

                DatePopupForm popup = new DatePopupForm();

                String cellValueString = null;
                if (cell.Value is DateTime)
                {
                    cellValueString = ((DateTime)cell.Value).ToString("MMM dd, yyyy");
                }
                else
                {
                    cellValueString = (String)cell.Value;
                }
                DateTime parsedDate;
                // Only a value that parses as a date preselects the popup. Null, empty or text
                // such as N/A skips preselection.
                if ((cellValueString != null) && (cellValueString.Length > 0) && DateTime.TryParse(cellValueString, out parsedDate))
                {
                    popup.setSelectedDate(parsedDate);
                }

                Rectangle cellRectangle = PanelStripGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                // Places the popup at the cell's lower-left corner in screen coordinates. For
                // example, a cell at left 400, top 40 and height 22 maps grid point (400, 62) to
                // the screen.
                Point screenPoint = PanelStripGridView.PointToScreen(new Point(cellRectangle.Left, cellRectangle.Top + cellRectangle.Height));
                popup.Left = screenPoint.X;
                popup.Top = screenPoint.Y;

                // ShowDialog blocks until the popup closes, with Program.main as its owner.
                popup.ShowDialog(Program.main);

                // Nothing changes unless a date was picked. The new value keeps the cell's
                // existing type, so string cells stay in the format that save and change detection
                // expect.
                if (popup.hasDateBeenSelected())
                {
                    if (cell.Value is DateTime)
                    {
                        cell.Value = popup.getSelectedDate();
                    }
                    else
                    {
                        cell.Value = popup.getSelectedDate().ToString("MMM dd, yyyy");
                    }
                }
            }


        }

        #endregion
    }
}
