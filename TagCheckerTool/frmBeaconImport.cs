namespace TagCheckerTool
{
	using BeaconRCM;
	using System;
	using System.Collections;
	using System.Data;
	using System.Threading;
	using System.Windows.Forms;

	/// <summary>
	/// This form is intended to import all loops, tags, loop revisions, and tag
	/// revisions directly from MELRADEX.
	/// </summary>
	public partial class frmBeaconImport : System.Windows.Forms.Form
	{
		#region Variables

		/// <summary>
		/// Stop running the process.
		/// </summary>
		private bool stopRun = false;
		private System.Windows.Forms.RichTextBox importRichTextBox;
		private System.Windows.Forms.Button startImportButton;
		private System.Windows.Forms.Button stopImportButton;
		private System.Windows.Forms.Label importTypeLabel;
		private System.Windows.Forms.Label label1;
		private System.Threading.Thread displayThread;
		private ArrayList melradexLoops = new ArrayList();
		private ArrayList melradexLoopRevisions = new ArrayList();
		private ArrayList melradexTags = new ArrayList();
		private ArrayList melradexTagRevisions = new ArrayList();
		private Hashtable projectIFCDateBuffer = new Hashtable();
		private Hashtable projectConstructionDateBuffer = new Hashtable();
		private Hashtable projectAsBuiltDateBuffer = new Hashtable();

		#endregion Variables

		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public frmBeaconImport()
		{
			this.InitializeComponent();
		}

		#endregion Constructors

		#region Private Methods

		/// <summary>
		/// Runs the import on a separate thread so the form stays responsive. The flag is set true
		/// and then false straight after Start, so it is true only while the thread is being
		/// launched, not for the whole import.
		/// </summary>
		private void startImportButton_Click(object sender, System.EventArgs e)
		{
			Program.isProcessRunning = true;
			this.stopImportButton.Enabled = true;
			this.startImportButton.Enabled = false;
			this.stopRun = false;
			// The thread reference is kept so the stop button can abort this same thread.
			displayThread = new System.Threading.Thread(new System.Threading.ThreadStart(startImport));
			displayThread.Start();
			Program.isProcessRunning = false;
		}

		/// <summary>
		/// Runs on the worker thread. The order matters: loop revisions are matched to loops
		/// already in Beacon, and tag revisions to tags already in Beacon, so loops and tags are
		/// imported before their revisions. Any exception ends the run without re-enabling the
		/// buttons.
		/// </summary>
		private void startImport()
		{
			try
			{
				this.outputStatus("Starting Import\n");

				this.importLoops();
				this.importLoopRevisions();
				this.importTags();
				this.importTagRevisions();

				this.outputStatus("Import Complete\n");
			}
			catch (ThreadAbortException)
			{
				return;
			}
			catch (Exception error)
			{
				MessageBox.Show("Import failed, see log for details" + error.Message);
				MessageBox.Show("Import failed, see log for details");
				BeaconLogger.post("Import failed due to:" + error.Message);
				return;
			}
			// Reached only on normal completion or after an import method returns early because
			// stopRun was set.
			this.updateButtons(true, false);
		}

		/// <summary>
		/// Sets stopRun so a loop still running sees it at its next check, and also aborts the
		/// worker thread. stopRun is cleared again when a new import is started.
		/// </summary>
		private void stopImportButton_Click(object sender, System.EventArgs e)
		{
			Program.isProcessRunning = false;
			this.outputStatus("Stopping Import\n");
			this.stopRun = true;
			this.displayThread.Abort();
			this.stopImportButton.Enabled = false;
			this.startImportButton.Enabled = true;
		}

		/// <summary>
		/// Each of the three date lookups queries the project ID and full project information
		/// again. Callers cache the results per project name so each lookup happens once per
		/// project per run.
		/// </summary>
		private DateTime getProjectIFCDate(string projectName)
		{
			int projectID = BeaconRCM.MELRADEXDatabaseInterface.GetProjectID(projectName);
			ProjectInformation projectInformation = InformationUtility.GetProjectInformation(projectName, projectID);
			return projectInformation.EngineeringEndDate;
		}

		private DateTime getProjectConstructionDate(string projectName)
		{
			int projectID = BeaconRCM.MELRADEXDatabaseInterface.GetProjectID(projectName);
			ProjectInformation projectInformation = InformationUtility.GetProjectInformation(projectName, projectID);
			return projectInformation.ConstructionDate;
		}

		private DateTime getProjectAsBuiltDate(string projectName)
		{
			int projectID = BeaconRCM.MELRADEXDatabaseInterface.GetProjectID(projectName);
			ProjectInformation projectInformation = InformationUtility.GetProjectInformation(projectName, projectID);
			return projectInformation.AsBuiltDate;
		}

		/// <summary>
		/// This method imports the loop records from MELRADEX into Beacon.
		/// </summary>
		private void importLoops()
		{
			this.outputLabel("Retrieving loops from MELRADEX");

			this.melradexLoops = MELRADEXDatabaseInterface.GetAllLoops();

			// loop change what is displayed while adding to Beacon and check for a stopped process
			int count = 1;
			foreach (Loop loop in melradexLoops)
			{
				// get the name for the loop to be output to the user
				string loopName = LoopUtility.GetName(loop);

				// Audit fields record the logged-in user and the current time. ApprovedDate is set
				// to now, so imported loops count as approved on import.
				loop.CreatorUserID = LoginForm.CurrentUser.ID;
				loop.Comment = "Imported from MELRADEX";
				loop.LastEdit = DateTime.Now;
				loop.LastEditUserID = LoginForm.CurrentUser.ID;
				loop.ApprovedDate = DateTime.Now;
				
				// The requestor is created first when missing so GetMELRADEXUser can resolve an ID. If
				// the user still can't be created, the loop is skipped.
				importUser(loop.MELRADEXUserName);
				BeaconRCM.User requestorUser = null;
				try { requestorUser = DatabaseUtility.GetMELRADEXUser(loop.MELRADEXUserName); }
				catch { }
				if (requestorUser == null)
				{
					this.outputStatus("Cannot add loop due to missing requestor\n");
					BeaconLogger.post(
						"Cannot import loop:" + loop.MELRADEXLoopID + " due to missing requestor");
					++count;
					continue;
				}
				loop.MELRADEXUserID = requestorUser.ID;

				// get the information for the project
				if (projectIFCDateBuffer.ContainsKey(loop.Project))
				{
					loop.ForecastedImplementation = (DateTime)projectIFCDateBuffer[loop.Project];
				}
				else
				{
					loop.ForecastedImplementation = this.getProjectIFCDate(loop.Project);
					projectIFCDateBuffer.Add(loop.Project, loop.ForecastedImplementation);
				}

				this.outputLabel("Processing loop " + count + " of " + this.melradexLoops.Count);

				// The stop check runs after the user and date lookups, so a stop request still
				// waits for the current record's lookups to finish.
				if (this.stopRun)
				{
					this.outputStatus("Import Stopped\n");
					return;
				}

				// try to get the loop by the MELRADEX ID and add it if it's not there
				Loop getLoop = null;
				// A failed lookup is logged and then treated as "not found", so the loop is still
				// added. This can create a duplicate if the lookup failed for a loop that already
				// exists.
				try
				{
					getLoop = DatabaseUtility.GetLoopByMELRADEXLoopID(loop.MELRADEXLoopID);
				}
				catch (Exception error)
				{
					BeaconLogger.post(
						"Cannot import loop:" + loop.MELRADEXLoopID + " due to " + error.Message);
				}

				if (getLoop == null)
				{
					this.outputStatus("Adding loop " + loopName + "\n");
					try
					{
						DatabaseUtility.AddLoop(loop, true, false);
					}
					catch (Exception error)
					{
						this.outputStatus("Cannot add loop due to " + error.Message + "\n");
						this.outputStatus("Loop ID:" + loop.MELRADEXLoopID + "\n");
						BeaconLogger.post(
							"Cannot import loop:" + loop.MELRADEXLoopID + " due to " + error.Message);
					}
				}
				else
				{
					this.outputStatus("Loop " + loopName + " is already in Beacon \n");
				}

				++count;
			}
		}

		/// <summary>
		/// Import loop revisions.
		/// </summary>
		private void importLoopRevisions()
		{
			this.outputLabel("Retrieving loops from Beacon");
			// Revisions are fetched for loops already in Beacon, not just for the loops added in
			// this run.
			ArrayList loops = DatabaseUtility.GetLoops();

			if (loops == null || loops.Count == 0)
			{
				this.outputStatus("There are no loops to get loop revisions for.\n");
				return;
			}
			// loop change what is displayed while adding to Beacon and check for a stopped process
			int count = 1;
			foreach (Loop loop in loops)
			{
				// get the name for the loop to be output to the user
				string loopName = LoopUtility.GetName(loop);

				this.outputLabel("Processing revisions for loop " + count + " of " + loops.Count);

				// add any new loop revision records from MELRADEX
				try { this.melradexLoopRevisions = MELRADEXDatabaseInterface.GetLoopRevisions(loop.MELRADEXLoopID); }
				catch { this.melradexLoopRevisions = new ArrayList(); }

				foreach (LoopRevision lr in melradexLoopRevisions)
				{
					if (this.stopRun)
					{
						this.outputStatus("Import Stopped\n");
						return;
					}

					lr.Comment = "Imported from MELRADEX";
					// JobNumber is cleared, and the three project dates below replace whatever MELRADEX
					// supplied.
					lr.JobNumber = string.Empty;
					lr.LoopID = loop.LoopID;
					lr.UserID = LoginForm.CurrentUser.ID;
					lr.LastEdit = DateTime.Now;
					lr.LastEditUserID = LoginForm.CurrentUser.ID;
					lr.ApprovedDate = DateTime.Now;
					
					importUser(lr.MELRADEXUserName);
					BeaconRCM.User requestorUser = null;
					try { requestorUser = DatabaseUtility.GetMELRADEXUser(lr.MELRADEXUserName); }
					catch { }
					if (requestorUser == null)
					{
						this.outputStatus("Cannot add loop revision due to missing requestor\n");
						continue;
					}
					lr.MELRADEXUserID = requestorUser.ID;

					if (projectIFCDateBuffer.ContainsKey(lr.Project))
					{
						lr.ForecastDate = (DateTime)projectIFCDateBuffer[lr.Project];
					}

					else
					{
						lr.ForecastDate = this.getProjectIFCDate(lr.Project);
						projectIFCDateBuffer.Add(lr.Project, lr.ForecastDate);
					}

					if (projectConstructionDateBuffer.ContainsKey(lr.Project))
					{
						lr.ConstructionDate = (DateTime)projectConstructionDateBuffer[lr.Project];
					}

					else
					{
						lr.ConstructionDate = this.getProjectConstructionDate(lr.Project);
						projectConstructionDateBuffer.Add(lr.Project, lr.ConstructionDate);
					}

					if (projectAsBuiltDateBuffer.ContainsKey(lr.Project))
					{
						lr.RevisionDate = (DateTime)projectAsBuiltDateBuffer[lr.Project];
					}

					else
					{
						lr.RevisionDate = this.getProjectAsBuiltDate(lr.Project);
						projectAsBuiltDateBuffer.Add(lr.Project, lr.RevisionDate);
					}

					// try to get the loop revision by the revision number
					LoopRevision getLoopRevision = null;
					// Matches an existing revision by revision number within this loop. A failed
					// lookup leaves the match null, so the revision is added.
					try
					{
						ArrayList loopRevisions = DatabaseUtility.GetLoopRevisions(loop.LoopID);
						foreach (LoopRevision getlr in loopRevisions)
						{
							if (getlr.RevisionNumber.Equals(lr.RevisionNumber))
							{
								getLoopRevision = getlr;
							}
						}
					}
					catch { }

					if (getLoopRevision == null)
					{
						this.outputStatus("Adding loop revision " + lr.RevisionNumber + " for loop"
							+ loopName + "\n");

						try
						{
							DatabaseUtility.AddLoopRevision(lr, true);
						}
						catch (Exception error)
						{
							this.outputStatus(
								"Cannot add loop revision due to " + error.Message + "\n");
							BeaconLogger.post(
								"Cannot import loop revision:" + lr.MELRADEXRevisionID + " due to "
								+ error.Message);
						}
					}
					else
					{
						this.outputStatus(
							"Loop revision " + lr.RevisionNumber + " for " + loopName
							+ " is already in Beacon \n");
					}
				}

				++count;
			}
		}

		/// <summary>
		/// Import tags.
		/// </summary>
		private void importTags()
		{
			this.outputLabel("Retrieving tags from MELRADEX");

			this.melradexTags = MELRADEXDatabaseInterface.GetAllTags();

			// loop change what is displayed while adding to Beacon and check for a stopped process
			int count = 1;
			foreach (Tag tag in melradexTags)
			{
				// The tag list from MELRADEX can contain nulls. They are logged and skipped, and count
				// is not advanced for them.
				if (tag == null)
				{
					this.outputStatus("Cannot add tag due to being null\n");
					BeaconLogger.post(
						"Cannot import tag: due to being null");
					continue;
				}
				// get the name for the tag to be output to the user
				string tagName = TagUtility.GetName(tag);

				this.outputLabel("Processing tag " + count + " of " + this.melradexTags.Count);

				tag.LastEdit = DateTime.Now;
				tag.LastEditUserID = LoginForm.CurrentUser.ID;
				tag.ApprovedDate = DateTime.Now;

				if (this.stopRun)
				{
					this.outputStatus("Import Stopped\n");
					return;
				}

				// try to get the tag by the MELRADEX ID and add it if it's not there
				Tag getTag = null;
				try
				{
					getTag = DatabaseUtility.GetTagByMELRADEXTagID(tag.MELRADEXTagID);
				}
				catch { }

				// Ownership, comment and requestor fields are only set for tags being added.
				// Existing tags are not updated.
				if (getTag == null)
				{
					tag.UserID = LoginForm.CurrentUser.ID;
					tag.Comment = "Imported from MELRADEX";
					tag.JobNumber = string.Empty;
					importUser(tag.MELRADEXUserName);
					BeaconRCM.User requestorUser = null;
					try { requestorUser = DatabaseUtility.GetMELRADEXUser(tag.MELRADEXUserName); }
					catch { }
					if (requestorUser == null)
					{
						this.outputStatus("Cannot add tag due to missing requestor\n");
						++count;
						continue;
					}
					tag.MELRADEXUserID = requestorUser.ID;

					this.outputStatus("Adding Tag " + tagName + "\n");

					try
					{
						DatabaseUtility.AddTag(tag, true);
					}
					catch (Exception error)
					{
						this.outputStatus("Cannot add tag due to " + error.Message + "\n");
						BeaconLogger.post(
							"Cannot import tag:" + tag.MELRADEXTagID + " due to " + error.Message);
					}
				}
				else
				{
					this.outputStatus("Tag " + tagName + " is already in Beacon \n");
				}

				++count;
			}
		}

		/// <summary>
		/// Import tag revisions.
		/// </summary>
		private void importTagRevisions()
		{
			this.outputLabel("Retrieving tags from Beacon");
			ArrayList tags = DatabaseUtility.GetTags();

			if (tags == null || tags.Count == 0)
			{
				this.outputStatus("There are no tags to get tag revisions for.\n");
				return;
			}
			// loop change what is displayed while adding to Beacon and check for a stopped process
			int count = 1;
			foreach (Tag tag in tags)
			{
				// get the name for the tag to be output to the user
				string tagName = TagUtility.GetName(tag);

				this.outputLabel("Processing revisions for tag " + count + " of " + tags.Count);

				// Unlike loop revisions, this fetch is not guarded, so an error here aborts the
				// whole run.
				this.melradexTagRevisions = MELRADEXDatabaseInterface.GetTagRevisions(tag.MELRADEXTagID);

				// Tag revisions are not checked against existing records, so every run tries to
				// add every revision again. Duplicates depend on AddTagRevision rejecting them.
				foreach (TagRevision tr in melradexTagRevisions)
				{
					tr.Comment = "Imported from MELRADEX";
					tr.JobNumber = string.Empty;
					tr.TagID = tag.TagID;
					tr.LastEdit = DateTime.Now;
					tr.LastEditUserID = LoginForm.CurrentUser.ID;
					tr.ApprovedDate = DateTime.Now;

					tr.UserID = LoginForm.CurrentUser.ID;

					importUser(tr.MELRADEXUserName);
					BeaconRCM.User requestorUser = null;
					try { requestorUser = DatabaseUtility.GetMELRADEXUser(tr.MELRADEXUserName); }
					catch { }
					if (requestorUser == null)
					{
						this.outputStatus("Cannot add tag revision due to missing requestor\n");
						continue;
					}
					tr.MELRADEXUserID = requestorUser.ID;

					if (projectIFCDateBuffer.ContainsKey(tr.Project))
					{
						tr.ForecastDate = (DateTime)projectIFCDateBuffer[tr.Project];
					}

					else
					{
						tr.ForecastDate = this.getProjectIFCDate(tr.Project);
						projectIFCDateBuffer.Add(tr.Project, tr.ForecastDate);
					}

					if (projectConstructionDateBuffer.ContainsKey(tr.Project))
					{
						tr.ConstructionDate = (DateTime)projectConstructionDateBuffer[tr.Project];
					}

					else
					{
						tr.ConstructionDate = this.getProjectConstructionDate(tr.Project);
						projectConstructionDateBuffer.Add(tr.Project, tr.ConstructionDate);
					}

					if (projectAsBuiltDateBuffer.ContainsKey(tr.Project))
					{
						tr.RevisionDate = (DateTime)projectAsBuiltDateBuffer[tr.Project];
					}

					else
					{
						tr.RevisionDate = this.getProjectAsBuiltDate(tr.Project);
						projectAsBuiltDateBuffer.Add(tr.Project, tr.RevisionDate);
					}

					if (this.stopRun)
					{
						this.outputStatus("Import Stopped\n");
						return;
					}

					try
					{
						this.outputStatus("Adding tag revision " + tr.RevisionNumber + " for tag"
							+ tagName + "\n");
						DatabaseUtility.AddTagRevision(tr, true);
					}
					catch (Exception error)
					{
						// On any failure, retries once with an empty description, whatever the
						// first error was. If the retry fails, the original error is reported.
						try
						{
							// if it's a null description, then change it to
							// an empty string and try again
							tr.RevisionDescription = string.Empty;
							DatabaseUtility.AddTagRevision(tr, true);
						}
						catch
						{
							this.outputStatus("Cannot add tag revision due to " + error.Message + "\n");
							BeaconLogger.post(
								"Cannot import tag revision:" + tr.MELRADEXRevisionID + " due to "
								+ error.Message);
						}
					}
				}

				++count;
			}
		}

		/// <summary>
		/// Adds status text to the output dialog.
		/// </summary>
		/// <param name="text">
		/// The text to output.
		/// </param>
		private void outputStatus(string text)
		{
			// adjust the number of lines so there is no overflow of text
			MethodInvoker adjustLength =
				delegate { this.adjustOutputLength(); };
			this.importRichTextBox.Invoke(adjustLength);

			// output the text
			MethodInvoker outputText =
				delegate { this.importRichTextBox.AppendText(text); };
			this.importRichTextBox.Invoke(outputText);

			// scroll the output dialog to the location for new text
			MethodInvoker scroll =
				delegate { this.importRichTextBox.ScrollToCaret(); };
			this.importRichTextBox.Invoke(scroll);
		}

		/// <summary>
		/// Deletes the first line in the output box to prevent text overload.
		/// </summary>
		private void adjustOutputLength()
		{
			// Keeps about 100 lines by deleting the first line each time a line is added past that
			// point. ReadOnly is lifted briefly because SelectedText cannot change a read-only
			// box.
			if (importRichTextBox.Lines.Length > 100)
			{
				this.importRichTextBox.Select(0, this.importRichTextBox.GetFirstCharIndexFromLine(1));
				this.importRichTextBox.ReadOnly = false;
				this.importRichTextBox.SelectedText = "";
				this.importRichTextBox.ReadOnly = true;
			}
		}

		/// <summary>
		/// Changes the label displayed above the output box.
		/// </summary>
		/// <param name="text">
		/// The text in the label.
		/// </param>
		private void outputLabel(string text)
		{
			// Invoke is required because this is called from the worker thread.
			MethodInvoker outputText =
				delegate { this.importTypeLabel.Text = text; };
			this.importTypeLabel.Invoke(outputText);
		}

		/// <summary>
		/// Updates the buttons for import/stop process.
		/// </summary>
		/// <param name="start">
		/// True if the start button should be enabled, otherwise false.
		/// </param>
		/// <param name="end">
		/// True if the end button should be enabled, otherwise false.
		/// </param>
		private void updateButtons(bool start, bool end)
		{
			MethodInvoker updateStart =
				delegate { this.startImportButton.Enabled = start; };
			this.startImportButton.Invoke(updateStart);

			MethodInvoker updateEnd =
				delegate { this.stopImportButton.Enabled = end; };
			this.stopImportButton.Invoke(updateEnd);
		}
		
		/// <summary>
		/// This method imports a user from the MELRADEX database.
		/// </summary>
		private void importUser(string requestor)
		{
			// get the user from the RCM database
			BeaconRCM.User user = null;
			try
			{
				user = DatabaseUtility.GetMELRADEXUser(requestor);
			}
			catch { }

			// add the user if there is no user with that name
			if (user == null)
			{
				try
				{
					DatabaseUtility.AddMELRADEXUser(requestor);
					user = DatabaseUtility.GetMELRADEXUser(requestor);
				}
				catch { }
			}

			// if the user is not there, then log the error
			if (user == null)
			{
				BeaconLogger.post("Unable to add requestor to RCM");
			}
		}

		#endregion Private Methods
	}
}
