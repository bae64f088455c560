/*
 * Copies loops, loop revisions, tags and tag revisions from MELRADEX into Beacon on a worker
 * thread and reports progress to WinForms controls. The start handler launches startImport, which
 * runs four phases in a fixed order. The two revision phases read their parent records back from
 * Beacon, so they depend on the phases before them. Each record is stamped with the logged-in user
 * and the current time, and its MELRADEX requestor is added through importUser. Project dates are
 * cached in three Hashtables keyed by project name, which all phases share and which are kept for
 * the life of the instance. Stop sets a flag that the phases poll and aborts the thread; all UI
 * updates from the worker go through Invoke.
 */
using System;
using System.Collections;
using System.Threading;

using BeaconRCM;

using System.Windows.Forms;

namespace TagCheckerTool
{
    /// <summary>
    /// The Interface used to import loops, loop revisions, tags, and tag revisions
    /// from MELRADEX to Beacon.
    /// </summary>
    public class clsBeaconImport
    {
        /// <summary>
        /// Worker thread that runs startImport; the stop handler aborts it directly.
        /// </summary>
        private Thread displayThread = null;
        /// <summary>
        /// Written on the UI thread by the click handlers and polled by each import phase between
        /// records, so a stop takes effect at the next check rather than at once.
        /// </summary>
        private bool stopRun = false;
        /// <summary>
        /// Each phase replaces these lists with a fresh fetch, so the empty lists set here are only
        /// placeholders until then.
        /// </summary>
        private ArrayList melradexLoops = new ArrayList();
        private ArrayList melradexLoopRevisions = new ArrayList();
        private ArrayList melradexTags = new ArrayList();
        private ArrayList melradexTagRevisions = new ArrayList();
        /// <summary>
        /// Maps a project name to its EngineeringEndDate. It is filled on the first miss and then
        /// reused for loop ForecastedImplementation and for revision ForecastDate.
        /// </summary>
        private Hashtable projectIFCDateBuffer = new Hashtable();
        /// <summary>
        /// Maps a project name to its ConstructionDate, filled the same way and read by both
        /// revision phases.
        /// </summary>
        private Hashtable projectConstructionDateBuffer = new Hashtable();
        /// <summary>
        /// Maps a project name to its AsBuiltDate, which both revision phases copy into
        /// RevisionDate.
        /// </summary>
        private Hashtable projectAsBuiltDateBuffer = new Hashtable();
        /// <summary>
        /// EnableControl, outputLabel and updateButtons skip these controls when null, but
        /// outputStatus calls importRichTextBox.Invoke with no null check, so that box must be
        /// supplied.
        /// </summary>
        private Button startImportButton = null;
        private Button stopImportButton = null;
        private Label importTypeLabel = null;
        private RichTextBox importRichTextBox = null;

        /// <summary>
        /// Stores the controls only; no work starts until startImportButton_Click is called.
        /// </summary>
        public clsBeaconImport(
            Button startImportButton,
            Button stopImportButton,
            Label importTypeLabel,
            RichTextBox importRichTextBox)
        {
            this.startImportButton = startImportButton;
            this.stopImportButton = stopImportButton;
            this.importTypeLabel = importTypeLabel;
            this.importRichTextBox = importRichTextBox;
        }

        /// <summary>
        /// Sets Enabled directly, without Invoke, and is called only from the two click handlers.
        /// Worker-thread button changes go through updateButtons instead.
        /// </summary>
        private void EnableControl(Control control, bool enabled)
        {
            if (control != null)
            {
                control.Enabled = enabled;
            }
        }

        /// <summary>
        /// Starts the import on a background thread.
        /// </summary>
        public void startImportButton_Click(object sender, EventArgs e)
        {
            Program.isProcessRunning = true;
            stopRun = false;
            EnableControl(stopImportButton, true);
            EnableControl(startImportButton, false);
            // The thread runs startImport; the handler returns right after Start, leaving the stop
            // button enabled so the run can be aborted.
            displayThread = new Thread(new ThreadStart(startImport));
            displayThread.Start();
            Program.isProcessRunning = false;
        }

