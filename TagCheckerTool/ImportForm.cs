/*
 * Reads the first table of an Excel workbook through the Jet OLE DB provider into a DataTable,
 * shows it in a grid, and lets the user map its columns onto the fields of one of four destination
 * controls before importing every non-blank row into that control. When the form loads, the
 * runtime type of destination decides which selector combo boxes go into the column panel. Every
 * sheet header is added to every selector, and a prefix match preselects one header for each
 * selector. Clicking Import runs the routine for the same type: it walks loadedData row by row,
 * reads each selector's choice, routes the cell by the selector's Name, and hands the built Loop,
 * Tag or panel/strip row to the destination. destination and fileName must be set before the form
 * is shown, because Load reads them, and the import routines depend on Load having filled
 * loadedData and the selectors.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using BeaconRCM;
using System.Data.OleDb;


namespace TagCheckerTool
{
    /// <summary>
    /// The loaded sheet (loadedData) and the selector combos inside columnConfigPanel are the only
    /// state passed from loading to importing. The import methods find the selectors by scanning
    /// columnConfigPanel.Controls, not through fields.
    /// </summary>
    public class ImportForm : Form
    {
        #region data structures and variables

        /// <summary>
        /// Second-chance format for date cells that DateTime.Parse rejects: month and day without
        /// leading zeros, a four-digit year, a two-digit 12-hour clock and an AM/PM designator. It
        /// is used with a null provider, so the current culture's AM/PM strings must match the cell
        /// text.
        /// </summary>
        public static string IMPORT_DATE_FORMAT = "M/d/yyyy hh:mm:ss tt";

        //list the names used by the column selector combo boxes to uniquely identify them
        //so they can be read out later
        static private string AREA_COLUMN_SELECTOR = "Area Name";
        /// <summary>
        /// Each selector value is used twice: as the ComboBox.Name that the import loops compare to
        /// route a cell to a field, and as the text that SelectBestMatch searches for a header's
        /// prefix. Renaming a value therefore changes both the routing and which header gets
        /// preselected.
        /// </summary>
        static private string UNIT_COLUMN_SELECTOR = "Unit Number";
        static private string MEASUREDVARIABLE_COLUMN_SELECTOR = "Loop Measured Variable";
        static private string LOOPNUMBER_COLUMN_SELECTOR = "Loop Number";
        static private string SUFFIX_COLUMN_SELECTOR = "Suffix";
        static private string REVISION_COLUMN_SELECTOR = "Revision";
        static private string JOBNUMBER_COLUMN_SELECTOR = "Job Number";
        static private string PROJECT_COLUMN_SELECTOR = "Project";
        /// <summary>
        /// A header is preselected for a selector when its first six letters, or the whole header
        /// if it is shorter, appear in the selector's value. A header "Date" becomes "DATE", which
        /// appears in "IFC DATE", "CONSTRUCTION DATE" and "ASBUILT DATE", so it can be picked for
        /// all three.
        /// </summary>
        static private string IFCDATE_COLUMN_SELECTOR = "IFC Date";
        static private string CONSTRUCTIONDATE_COLUMN_SELECTOR = "Construction Date";
        static private string REQUESTOR_COLUMN_SELECTOR = "Requestor";
        static private string COMMENT_COLUMN_SELECTOR = "Comment";
        static private string TAGNUMBER_COLUMN_SELECTOR = "Tag Number";
        /// <summary>
        /// In the loop and tag imports, the Requestor selector and this one share one branch that
        /// treats the cell as a user name to look up or create. The panel/strip import only copies
        /// the text.
        /// </summary>
        static private string SPIUSER_COLUMN_SELECTOR = "MELRADEX User";
        static private string WIRED_COLUMN_SELECTOR = "Wired";
        static private string PANELNAME_COLUMN_SELECTOR = "Panel Name";
        static private string STRIPNAME_COLUMN_SELECTOR = "Strip Name";
        static private string CATEGORY_COLUMN_SELECTOR = "Category";
        static private string ASBUILT_COLUMN_SELECTOR = "AsBuilt Date";
        static private string FREESEGMENT_COLUMN_SELECTOR = "Free Segment";
        /// <summary>
        /// Example of the prefix rule: a header "Loop Func" gives "LOOP F", which appears only in
        /// "LOOP FUNCTION" among these values, so only this selector preselects it.
        /// </summary>
        static private string LOOPFUNCTION_COLUMN_SELECTOR = "Loop Function";
        //These are the constants that identity the import forms type
        public const string LoopRevisionImport = "Loop Revision";
        public const string TagRevisionImport = "Tag Revision";
        public const string LoopImport = "Loop";
        public const string StripRevisionImport = "Strip Revision";
        //public members that should be set any time a new instance of this class is created
        //these are used to display the proper form to the user and determine what data
        //should be imported and in which manner.
        public string importType = "";
        /// <summary>
        /// Placed unchanged into the Jet connection string as its Data Source. Load refuses to read
        /// when it is empty.
        /// </summary>
        public string fileName = "";
        /// <summary>
        /// Filled by ImportForm_Load with the whole first table. The import methods iterate its
        /// Rows and index each row by the header names chosen in the selectors. It stays null if
        /// loading failed, and an import then throws on loadedData.Rows, which the click handler's
        /// catch reports as a failed import.
        /// </summary>
        DataTable loadedData = null;

        #endregion //data structures and variables

        /// <summary>
        /// Target of the import. Load and importDataButton_Click test its runtime type against the
        /// same four types in the same order: that type decides which selectors are built and which
        /// import method runs, and the method casts destination back to it. A null value makes Load
        /// show its error message and read nothing.
        /// </summary>
        public object destination = null;

        private System.Windows.Forms.DataGridView importDataView;
        /// <summary>
        /// Holds the selector captions in row 0 and their combo boxes in row 1, one selector per
        /// column. The import methods visit the combos in the order addColumnSelector added them to
        /// its Controls.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel columnConfigPanel;
        private System.Windows.Forms.Button importDataButton;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only builds the designer controls. Nothing is read until the Load event, so callers can
        /// still set fileName, importType and destination between construction and Show.
        /// </summary>
        public ImportForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs when the form is first shown. It checks the inputs, reads the sheet into
        /// loadedData, builds the selectors for the destination's type, adds every header to every
        /// selector, and preselects a header in each. Any exception along the way is only logged,
        /// which leaves the form open with whatever was built before the failure.
        /// </summary>
        private void ImportForm_Load(object sender, EventArgs e)
        {
            // importType is not part of this check. When the message shows, the form still opens,
            // with an empty grid and no selectors.
            if (destination == null || fileName.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show("Error, must specify file name, import type, and destination control to use this form");
            }
            else
            {
                this.Text = "Import Data - " + importType;

                try
                {
                    //Get the filename of the underlying excel file; the connection is closed when the try block is left, read or not
                    using OleDbConnection excelFile = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + ";Extended Properties=Excel 8.0");

                    //This is hard coded to open the first worksheet in the excel file, which is the only one that exists because we dont support any other abstractions
                    excelFile.Open();
                    // The Tables schema has one row per table the provider exposes. Only the table
                    // listed first is read, and a workbook that lists none leaves both the grid
                    // and the selector panel empty.
                    DataTable tableNames = excelFile.GetSchema("Tables");
                    if (tableNames.Rows.Count > 0)
                    {
                        // The name is wrapped in square brackets in the query below so that a
                        // table name containing spaces or punctuation still forms a valid SELECT.
                        string tableName = (string)tableNames.Rows[0]["Table_Name"];

                        OleDbDataAdapter tableAdapter = new OleDbDataAdapter("select * from [" + tableName + "]", excelFile);
                        DataTable data = new DataTable();

                        // Fill loads every row of that table. The DataColumn names it produces are
                        // the texts the selectors list and the keys the import methods use to
                        // index a row.
                        tableAdapter.Fill(data);

                        //okay, now the excel file is loaded into memory
                        //we need to use the table we want and ignore all others
                        //we will use the first worksheet's data and ignore all others in the file
                        loadedData = data;
                        //attach the datasource to the view component
                        importDataView.DataSource = data;

                        //now we need to add components to the display that are customizable
                        //based on the data type
                        if (destination is LoopRevisionManagmentUserControl)
                        {
                            // The last argument is the panel column, so each selector's caption
                            // sits above its combo. This set and the tag set use column indexes 0
                            // through 13, and addColumnSelector needs an existing ColumnStyle at
                            // each index.
                            addColumnSelector("Area:", AREA_COLUMN_SELECTOR, columnConfigPanel, 0);
                            addColumnSelector("Unit:", UNIT_COLUMN_SELECTOR, columnConfigPanel, 1);
                            addColumnSelector("Measured Variable:", MEASUREDVARIABLE_COLUMN_SELECTOR, columnConfigPanel, 2);
                            addColumnSelector("Loop Function:", LOOPFUNCTION_COLUMN_SELECTOR, columnConfigPanel, 3);
                            addColumnSelector("Loop Number:", LOOPNUMBER_COLUMN_SELECTOR, columnConfigPanel, 4);
                            addColumnSelector("Free Segment:", FREESEGMENT_COLUMN_SELECTOR, columnConfigPanel, 5);
                            addColumnSelector("Revision:", REVISION_COLUMN_SELECTOR, columnConfigPanel, 6);
                            addColumnSelector("Job Number:", JOBNUMBER_COLUMN_SELECTOR, columnConfigPanel, 7);
                            addColumnSelector("Project:", PROJECT_COLUMN_SELECTOR, columnConfigPanel, 8);
                            addColumnSelector("IFC Date:", IFCDATE_COLUMN_SELECTOR, columnConfigPanel, 9);
                            addColumnSelector("Construction Date:", CONSTRUCTIONDATE_COLUMN_SELECTOR, columnConfigPanel, 10);
                            addColumnSelector("AsBuilt Date:", ASBUILT_COLUMN_SELECTOR, columnConfigPanel, 11);
                            addColumnSelector("MELRADEX User:", SPIUSER_COLUMN_SELECTOR, columnConfigPanel, 12);
                            addColumnSelector("Comment:", COMMENT_COLUMN_SELECTOR, columnConfigPanel, 13);
                        }
                        else if (destination is TagRevisionManagmentUserControl)
                        {
                            // Same layout as the loop revision set, except that column 4 maps the
                            // tag number instead of the loop number.
                            addColumnSelector("Area:", AREA_COLUMN_SELECTOR, columnConfigPanel, 0);
                            addColumnSelector("Unit:", UNIT_COLUMN_SELECTOR, columnConfigPanel, 1);
                            addColumnSelector("Measured Variable:", MEASUREDVARIABLE_COLUMN_SELECTOR, columnConfigPanel, 2);
                            addColumnSelector("Loop Function:", LOOPFUNCTION_COLUMN_SELECTOR, columnConfigPanel, 3);
                            addColumnSelector("Tag Number:", TAGNUMBER_COLUMN_SELECTOR, columnConfigPanel, 4);
                            addColumnSelector("Free Segment:", FREESEGMENT_COLUMN_SELECTOR, columnConfigPanel, 5);
                            addColumnSelector("Revision:", REVISION_COLUMN_SELECTOR, columnConfigPanel, 6);
                            addColumnSelector("Job Number:", JOBNUMBER_COLUMN_SELECTOR, columnConfigPanel, 7);
                            addColumnSelector("Project:", PROJECT_COLUMN_SELECTOR, columnConfigPanel, 8);
                            addColumnSelector("IFC Date:", IFCDATE_COLUMN_SELECTOR, columnConfigPanel, 9);
                            addColumnSelector("Construction Date:", CONSTRUCTIONDATE_COLUMN_SELECTOR, columnConfigPanel, 10);
                            addColumnSelector("AsBuilt Date:", ASBUILT_COLUMN_SELECTOR, columnConfigPanel, 11);
                            addColumnSelector("MELRADEX User:", SPIUSER_COLUMN_SELECTOR, columnConfigPanel, 12);
                            addColumnSelector("Comment:", COMMENT_COLUMN_SELECTOR, columnConfigPanel, 13);
                        }
                        else if (destination is LoopReservationUserControl)
                        {
                            // Reservations have no revision, construction or as-built columns.
                            // Wired is read instead, and the IFC date column ends up in the loop's
                            // ForecastedImplementation.
                            addColumnSelector("Area:", AREA_COLUMN_SELECTOR, columnConfigPanel, 0);
                            addColumnSelector("Unit:", UNIT_COLUMN_SELECTOR, columnConfigPanel, 1);
                            addColumnSelector("Measured Variable:", MEASUREDVARIABLE_COLUMN_SELECTOR, columnConfigPanel, 2);
                            addColumnSelector("Loop Function:", LOOPFUNCTION_COLUMN_SELECTOR, columnConfigPanel, 3);
                            addColumnSelector("Loop Number:", LOOPNUMBER_COLUMN_SELECTOR, columnConfigPanel, 4);
                            addColumnSelector("Free Segment:", FREESEGMENT_COLUMN_SELECTOR, columnConfigPanel, 5);
                            addColumnSelector("Wired:", WIRED_COLUMN_SELECTOR, columnConfigPanel, 6);
                            addColumnSelector("Job Number:", JOBNUMBER_COLUMN_SELECTOR, columnConfigPanel, 7);
                            addColumnSelector("IFC Date:", IFCDATE_COLUMN_SELECTOR, columnConfigPanel, 8);
                            addColumnSelector("MELRADEX User:", SPIUSER_COLUMN_SELECTOR, columnConfigPanel, 9);
                            addColumnSelector("Project:", PROJECT_COLUMN_SELECTOR, columnConfigPanel, 10);
                            addColumnSelector("Comment:", COMMENT_COLUMN_SELECTOR, columnConfigPanel, 11);
                        }
                        else if (destination is PanelStripRevisionReservationUserControl)
                        {
                            // Panel/strip rows are identified by panel and strip names alone. The
                            // import looks both up and skips the row unless both are found.
                            addColumnSelector("Panel Name:", PANELNAME_COLUMN_SELECTOR, columnConfigPanel, 0);
                            addColumnSelector("Strip Name:", STRIPNAME_COLUMN_SELECTOR, columnConfigPanel, 1);
                            addColumnSelector("Revision:", REVISION_COLUMN_SELECTOR, columnConfigPanel, 2);
                            addColumnSelector("Project:", PROJECT_COLUMN_SELECTOR, columnConfigPanel, 3);
                            addColumnSelector("Category:", CATEGORY_COLUMN_SELECTOR, columnConfigPanel, 4);
                            addColumnSelector("IFC Date:", IFCDATE_COLUMN_SELECTOR, columnConfigPanel, 5);
                            addColumnSelector("Construction Date:", CONSTRUCTIONDATE_COLUMN_SELECTOR, columnConfigPanel, 6);
                            addColumnSelector("AsBuilt Date:", ASBUILT_COLUMN_SELECTOR, columnConfigPanel, 7);
                            addColumnSelector("Job Number:", JOBNUMBER_COLUMN_SELECTOR, columnConfigPanel, 8);
                            addColumnSelector("MELRADEX User:", SPIUSER_COLUMN_SELECTOR, columnConfigPanel, 9);
                            addColumnSelector("Comment:", COMMENT_COLUMN_SELECTOR, columnConfigPanel, 10);
                        }

                        //then for each combo, populate with the column names
                        foreach (DataColumn column in data.Columns)
                        {
                            //add this column name
                            BeaconLogger.post("Adding column: " + column.ColumnName);
                            // Captions share the panel with the combos, so the type test narrows
                            // the panel's controls down to the selectors.
                            foreach (System.Windows.Forms.Control potentialCombo in columnConfigPanel.Controls)
                            {
                                if (potentialCombo is System.Windows.Forms.ComboBox)
                                {
                                    System.Windows.Forms.ComboBox combo = (System.Windows.Forms.ComboBox)potentialCombo;
                                    combo.Items.Add(column.ColumnName);
                                }

                            }
                        }


                        //to do this, we need to cycle thorough the components in the column selection
                        //control
                        foreach (System.Windows.Forms.Control potentialCombo in columnConfigPanel.Controls)
                        {
                            if (potentialCombo is System.Windows.Forms.ComboBox)
                            {
                                System.Windows.Forms.ComboBox combo = (System.Windows.Forms.ComboBox)potentialCombo;
                                SelectBestMatch(combo);
                                
                            }
                        }

                    }

                }
                catch (Exception ex)
                {
                    // Only the message is logged, with no dialog. The user sees either a partly
                    // built form or an empty one.
                    BeaconLogger.post(ex.Message);
                }
            }
        }

        /// <summary>
        /// Adds one captioned selector at the given panel column: a label in row 0 and, in row 1, a
        /// combo whose Name is the selector key that the import methods dispatch on. The combo
        /// starts with only the ignore entry; ImportForm_Load appends the headers later.
        /// </summary>
        void addColumnSelector(string caption, string name, TableLayoutPanel dest, int column)
        {
            System.Windows.Forms.ComboBox newCombo = new System.Windows.Forms.ComboBox();

            System.Windows.Forms.Label newLabel = new System.Windows.Forms.Label();
            newLabel.AutoSize = true;
            newLabel.Text = caption;
            newCombo.Name = name;
            // The combo takes the caption's preferred width, so each panel column is sized to its
            // caption text. The header names inside the combo are not considered.
            newCombo.Width = newLabel.PreferredWidth;
            // The import loops skip a selector set to this entry.
            newCombo.Items.Add("Ignore This Column");

            // ColumnStyles is indexed directly, so a style must already exist at this index or
            // this line throws. InitializeComponent supplies the styles that the shown selector
            // sets index.
            dest.ColumnStyles[column].SizeType = SizeType.AutoSize;

            // Both row styles are switched to AutoSize on every call, replacing the designer's
            // 50/50 percent split so that each row fits its label or combo.
            dest.RowStyles[0].SizeType = SizeType.AutoSize;
            dest.RowStyles[1].SizeType = SizeType.AutoSize;

            // The label goes in before the combo, so the combos keep the order of the
            // addColumnSelector calls in Controls. The import methods visit them in that order,
            // and where two selectors write the same variable, the later one in that order wins.
            dest.Controls.Add(newLabel, column, 0);
            dest.Controls.Add(newCombo, column, 1);
        }

        //similarity function based on an approximation of n-gram analysis
        //this function requires two input strings, a (the target) and b (the comparison string)
        //also, it specifices how many bins to use as the approximate n-gram size
        //it returns a score of the number of matching tokens. The higher the score, the more similar the strings are
        int nGramScore(string a, string b, int binSize)
        {
            int retVal = -1;

            string finalB = b.ToUpper();
            // Clamping keeps Substring in range for headers shorter than the bin. An empty a gives
            // an empty prefix, which Contains finds in any b, so an empty header scores 0 against
            // every selector.
            if (binSize > a.Length)
            {
                binSize = a.Length;
            }
        
            string toCheck = a.Substring(0,binSize).ToUpper();
            if (finalB.Contains(toCheck))
            {
                retVal++;
            }

            return retVal;
        }

        /// <summary>
        /// Preselects a header for one combo by testing each item's prefix against the combo's
        /// Name: the selector key such as "Loop Number", not the caption "Loop Number:". nGramScore
        /// returns only -1 or 0 and the comparison below is strict, so the first matching item in
        /// list order wins and later ties are ignored.
        /// </summary>
        void SelectBestMatch(System.Windows.Forms.ComboBox box)
        {
            //cycle through the items and the name, finding the best match from the
            //combo box items to the box's name
            string destFieldName = box.Name;

            // A start of -1 equals a miss, so only an item scoring 0 can move bestScoreIndex off
            // item 0.
            int bestScore = -1;
            int bestScoreIndex = 0;

            //go from best to worst
            for (int i = 0; i < box.Items.Count; i++)
            {
                // Item 0 is the ignore entry. Its prefix "IGNORE" appears in none of the selector
                // keys, so it scores -1 and is only chosen through the fallback below.
                string current = (string)box.Items[i];
                int score = nGramScore(current, destFieldName, 6);
                // Strict > keeps the first of equal scores. With headers "Loop" then "Loop
                // Number", the "Loop Number" selector gets "Loop": its clamped prefix "LOOP"
                // already scores 0, and the later exact header cannot beat that.
                if (score > bestScore)
                {
                    bestScoreIndex = i;
                    bestScore = score;
                }
            }

            // With no header matching, the ignore entry (item 0) is selected, so the import skips
            // this selector. The import loops read Items[SelectedIndex] for every selector, so
            // each one needs a selection before import.
            if (bestScore == -1)
            {
                box.SelectedIndex = 0;
            }
            else
            {
                box.SelectedIndex = bestScoreIndex;
            }
        }

        /// <summary>
        /// Turns every non-blank sheet row into a Loop, resolves its user, and matches it against
        /// existing loops to reuse their IDs. Each loop is passed to the loop revision control with
        /// a revision type, three dates and a revision project. Rows are added one at a time, so an
        /// exception partway through leaves the earlier rows already in dest.
        /// </summary>
        void importLoopRevisions()
        {
            LoopRevisionManagmentUserControl dest = (LoopRevisionManagmentUserControl)destination;

            // Declared outside the row loop. When a date column is mapped, every row reassigns its
            // date, and when it is ignored the date keeps the default, so no date carries over
            // from one row to the next.
            DateTime ifcDate = new DateTime();
            DateTime constructionDate = new DateTime();
            DateTime asbuiltDate = new DateTime();

            //then for each row
            foreach (DataRow row in loadedData.Rows)
            {
                // The flag turns true as soon as any cell holds non-whitespace text; null cells
                // arrive as DBNull, whose ToString is empty. Rows where the flag stays false are
                // skipped as blank.
                bool isEmptyRow = false;
                foreach (Object obj in row.ItemArray)
                {
                    if (obj.ToString().Trim().Length > 0)
                    {
                        isEmptyRow = true;
                    }
                }

                if (isEmptyRow == false)
                {
                    continue;
                }

                //revision data
                int revisionType = 0;
                // Keeps the revision cell's text when it is neither SOFT nor HARD. For those two
                // words it is cleared, so only other text reaches AddRevision as a revision
                // project.
                string revisionProject = string.Empty;

                //parse out the loop from the specified fields
                Loop loop = new Loop();

                foreach (System.Windows.Forms.Control potentialCombo in columnConfigPanel.Controls)
                {
                    if (potentialCombo is System.Windows.Forms.ComboBox)
                    {
                        System.Windows.Forms.ComboBox combo = (System.Windows.Forms.ComboBox)potentialCombo;

                        // This throws when the selector has no selection, for example when text
                        // that is no entry was typed into it. The catch in the click handler then
                        // reports the whole import as failed.
                        string mappedColumnName = (string)combo.Items[combo.SelectedIndex];

                        // The match is on text, so a sheet header literally named "Ignore This
                        // Column" would be skipped as well.
                        if (mappedColumnName.Equals("Ignore This Column"))
                        {
                            continue;
                        }

                        //Cyle through the items in the combo box, and find the dest for
                        //the data in this palape.
                        if (combo.Name.Equals(AREA_COLUMN_SELECTOR))
                        {
                            // Every text cell is trimmed before it is stored, so leading and
                            // trailing spaces from the sheet do not reach the loop or the name
                            // search below.
                            loop.AreaName = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(UNIT_COLUMN_SELECTOR))
                        {
                            loop.UnitNumber = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(MEASUREDVARIABLE_COLUMN_SELECTOR))
                        {
                            loop.LoopMeasuredVar = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(LOOPFUNCTION_COLUMN_SELECTOR))
                        {
                            loop.LoopFunction = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(LOOPNUMBER_COLUMN_SELECTOR))
                        {
                            loop.LoopNumber = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(SUFFIX_COLUMN_SELECTOR))
                        {
                            loop.LoopSuffix = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(FREESEGMENT_COLUMN_SELECTOR))
                        {
                            loop.FreeSegment = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(JOBNUMBER_COLUMN_SELECTOR))
                        {
                            loop.JobNumber = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(REQUESTOR_COLUMN_SELECTOR) || combo.Name.Equals(SPIUSER_COLUMN_SELECTOR))
                        {
                            // The user is looked up here first. Only when that returns null does
                            // the name go to the separate MELRADEX user list, which gets the name added
                            // if it is absent.
                            User melradexUser = MELRADEXDatabaseInterface.GetUser(row[mappedColumnName].ToString().Trim());

                            if (melradexUser != null)
                            {
                                // On this path only the ID is copied; MELRADEXUserName keeps its
                                // Loop default.
                                loop.MELRADEXUserID = melradexUser.ID;
                            }
                            else
                            {
                                // retVal stays null if GetMELRADEXUser throws, and also when it returns
                                // null, because retVal.ID then throws inside the try. Both cases
                                // fall through to adding the user.
                                User retVal = null;
                                string name = row[mappedColumnName].ToString().Trim();
                                try
                                {
                                    retVal = DatabaseUtility.GetMELRADEXUser(name);
                                    loop.MELRADEXUserID = retVal.ID;
                                    loop.MELRADEXUserName = retVal.Username;
                                }
                                catch { }
                                if (retVal == null)
                                {
                                    //then this guy doesnt exist in the total users list, so we should add it before we go on
                                    try
                                    {
                                        // The name is added and then read back to get its ID. If
                                        // either call throws, the error is logged, the loop keeps
                                        // its default user fields, and the row is still imported.
                                        DatabaseUtility.AddMELRADEXUser(name);
                                        retVal = DatabaseUtility.GetMELRADEXUser(name);
                                        loop.MELRADEXUserID = retVal.ID;
                                        loop.MELRADEXUserName = retVal.Username;
                                    }
                                    catch (Exception ex)
                                    {
                                        BeaconLogger.post("Import form Error: " + ex.Message);
                                    }
                                }
                            }
                        }
                        else if (combo.Name.Equals(PROJECT_COLUMN_SELECTOR))
                        {
                            loop.Project = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(COMMENT_COLUMN_SELECTOR))
                        {
                            loop.Comment = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(REVISION_COLUMN_SELECTOR))
                        {
                            revisionProject = row[mappedColumnName].ToString().Trim();
                            // Upper-casing makes the test case-insensitive. Example: "hard" gives
                            // type 1 and an empty project, while "Phase 2" leaves type 0 and
                            // passes "Phase 2" as the revision project.
                            if (revisionProject.ToUpper().Equals("SOFT"))
                            {
                                revisionType = 0;
                                revisionProject = string.Empty;
                            }
                            // This test sees the text after the SOFT test may have cleared it, and
                            // an empty string can never equal HARD, so a SOFT cell stays type 0.
                            if (revisionProject.ToUpper().Equals("HARD"))
                            {
                                revisionType = 1;
                                revisionProject = string.Empty;
                            }
                        }
                        else if (combo.Name.Equals(IFCDATE_COLUMN_SELECTOR))
                        {
                            try
                            {
                                // DateTime.Parse tries the current culture's formats first. An
                                // empty cell throws here and again in the exact parse, so a blank
                                // date becomes the DateTime default, which AddRevision receives
                                // like any real date.
                                ifcDate = DateTime.Parse(row[mappedColumnName].ToString().Trim());
                            }
                            catch
                            {
                                //try parsing with our preferred method
                                try
                                {
                                    // ParseExact with a null provider uses the current culture, so
                                    // only text in exactly IMPORT_DATE_FORMAT passes this second
                                    // attempt.
                                    ifcDate = DateTime.ParseExact(row[mappedColumnName].ToString().Trim(), IMPORT_DATE_FORMAT, null);
                                }
                                catch
                                {
                                    ifcDate = new DateTime();
                                }
                            }
                        }
                        else if (combo.Name.Equals(CONSTRUCTIONDATE_COLUMN_SELECTOR))
                        {
                            try
                            {
                                // Same parse, exact-format and default chain as the IFC date,
                                // applied to the construction date column.
                                constructionDate = DateTime.Parse(row[mappedColumnName].ToString().Trim());
                            }
                            catch
                            {
                                //try parsing with our preferred method
                                try
                                {
                                    constructionDate = DateTime.ParseExact(row[mappedColumnName].ToString().Trim(), IMPORT_DATE_FORMAT, null);
                                }
                                catch
                                {
                                    constructionDate = new DateTime();
                                }
                            }
                        }
                        else if (combo.Name.Equals(ASBUILT_COLUMN_SELECTOR))
                        {
                            try
                            {
                                // Same three-step chain for the as-built date; a failure leaves
                                // the DateTime default for this row.
                                asbuiltDate = DateTime.Parse(row[mappedColumnName].ToString().Trim());
                            }
                            catch
                            {
                                //try parsing with our preferred method
                                try
                                {
                                    asbuiltDate = DateTime.ParseExact(row[mappedColumnName].ToString().Trim(), IMPORT_DATE_FORMAT, null);
                                }
                                catch
                                {
                                    asbuiltDate = new DateTime();
                                }
                            }
                        }
                    }//end combo
                } //end revision data 


                //search for this loop id for real, and fill in it's ID if so
                SearchFilterLoop searchFilter = new SearchFilterLoop();
                // The filter takes the loop's name fields plus a unit looked up from plant, area
                // and unit number. No selector fills PlantName, so the plant passed is whatever
                // the new Loop holds.
                searchFilter.CopyNameFields(loop);
                searchFilter.Unit = MELRADEXDatabaseInterface.GetUnit(loop.PlantName, loop.AreaName, loop.UnitNumber);


                // SearchRCM reports its matches through DatabaseUtility.SearchResult rather than a
                // return value, so that property is read right after this call.
                DatabaseUtility.SearchRCM(searchFilter);

                Loop found = null;

                if (DatabaseUtility.SearchResult != null)
                {
                    // Null slots and deleted entries (DeletedState not 0) are skipped. The first
                    // entry the filter's Equals accepts is used, and the foreach casts each entry
                    // to Loop.
                    foreach (Loop tempLoop in DatabaseUtility.SearchResult)
                    {
                        if (tempLoop == null)
                        {
                            continue;
                        }
                        if (tempLoop.DeletedState != 0)
                        {
                            continue;
                        }
                        if (searchFilter.Equals(tempLoop))
                        {
                            found = tempLoop;
                            break;
                        }
                    }
                }

                //only found if it was in MELRADEX
                if (found != null)
                {
                    // Copying both IDs ties the revision to the existing loop record. With no
                    // match, both stay at the new Loop's defaults.
                    loop.LoopID = found.LoopID;
                    loop.MELRADEXLoopID = found.MELRADEXLoopID;
                }

                BeaconLogger.post("New loop name: " + LoopUtility.GetName(loop));
                // The unit is looked up again for the loop itself, because the earlier lookup only
                // set the search filter.
                loop.Unit = MELRADEXDatabaseInterface.GetUnit(loop.PlantName, loop.AreaName, loop.UnitNumber);
                // loop.Project, from the Project column, and revisionProject, from revision text
                // other than SOFT or HARD, are passed as separate arguments.
                dest.AddRevision(loop, revisionType, loop.Project, ifcDate, constructionDate, asbuiltDate, revisionProject);
            }
        }


        
        /// <summary>
        /// Same row walk as importLoopRevisions, but it builds a Tag: measured variable fills
        /// InstrumentType, tag number fills ComponentNumber and project fills MELRADEXProject. It
        /// also collects the user's name for AddRevision, and the search filter is not given a
        /// unit.
        /// </summary>
        void importTagRevisions()
        {
            TagRevisionManagmentUserControl dest = (TagRevisionManagmentUserControl)destination;
            DateTime ifcDate = new DateTime();
            DateTime constructionDate = new DateTime();
            DateTime asbuiltDate = new DateTime();

            // Declared outside the row loop and reset only inside the user branch. When the user
            // column is ignored it stays empty for every row; when the column is mapped, every row
            // overwrites it.
            string sMelradexUserName = string.Empty;

            //then for each row
            foreach (DataRow row in loadedData.Rows)
            {
                bool isEmptyRow = false;
                foreach (Object obj in row.ItemArray)
                {
                    if (obj.ToString().Trim().Length > 0)
                    {
                        isEmptyRow = true;
                    }
                }

                if (isEmptyRow == false)
                {
                    continue;
                }

                //revision data
                int revisionType = 0;
                string revisionProject = string.Empty;

                //parse out the loop from the specified fields
                Tag tag = new Tag();

                foreach (System.Windows.Forms.Control potentialCombo in columnConfigPanel.Controls)
                {
                    if (potentialCombo is System.Windows.Forms.ComboBox)
                    {
                        System.Windows.Forms.ComboBox combo = (System.Windows.Forms.ComboBox)potentialCombo;
                        string mappedColumnName = (string)combo.Items[combo.SelectedIndex];

                        if (mappedColumnName.Equals("Ignore This Column"))
                        {
                            continue;
                        }

                        //Cyle through the items in the combo box, and find the dest for
                        //the data in this palape.
                        if (combo.Name.Equals(AREA_COLUMN_SELECTOR))
                        {
                            tag.AreaName = row[mappedColumnName].ToString().Trim();
                        }
                        else if(combo.Name.Equals(UNIT_COLUMN_SELECTOR))
                        {
                            tag.UnitNumber = row[mappedColumnName].ToString().Trim();
                        }
                        else if(combo.Name.Equals(MEASUREDVARIABLE_COLUMN_SELECTOR))
                        {
                            // On a tag, the measured variable column is stored as InstrumentType.
                            tag.InstrumentType = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(LOOPFUNCTION_COLUMN_SELECTOR))
                        {
                            tag.LoopFunction = row[mappedColumnName].ToString().Trim();
                        }
                        else if(combo.Name.Equals(TAGNUMBER_COLUMN_SELECTOR))
                        {
                            // The tag number column fills ComponentNumber, which together with the
                            // other name fields goes into the search filter below.
                            tag.ComponentNumber = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(SUFFIX_COLUMN_SELECTOR))
                        {
                            tag.ComponentSuffix = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(FREESEGMENT_COLUMN_SELECTOR))
                        {
                            tag.FreeSegment = row[mappedColumnName].ToString().Trim();
                        }
                        else if(combo.Name.Equals(JOBNUMBER_COLUMN_SELECTOR))
                        {
                            tag.JobNumber = row[mappedColumnName].ToString().Trim();
                        }
                        else if(combo.Name.Equals(REQUESTOR_COLUMN_SELECTOR) || combo.Name.Equals(SPIUSER_COLUMN_SELECTOR))
                        {
                            sMelradexUserName = string.Empty;

                            User melradexUser = MELRADEXDatabaseInterface.GetUser(row[mappedColumnName].ToString().Trim());
                            if (melradexUser != null)
                            {
                                tag.MELRADEXUserID = melradexUser.ID;
                                // Unlike the loop imports, the name is also kept on this path,
                                // since AddRevision takes it as its last argument.
                                sMelradexUserName = melradexUser.Username;
                            }
                            else
                            {
                                User retVal = null;
                                // With no user found, the sheet text itself becomes the name
                                // passed to AddRevision, whether or not the later lookup or add
                                // succeeds.
                                sMelradexUserName = row[mappedColumnName].ToString().Trim();
                                try
                                {
                                    retVal = DatabaseUtility.GetMELRADEXUser(sMelradexUserName);
                                    tag.MELRADEXUserID = retVal.ID;
                                    tag.MELRADEXUserName = retVal.Username;
                                }
                                catch { }
                                if (retVal == null)
                                {
                                    //then this guy doesnt exist in the total users list, so we should add it before we go on
                                    try
                                    {
                                        DatabaseUtility.AddMELRADEXUser(sMelradexUserName);
                                        retVal = DatabaseUtility.GetMELRADEXUser(sMelradexUserName);
                                        tag.MELRADEXUserID = retVal.ID;
                                        tag.MELRADEXUserName = retVal.Username;
                                    }
                                    catch (Exception ex)
                                    {
                                        BeaconLogger.post("Import form Error: " + ex.Message);
                                    }
                                }
                            }
                        }
                        else if(combo.Name.Equals(PROJECT_COLUMN_SELECTOR))
                        {
                            // For tags the project is stored in MELRADEXProject, and that field is
                            // also what AddRevision receives as the project.
                            tag.MELRADEXProject = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(COMMENT_COLUMN_SELECTOR))
                        {
                            tag.Comment = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(REVISION_COLUMN_SELECTOR))
                        {
                            revisionProject = row[mappedColumnName].ToString().Trim();
                            if (revisionProject.ToUpper().Equals("SOFT"))
                            {
                                revisionType = 0;
                                revisionProject = string.Empty;
                            }
                            if (revisionProject.ToUpper().Equals("HARD"))
                            {
                                revisionType = 1;
                                revisionProject = string.Empty;
                            }
                        }
                        else if (combo.Name.Equals(IFCDATE_COLUMN_SELECTOR))
                        {
                            try
                            {
                                ifcDate = DateTime.Parse(row[mappedColumnName].ToString().Trim());
                            }
                            catch
                            {
                                //try parsing with our preferred method
                                try
                                {
                                    ifcDate = DateTime.ParseExact(row[mappedColumnName].ToString().Trim(), IMPORT_DATE_FORMAT, null);
                                }
                                catch
                                {
                                    ifcDate = new DateTime();
                                }
                            }
                        }
                        else if (combo.Name.Equals(CONSTRUCTIONDATE_COLUMN_SELECTOR))
                        {
                            try
                            {
                                constructionDate = DateTime.Parse(row[mappedColumnName].ToString().Trim());
                            }
                            catch
                            {
                                //try parsing with our preferred method
                                try
                                {
                                    constructionDate = DateTime.ParseExact(row[mappedColumnName].ToString().Trim(), IMPORT_DATE_FORMAT, null);
                                }
                                catch
                                {
                                    constructionDate = new DateTime();
                                }
                            }
                        }
                        else if (combo.Name.Equals(ASBUILT_COLUMN_SELECTOR))
                        {
                            try
                            {
                                asbuiltDate = DateTime.Parse(row[mappedColumnName].ToString().Trim());
                            }
                            catch
                            {
                                //try parsing with our preferred method
                                try
                                {
                                    asbuiltDate = DateTime.ParseExact(row[mappedColumnName].ToString().Trim(), IMPORT_DATE_FORMAT, null);
                                }
                                catch
                                {
                                    asbuiltDate = new DateTime();
                                }
                            }
                        }
                    }
                }
                //search for this loop id for real, and fill in it's ID if so
                SearchFilterTag searchFilter = new SearchFilterTag();
                // Only name fields go into this filter; unlike the loop import, no unit is set on
                // it before searching.
                searchFilter.CopyNameFields(tag);


                // Results come back through DatabaseUtility.SearchResult, as in the loop import,
                // and each entry is cast to Tag in the loop below.
                DatabaseUtility.SearchRCM(searchFilter);

                Tag found = null;

                if (DatabaseUtility.SearchResult != null)
                {
                    foreach (Tag tempTag in DatabaseUtility.SearchResult)
                    {
                        if (tempTag == null)
                        {
                            continue;
                        }
                        if (tempTag.DeletedState != 0)
                        {
                            continue;
                        }
                        if (searchFilter.Equals(tempTag))
                        {
                            found = tempTag;
                            break;
                        }
                    }
                }

                //only found if it was in MELRADEX
                if (found != null)
                {
                    // Both IDs come from the first live match. With none, the tag keeps its
                    // defaults and is passed on as a new tag.
                    tag.TagID = found.TagID;
                    tag.MELRADEXTagID = found.MELRADEXTagID;
                }

                BeaconLogger.post("New tag name: " + TagUtility.GetName(tag));
                // The unit is resolved after matching and is stored on the tag only.
                tag.Unit = MELRADEXDatabaseInterface.GetUnit(tag.PlantName, tag.AreaName, tag.UnitNumber);

                // revisionType and revisionProject follow the same SOFT/HARD rule as in the loop
                // import.
                dest.AddRevision(tag, revisionType, tag.MELRADEXProject, ifcDate, constructionDate, asbuiltDate, revisionProject, sMelradexUserName);
            }
        }



        /// <summary>
        /// Builds one Loop per non-blank row and adds it to the reservation control. There is no
        /// revision type, no search for an existing loop, and no date other than the IFC date. Each
        /// row is added as soon as it is built, so an exception leaves the earlier rows reserved.
        /// </summary>
        void importLoopNameReservations()
        {
            LoopReservationUserControl dest = (LoopReservationUserControl)destination;

            //then for each row
            foreach (DataRow row in loadedData.Rows)
            {
                bool isEmptyRow = false;
                foreach (Object obj in row.ItemArray)
                {
                    if (obj.ToString().Trim().Length > 0)
                    {
                        isEmptyRow = true;
                    }
                }

                if (isEmptyRow == false)
                {
                    continue;
                }


                Loop loop = new Loop();

                foreach (System.Windows.Forms.Control potentialCombo in columnConfigPanel.Controls)
                {
                    if (potentialCombo is System.Windows.Forms.ComboBox)
                    {
                        System.Windows.Forms.ComboBox combo = (System.Windows.Forms.ComboBox)potentialCombo;

                        string mappedColumnName = (string)combo.Items[combo.SelectedIndex];

                        if (mappedColumnName.Equals("Ignore This Column"))
                        {
                            continue;
                        }

                        //Cyle through the items in the combo box, and find the dest for
                        //the data in this palape.
                        if (combo.Name.Equals(AREA_COLUMN_SELECTOR))
                        {
                            loop.AreaName = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(UNIT_COLUMN_SELECTOR))
                        {
                            loop.UnitNumber = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(MEASUREDVARIABLE_COLUMN_SELECTOR))
                        {
                            loop.LoopMeasuredVar = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(LOOPFUNCTION_COLUMN_SELECTOR))
                        {
                            loop.LoopFunction = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(LOOPNUMBER_COLUMN_SELECTOR))
                        {
                            loop.LoopNumber = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(SUFFIX_COLUMN_SELECTOR))
                        {
                            loop.LoopSuffix = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(FREESEGMENT_COLUMN_SELECTOR))
                        {
                            loop.FreeSegment = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(JOBNUMBER_COLUMN_SELECTOR))
                        {
                            loop.JobNumber = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(REQUESTOR_COLUMN_SELECTOR) || combo.Name.Equals(SPIUSER_COLUMN_SELECTOR))
                        {
                            // Same user resolution as the loop revision import: an existing user
                            // sets only the ID; otherwise the name is fetched or added, and both
                            // ID and name are set.
                            User melradexUser = MELRADEXDatabaseInterface.GetUser(row[mappedColumnName].ToString().Trim());

                            if (melradexUser != null)
                            {
                                loop.MELRADEXUserID = melradexUser.ID;
                            }
                            else
                            {
                                User retVal = null;
                                string name = row[mappedColumnName].ToString().Trim();
                                try
                                {
                                    retVal = DatabaseUtility.GetMELRADEXUser(name);
                                    loop.MELRADEXUserID = retVal.ID;
                                    loop.MELRADEXUserName = retVal.Username;
                                }
                                catch { }
                                if (retVal == null)
                                {
                                    //then this guy doesnt exist in the total users list, so we should add it before we go on
                                    try
                                    {
                                        DatabaseUtility.AddMELRADEXUser(name);
                                        retVal = DatabaseUtility.GetMELRADEXUser(name);
                                        loop.MELRADEXUserID = retVal.ID;
                                        loop.MELRADEXUserName = retVal.Username;
                                    }
                                    catch (Exception ex)
                                    {
                                        BeaconLogger.post("Import form Error: " + ex.Message);
                                    }
                                }
                            }
                        }
                        else if (combo.Name.Equals(PROJECT_COLUMN_SELECTOR))
                        {
                            loop.Project = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(COMMENT_COLUMN_SELECTOR))
                        {
                            loop.Comment = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(WIRED_COLUMN_SELECTOR))
                        {
                            // TRUE, T, Y and YES, in any case, mark the loop wired; anything else,
                            // including a blank cell, sets it to false. Example: "yes" becomes YES
                            // and is wired, while "1" is not.
                            string isWired = row[mappedColumnName].ToString().Trim().ToUpper();
                            if (isWired.ToUpper().Equals("TRUE") ||
                                isWired.ToUpper().Equals("T") ||
                                isWired.ToUpper().Equals("Y") ||
                                isWired.ToUpper().Equals("YES"))
                            {
                                loop.IsWired = true;
                            }
                            else
                            {
                                loop.IsWired = false;
                            }
                        }
                        else if (combo.Name.Equals(IFCDATE_COLUMN_SELECTOR))
                        {
                            try
                            {
                                // The IFC column sets ForecastedImplementation through the same
                                // parse, exact-format and default chain used for the revision
                                // dates.
                                loop.ForecastedImplementation = DateTime.Parse(row[mappedColumnName].ToString().Trim());
                            }
                            catch
                            {
                                //try parsing with our preferred method
                                try
                                {
                                    loop.ForecastedImplementation = DateTime.ParseExact(row[mappedColumnName].ToString().Trim(), IMPORT_DATE_FORMAT, null);
                                }
                                catch
                                {
                                    loop.ForecastedImplementation = new DateTime();
                                }
                            }
                        }
                    }
                }

                BeaconLogger.post("New loop name: " + LoopUtility.GetName(loop));
                // The unit is found from area and unit number with the PlantName the new Loop
                // holds. A null result leaves PlantName and UnitName unset.
                loop.Unit = MELRADEXDatabaseInterface.GetUnit(loop.PlantName, loop.AreaName, loop.UnitNumber);
                if (loop.Unit != null)
                {
                    // The sheet has no plant column: plant and unit names come from the unit found.
                    loop.PlantName = loop.Unit.PlantName;
                    loop.UnitName = loop.Unit.UnitName;
                }
                // The row is reserved whether or not a unit was found, and the second argument is
                // true for every imported row.
                dest.AddReservation(loop, true);
            }
        }

        /// <summary>
        /// Reads each non-blank row's values as plain strings, finds the panel and strip by name,
        /// and adds a row to the destination's grid through addRev, filling its cells by column
        /// name. A row whose panel or strip is not found is logged and skipped. At the end, a
        /// warning reports how many rows were added when that count differs from the sheet's row
        /// count.
        /// </summary>
        void importPanelStripRevisions()
        {
            PanelStripRevisionReservationUserControl dest = (PanelStripRevisionReservationUserControl)destination;

            PanelStripRevisionReservationUserControl.RevType revisionType = PanelStripRevisionReservationUserControl.RevType.Soft;
            // Counts all rows, blank ones included. A sheet of 10 rows with 2 blank and the other
            // 8 imported still shows "Only 8 of 10 imported".
            int origRowCount = loadedData.Rows.Count;
            int actualRowCount = 0;


            foreach (DataRow row in loadedData.Rows)
            {
                bool isEmptyRow = false;
                foreach (Object obj in row.ItemArray)
                {
                    if (obj.ToString().Trim().Length > 0)
                    {
                        isEmptyRow = true;
                    }
                }

                if (isEmptyRow == false)
                {
                    continue;
                }

                //information contained in the worksheet
                string panelName = "";
                string stripName = "";
                string category = "";
                // Dates are kept as text and copied to the grid unparsed, unlike in the loop and
                // tag imports.
                string ifcDateStr = "";
                string constructionDateStr = "";
                string asbuiltDateStr = "";
                string jobNumber = "";
                string melradexUserName = "";
                string project = "";
                string comment = "";
                // Reset at the start of each row, so a row without a SOFT or HARD cell does not
                // inherit the previous row's type.
                revisionType = PanelStripRevisionReservationUserControl.RevType.Soft;
                string revisionProject = string.Empty;

                //for each horizonatal column in the header, figure out what value we should be reading
                //from the worksheet and translate that string to be mapped onto a variable that
                //we are aware of
                foreach (System.Windows.Forms.Control potentialCombo in columnConfigPanel.Controls)
                {
                    if (potentialCombo is System.Windows.Forms.ComboBox)
                    {
                        System.Windows.Forms.ComboBox combo = (System.Windows.Forms.ComboBox)potentialCombo;
                        string mappedColumnName = (string)combo.Items[combo.SelectedIndex];

                        if (mappedColumnName.Equals("Ignore This Column"))
                        {
                            continue;
                        }

                        //Cyle through the items in the combo box, and find the dest for
                        //the data in this palape.
                        if (combo.Name.Equals(PANELNAME_COLUMN_SELECTOR))
                        {
                            panelName = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(STRIPNAME_COLUMN_SELECTOR))
                        {
                            stripName = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(CATEGORY_COLUMN_SELECTOR))
                        {
                            category = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(IFCDATE_COLUMN_SELECTOR))
                        {
                            ifcDateStr = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(CONSTRUCTIONDATE_COLUMN_SELECTOR))
                        {
                            constructionDateStr = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(ASBUILT_COLUMN_SELECTOR))
                        {
                            asbuiltDateStr = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(ImportForm.JOBNUMBER_COLUMN_SELECTOR))
                        {
                            jobNumber = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(ImportForm.REQUESTOR_COLUMN_SELECTOR))
                        {
                            // Requestor and MELRADEX User both write here, so whichever selector comes
                            // later in panel order wins. No user lookup or creation happens for
                            // panel/strip rows.
                            melradexUserName = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(ImportForm.SPIUSER_COLUMN_SELECTOR))
                        {
                            melradexUserName = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(PROJECT_COLUMN_SELECTOR))
                        {
                            project = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(COMMENT_COLUMN_SELECTOR))
                        {
                            comment = row[mappedColumnName].ToString().Trim();
                        }
                        else if (combo.Name.Equals(REVISION_COLUMN_SELECTOR))
                        {
                            // Same SOFT/HARD rule, mapped to RevType.Soft and RevType.Hard; any
                            // other text stays as revisionProject with type Soft.
                            revisionProject = row[mappedColumnName].ToString().Trim();
                            //our type files are text strings instead, so convert this here
                            if (revisionProject.ToUpper().Equals("SOFT"))
                            {
                                revisionType = PanelStripRevisionReservationUserControl.RevType.Soft;
                                revisionProject = string.Empty;
                            }
                            if (revisionProject.ToUpper().Equals("HARD"))
                            {
                                revisionType = PanelStripRevisionReservationUserControl.RevType.Hard;
                                revisionProject = string.Empty;
                            }
                        }
                    }
                }

                //try to find this panel and strip both by name
                WiringPanel panel = InformationUtility.getPanelByName(panelName);
                Strip strip = InformationUtility.getStripByName(stripName);

                // Both lookups must succeed; otherwise nothing is added and the row appears only
                // in the log.
                if (panel != null && strip != null)
                {


                    //add our row
                    DataGridViewRow newRow = dest.addRev(panel.MELRADEXPanelID, strip.MELRADEXStripID, revisionType, revisionProject);

                    //and fill it in, just do it manually, so we can do special conversions as we go
                    newRow.Cells["PanelNameCol"].Value = panelName;
                    // The cell keys are column names of the destination's grid. A key that names
                    // no column there makes the indexer throw, and the click handler then reports
                    // the whole import as failed, with earlier rows already added.
                    newRow.Cells["StripNameCol"].Value = stripName;
                    newRow.Cells["Category"].Value = category;
                    newRow.Cells["IFCDate"].Value = ifcDateStr;
                    newRow.Cells["ConstructionDate"].Value = constructionDateStr;
                    newRow.Cells["AsBuiltDate"].Value = asbuiltDateStr;
                    newRow.Cells["JobNumber"].Value = jobNumber;
                    newRow.Cells["MELRADEXUser"].Value = melradexUserName;
                    newRow.Cells["ProjectCol"].Value = project;
                    newRow.Cells["Comment"].Value = comment;

                    // Only rows that reached addRev are counted, so skipped rows lower this count.
                    actualRowCount++;
                }
                else
                {
                    BeaconLogger.post("importForm::importPanelStripRevisions::UNable to find Panel (" + panelName + ") or strip (" + stripName + ")");
                }
            }
            // Compared against the full row count, so blank rows also trigger the warning. The
            // form still closes after it.
            if (actualRowCount != origRowCount)
            {
                System.Windows.Forms.MessageBox.Show("Warning: Only " + actualRowCount + " of " + origRowCount + " imported");
            }

        }


        #region auto code

        /// <summary>
        /// Disposes the designer's components container when disposing, then lets Form dispose the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grid fills the middle, columnConfigPanel runs along the top with
        /// two rows and the column styles that addColumnSelector indexes, and the Import button
        /// sits bottom right. The button's Click is wired to importDataButton_Click and the form's
        /// Load to ImportForm_Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportForm));
            this.importDataView = new System.Windows.Forms.DataGridView();
            this.columnConfigPanel = new System.Windows.Forms.TableLayoutPanel();
            this.importDataButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.importDataView)).BeginInit();
            this.SuspendLayout();
            // 
            // importDataView
            // 
            this.importDataView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.importDataView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.importDataView.Location = new System.Drawing.Point(12, 93);
            this.importDataView.Name = "importDataView";
            this.importDataView.Size = new System.Drawing.Size(931, 401);
            this.importDataView.TabIndex = 0;
            // 
            // columnConfigPanel
            // 
            this.columnConfigPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.columnConfigPanel.AutoScroll = true;
            this.columnConfigPanel.ColumnCount = 3;
            this.columnConfigPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.columnConfigPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.columnConfigPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.columnConfigPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.columnConfigPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.columnConfigPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.columnConfigPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.columnConfigPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.columnConfigPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.columnConfigPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.columnConfigPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.columnConfigPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.columnConfigPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.columnConfigPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.columnConfigPanel.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
            this.columnConfigPanel.Location = new System.Drawing.Point(12, 1);
            this.columnConfigPanel.Name = "columnConfigPanel";
            this.columnConfigPanel.RowCount = 2;
            this.columnConfigPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.columnConfigPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.columnConfigPanel.Size = new System.Drawing.Size(931, 75);
            this.columnConfigPanel.TabIndex = 1;
            // 
            // importDataButton
            // 
            this.importDataButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.importDataButton.Location = new System.Drawing.Point(868, 500);
            this.importDataButton.Name = "importDataButton";
            this.importDataButton.Size = new System.Drawing.Size(75, 23);
            this.importDataButton.TabIndex = 2;
            this.importDataButton.Text = "Import...";
            this.importDataButton.UseVisualStyleBackColor = true;
            this.importDataButton.Click += new System.EventHandler(this.importDataButton_Click);
            // 
            // ImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(955, 531);
            this.Controls.Add(this.importDataButton);
            this.Controls.Add(this.columnConfigPanel);
            this.Controls.Add(this.importDataView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ImportForm";
            this.Text = "Import Data";
            this.Load += new System.EventHandler(this.ImportForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.importDataView)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Runs the import routine for destination's type and closes the form on success. An
        /// exception from any row stops the routine, leaves the rows already added in the
        /// destination, and keeps the form open after the message. A destination of none of the
        /// four types imports nothing and the form simply closes.
        /// </summary>
        void importDataButton_Click(object sender, EventArgs e)
        {
            //cycle through the imported data in the grid
            //for each row, create a Loop and fill in all of the specified fields
            //with the relevent information to the specific command type

            try
            {

                if (destination is LoopRevisionManagmentUserControl)
                {
                    importLoopRevisions();
                }
                else if (destination is TagRevisionManagmentUserControl)
                {
                    importTagRevisions();
                }
                else if (destination is LoopReservationUserControl)
                {
                    importLoopNameReservations();
                }
                else if (destination is PanelStripRevisionReservationUserControl)
                {
                    importPanelStripRevisions();
                }

                //we should close this window once we are done
                this.Close();
            }
            catch (Exception ex)
            {
                BeaconLogger.post("Import was not successful due to " + ex.Message);
                // The dialog only points to the log; the exception text itself went to the log
                // line above.
                System.Windows.Forms.MessageBox.Show("Import was not successful. See the Beacon log for details.");
            }

        }

        #endregion
    }
}
