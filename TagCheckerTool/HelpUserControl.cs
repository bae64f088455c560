/*
 * Builds a help screen as a Windows Forms user control. InitializeComponent creates a panel docked
 * to fill the control, a column of bold labels on the left and a list box on the right, and wires
 * the Click events of ten of the labels to handlers. Each handler does the same four things: it
 * gives the clicked label a Fixed3D border and the other nine None, clears the list, appends that
 * topic's lines as literal strings, and selects the last item. The only shared state is the list's
 * items and the ten labels' border styles. Every handler rewrites both in full, so the result
 * never depends on which topic was shown before. InitializeComponent must run first, because it
 * creates every field the handlers use.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.XPath;
using TextBox = System.Windows.Forms.TextBox;
using Point = System.Drawing.Point;
using Label = System.Windows.Forms.Label;
using Button = System.Windows.Forms.Button;

namespace TagCheckerTool
{
    /// <summary>
    /// This is the help screen. Topic headings down the left are labels that act as buttons, and
    /// the list on the right shows the guidance for the heading last clicked. Nothing is shown
    /// until a heading is clicked.
    /// </summary>
    public class HelpUserControl : BaseUserControl
    {
        /// <summary>
        /// This is the title caption. It is not a topic and is never given a border by the
        /// handlers.
        /// </summary>
        Label lbl0;
        /// <summary>
        /// This label and the seven after it, together with lblArchivesOperation and
        /// lblRevHistoryHandling, are the ten clickable topics. Their order on screen comes from
        /// the Y values set in InitializeComponent, not from this declaration order. For example,
        /// Operation sits at y 89, Limitations at 130, Login and User Rights at 154 and Procedure 1
        /// at 178, and Rev History Handling is last at 316.
        /// </summary>
        Label lblLogonUserRights;
        Label lblConsiderations;
        Label lblReport;
        Label lblSettings;
        Label lblSelectingTags;
        /// <summary>
        /// lblSavedSettings at y 202 and lblSettings at y 227 sit at x 8. lblSelectingTags,
        /// lblReport and lblRevNumberSorting sit at x 32, so they appear indented under the Tags
        /// Module caption.
        /// </summary>
        Label lblSavedSettings;
        Label lblProcedure1;
        Label lblRevNumberSorting;
        /// <summary>
        /// Label1 and Label2 are non-clickable section captions that group the topic labels placed
        /// beneath them.
        /// </summary>
        Label Label1;
        /// <summary>
        /// Label2 reads Archives Module and sits at y 73, directly above lblArchivesOperation at y
        /// 89. Label1 reads Tags Module and sits at y 251, above the four topics at x 32 that run
        /// from y 267 to y 316.
        /// </summary>
        Label Label2;
        Label lblArchivesOperation;
        Label lblRevHistoryHandling;
        /// <summary>
        /// lst1 is the only output area. Every topic handler clears and refills it.
        /// </summary>
        ListBox lst1;
        /// <summary>
        /// This panel is docked to fill the control and holds every child, so the help layout moves
        /// and resizes as one unit.
        /// </summary>
        Panel ConfigurationAuditMessagesPanel;
        /// <summary>
        /// The rule gets its colour from BackColor, not from text, so changing its colour means
        /// changing BackColor. Its 600-pixel width is fixed. With no Anchor set, it keeps that
        /// width when the panel is resized.
        /// </summary>
        Label Line1;
        bool loading = true;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// After construction, lst1 is anchored on all four sides at (186, 44) inside the 632 by
        /// 483 panel, so it grows and shrinks with the host. The labels have no Anchor set, so they
        /// keep their fixed top-left positions.
        /// </summary>
        public HelpUserControl()
        {
            // Every field starts null. InitializeComponent assigns them and wires the Click
            // handlers, so any code that touches a label or lst1 before this line would throw a
            // NullReferenceException.
            InitializeComponent();
            // This runs after InitializeComponent so the docking replaces the designer layout and
            // the help screen fills whatever host it is placed in.
            this.Dock = DockStyle.Fill;
            Populate();
        }

        /// <summary>
        /// The constructor calls this after layout. It is public, so a host can call it again.
        /// </summary>
        public void Populate()
        {
        }

        /// <summary>
        /// This handler shows the Archives Module operation topic, which is listed under the Label2
        /// caption.
        /// </summary>
        private void lblArchivesOperation_Click(object sender, EventArgs e)
        {
            // Every topic handler sets all ten clickable topic labels, not just the previous one,
            // so exactly one heading shows the Fixed3D border afterwards whatever was clicked
            // before. A new topic label must get a None line in each of these handlers, or its
            // border will stay raised after another topic is picked.
            lblRevHistoryHandling.BorderStyle = BorderStyle.None;
            // Fixed3D draws a sunken three-dimensional border, and that border is the only visual
            // sign of the current topic. None removes the border entirely, so an unselected
            // heading shows as plain bold text.
            lblArchivesOperation.BorderStyle = BorderStyle.Fixed3D;
            lblConsiderations.BorderStyle = BorderStyle.None;
            lblLogonUserRights.BorderStyle = BorderStyle.None;
            lblProcedure1.BorderStyle = BorderStyle.None;
            lblRevNumberSorting.BorderStyle = BorderStyle.None;
            lblSavedSettings.BorderStyle = BorderStyle.None;
            lblSelectingTags.BorderStyle = BorderStyle.None;
            lblSettings.BorderStyle = BorderStyle.None;
            // The ten border writes are independent, so their order does not change the result.
            // All of them finish before the list is touched.
            lblReport.BorderStyle = BorderStyle.None;
            // The list is cleared first so the chosen topic replaces the previous text rather than
            // being appended below it.
            lst1.Items.Clear();

            // The ListBox does not wrap text, so each paragraph is split by hand into lines of
            // about ninety-five characters. Lines that run longer are cut off at the list's right
            // edge or need horizontal scrolling.
            lst1.Items.Add("When the Archives module opens, select the Project from the dropdown.  The Units dropdown then");
            lst1.Items.Add("gets populated with the Unit names.  Choose the Unit from the dropdown.  The program fills in");
            lst1.Items.Add("the list with all the entities of the type selected, along with their revisions and (if any)");
            // A sentence can run across several items. Inserting or removing words means
            // rewrapping the neighbouring strings by hand to keep the line widths even.
            lst1.Items.Add("their archive links.");
            // Empty strings act as paragraph breaks. Leading spaces indent bullet and detail
            // lines, because a ListBox item has no other formatting.
            lst1.Items.Add("");
            // Items.Add appends at the end, so the order of these calls is the order in which the
            // lines appear.
            lst1.Items.Add("Next, choose the entity type and click Report.  The program works through all the entities in");
            lst1.Items.Add("the list, checking to see whether the revision has an archive link, and if so, whether that");
            lst1.Items.Add("link connects to a real file on the server.");
            lst1.Items.Add("");
            // The four lines after this one, each indented by eight spaces, form a list under this
            // lead-in sentence.
            lst1.Items.Add("The program can (depending on the entity type) report on:");
            lst1.Items.Add("        Archive links that point to a file (GOOD link)");
            lst1.Items.Add("        Archive links for which the file isn't found (BROKEN link)");
            lst1.Items.Add("        Revisions that don't have an archive link (No link)");
            lst1.Items.Add("        Specsheet archive files that don't have a link in INtools (Un-linked archive)");
            lst1.Items.Add("");
            // Each entity type gets an uppercase heading line, followed by its paragraph and a
            // blank separator.
            lst1.Items.Add("TAGS:");
            lst1.Items.Add("The program needs the Specsheet Archive File Path from the login screen because the full path");
            lst1.Items.Add("isn't saved in the archive link within INtools - only the filename itself.  The program checks");
            lst1.Items.Add("both for links in INtools that no longer have a corresponding file and ALSO for files on the");
            lst1.Items.Add("INtools server that don't have a corresponding link.  It can do this because the datasheet");
            lst1.Items.Add("archive filenames actually contain the tag name e.g. 31-AE-1500-E.zip");
            lst1.Items.Add("");
            // The STRIPS and LOOPS sections differ only in the report name on their second line,
            // so a wording change in one usually belongs in the other too.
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
            // Because the final item is empty, the selection highlight lands on a blank row rather
            // than on a line of guidance text.
            lst1.Items.Add("");

            // This selects the last item, which is always the blank line just added, so the list
            // scrolls to the end of the topic. Items.Count is never zero here because the lines
            // above always add items, so the index is never -1.
            lst1.SelectedIndex = lst1.Items.Count - 1;
        }

        /// <summary>
        /// This handler shows the Limitations topic. The label name and its caption text differ, so
        /// look it up by the handler wiring rather than by the caption.
        /// </summary>
        private void lblConsiderations_Click(object sender, EventArgs e)
        {
            // This uses the same single-highlight rule as the other topic handlers. Only this
            // label is set to Fixed3D.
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
            // Items.Clear also removes the old selection, so the previous topic's selected index
            // cannot carry over into this one.
            lst1.Items.Clear();

            // Each titled block is a caption line, then indented detail lines, then a blank
            // separator. New entries should keep that pattern so the topic reads the same as the
            // others.
            lst1.Items.Add("This second version of Beacon has a few limitations that must be kept in mind.");
            lst1.Items.Add("");

            // Detail lines in this topic use five leading spaces, where the Archives topic uses
            // eight. The indent exists only as spaces inside each string.
            lst1.Items.Add("File Path For The Executable:");
            lst1.Items.Add("     Oracle will raise an error message if Beacon is run from a folder whose name");
            lst1.Items.Add("     includes parentheses (), such as a folder called Beacon(Mine).  This is a function");
            lst1.Items.Add("     of the way Oracle handles passed parameters, and not a limitation of Beacon");
            lst1.Items.Add("     itself.  Install Beacon in a folder with no parentheses in its name.");
            lst1.Items.Add("");

            // This block repeats the Output Files text in the Report topic word for word. A change
            // to the output file names or location needs both copies updated.
            lst1.Items.Add("Output Files:");
            lst1.Items.Add("     Presently the program doesn't ask the user to specify output files for the detailed and");
            lst1.Items.Add("     summary findings; rather, it always writes the detailed output to a file called Detailed.csv");
            lst1.Items.Add("     and the summary findings to a file called Summary.csv, both of which will be found in the");
            lst1.Items.Add("     same folder as the Beacon executable file itself.  The implication of this is");
            lst1.Items.Add("     that if more than one user is running the tool in the same folder, their results will");
            lst1.Items.Add("     over-write each others.  The second user should install a separate copy of Beacon in");
            lst1.Items.Add("     another folder so that the output files are distinct.");
            lst1.Items.Add("");

            // This block names the same two output files as the block above it. A renamed file
            // must be changed here, in the block above and in the Report topic.
            lst1.Items.Add("Close Excel Before Running Beacon:");
            lst1.Items.Add("     If either of the output files (Detailed.csv and Summary.csv) are still open in Excel when");
            lst1.Items.Add("     the tool is run, then Windows will raise an error when it's unable to write to the");
            lst1.Items.Add("     output file.  Save the Excel file elsewhere and close Excel before running the tool.");
            lst1.Items.Add("");

            // The rule that one project must be AsBuilt is stated again in the Selecting Tags
            // topic, so a change to that rule needs both topics edited.
            lst1.Items.Add("Source and Target Projects:");
            lst1.Items.Add("     You must choose the Source and Target projects before you try to bring up tags.  In");
            lst1.Items.Add("     this version of the program, either the Target or Source must be AsBuilt (i.e. the");
            lst1.Items.Add("     operation must be either a Merge or a Claim).  Movements between projects directly");
            lst1.Items.Add("     aren't supported.");
            lst1.Items.Add("");
            // This scrolls to the final blank line, as in the other topics.
            lst1.SelectedIndex = lst1.Items.Count - 1;
        }

        /// <summary>
        /// This handler shows the Login and User Rights topic.
        /// </summary>
        private void lblLogonUserRights_Click(object sender, EventArgs e)
        {
            // This uses the same single-highlight rule. This topic adds only one sentence and a
            // blank line, so Count is 2 and the selected index is 1.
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
            lst1.Items.Clear();

            // This is the shortest topic. It still adds the closing blank line, so the final step
            // selects an empty row, as in every other topic.
            lst1.Items.Add("This program no longer requires users to log in, nor does it offer users rights.");
            lst1.Items.Add("");
            lst1.SelectedIndex = lst1.Items.Count - 1;
        }

        /// <summary>
        /// This handler shows the merge procedure topic.
        /// </summary>
        private void lblProcedure1_Click(object sender, EventArgs e)
        {
            // This uses the same single-highlight rule. Only lblProcedure1 is raised.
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

            // The heading label says Procedure 1, while this first item gives a fuller title. The
            // two strings are separate, so renaming the procedure means editing both this line and
            // the label Text set in InitializeComponent.
            lst1.Items.Add("Merge Procedure 1:");
            lst1.Items.Add("");
            lst1.Items.Add("A decision needs to be made whether to over-write the AsBuilt data or just have the revision");
            lst1.Items.Add("history from the Source project inserted.");
            lst1.Items.Add("");
            lst1.Items.Add("If it's decided to insert the source project revision history and not the data on the datasheet");
            lst1.Items.Add("then the following steps apply:");
            lst1.Items.Add("");
            // The letter "o" with padded spaces stands in for a bullet. Continuation lines are
            // indented further so they line up under the text after the bullet.
            lst1.Items.Add("o     Back up the AsBuilt datasheet into a temporary project.");
            lst1.Items.Add("o     Merge the project datasheet data and revision history insuring that the project and");
            // No Font is set on lst1, so it inherits its parent's font. In a proportional font,
            // spaces and letters differ in width, so these space counts only approximate the
            // alignment on screen.
            lst1.Items.Add("       AsBuilt revision history blend properly.");
            lst1.Items.Add("o     Merge AsBuilt data from the temporary project over top of the project data (which now");
            lst1.Items.Add("       exists in the AsBuilt section).  Merge the datasheet back, ignoring revision history.");
            lst1.Items.Add("");
            lst1.Items.Add("If it's decided to merge the data and the revisions from the Source project then more recent");
            lst1.Items.Add("AsBuilt information may be over-written by a merge.");
            lst1.Items.Add("");

            lst1.SelectedIndex = lst1.Items.Count - 1;
        }

        /// <summary>
        /// This handler shows the Saved Settings topic.
        /// </summary>
        private void lblSavedSettings_Click(object sender, EventArgs e)
        {
            // This uses the same single-highlight rule. Only lblSavedSettings is raised.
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
            lst1.Items.Clear();

            // The control itself keeps no state across runs either. A click changes only label
            // borders and list items, and the next click rebuilds both.
            lst1.Items.Add("This version of Beacon doesn't save user settings on exit.  When you shut down");
            lst1.Items.Add("the program, any tags you've selected to the Target folder are not saved.");
            lst1.Items.Add("");
            lst1.Items.Add("When you re-start the program, the Settings in the menu return to their original values, and");
            lst1.Items.Add("the Filter box is cleared.");
            lst1.Items.Add("");
            lst1.Items.Add("Reports written to disk are not deleted.");
            lst1.Items.Add("");

            lst1.SelectedIndex = lst1.Items.Count - 1;
        }

        /// <summary>
        /// This handler shows the Settings menu topic.
        /// </summary>
        private void lblSettings_Click(object sender, EventArgs e)
        {
            // This uses the same single-highlight rule. Only lblSettings is raised.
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
            // The count of "four entries" in this line must match the four captioned blocks below
            // if settings are added or removed.
            lst1.Items.Add("Under Settings on the menu there are four entries:");
            lst1.Items.Add("");

            // Each setting here is a caption, a blank line, indented text and another blank line.
            // The Limitations topic puts no blank between caption and text. Either layout is just
            // the order of the Add calls.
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

            // The two Merge By entries describe alternative options. The RevID entry ends with a
            // separate note that it is not enabled. That note is plain text and must be edited by
            // hand if the option's state changes.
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

            lst1.SelectedIndex = lst1.Items.Count - 1;
        }

        /// <summary>
        /// This handler shows the Selecting Tags topic, listed under the Tags Module caption.
        /// </summary>
        private void lblSelectingTags_Click(object sender, EventArgs e)
        {
            // This uses the same single-highlight rule. Only lblSelectingTags is raised.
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
            lst1.Items.Clear();

            lst1.Items.Add("Once the program is logged into an INtools database, you need to select one or more tags to");
            lst1.Items.Add("run the reports on.");
            lst1.Items.Add("");
            lst1.Items.Add("Click the Tags button at the top of the main screen to open the Tags module.");
            lst1.Items.Add("");
            lst1.Items.Add("Choose the Source and Target plants from the dropdown lists, keeping in mind that in this version");
            lst1.Items.Add("of the program, one of these two must be AsBuilt.");
            lst1.Items.Add("");
            // This sentence carries on into the next item, so the two strings must stay next to
            // each other.
            lst1.Items.Add("Set a filter in the Filter box using standard INtools wildcards if needed, for instance");
            // The % signs are literal text showing the database's wildcard syntax. No formatting
            // is applied to these strings, so they are displayed exactly as written.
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


            // The two blank source lines above add nothing to the list. Only the Add call with an
            // empty string adds a row, so the list still ends with exactly one empty item.
            lst1.SelectedIndex = lst1.Items.Count - 1;
        }

        /// <summary>
        /// This handler shows the Report Function topic.
        /// </summary>
        private void lblReport_Click(object sender, EventArgs e)
        {
            // This uses the same single-highlight rule. Only lblReport is raised.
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
            lst1.Items.Clear();

            // The two file names appear here, in two Limitations blocks, and as the Detailed and
            // Summary reports under Clear Duplicate Cells in Settings. Renaming an output file
            // means editing every one of those strings.
            lst1.Items.Add("The Report function writes two output files:  Detailed.csv and Summary.csv");
            lst1.Items.Add("");

            lst1.Items.Add("The Detailed file contains all the data from INtools on which the findings are based.");
            lst1.Items.Add("It includes all the revision information for each tag across ALL the projects in which that tag");
            lst1.Items.Add("can be found.  For each tag, the rows in the Detailed file are grouped as follows:");
            lst1.Items.Add("");
            // The Source, Other and Target captions follow the order in which the text says each
            // tag's rows are grouped. Each caption is followed by detail lines indented with five
            // spaces, then a blank line.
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
            // This paragraph is indented like a Target detail line, but its text applies to all
            // three sections.
            lst1.Items.Add("     Where a tag has more than one revision in a project, the Source, Other, and Target sections");
            lst1.Items.Add("     will include multiple rows.  Revisions are listed in order of rev_id.");
            lst1.Items.Add("");
            // This is the second copy of the Output Files wording that also appears under
            // Limitations. Keep the two in step.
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

            lst1.SelectedIndex = lst1.Items.Count - 1;
        }

        /// <summary>
        /// This handler shows the revision sorting topic, with worked before-and-after examples.
        /// </summary>
        private void lblRevNumberSorting_Click(object sender, EventArgs e)
        {
            // This uses the same single-highlight rule. Only lblRevNumberSorting is raised.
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
            lst1.Items.Clear();

            // Item 0 is the topic title and item 1 is a blank, the same title-then-blank start
            // used in the Procedure 1 topic.
            lst1.Items.Add("Revision Name/Number sorting");
            lst1.Items.Add("");
            lst1.Items.Add("The sorting of the revisions is dependent on the following conditions:");
            lst1.Items.Add("");
            lst1.Items.Add("The As-Built tag currently has no revisions.  In this situation the post merge sort order");
            // The sort orders quoted in this paragraph are fixed text, not computed from anything.
            // They stay as written regardless of any sorting the program does.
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

            // The example tables put one revision per line. Notes are spaced off to the right
            // because the ListBox cannot align columns.
            lst1.Items.Add("Pre-merge As-Built Datasheet Revisions");
            lst1.Items.Add("3      (not on Project Datasheet)");
            lst1.Items.Add("2");
            lst1.Items.Add("1");
            lst1.Items.Add("0");
            lst1.Items.Add("");

            // Each example is three lists in a row: the As-Built revisions before the merge, the
            // project revisions before the merge, then the As-Built result. Each list is closed by
            // a blank item.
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
            // The long run of spaces pushes the rest of the note toward the right, so the note on
            // revision 3 is meant to read on. How it lines up depends on the list width and font.
            lst1.Items.Add("2                                                                                                                  project revisions).");
            lst1.Items.Add("1");
            lst1.Items.Add("0");
            lst1.Items.Add("");

            // The second example uses the same three-list layout as the first, so both can be read
            // the same way.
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

            lst1.SelectedIndex = lst1.Items.Count - 1;
        }

        /// <summary>
        /// This handler shows the Rev History Handling topic.
        /// </summary>
        private void lblRevHistoryHandling_Click(object sender, EventArgs e)
        {
            // This uses the same single-highlight rule. Only lblRevHistoryHandling is raised.
            lblRevHistoryHandling.BorderStyle = BorderStyle.Fixed3D;
            // Here the raised label is set first rather than in the middle. As in the other
            // handlers, the order of the ten writes does not change the result.
            lblArchivesOperation.BorderStyle = BorderStyle.None;
            lblConsiderations.BorderStyle = BorderStyle.None;
            lblLogonUserRights.BorderStyle = BorderStyle.None;
            lblProcedure1.BorderStyle = BorderStyle.None;
            lblRevNumberSorting.BorderStyle = BorderStyle.None;
            lblSavedSettings.BorderStyle = BorderStyle.None;
            lblSelectingTags.BorderStyle = BorderStyle.None;
            lblSettings.BorderStyle = BorderStyle.None;
            lblReport.BorderStyle = BorderStyle.None;
            lst1.Items.Clear();

            // Each of the three paragraphs in this topic ends with a blank item. The last blank is
            // the row selected below.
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

            lst1.SelectedIndex = lst1.Items.Count - 1;
        }

        /// <summary>
        /// A host that disposes its form also disposes this control through its Controls
        /// collection. That call arrives here with disposing set to true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is only disposed on an explicit Dispose call, not from the
            // finalizer path. Child controls are released by base.Dispose, which is called last so
            // the derived cleanup runs before the control itself is torn down.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The panel is the only direct child added to this control. Disposing the panel in
            // turn disposes the labels, Line1 and lst1, so no topic handler should be invoked
            // after this point.
            base.Dispose(disposing);
        }

        /// <summary>
        /// This is the designer-style layout. lbl0, Label1 and Label2 have no Click handler, so
        /// they are fixed section captions, not selectable topics. Line1 is a one-pixel-high label
        /// used as a horizontal rule under the title.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl0 = new System.Windows.Forms.Label();
            this.lblLogonUserRights = new System.Windows.Forms.Label();
            this.lblConsiderations = new System.Windows.Forms.Label();
            this.lblReport = new System.Windows.Forms.Label();
            this.lblSettings = new System.Windows.Forms.Label();
            this.lblSelectingTags = new System.Windows.Forms.Label();
            this.lblSavedSettings = new System.Windows.Forms.Label();
            this.lblProcedure1 = new System.Windows.Forms.Label();
            this.lblRevNumberSorting = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.lblArchivesOperation = new System.Windows.Forms.Label();
            this.lblRevHistoryHandling = new System.Windows.Forms.Label();
            this.lst1 = new System.Windows.Forms.ListBox();
            this.ConfigurationAuditMessagesPanel = new System.Windows.Forms.Panel();
            this.Line1 = new System.Windows.Forms.Label();
            this.ConfigurationAuditMessagesPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl0
            // 
            this.lbl0.BackColor = System.Drawing.SystemColors.Control;
            this.lbl0.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl0.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl0.Location = new System.Drawing.Point(3, 8);
            this.lbl0.Name = "lbl0";
            this.lbl0.Size = new System.Drawing.Size(615, 24);
            this.lbl0.TabIndex = 17;
            this.lbl0.Text = "Beacon Documentation and Help";
            this.lbl0.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblLogonUserRights
            // 
            this.lblLogonUserRights.BackColor = System.Drawing.SystemColors.Control;
            this.lblLogonUserRights.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblLogonUserRights.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblLogonUserRights.Location = new System.Drawing.Point(8, 154);
            this.lblLogonUserRights.Name = "lblLogonUserRights";
            this.lblLogonUserRights.Size = new System.Drawing.Size(124, 14);
            this.lblLogonUserRights.TabIndex = 18;
            this.lblLogonUserRights.Text = "Login and User Rights";
            this.lblLogonUserRights.Click += new System.EventHandler(this.lblLogonUserRights_Click);
            // 
            // lblConsiderations
            // 
            this.lblConsiderations.BackColor = System.Drawing.SystemColors.Control;
            this.lblConsiderations.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblConsiderations.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblConsiderations.Location = new System.Drawing.Point(8, 130);
            this.lblConsiderations.Name = "lblConsiderations";
            this.lblConsiderations.Size = new System.Drawing.Size(124, 15);
            this.lblConsiderations.TabIndex = 20;
            this.lblConsiderations.Text = "Limitations";
            this.lblConsiderations.Click += new System.EventHandler(this.lblConsiderations_Click);
            // 
            // lblReport
            // 
            this.lblReport.BackColor = System.Drawing.SystemColors.Control;
            this.lblReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblReport.Location = new System.Drawing.Point(32, 283);
            this.lblReport.Name = "lblReport";
            this.lblReport.Size = new System.Drawing.Size(124, 16);
            this.lblReport.TabIndex = 21;
            this.lblReport.Text = "Report Function";
            this.lblReport.Click += new System.EventHandler(this.lblReport_Click);
            // 
            // lblSettings
            // 
            this.lblSettings.BackColor = System.Drawing.SystemColors.Control;
            this.lblSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSettings.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSettings.Location = new System.Drawing.Point(8, 227);
            this.lblSettings.Name = "lblSettings";
            this.lblSettings.Size = new System.Drawing.Size(124, 13);
            this.lblSettings.TabIndex = 22;
            this.lblSettings.Text = "Settings";
            this.lblSettings.Click += new System.EventHandler(this.lblSettings_Click);
            // 
            // lblSelectingTags
            // 
            this.lblSelectingTags.BackColor = System.Drawing.SystemColors.Control;
            this.lblSelectingTags.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSelectingTags.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSelectingTags.Location = new System.Drawing.Point(32, 267);
            this.lblSelectingTags.Name = "lblSelectingTags";
            this.lblSelectingTags.Size = new System.Drawing.Size(124, 16);
            this.lblSelectingTags.TabIndex = 23;
            this.lblSelectingTags.Text = "Selecting Tags";
            this.lblSelectingTags.Click += new System.EventHandler(this.lblSelectingTags_Click);
            // 
            // lblSavedSettings
            // 
            this.lblSavedSettings.BackColor = System.Drawing.SystemColors.Control;
            this.lblSavedSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSavedSettings.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSavedSettings.Location = new System.Drawing.Point(8, 202);
            this.lblSavedSettings.Name = "lblSavedSettings";
            this.lblSavedSettings.Size = new System.Drawing.Size(124, 15);
            this.lblSavedSettings.TabIndex = 24;
            this.lblSavedSettings.Text = "Saved Settings";
            this.lblSavedSettings.Click += new System.EventHandler(this.lblSavedSettings_Click);
            // 
            // lblProcedure1
            // 
            this.lblProcedure1.BackColor = System.Drawing.SystemColors.Control;
            this.lblProcedure1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblProcedure1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblProcedure1.Location = new System.Drawing.Point(8, 178);
            this.lblProcedure1.Name = "lblProcedure1";
            this.lblProcedure1.Size = new System.Drawing.Size(124, 13);
            this.lblProcedure1.TabIndex = 25;
            this.lblProcedure1.Text = "Procedure 1";
            this.lblProcedure1.Click += new System.EventHandler(this.lblProcedure1_Click);
            // 
            // lblRevNumberSorting
            // 
            this.lblRevNumberSorting.BackColor = System.Drawing.SystemColors.Control;
            this.lblRevNumberSorting.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblRevNumberSorting.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblRevNumberSorting.Location = new System.Drawing.Point(32, 299);
            this.lblRevNumberSorting.Name = "lblRevNumberSorting";
            this.lblRevNumberSorting.Size = new System.Drawing.Size(124, 17);
            this.lblRevNumberSorting.TabIndex = 26;
            this.lblRevNumberSorting.Text = "Rev Number Sorting";
            this.lblRevNumberSorting.Click += new System.EventHandler(this.lblRevNumberSorting_Click);
            // 
            // Label1
            // 
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label1.Location = new System.Drawing.Point(8, 251);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(124, 16);
            this.Label1.TabIndex = 27;
            this.Label1.Text = "Tags Module";
            // 
            // Label2
            // 
            this.Label2.BackColor = System.Drawing.SystemColors.Control;
            this.Label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label2.Location = new System.Drawing.Point(8, 73);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(124, 16);
            this.Label2.TabIndex = 28;
            this.Label2.Text = "Archives Module";
            // 
            // lblArchivesOperation
            // 
            this.lblArchivesOperation.BackColor = System.Drawing.SystemColors.Control;
            this.lblArchivesOperation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblArchivesOperation.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblArchivesOperation.Location = new System.Drawing.Point(24, 89);
            this.lblArchivesOperation.Name = "lblArchivesOperation";
            this.lblArchivesOperation.Size = new System.Drawing.Size(124, 15);
            this.lblArchivesOperation.TabIndex = 29;
            this.lblArchivesOperation.Text = "Operation";
            this.lblArchivesOperation.Click += new System.EventHandler(this.lblArchivesOperation_Click);
            // 
            // lblRevHistoryHandling
            // 
            this.lblRevHistoryHandling.BackColor = System.Drawing.SystemColors.Control;
            this.lblRevHistoryHandling.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblRevHistoryHandling.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblRevHistoryHandling.Location = new System.Drawing.Point(32, 316);
            this.lblRevHistoryHandling.Name = "lblRevHistoryHandling";
            this.lblRevHistoryHandling.Size = new System.Drawing.Size(124, 15);
            this.lblRevHistoryHandling.TabIndex = 30;
            this.lblRevHistoryHandling.Text = "Rev History Handling";
            this.lblRevHistoryHandling.Click += new System.EventHandler(this.lblRevHistoryHandling_Click);
            // 
            // lst1
            // 
            this.lst1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lst1.BackColor = System.Drawing.SystemColors.Window;
            this.lst1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lst1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lst1.Location = new System.Drawing.Point(186, 44);
            this.lst1.Name = "lst1";
            this.lst1.Size = new System.Drawing.Size(432, 431);
            this.lst1.TabIndex = 16;
            // 
            // ConfigurationAuditMessagesPanel
            // 
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.Line1);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lst1);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lblRevHistoryHandling);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lblArchivesOperation);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.Label2);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.Label1);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lblRevNumberSorting);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lblProcedure1);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lblSavedSettings);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lblSelectingTags);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lblSettings);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lblReport);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lblConsiderations);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lblLogonUserRights);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lbl0);
            this.ConfigurationAuditMessagesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ConfigurationAuditMessagesPanel.Location = new System.Drawing.Point(0, 0);
            this.ConfigurationAuditMessagesPanel.Name = "ConfigurationAuditMessagesPanel";
            this.ConfigurationAuditMessagesPanel.Size = new System.Drawing.Size(632, 483);
            this.ConfigurationAuditMessagesPanel.TabIndex = 0;
            // 
            // Line1
            // 
            this.Line1.BackColor = System.Drawing.SystemColors.WindowText;
            this.Line1.Location = new System.Drawing.Point(12, 30);
            this.Line1.Name = "Line1";
            this.Line1.Size = new System.Drawing.Size(600, 1);
            this.Line1.TabIndex = 31;
            // 
            // HelpUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ConfigurationAuditMessagesPanel);
            this.Name = "HelpUserControl";
            this.Size = new System.Drawing.Size(632, 483);
            this.ConfigurationAuditMessagesPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