        /// <summary>
        /// The four phases run in this order because the revision phases attach revisions to loops
        /// and tags already in Beacon. A phase that returns on stopRun lets the next one start, and
        /// each later phase checks the flag and returns as well.
        /// </summary>
        private void startImport()
        {
            try
            {
                outputStatus("Starting Import\n");
                importLoops();
                importLoopRevisions();
                importTags();
                importTagRevisions();
                outputStatus("Import Complete\n");
            }
            catch (ThreadAbortException)
            {
                // An abort from the stop handler ends here without touching the buttons, because
                // stopImportButton_Click resets them itself.
                return;
            }
            catch (Exception exception)
            {
                MessageBox.Show("Import failed, see log for details" + exception.Message);
                MessageBox.Show("Import failed, see log for details");
                // Any other exception from a phase ends the whole run. The later phases are
                // skipped and the buttons are left as they were.
                BeaconLogger.post("Import failed due to:" + exception.Message);
                return;
            }
            // Reached only when no exception escaped. It runs on the worker thread, so
            // updateButtons marshals the re-enable of Start and the disable of Stop.
            updateButtons(true, false);
        }

        public void stopImportButton_Click(object sender, EventArgs e)
        {
            Program.isProcessRunning = false;
            outputStatus("Stopping Import\n");
            stopRun = true;
            // stopRun is set before the abort so that a phase still running sees the flag. Abort
            // raises ThreadAbortException in the worker, which startImport catches.
            displayThread.Abort();
            EnableControl(stopImportButton, false);
            EnableControl(startImportButton, true);
        }

        /// <summary>
        /// These three getters differ only in the property they return. Each makes two lookups, a
        /// project ID and then the project information, which is why the callers cache the results
        /// in the date buffers.
        /// </summary>
        private DateTime getProjectIFCDate(string projectName)
        {
            int projectID = MELRADEXDatabaseInterface.GetProjectID(projectName);
            ProjectInformation projInfo = InformationUtility.GetProjectInformation(projectName, projectID);
            return projInfo.EngineeringEndDate;
        }

        private DateTime getProjectConstructionDate(string projectName)
        {
            int projectID = MELRADEXDatabaseInterface.GetProjectID(projectName);
            ProjectInformation projInfo = InformationUtility.GetProjectInformation(projectName, projectID);
            return projInfo.ConstructionDate;
        }

        private DateTime getProjectAsBuiltDate(string projectName)
        {
            int projectID = MELRADEXDatabaseInterface.GetProjectID(projectName);
            ProjectInformation projInfo = InformationUtility.GetProjectInformation(projectName, projectID);
            return projInfo.AsBuiltDate;
        }

