/*
 * Shows a fixed-size help window: clicking one of ten topic labels down the left side loads a
 * block of text rows into the list box lst1, and the Close button dismisses the form. Every topic
 * handler does the same two steps. It first gives its own label a Fixed3D border and sets the
 * other nine to None, so exactly one topic looks selected. It then clears lst1, adds that topic's
 * fixed strings and selects the final row. The handlers share no state besides those label borders
 * and the list contents, so topics can be clicked in any order and any number of times. The list
 * starts empty, since the constructor only builds the controls and no topic text is loaded until a
 * label is clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TagCheckerTool
{
    /// <summary>
    /// To add or remove a topic, three places must change together: its label field, its Click
    /// wiring in InitializeComponent, and one border line for that label in every existing handler.
    /// If a handler misses the new label, two labels can show the selected border at the same time.
    /// </summary>
    public class frmHelpManual : System.Windows.Forms.Form
    {     
		/// <summary>
		/// Sits at the bottom of the form; its Click is wired to cmdClose_Click, which is the only
		/// code path in this class that closes the form.
		/// </summary>
		private Button cmdClose;
        /// <summary>
        /// The single display area shared by all topics. Each handler replaces its whole contents,
        /// so at any time it holds only the rows of the last topic clicked.
        /// </summary>
        private ListBox lst1;
        /// <summary>
        /// Topic labels that have Click handlers. The field names do not always match the text they
        /// show: lblConsiderations shows Limitations and lblArchivesOperation shows Operation, so
        /// search by field name rather than by the visible caption.
        /// </summary>
        private Label lblRevHistoryHandling;
        private Label lblArchivesOperation;
        /// <summary>
        /// Section heading with no Click handler. The topic label drawn indented beneath it at x 24
        /// (lblArchivesOperation) belongs to it only visually; nothing in the code links them.
        /// </summary>
        private Label Label2;
        /// <summary>
        /// Section heading with no Click handler. The four topic labels at x 32 from y 275 to 324
        /// sit under it only by position.
        /// </summary>
        private Label Label1;
        private Label lblRevNumberSorting;
        private Label lblProcedure1;
        private Label lblSavedSettings;
        private Label lblSelectingTags;
        private Label lblSettings;
        private Label lblReport;
        private Label lblConsiderations;
        private Label lblLogonUserRights;
        /// <summary>
        /// A label one pixel high and 663 pixels wide, filled with WindowText, which draws a
        /// horizontal rule under the title; it shows no text and takes no clicks.
        /// </summary>
        private Label Line1;
        /// <summary>
        /// Bold 12-point title, centred across the top of the form; it has no Click handler.
        /// </summary>
        private Label lbl0;
        private int intNumberOfRows;
        

		/// <summary>
		/// Designer component container that Dispose releases. InitializeComponent here assigns
		/// nothing to it, so it stays null, and the null check in Dispose is what keeps that call
		/// from failing.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds the controls and nothing else, so the form opens with no topic highlighted and an
		/// empty list.
		/// </summary>
		public frmHelpManual()
		{
			InitializeComponent();			
		}

		/// <summary>
		/// The disposing flag is true for an explicit Dispose call and false on the finalizer path,
		/// where other managed objects must not be touched. That is why components is released only
		/// inside the disposing branch.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Always runs, on both paths, so the base form releases its window handle and its
			// child controls even when components is null.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Creates every control first and then sets their properties between SuspendLayout and
		/// ResumeLayout(false), so no layout pass runs after each individual change. The Click
		/// wiring here is the only link between each topic label and its handler. Controls.Add
		/// order sets the z-order, with earlier additions in front. Line1 is added before lbl0, so
		/// the rule at y 40 draws over the bottom edge of the title, which spans y 16 to 41. lst1
		/// has the lowest TabIndex, 0.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmHelpManual));
			this.cmdClose = new System.Windows.Forms.Button();
			this.lst1 = new System.Windows.Forms.ListBox();
			this.lblRevHistoryHandling = new System.Windows.Forms.Label();
			this.lblArchivesOperation = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.Label1 = new System.Windows.Forms.Label();
			this.lblRevNumberSorting = new System.Windows.Forms.Label();
			this.lblProcedure1 = new System.Windows.Forms.Label();
			this.lblSavedSettings = new System.Windows.Forms.Label();
			this.lblSelectingTags = new System.Windows.Forms.Label();
			this.lblSettings = new System.Windows.Forms.Label();
			this.lblReport = new System.Windows.Forms.Label();
			this.lblConsiderations = new System.Windows.Forms.Label();
			this.lblLogonUserRights = new System.Windows.Forms.Label();
			this.Line1 = new System.Windows.Forms.Label();
			this.lbl0 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cmdClose
			// 
			this.cmdClose.BackColor = System.Drawing.SystemColors.Control;
			this.cmdClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdClose.Location = new System.Drawing.Point(275, 631);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(130, 25);
			this.cmdClose.TabIndex = 3;
			this.cmdClose.Text = "Close";
			this.cmdClose.UseVisualStyleBackColor = false;
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// lst1
			// 
			this.lst1.BackColor = System.Drawing.SystemColors.Window;
			this.lst1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lst1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lst1.Location = new System.Drawing.Point(186, 65);
			this.lst1.Name = "lst1";
			this.lst1.Size = new System.Drawing.Size(478, 535);
			this.lst1.TabIndex = 0;
			// 
			// lblRevHistoryHandling
			// 
			this.lblRevHistoryHandling.BackColor = System.Drawing.SystemColors.Control;
			this.lblRevHistoryHandling.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblRevHistoryHandling.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblRevHistoryHandling.Location = new System.Drawing.Point(32, 324);
			this.lblRevHistoryHandling.Name = "lblRevHistoryHandling";
			this.lblRevHistoryHandling.Size = new System.Drawing.Size(147, 17);
			this.lblRevHistoryHandling.TabIndex = 14;
			this.lblRevHistoryHandling.Text = "Rev History Handling";
			this.lblRevHistoryHandling.Click += new System.EventHandler(this.lblRevHistoryHandling_Click);
			// 
			// lblArchivesOperation
			// 
			this.lblArchivesOperation.BackColor = System.Drawing.SystemColors.Control;
			this.lblArchivesOperation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblArchivesOperation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblArchivesOperation.Location = new System.Drawing.Point(24, 97);
			this.lblArchivesOperation.Name = "lblArchivesOperation";
			this.lblArchivesOperation.Size = new System.Drawing.Size(147, 17);
			this.lblArchivesOperation.TabIndex = 13;
			this.lblArchivesOperation.Text = "Operation";
			this.lblArchivesOperation.Click += new System.EventHandler(this.lblArchivesOperation_Click);
			// 
			// Label2
			// 
			this.Label2.BackColor = System.Drawing.SystemColors.Control;
			this.Label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.Label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label2.Location = new System.Drawing.Point(8, 81);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(147, 17);
			this.Label2.TabIndex = 12;
			this.Label2.Text = "Archives Module";
			// 
			// Label1
			// 
			this.Label1.BackColor = System.Drawing.SystemColors.Control;
			this.Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label1.Location = new System.Drawing.Point(8, 259);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(147, 17);
			this.Label1.TabIndex = 11;
			this.Label1.Text = "Tags Module";
			// 
			// lblRevNumberSorting
			// 
			this.lblRevNumberSorting.BackColor = System.Drawing.SystemColors.Control;
			this.lblRevNumberSorting.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblRevNumberSorting.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblRevNumberSorting.Location = new System.Drawing.Point(32, 307);
			this.lblRevNumberSorting.Name = "lblRevNumberSorting";
			this.lblRevNumberSorting.Size = new System.Drawing.Size(147, 17);
			this.lblRevNumberSorting.TabIndex = 10;
			this.lblRevNumberSorting.Text = "Rev Number Sorting";
			this.lblRevNumberSorting.Click += new System.EventHandler(this.lblRevNumberSorting_Click);
			// 
			// lblProcedure1
			// 
			this.lblProcedure1.BackColor = System.Drawing.SystemColors.Control;
			this.lblProcedure1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblProcedure1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblProcedure1.Location = new System.Drawing.Point(8, 186);
			this.lblProcedure1.Name = "lblProcedure1";
			this.lblProcedure1.Size = new System.Drawing.Size(147, 17);
			this.lblProcedure1.TabIndex = 9;
			this.lblProcedure1.Text = "Procedure 1";
			this.lblProcedure1.Click += new System.EventHandler(this.lblProcedure1_Click);
			// 
			// lblSavedSettings
			// 
			this.lblSavedSettings.BackColor = System.Drawing.SystemColors.Control;
			this.lblSavedSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblSavedSettings.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSavedSettings.Location = new System.Drawing.Point(8, 210);
			this.lblSavedSettings.Name = "lblSavedSettings";
			this.lblSavedSettings.Size = new System.Drawing.Size(147, 17);
			this.lblSavedSettings.TabIndex = 8;
			this.lblSavedSettings.Text = "Saved Settings";
			this.lblSavedSettings.Click += new System.EventHandler(this.lblSavedSettings_Click);
			// 
			// lblSelectingTags
			// 
			this.lblSelectingTags.BackColor = System.Drawing.SystemColors.Control;
			this.lblSelectingTags.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblSelectingTags.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSelectingTags.Location = new System.Drawing.Point(32, 275);
			this.lblSelectingTags.Name = "lblSelectingTags";
			this.lblSelectingTags.Size = new System.Drawing.Size(147, 17);
			this.lblSelectingTags.TabIndex = 7;
			this.lblSelectingTags.Text = "Selecting Tags";
			this.lblSelectingTags.Click += new System.EventHandler(this.lblSelectingTags_Click);
			// 
			// lblSettings
			// 
			this.lblSettings.BackColor = System.Drawing.SystemColors.Control;
			this.lblSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblSettings.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSettings.Location = new System.Drawing.Point(8, 235);
			this.lblSettings.Name = "lblSettings";
			this.lblSettings.Size = new System.Drawing.Size(147, 17);
			this.lblSettings.TabIndex = 6;
			this.lblSettings.Text = "Settings";
			this.lblSettings.Click += new System.EventHandler(this.lblSettings_Click);
			// 
			// lblReport
			// 
			this.lblReport.BackColor = System.Drawing.SystemColors.Control;
			this.lblReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblReport.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblReport.Location = new System.Drawing.Point(32, 291);
			this.lblReport.Name = "lblReport";
			this.lblReport.Size = new System.Drawing.Size(147, 17);
			this.lblReport.TabIndex = 5;
			this.lblReport.Text = "Report Function";
			this.lblReport.Click += new System.EventHandler(this.lblReport_Click);
			// 
			// lblConsiderations
			// 
			this.lblConsiderations.BackColor = System.Drawing.SystemColors.Control;
			this.lblConsiderations.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblConsiderations.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblConsiderations.Location = new System.Drawing.Point(8, 138);
			this.lblConsiderations.Name = "lblConsiderations";
			this.lblConsiderations.Size = new System.Drawing.Size(147, 17);
			this.lblConsiderations.TabIndex = 4;
			this.lblConsiderations.Text = "Limitations";
			this.lblConsiderations.Click += new System.EventHandler(this.lblConsiderations_Click);
			// 
			// lblLogonUserRights
			// 
			this.lblLogonUserRights.BackColor = System.Drawing.SystemColors.Control;
			this.lblLogonUserRights.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblLogonUserRights.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblLogonUserRights.Location = new System.Drawing.Point(8, 162);
			this.lblLogonUserRights.Name = "lblLogonUserRights";
			this.lblLogonUserRights.Size = new System.Drawing.Size(147, 17);
			this.lblLogonUserRights.TabIndex = 2;
			this.lblLogonUserRights.Text = "Login and User Rights";
			this.lblLogonUserRights.Click += new System.EventHandler(this.lblLogonUserRights_Click);
			// 
			// Line1
			// 
			this.Line1.BackColor = System.Drawing.SystemColors.WindowText;
			this.Line1.Location = new System.Drawing.Point(8, 40);
			this.Line1.Name = "Line1";
			this.Line1.Size = new System.Drawing.Size(663, 1);
			this.Line1.TabIndex = 15;
			// 
			// lbl0
			// 
			this.lbl0.BackColor = System.Drawing.SystemColors.Control;
			this.lbl0.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbl0.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbl0.Location = new System.Drawing.Point(8, 16);
			this.lbl0.Name = "lbl0";
			this.lbl0.Size = new System.Drawing.Size(664, 25);
			this.lbl0.TabIndex = 1;
			this.lbl0.Text = "Beacon Documentation and Help";
			this.lbl0.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// frmHelpManual
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(683, 674);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.lst1);
			this.Controls.Add(this.lblRevHistoryHandling);
			this.Controls.Add(this.lblArchivesOperation);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.lblRevNumberSorting);
			this.Controls.Add(this.lblProcedure1);
			this.Controls.Add(this.lblSavedSettings);
			this.Controls.Add(this.lblSelectingTags);
			this.Controls.Add(this.lblSettings);
			this.Controls.Add(this.lblReport);
			this.Controls.Add(this.lblConsiderations);
			this.Controls.Add(this.lblLogonUserRights);
			this.Controls.Add(this.Line1);
			this.Controls.Add(this.lbl0);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmHelpManual";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Beacon";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Handles the Close button. Close raises the form's closing events; when the form was
		/// shown with ShowDialog, control then returns to the caller of ShowDialog.
		/// </summary>
		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Highlights lblArchivesOperation and lists the steps the archive module follows. The ten
		/// border assignments set every label, so whichever topic was shown before loses its
		/// highlight without any record of it being kept.
		/// </summary>
		private void lblArchivesOperation_Click(object sender, System.EventArgs e)
		{	
			//LOAD DIFFERENT ROWS INTO LIST BOX1
			lblRevHistoryHandling.BorderStyle = BorderStyle.None;
			lblArchivesOperation.BorderStyle = BorderStyle.Fixed3D;
			lblConsiderations.BorderStyle = BorderStyle.None;
			lblLogonUserRights.BorderStyle = BorderStyle.None;
			lblProcedure1.BorderStyle = BorderStyle.None;
			lblRevNumberSorting.BorderStyle = BorderStyle.None;
			lblSavedSettings.BorderStyle = BorderStyle.None;
			lblSelectingTags.BorderStyle = BorderStyle.None;
			lblSettings.BorderStyle = BorderStyle.None;
			lblReport.BorderStyle = BorderStyle.None;

			// Clearing first matters because Items.Add appends at the end. Without the clear, the
			// rows of the previous topic would stay above the new ones.
			lst1.Items.Clear();
			// Each string becomes one list row, so paragraphs are broken into rows by hand to fit
			// the 478-pixel-wide list, and empty strings form the blank lines between paragraphs.
			lst1.Items.Add("When the Archives module opens, select the Project from the dropdown.  The Units dropdown then");
			lst1.Items.Add("gets populated with the Unit names.  Choose the Unit from the dropdown.  The program fills in");
			lst1.Items.Add("the list with all the entities of the type selected, along with their revisions and (if any)");
			lst1.Items.Add("their archive links.");
			lst1.Items.Add("");
			lst1.Items.Add("Next, choose the entity type and click Report.  The program works through all the entities in");
			lst1.Items.Add("the list, checking to see whether the revision has an archive link, and if so, whether that");
			lst1.Items.Add("link connects to a real file on the server.");
			lst1.Items.Add("");
			// The four result categories that follow are indented with leading spaces only, since
			// a list row has no other way to show indentation.
			lst1.Items.Add("The program can (depending on the entity type) report on:");
			lst1.Items.Add("        Archive links that point to a file (GOOD link)");
			lst1.Items.Add("        Archive links for which the file isn't found (BROKEN link)");
			lst1.Items.Add("        Revisions that don't have an archive link (No link)");
			lst1.Items.Add("        Specsheet archive files that don't have a link in INtools (Un-linked archive)");
			lst1.Items.Add("");
			// Three per-type sections follow, headed TAGS, STRIPS and LOOPS. Each one is separated
			// from the next by an empty row.
			lst1.Items.Add("TAGS:");
			lst1.Items.Add("The program needs the Specsheet Archive File Path from the login screen because the full path");
			lst1.Items.Add("isn't saved in the archive link within INtools - only the filename itself.  The program checks");
			lst1.Items.Add("both for links in INtools that no longer have a corresponding file and ALSO for files on the");
			lst1.Items.Add("INtools server that don't have a corresponding link.  It can do this because the datasheet");
			lst1.Items.Add("archive filenames actually contain the tag name e.g. 31-AE-1500-E.zip");
			lst1.Items.Add("");
			lst1.Items.Add("STRIPS");
			lst1.Items.Add("INtools saves the full path and filename in the archive link, and the program pulls that up");
			lst1.Items.Add("from INtools to check whether the link is still valid.  Files for panel strip report archives");
			lst1.Items.Add("use only a number for the filename, so the program DOESN'T check for files that don't have a");
			lst1.Items.Add("corresponding link in INtools because presently there's no way for the program to read the");
			lst1.Items.Add("contents of the archive file and determine which entity it belongs to.");
			lst1.Items.Add("");
			lst1.Items.Add("This feature might be added later.");
			lst1.Items.Add("");
			lst1.Items.Add("LOOPS");
			lst1.Items.Add("INtools saves the full path and filename in the archive link, and the program pulls that up");
			lst1.Items.Add("from INtools to check whether the link is still valid.  Files for loop drawing report archives");
			lst1.Items.Add("use only a number for the filename, so the program DOESN'T check for files that don't have a");
			lst1.Items.Add("corresponding link in INtools because presently there's no way for the program to read the");
			lst1.Items.Add("contents of the archive file and determine which entity it belongs to.");
			lst1.Items.Add("");
			lst1.Items.Add("This feature might be added later.");
			lst1.Items.Add("");
			// Selecting the last row, which is the trailing empty string, makes the list scroll to
			// its end. Here the topic adds 40 rows, so Count - 1 is 39. If a topic ever added no
			// rows, the index would be -1, which clears the selection rather than throwing.
			lst1.SelectedIndex = lst1.Items.Count - 1;
		}

		/// <summary>
		/// Highlights lblConsiderations, whose visible caption is Limitations, and lists the usage
		/// limits as four subheadings, each followed by indented text.
		/// </summary>
		private void lblConsiderations_Click(object sender, System.EventArgs e)
		{	
			//LOAD DIFFERENT ROWS INTO LIST BOX1
			lblRevHistoryHandling.BorderStyle = BorderStyle.None;
			lblArchivesOperation.BorderStyle = BorderStyle.None;
			lblConsiderations.BorderStyle = BorderStyle.Fixed3D;
			lblLogonUserRights.BorderStyle = BorderStyle.None;
			lblProcedure1.BorderStyle = BorderStyle.None;
			lblRevNumberSorting.BorderStyle = BorderStyle.None;
			lblSavedSettings.BorderStyle = BorderStyle.None;
			lblSelectingTags.BorderStyle = BorderStyle.None;
			lblSettings.BorderStyle = BorderStyle.None;
			lblReport.BorderStyle = BorderStyle.None;

			lst1.Items.Clear();
            // Subheadings start at column zero and their text rows are indented by five spaces.
            // The layout depends on keeping that spacing consistent across the rows.
            lst1.Items.Add("This second version of Beacon has a few limitations that must be kept in mind.");
            lst1.Items.Add("");
            lst1.Items.Add("File Path For The Executable:");
            lst1.Items.Add("     Oracle will raise an error message if Beacon is run from a folder whose name");
            lst1.Items.Add("     includes parentheses (), such as a folder called Beacon(Mine).  This is a function");
            lst1.Items.Add("     of the way Oracle handles passed parameters, and not a limitation of Beacon");
            lst1.Items.Add("     itself.  Install Beacon in a folder with no parentheses in its name.");
            lst1.Items.Add("");
            // The Output Files paragraph is repeated word for word in lblReport_Click. A change to
            // one copy is not reflected in the other.
            lst1.Items.Add("Output Files:");
            lst1.Items.Add("     Presently the program doesn't ask the user to specify output files for the detailed and");
            lst1.Items.Add("     summary findings; rather, it always writes the detailed output to a file called Detailed.csv");
            lst1.Items.Add("     and the summary findings to a file called Summary.csv, both of which will be found in the");
            lst1.Items.Add("     same folder as the Beacon executable file itself.  The implication of this is");
            lst1.Items.Add("     that if more than one user is running the tool in the same folder, their results will");
            lst1.Items.Add("     over-write each others.  The second user should install a separate copy of Beacon in");
            lst1.Items.Add("     another folder so that the output files are distinct.");
            lst1.Items.Add("");
            lst1.Items.Add("Close Excel Before Running Beacon:");
            lst1.Items.Add("     If either of the output files (Detailed.csv and Summary.csv) are still open in Excel when");
            lst1.Items.Add("     the tool is run, then Windows will raise an error when it's unable to write to the");
            lst1.Items.Add("     output file.  Save the Excel file elsewhere and close Excel before running the tool.");
            lst1.Items.Add("");
            lst1.Items.Add("Source and Target Projects:");
            lst1.Items.Add("     You must choose the Source and Target projects before you try to bring up tags.  In");
            lst1.Items.Add("     this version of the program, either the Target or Source must be AsBuilt (i.e. the");
            lst1.Items.Add("     operation must be either a Merge or a Claim).  Movements between projects directly");
            lst1.Items.Add("     aren't supported.");
            lst1.Items.Add("");
			// This topic adds 28 rows, so the selected index becomes 27, the final empty row.
			lst1.SelectedIndex = lst1.Items.Count - 1;
		}

		/// <summary>
		/// Highlights lblLogonUserRights and shows the shortest topic, one sentence followed by a
		/// blank row.
		/// </summary>
		private void lblLogonUserRights_Click(object sender, System.EventArgs e)
		{	
			//LOAD DIFFERENT ROWS INTO LIST BOX1
			lblRevHistoryHandling.BorderStyle = BorderStyle.None;
			lblArchivesOperation.BorderStyle = BorderStyle.None;
			lblConsiderations.BorderStyle = BorderStyle.None;
			lblLogonUserRights.BorderStyle = BorderStyle.Fixed3D;
			lblProcedure1.BorderStyle = BorderStyle.None;
			lblRevNumberSorting.BorderStyle = BorderStyle.None;
			lblSavedSettings.BorderStyle = BorderStyle.None;
			lblSelectingTags.BorderStyle = BorderStyle.None;
			lblSettings.BorderStyle = BorderStyle.None;
			lblReport.BorderStyle = BorderStyle.None;

			// Clears the list before adding so that none of a longer earlier topic's rows are left
			// below this short text.
			lst1.Items.Clear();
            lst1.Items.Add("This program no longer requires users to log in, nor does it offer users rights.");
            lst1.Items.Add("");
			// With two rows, Count - 1 is 1, so the blank second row is selected and the sentence
			// stays visible at the top.
			lst1.SelectedIndex = lst1.Items.Count - 1;
		}

		/// <summary>
		/// Highlights lblProcedure1 and lists the merge procedure as a short introduction followed
		/// by bullet steps.
		/// </summary>
		private void lblProcedure1_Click(object sender, System.EventArgs e)
		{	
			//LOAD DIFFERENT ROWS INTO LIST BOX1
			lblRevHistoryHandling.BorderStyle = BorderStyle.None;
			lblArchivesOperation.BorderStyle = BorderStyle.None;
			lblConsiderations.BorderStyle = BorderStyle.None;
			lblLogonUserRights.BorderStyle = BorderStyle.None;
			lblProcedure1.BorderStyle = BorderStyle.Fixed3D;
			lblRevNumberSorting.BorderStyle = BorderStyle.None;
			lblSavedSettings.BorderStyle = BorderStyle.None;
			lblSelectingTags.BorderStyle = BorderStyle.None;
			lblSettings.BorderStyle = BorderStyle.None;
			lblReport.BorderStyle = BorderStyle.None;

			lst1.Items.Clear();
            lst1.Items.Add("Merge Procedure 1:");
			lst1.Items.Add("");
			lst1.Items.Add("A decision needs to be made whether to over-write the AsBuilt data or just have the revision");
			lst1.Items.Add("history from the Source project inserted.");
			lst1.Items.Add("");
			lst1.Items.Add("If it's decided to insert the source project revision history and not the data on the datasheet");
			lst1.Items.Add("then the following steps apply:");
			lst1.Items.Add("");
			// Each bullet starts with a lowercase o and spaces. A bullet's continuation row is
			// indented with spaces so it lines up under the bullet's text.
			lst1.Items.Add("o     Back up the AsBuilt datasheet into a temporary project.");     
			lst1.Items.Add("o     Merge the project datasheet data and revision history insuring that the project and");
			lst1.Items.Add("       AsBuilt revision history blend properly.");
			lst1.Items.Add("o     Merge AsBuilt data from the temporary project over top of the project data (which now");
			lst1.Items.Add("       exists in the AsBuilt section).  Merge the datasheet back, ignoring revision history.");
			lst1.Items.Add("");
			lst1.Items.Add("If it's decided to merge the data and the revisions from the Source project then more recent");
			lst1.Items.Add("AsBuilt information may be over-written by a merge.");
			lst1.Items.Add("");
			// This topic adds 17 rows, so the selected index becomes 16.
			lst1.SelectedIndex = lst1.Items.Count - 1;
		}

		/// <summary>
		/// Highlights lblRevHistoryHandling by setting its border to Fixed3D as its first step,
		/// resets the other nine borders to None, and then shows three paragraphs about how
		/// revisions are kept during a merge.
		/// </summary>
		private void lblRevHistoryHandling_Click(object sender, System.EventArgs e)
		{			
			//LOAD DIFFERENT ROWS INTO LIST BOX1
			lblRevHistoryHandling.BorderStyle = BorderStyle.Fixed3D;
			lblArchivesOperation.BorderStyle = BorderStyle.None;
			lblConsiderations.BorderStyle = BorderStyle.None;
			lblLogonUserRights.BorderStyle = BorderStyle.None;
			lblProcedure1.BorderStyle = BorderStyle.None;
			lblRevNumberSorting.BorderStyle = BorderStyle.None;
			lblSavedSettings.BorderStyle = BorderStyle.None;
			lblSelectingTags.BorderStyle = BorderStyle.None;
			lblSettings.BorderStyle = BorderStyle.None;
			lblReport.BorderStyle = BorderStyle.None;

			// Clears the rows of whichever topic was shown before this one.
			lst1.Items.Clear();
			lst1.Items.Add("Merging by revision name eliminates most of the concern surrounding the designers deleting");
			lst1.Items.Add("revisions which could impact As-Built project once merged. When merging by revision name");
			lst1.Items.Add("the INtools program will never delete revisions in the As-Built section UNLESS the designer");
			lst1.Items.Add("in the SourceProject deleted the form and reapplied either the same form or a new form to");
			lst1.Items.Add("the tag.");
			lst1.Items.Add("");
			lst1.Items.Add("When a form is deleted the revisions are deleted thus the archive links are deleted.  So");
			lst1.Items.Add("if comparing the revision rows before a merge and an archive link is missing or different");
			lst1.Items.Add("this would be a result of the revision being deleted at one point or a bad data movement");
			lst1.Items.Add("in the past.  So in the case that the form has been deleted and a form was then re-assigned");
			lst1.Items.Add("back on to the tag the revisions rows would at a minimum have different archive links.  At");
			lst1.Items.Add("a maximum all of the revision attributes could be different, meaning there is no matches");
			lst1.Items.Add("between the target and the source.");
			lst1.Items.Add("");
			lst1.Items.Add("If the revision number is edited in the SourceProject it will be deemed a unique revision");
			lst1.Items.Add("name and inserted as a new row into As-Built at the time of merge.");
			lst1.Items.Add("");
			// This topic adds 17 rows, so the selected index becomes 16.
			lst1.SelectedIndex = lst1.Items.Count - 1;
		}

		/// <summary>
		/// Highlights lblRevNumberSorting and shows the longest topic, an explanation followed by
		/// two worked before-and-after examples of revision order.
		/// </summary>
		private void lblRevNumberSorting_Click(object sender, System.EventArgs e)
		{				
			//LOAD DIFFERENT ROWS INTO LIST BOX1
			lblRevHistoryHandling.BorderStyle = BorderStyle.None;
			lblArchivesOperation.BorderStyle = BorderStyle.None;
			lblConsiderations.BorderStyle = BorderStyle.None;
			lblLogonUserRights.BorderStyle = BorderStyle.None;
			lblProcedure1.BorderStyle = BorderStyle.None;
			lblRevNumberSorting.BorderStyle = BorderStyle.Fixed3D;
			lblSavedSettings.BorderStyle = BorderStyle.None;
			lblSelectingTags.BorderStyle = BorderStyle.None;
			lblSettings.BorderStyle = BorderStyle.None;
			lblReport.BorderStyle = BorderStyle.None;

			// Clears the list before the 58 rows of this topic are appended.
			lst1.Items.Clear();
            lst1.Items.Add("Revision Name/Number sorting");
			lst1.Items.Add("");
			// The explanation is given first, and each example then lists its pre-merge and
			// post-merge revision columns one value per row.
			lst1.Items.Add("The sorting of the revisions is dependent on the following conditions:");
			lst1.Items.Add("");
			lst1.Items.Add("The As-Built tag currently has no revisions.  In this situation the post merge sort order");
			lst1.Items.Add("will be sorted alpha numerically e.g. B, A, 2, 1A, 10, 1, 0.  Note that this is totally");
			lst1.Items.Add("different from what the SourceProject had as a sort order.  The SourceProject had the");
			lst1.Items.Add("following sort order: 10, 2, 1A, 1, 0, B, A.");
			lst1.Items.Add("");
			lst1.Items.Add("If As-Built already contains revisions prior to the SourceProject being merged, the INtools");
			lst1.Items.Add("application finds any matching revisions between the SourceProject and As-Built (Target)");
			lst1.Items.Add("and does not re-sort the matched revisions.  Only the new unique revisions from the Source");
			lst1.Items.Add("are sorted alpha numerically on top of the matched revisions.");
			lst1.Items.Add("");
			lst1.Items.Add("Examples:");
			lst1.Items.Add("");
			lst1.Items.Add("Pre-merge As-Built Datasheet Revisions");
			// A note about a revision follows its value after padding spaces. The notes line up
			// only through that space padding, so editing a value can shift a note's position.
			lst1.Items.Add("3      (not on Project Datasheet)");
			lst1.Items.Add("2");
			lst1.Items.Add("1");
			lst1.Items.Add("0");
			lst1.Items.Add("");
			lst1.Items.Add("Pre-merge Project Datasheet Revisions");
			lst1.Items.Add("4      (not in As-Built)");
			lst1.Items.Add("2A     (not in As-Built)");
			lst1.Items.Add("2");
			lst1.Items.Add("1");
			lst1.Items.Add("0");
			lst1.Items.Add("");
			lst1.Items.Add("Post-merge As-Built Datasheet Revisions");
			lst1.Items.Add("4");
			lst1.Items.Add("2A");
			lst1.Items.Add("3      (although this As-Built revision was not matched it was not sorted amongst the new");
			lst1.Items.Add("2                                                                                                                  project revisions).");			
			lst1.Items.Add("1");
			lst1.Items.Add("0");
			lst1.Items.Add("");
			// The second example shows a case where the new revisions end up in the expected
			// order; it uses the same row layout as the first example.
			lst1.Items.Add("The scenario below is one which INtools will handle the revision sorting properly.");
			lst1.Items.Add("");
			lst1.Items.Add("Pre-merge As-Built Datasheet Revisions");
			lst1.Items.Add("2");
			lst1.Items.Add("1");
			lst1.Items.Add("0");
			lst1.Items.Add("");
			lst1.Items.Add("Pre-merge Project Datasheet Revisions");
			lst1.Items.Add("3      (not in As-Built)");
			lst1.Items.Add("2A  (not in As-Built)");
			lst1.Items.Add("2");
			lst1.Items.Add("1");
			lst1.Items.Add("0");
			lst1.Items.Add("");
			lst1.Items.Add("Post-merge As-Built Datasheet Revisions");
			lst1.Items.Add("3");
			lst1.Items.Add("2A");
			lst1.Items.Add("2");
			lst1.Items.Add("1");
			lst1.Items.Add("0");
			lst1.Items.Add("");
			// This topic adds 58 rows, so the selected index becomes 57. Selecting it scrolls the
			// list to its end, so the opening rows may start out of view.
			lst1.SelectedIndex = lst1.Items.Count - 1;
		}

		/// <summary>
		/// Highlights lblSavedSettings and states in three short paragraphs what is and is not kept
		/// between runs.
		/// </summary>
		private void lblSavedSettings_Click(object sender, System.EventArgs e)
		{					
			//LOAD DIFFERENT ROWS INTO LIST BOX1
			lblRevHistoryHandling.BorderStyle = BorderStyle.None;
			lblArchivesOperation.BorderStyle = BorderStyle.None;
			lblConsiderations.BorderStyle = BorderStyle.None;
			lblLogonUserRights.BorderStyle = BorderStyle.None;
			lblProcedure1.BorderStyle = BorderStyle.None;
			lblRevNumberSorting.BorderStyle = BorderStyle.None;
			lblSavedSettings.BorderStyle = BorderStyle.Fixed3D;
			lblSelectingTags.BorderStyle = BorderStyle.None;
			lblSettings.BorderStyle = BorderStyle.None;
			lblReport.BorderStyle = BorderStyle.None;

			// Clears the previous topic's rows first.
			lst1.Items.Clear();
            lst1.Items.Add("This version of Beacon doesn't save user settings on exit.  When you shut down");
			lst1.Items.Add("the program, any tags you've selected to the Target folder are not saved.");
			lst1.Items.Add("");
			lst1.Items.Add("When you re-start the program, the Settings in the menu return to their original values, and");
			lst1.Items.Add("the Filter box is cleared.");
			lst1.Items.Add("");
			lst1.Items.Add("Reports written to disk are not deleted.");
			lst1.Items.Add("");
			// This topic adds 8 rows, so the selected index becomes 7.
			lst1.SelectedIndex = lst1.Items.Count - 1;
		}

		/// <summary>
		/// Highlights lblSelectingTags and walks through picking tags, from opening the module to
		/// adding tags to the Target list and removing them.
		/// </summary>
		private void lblSelectingTags_Click(object sender, System.EventArgs e)
		{				
			//LOAD DIFFERENT ROWS INTO LIST BOX1
			lblRevHistoryHandling.BorderStyle = BorderStyle.None;
			lblArchivesOperation.BorderStyle = BorderStyle.None;
			lblConsiderations.BorderStyle = BorderStyle.None;
			lblLogonUserRights.BorderStyle = BorderStyle.None;
			lblProcedure1.BorderStyle = BorderStyle.None;
			lblRevNumberSorting.BorderStyle = BorderStyle.None;
			lblSavedSettings.BorderStyle = BorderStyle.None;
			lblSelectingTags.BorderStyle = BorderStyle.Fixed3D;
			lblSettings.BorderStyle = BorderStyle.None;
			lblReport.BorderStyle = BorderStyle.None;

			// Clears the previous topic's rows first.
			lst1.Items.Clear();
            lst1.Items.Add("Once the program is logged into an INtools database, you need to select one or more tags to");
			lst1.Items.Add("run the reports on.");
			lst1.Items.Add("");
			lst1.Items.Add("Click the Tags button at the top of the main screen to open the Tags module.");
			lst1.Items.Add("");
			lst1.Items.Add("Choose the Source and Target plants from the dropdown lists, keeping in mind that in this version");
			lst1.Items.Add("of the program, one of these two must be AsBuilt.");
			lst1.Items.Add("");
			// The filter example is kept on two rows. The percent signs are plain text in the
			// string and have no formatting meaning for the list.
			lst1.Items.Add("Set a filter in the Filter box using standard INtools wildcards if needed, for instance");
			lst1.Items.Add("using %6%-3%FT% to bring up all the flow transmitters in unit 6-3.  Press Get Tags.");
			lst1.Items.Add("");
			lst1.Items.Add("The Source list is populated with tags based on the filter.  Select the tags (use the CTRL and");
			lst1.Items.Add("SHIFT keys to select more than one tag) and the click Add to add them to the Target list.");
			lst1.Items.Add("");
			lst1.Items.Add("To remove a tag from the Target list, select the tag in the Target list and click Remove.");
			lst1.Items.Add("Click Remove All to remove all the tags and start over.");
			lst1.Items.Add("");
			lst1.Items.Add("With tags already copied to the Target list, you can change the filter to bring up a different");
			lst1.Items.Add("plant, and add more tags.  However, you can't change the Project dropdowns once tags are");
			lst1.Items.Add("moved to the target.  You must click Remove All to remove all the tags in order to change");
			lst1.Items.Add("Projects.");
			lst1.Items.Add("");
			// This topic adds 22 rows, so the selected index becomes 21.
			lst1.SelectedIndex = lst1.Items.Count - 1;
		}

		/// <summary>
		/// Highlights lblSettings and describes the menu settings, each as a subheading followed by
		/// indented text.
		/// </summary>
		private void lblSettings_Click(object sender, System.EventArgs e)
		{					
			//LOAD DIFFERENT ROWS INTO LIST BOX1
			lblRevHistoryHandling.BorderStyle = BorderStyle.None;
			lblArchivesOperation.BorderStyle = BorderStyle.None;
			lblConsiderations.BorderStyle = BorderStyle.None;
			lblLogonUserRights.BorderStyle = BorderStyle.None;
			lblProcedure1.BorderStyle = BorderStyle.None;
			lblRevNumberSorting.BorderStyle = BorderStyle.None;
			lblSavedSettings.BorderStyle = BorderStyle.None;
			lblSelectingTags.BorderStyle = BorderStyle.None;
			lblSettings.BorderStyle = BorderStyle.Fixed3D;
			lblReport.BorderStyle = BorderStyle.None;

			lst1.Items.Clear();
            // The opening row gives the number of entries as four, and exactly four subheadings
            // follow. That count and the subheadings must change together if an entry is added or
            // removed.
            lst1.Items.Add("Under Settings on the menu there are four entries:");
			lst1.Items.Add("");
			lst1.Items.Add("Show Status Window:");
			lst1.Items.Add("");
			lst1.Items.Add("     This will add or remove the Status window at the bottom of the screen.  With the Status window");
			lst1.Items.Add("     removed there's more room to show tags in the Source and Target lists, but you get no");
			lst1.Items.Add("     indication of what the program is doing as it works and whether it's displaying any error");
			lst1.Items.Add("     messages.");
			lst1.Items.Add("");
			lst1.Items.Add("Clear Duplicate Cells:");
			lst1.Items.Add("");
			lst1.Items.Add("     If this setting is checked, then the program will go through the Detailed and Summary reports");
			lst1.Items.Add("     and remove repeated entries, such as tag names or service descriptions that appear on multiple");
			lst1.Items.Add("     rows in the Source target.  This may make the report easier to read.");
			lst1.Items.Add("");
			lst1.Items.Add("Merge By RevNo:");
			lst1.Items.Add("");
			lst1.Items.Add("     Click this setting to have the program review revision information for clashes as if INtools");
			lst1.Items.Add("     were going to merge by Revision Number.  The program will disregard Revision ID.  This is the");
			lst1.Items.Add("     default setting for Beacon.");
			lst1.Items.Add("");
			lst1.Items.Add("Merge By RevID:");
			lst1.Items.Add("");
			lst1.Items.Add("     Click this setting to have the program review revision information for clashes as if INtools");
			lst1.Items.Add("     were going to merge by Revision ID.  The program will disregard Revision Number.");
			lst1.Items.Add("");
			lst1.Items.Add("     In this version of the program Merge By RevID isn't enabled.");
			lst1.Items.Add("");
			// This topic adds 28 rows, so the selected index becomes 27.
			lst1.SelectedIndex = lst1.Items.Count - 1;
		}

		/// <summary>
		/// Highlights lblReport and describes the two output files: how the Detailed file's rows
		/// are grouped (Source, Other and Target), where the files are written, and how to open
		/// them.
		/// </summary>
		private void lblReport_Click(object sender, System.EventArgs e)
		{					
			//LOAD DIFFERENT ROWS INTO LIST BOX1
			lblRevHistoryHandling.BorderStyle = BorderStyle.None;
			lblArchivesOperation.BorderStyle = BorderStyle.None;
			lblConsiderations.BorderStyle = BorderStyle.None;
			lblLogonUserRights.BorderStyle = BorderStyle.None;
			lblProcedure1.BorderStyle = BorderStyle.None;
			lblRevNumberSorting.BorderStyle = BorderStyle.None;
			lblSavedSettings.BorderStyle = BorderStyle.None;
			lblSelectingTags.BorderStyle = BorderStyle.None;
			lblSettings.BorderStyle = BorderStyle.None;
			lblReport.BorderStyle = BorderStyle.Fixed3D;

			// Clears the previous topic's rows before the 40 rows of this topic are appended.
			lst1.Items.Clear();
			lst1.Items.Add("The Report function writes two output files:  Detailed.csv and Summary.csv");
			lst1.Items.Add("");
			lst1.Items.Add("The Detailed file contains all the data from INtools on which the findings are based.");
			lst1.Items.Add("It includes all the revision information for each tag across ALL the projects in which that tag");
			lst1.Items.Add("can be found.  For each tag, the rows in the Detailed file are grouped as follows:");
			lst1.Items.Add("");
			// The Source, Other and Target headings each start at column zero, with their text
			// indented by five spaces.
			lst1.Items.Add("Source:");
			lst1.Items.Add("     Information for the tag and all its revisions in the Source project.  The Source rows are never");
			lst1.Items.Add("     empty, since the tag must be found in the Source project in order to select it in the program.");
			lst1.Items.Add("");
			lst1.Items.Add("Other:");
			lst1.Items.Add("     In the case of a merge operation only, if the tag appears in projects other than the Source and");
			lst1.Items.Add("     Target, then it will be listed in rows labelled OtherProj1, OtherProj2, etc.  These are for");
			lst1.Items.Add("     information and for comparison only; the program considers that the tag is only moving from the");
			lst1.Items.Add("     Source to the Target, and not through any of the Other projects.");
			lst1.Items.Add("");
			lst1.Items.Add("     If the tag doesn't exist in any projects other than the Source and Target projects, then there");
			lst1.Items.Add("     won't be any references to Other projects.");
			lst1.Items.Add("");
			lst1.Items.Add("Target:");
			lst1.Items.Add("     If the tag already exists in the Target project, then the Detailed file will include one or more");
			lst1.Items.Add("     rows of information for the Target.  If the tag isn't found in the Target project then the Target");
			lst1.Items.Add("     row will still appear but it won't contain any information for the tag.");
			lst1.Items.Add("");
			lst1.Items.Add("     Where a tag has more than one revision in a project, the Source, Other, and Target sections");
			lst1.Items.Add("     will include multiple rows.  Revisions are listed in order of rev_id.");
			lst1.Items.Add("");			
			// This paragraph repeats the Output Files text shown by lblConsiderations_Click, so
			// wording changes need making in both handlers.
			lst1.Items.Add("Output Files:");
			lst1.Items.Add("     Presently the program doesn't ask the user to specify output files for the detailed and");
			lst1.Items.Add("     summary findings; rather, it always writes the detailed output to a file called Detailed.csv");
			lst1.Items.Add("     and the summary findings to a file called Summary.csv, both of which will be found in the");
			lst1.Items.Add("     same folder as the Beacon executable file itself.  The implication of this is");
			lst1.Items.Add("     that if more than one user is running the tool in the same folder, their results will");
			lst1.Items.Add("     over-write each others.  The second user should install a separate copy of Beacon in");
			lst1.Items.Add("     another folder so that the output files are distinct.");
			lst1.Items.Add("");
			lst1.Items.Add("To read the output files, once the Report function is finished, go to the folder containing Beacon");
			lst1.Items.Add("and its ouput files, and double-click either Detailed.csv or Summary.csv to open them in");
			lst1.Items.Add("Excel.");
            lst1.Items.Add("");
			// This topic adds 40 rows, so the selected index becomes 39, the final empty row.
			lst1.SelectedIndex = lst1.Items.Count - 1;
		}
    }
}