        /// <summary>
        /// Loads every MELRADEX loop. For each one it stamps audit fields, ensures the requestor
        /// exists, sets the forecast from the IFC cache, and adds the loop only when no Beacon loop
        /// has the same MELRADEXLoopID.
        /// </summary>
        private void importLoops()
        {
            outputLabel("Retrieving loops from MELRADEX");
            melradexLoops = MELRADEXDatabaseInterface.GetAllLoops();
            // One-based counter for the progress label; with 3 loops the second iteration shows
            // "Processing loop 2 of 3". It is also advanced on the skip path so the count stays
            // aligned.
            int nLoop = 1;
            foreach (Loop melradexLoop in melradexLoops)
            {
                // The name is taken before any fields are changed and is used only in status
                // messages.
                string melradexLoopName = LoopUtility.GetName(melradexLoop);

                melradexLoop.CreatorUserID = LoginForm.CurrentUser.ID;
                melradexLoop.Comment = "Imported from MELRADEX";
                melradexLoop.LastEdit = DateTime.Now;
                melradexLoop.LastEditUserID = LoginForm.CurrentUser.ID;
                melradexLoop.ApprovedDate = System.DateTime.Now;

                importUser(melradexLoop.MELRADEXUserName);
                // Relies on importUser having added the MELRADEX user. If the user still can't be
                // found, the loop is skipped.
                BeaconRCM.User requestorUser = null;
                try { requestorUser = DatabaseUtility.GetMELRADEXUser(melradexLoop.MELRADEXUserName); }
                catch { }
                if (requestorUser == null)
                {
                    outputStatus("Cannot add loop due to missing requestor\n");
                    BeaconLogger.post("Cannot import loop:" + melradexLoop.MELRADEXLoopID + " due to missing requestor");
                    nLoop++;
                    continue;
                }
                melradexLoop.MELRADEXUserID = requestorUser.ID;

                // Example: two loops in project P. The first misses, calls getProjectIFCDate and
                // stores the date under P, and the second reads it from the buffer. The
                // ContainsKey test keeps Add from being called twice for one key.
                if (projectIFCDateBuffer.ContainsKey(melradexLoop.Project))
                {
                    melradexLoop.ForecastedImplementation = (DateTime)projectIFCDateBuffer[melradexLoop.Project];
                }
                else
                {
                    melradexLoop.ForecastedImplementation = getProjectIFCDate(melradexLoop.Project);
                    projectIFCDateBuffer.Add(melradexLoop.Project, melradexLoop.ForecastedImplementation);
                }

                outputLabel("Processing loop " + nLoop + " of " + melradexLoops.Count);
                // The stop flag is checked only after this loop's fields are filled and its user
                // is imported. A stop at this point can still have added an MELRADEX user.
                if (stopRun == true)
                {
                    outputStatus("Import Stopped\n");
                    return;
                }

                // A lookup that throws is logged, but beaconLoop stays null, so the code goes on
                // to try AddLoop for that loop.
                Loop beaconLoop = null;
                try
                {
                    beaconLoop = DatabaseUtility.GetLoopByMELRADEXLoopID(melradexLoop.MELRADEXLoopID);
                }
                catch (Exception e)
                {
                    string errorMessage = "Cannot import loop:" + melradexLoop.MELRADEXLoopID + " due to " + e.Message;
                    BeaconLogger.post(errorMessage);
                }

                if (beaconLoop == null)
                {
                    outputStatus("Adding loop " + melradexLoopName + "\n");
                    try
                    {
                        // A failed add is reported and logged, and the loop goes on with the next
                        // MELRADEX loop rather than stopping the phase.
                        DatabaseUtility.AddLoop(melradexLoop, true, false);
                    }
                    catch (Exception e)
                    {
                        outputStatus("Cannot add loop due to " + e.Message + "\n");
                        outputStatus("Loop ID:" + melradexLoop.MELRADEXLoopID + "\n");
                        string errorMessage = "Cannot import loop:" + melradexLoop.MELRADEXLoopID + " due to " + e.Message;
                        BeaconLogger.post(errorMessage);
                    }
                }
                else
                {
                    outputStatus("Loop " + melradexLoopName + " is already in Beacon \n");
                }
                nLoop++;
            }
        }

        /// <summary>
        /// For each Beacon loop, fetches its MELRADEX revisions by MELRADEXLoopID, stamps them,
        /// fills three dates from the project caches, and adds each revision whose RevisionNumber
        /// is not yet among that loop's Beacon revisions.
        /// </summary>
        private void importLoopRevisions()
        {
            outputLabel("Retrieving loops from Beacon");
            // Loops are read back from Beacon rather than MELRADEX, so this includes loops added in
            // importLoops. That is why importLoops must run first.
            ArrayList beaconLoops = DatabaseUtility.GetLoops();
            // An empty Beacon loop list ends only this phase; startImport still goes on to the tag
            // phases.
            if ((beaconLoops == null) || (beaconLoops.Count == 0))
            {
                outputStatus("There are no loops to get loop revisions for.\n");
                return;
            }
            int nLoop = 1;
            foreach (Loop beaconLoop in beaconLoops)
            {
                string beaconLoopName = LoopUtility.GetName(beaconLoop);
                outputLabel("Processing revisions for loop " + nLoop + " of " + beaconLoops.Count);
                try
                {
                    // A failing fetch is swallowed and melradexLoopRevisions is left empty for
                    // this loop.
                    melradexLoopRevisions = MELRADEXDatabaseInterface.GetLoopRevisions(beaconLoop.MELRADEXLoopID);
                }
                catch { melradexLoopRevisions = new ArrayList(); }

                foreach (LoopRevision melradexLoopRevision in melradexLoopRevisions)
                {
                    // The stop flag is checked per revision, so loops with no MELRADEX revisions
                    // are passed over without a check.
                    if (stopRun == true)
                    {
                        outputStatus("Import Stopped\n");
                        return;
                    }

                    melradexLoopRevision.Comment = "Imported from MELRADEX";
                    // JobNumber is cleared rather than carried over from MELRADEX.
                    melradexLoopRevision.JobNumber = string.Empty;
                    // Links the revision to the Beacon loop's own ID, not the MELRADEX loop ID.
                    melradexLoopRevision.LoopID = beaconLoop.LoopID;
                    melradexLoopRevision.UserID = LoginForm.CurrentUser.ID;
                    melradexLoopRevision.LastEdit = System.DateTime.Now;
                    melradexLoopRevision.LastEditUserID = LoginForm.CurrentUser.ID;
                    melradexLoopRevision.ApprovedDate = System.DateTime.Now;

                    importUser(melradexLoopRevision.MELRADEXUserName);
                    // Same reliance on importUser as for loops. A revision whose user still can't be
                    // found is skipped.
                    BeaconRCM.User requestorUser = null;
                    try { requestorUser = DatabaseUtility.GetMELRADEXUser(melradexLoopRevision.MELRADEXUserName); }
                    catch { }
                    if (requestorUser == null)
                    {
                        outputStatus("Cannot add loop revision due to missing requestor\n");
                        continue;
                    }
                    melradexLoopRevision.MELRADEXUserID = requestorUser.ID;

                    // The three dates come from the shared caches. ForecastDate uses the project's
                    // EngineeringEndDate, ConstructionDate uses its ConstructionDate, and
                    // RevisionDate uses its AsBuiltDate.
                    if (projectIFCDateBuffer.ContainsKey(melradexLoopRevision.Project))
                    {
                        melradexLoopRevision.ForecastDate = (DateTime)projectIFCDateBuffer[melradexLoopRevision.Project];
                    }
                    else
                    {
                        melradexLoopRevision.ForecastDate = getProjectIFCDate(melradexLoopRevision.Project);
                        projectIFCDateBuffer.Add(melradexLoopRevision.Project, melradexLoopRevision.ForecastDate);
                    }

                    if (projectConstructionDateBuffer.ContainsKey(melradexLoopRevision.Project))
                    {
                        melradexLoopRevision.ConstructionDate = (DateTime)projectConstructionDateBuffer[melradexLoopRevision.Project];
                    }
                    else
                    {
                        melradexLoopRevision.ConstructionDate = getProjectConstructionDate(melradexLoopRevision.Project);
                        projectConstructionDateBuffer.Add(melradexLoopRevision.Project, melradexLoopRevision.ConstructionDate);
                    }

                    if (projectAsBuiltDateBuffer.ContainsKey(melradexLoopRevision.Project))
                    {
                        melradexLoopRevision.RevisionDate = (DateTime)projectAsBuiltDateBuffer[melradexLoopRevision.Project];
                    }
                    else
                    {
                        melradexLoopRevision.RevisionDate = getProjectAsBuiltDate(melradexLoopRevision.Project);
                        projectAsBuiltDateBuffer.Add(melradexLoopRevision.Project, melradexLoopRevision.RevisionDate);
                    }

                    LoopRevision revision = null;
                    try
                    {
                        // Scans every Beacon revision of this loop, and if several match, the last
                        // one wins. A lookup that throws leaves revision null, so an add is
                        // attempted.
                        foreach (LoopRevision rev in DatabaseUtility.GetLoopRevisions(beaconLoop.LoopID))
                        {
                            if (rev.RevisionNumber.Equals(melradexLoopRevision.RevisionNumber))
                                revision = rev;
                        }
                    }
                    catch { }

                    if (revision == null)
                    {
                        outputStatus("Adding loop revision " + melradexLoopRevision.RevisionNumber + " for loop" + beaconLoopName + "\n");
                        try
                        {
                            // A failed add is reported and logged, and the remaining revisions of
                            // this loop are still processed.
                            DatabaseUtility.AddLoopRevision(melradexLoopRevision, true);
                        }
                        catch (Exception e)
                        {
                            outputStatus("Cannot add loop revision due to " + e.Message + "\n");
                            string errorMessage = "Cannot import loop revision:" + melradexLoopRevision.MELRADEXRevisionID + " due to " + e.Message;
                            BeaconLogger.post(errorMessage);
                        }

                    }
                    else
                    {
                        outputStatus("Loop revision " + melradexLoopRevision.RevisionNumber + " for " + beaconLoopName + " is already in Beacon \n");
                    }
                }
                nLoop++;
            }
        }

        /// <summary>
        /// Loads every MELRADEX tag and adds each one whose MELRADEXTagID is not already in Beacon,
        /// stamping audit fields and ensuring the requestor first.
        /// </summary>
        private void importTags()
        {
            outputLabel("Retrieving tags from MELRADEX");
            melradexTags = MELRADEXDatabaseInterface.GetAllTags();
            int nTag = 1;
            foreach (Tag melradexTag in melradexTags)
            {
                // Null entries are reported and skipped before the name lookup, which would
                // otherwise receive null.
                if (melradexTag == null)
                {
                    outputStatus("Cannot add tag due to being null\n");
                    BeaconLogger.post("Cannot import tag: due to being null");
                    continue;
                }
                string melradexTagName = TagUtility.GetName(melradexTag);
                outputLabel("Processing tag " + nTag + " of " + melradexTags.Count);
                // The stop check comes before any field is changed, so a stopped tag is left
                // untouched.
                if (stopRun == true)
                {
                    outputStatus("Import Stopped\n");
                    return;
                }

                melradexTag.LastEdit = System.DateTime.Now;
                melradexTag.LastEditUserID = LoginForm.CurrentUser.ID;
                melradexTag.ApprovedDate = System.DateTime.Now;

                Tag beaconTag = null;
                try
                {
                    // A lookup that throws is ignored and treated as "not in Beacon", so the tag
                    // goes to the add path.
                    beaconTag = DatabaseUtility.GetTagByMELRADEXTagID(melradexTag.MELRADEXTagID);
                }
                catch { }

                // UserID, Comment, JobNumber and the MELRADEX user are set only for tags that will be
                // added. The edit and approval stamps above are set for every tag.
                if (beaconTag == null)
                {
                    melradexTag.UserID = LoginForm.CurrentUser.ID;
                    melradexTag.Comment = "Imported from MELRADEX";
                    melradexTag.JobNumber = string.Empty;

                    importUser(melradexTag.MELRADEXUserName);
                    BeaconRCM.User requestorUser = null;
                    try { requestorUser = DatabaseUtility.GetMELRADEXUser(melradexTag.MELRADEXUserName); }
                    catch { }
                    if (requestorUser == null)
                    {
                        outputStatus("Cannot add tag due to missing requestor\n");
                        nTag++;
                        continue;
                    }
                    melradexTag.MELRADEXUserID = requestorUser.ID;

                    outputStatus("Adding Tag " + melradexTagName + "\n");
                    try
                    {
                        // A failed add is reported and logged, and the phase continues with the
                        // next tag.
                        DatabaseUtility.AddTag(melradexTag, true);
                    }
                    catch (Exception e)
                    {
                        outputStatus("Cannot add tag due to " + e.Message + "\n");
                        string errorMessage = "Cannot import tag:" + melradexTag.MELRADEXTagID + " due to " + e.Message;
                        BeaconLogger.post(errorMessage);
                    }
                }
                else
                {
                    outputStatus("Tag " + melradexTagName + " is already in Beacon \n");
                }
                nTag++;
            }
        }

        /// <summary>
        /// For each Beacon tag, fetches its MELRADEX revisions, stamps them, fills the three
        /// project dates from the caches, and passes each one to AddTagRevision.
        /// </summary>
        private void importTagRevisions()
        {
            outputLabel("Retrieving tags from Beacon");
            ArrayList beaconTags = DatabaseUtility.GetTags();
            if ((beaconTags == null) || (beaconTags.Count == 0))
            {
                outputStatus("There are no tags to get tag revisions for.\n");
                return;
            }
            int nTag = 1;
            foreach (Tag beaconTag in beaconTags)
            {
                string beaconTagName = TagUtility.GetName(beaconTag);
                outputLabel("Processing revisions for tag " + nTag + " of " + beaconTags.Count);
                // This fetch has no try block, so an exception here escapes to startImport's
                // general catch and ends the whole import.
                melradexTagRevisions = MELRADEXDatabaseInterface.GetTagRevisions(beaconTag.MELRADEXTagID);

                // Tag revisions have no existing-revision lookup, unlike loop revisions, so every
                // MELRADEX revision returned is passed to AddTagRevision.
                foreach (TagRevision melradexTagRevision in melradexTagRevisions)
                {
                    melradexTagRevision.Comment = "Imported from MELRADEX";
                    melradexTagRevision.JobNumber = string.Empty;
                    // Links the revision to the Beacon tag's own ID, not the MELRADEX tag ID.
                    melradexTagRevision.TagID = beaconTag.TagID;
                    melradexTagRevision.LastEdit = System.DateTime.Now;
                    melradexTagRevision.LastEditUserID = LoginForm.CurrentUser.ID;
                    melradexTagRevision.ApprovedDate = System.DateTime.Now;
                    melradexTagRevision.UserID = LoginForm.CurrentUser.ID;

                    importUser(melradexTagRevision.MELRADEXUserName);
                    BeaconRCM.User requestorUser = null;
                    try { requestorUser = DatabaseUtility.GetMELRADEXUser(melradexTagRevision.MELRADEXUserName); }
                    catch { }
                    if (requestorUser == null)
                    {
                        outputStatus("Cannot add tag revision due to missing requestor\n");
                        continue;
                    }
                    melradexTagRevision.MELRADEXUserID = requestorUser.ID;

                    // Same caching as for loop revisions; a project cached in an earlier phase is
                    // not looked up again.
                    if (projectIFCDateBuffer.ContainsKey(melradexTagRevision.Project))
                    {
                        melradexTagRevision.ForecastDate = (DateTime)projectIFCDateBuffer[melradexTagRevision.Project];
                    }
                    else
                    {
                        melradexTagRevision.ForecastDate = getProjectIFCDate(melradexTagRevision.Project);
                        projectIFCDateBuffer.Add(melradexTagRevision.Project, melradexTagRevision.ForecastDate);
                    }

                    if (projectConstructionDateBuffer.ContainsKey(melradexTagRevision.Project))
                    {
                        melradexTagRevision.ConstructionDate = (DateTime)projectConstructionDateBuffer[melradexTagRevision.Project];
                    }
                    else
                    {
                        melradexTagRevision.ConstructionDate = getProjectConstructionDate(melradexTagRevision.Project);
                        projectConstructionDateBuffer.Add(melradexTagRevision.Project, melradexTagRevision.ConstructionDate);
                    }

                    if (projectAsBuiltDateBuffer.ContainsKey(melradexTagRevision.Project))
                    {
                        melradexTagRevision.RevisionDate = (DateTime)projectAsBuiltDateBuffer[melradexTagRevision.Project];
                    }
                    else
                    {
                        melradexTagRevision.RevisionDate = getProjectAsBuiltDate(melradexTagRevision.Project);
                        projectAsBuiltDateBuffer.Add(melradexTagRevision.Project, melradexTagRevision.RevisionDate);
                    }

                    // This check comes after the revision is stamped and its user imported, so a
                    // stop can leave an MELRADEX user added without the revision.
                    if (stopRun == true)
                    {
                        outputStatus("Import Stopped\n");
                        return;
                    }

                    try
                    {
                        outputStatus("Adding tag revision " + melradexTagRevision.RevisionNumber +
                            " for tag" + beaconTagName + "\n");
                        // On failure the add is retried once with RevisionDescription emptied. If
                        // the retry also fails, the first exception's message is reported and the
                        // second is discarded.
                        DatabaseUtility.AddTagRevision(melradexTagRevision, true);
                    }
                    catch (Exception e1)
                    {
                        try
                        {
                            melradexTagRevision.RevisionDescription = string.Empty;
                            DatabaseUtility.AddTagRevision(melradexTagRevision, true);
                        }
                        catch
                        {
                            outputStatus("Cannot add tag revision due to " + e1.Message + "\n");
                            string errorMessage = "Cannot import tag revision:" + melradexTagRevision.MELRADEXRevisionID + " due to " + e1.Message;
                            BeaconLogger.post(errorMessage);
                        }
                    }
                }
                nTag++;
            }
        }

        /// <summary>
        /// Makes three separate blocking Invoke calls: trim, append, then scroll. Trimming before
        /// the append keeps the box at roughly 100 lines.
        /// </summary>
        private void outputStatus(string text)
        {
            importRichTextBox.Invoke(new MethodInvoker(() =>
            {
                adjustOutputLength();
            }));
            importRichTextBox.Invoke(new MethodInvoker(delegate() { importRichTextBox.AppendText(text); }));
            importRichTextBox.Invoke(new MethodInvoker(() =>
            {
                importRichTextBox.ScrollToCaret();
            }));
        }

        private void adjustOutputLength()
        {
            if (importRichTextBox.Lines.Length > 100)
            {
                importRichTextBox.Select(0, this.importRichTextBox.GetFirstCharIndexFromLine(1));
                importRichTextBox.ReadOnly = false;
                importRichTextBox.SelectedText = "";
                importRichTextBox.ReadOnly = true;
            }
        }

        private void outputLabel(string text)
        {
            // A missing label turns progress updates into no-ops, while status text still goes to
            // the rich text box.
            if (importTypeLabel == null) { return; }
            importTypeLabel.Invoke(new MethodInvoker(delegate() { importTypeLabel.Text = text; }));
        }

        private void updateButtons(bool start, bool end)
        {
            // Both buttons are required; if either is null, neither is updated.
            if (startImportButton == null || stopImportButton == null) { return; }
            startImportButton.Invoke(new MethodInvoker(delegate() { startImportButton.Enabled = start; }));
            stopImportButton.Invoke(new MethodInvoker(delegate() { stopImportButton.Enabled = end; }));
        }

        /// <summary>
        /// Looks up the MELRADEX user and adds it when missing. Lookup and add failures are swallowed,
        /// and only a single log line records that the user is still absent.
        /// </summary>
        private void importUser(string requestor)
        {
            User melradexUser = null;
            try
            {
                melradexUser = DatabaseUtility.GetMELRADEXUser(requestor);
            }
            catch { }
            if (melradexUser == null)
            {
                try
                {
                    // AddMELRADEXUser is followed by a re-read, and that result decides whether
                    // the log line below is written. An add that throws leaves melradexUser null,
                    // so the line is logged.
                    DatabaseUtility.AddMELRADEXUser(requestor);
                    melradexUser = DatabaseUtility.GetMELRADEXUser(requestor);
                }
                catch { }
            }

            if (melradexUser == null)
            {
                BeaconLogger.post("Unable to add requestor to RCM");
            }
        }
    }
}
