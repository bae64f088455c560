/*
 * Writes the rows of an Access table, read through OleDb, into copies of an Excel template using
 * the Open XML SDK, and splits long output across several numbered workbooks. SummaryReport picks
 * the database and template paths and opens one data reader. For each workbook it copies the
 * template and collects the template's defined names for the target worksheet. It then hands the
 * same reader and connection to SummaryReportSub, which writes rows until the reader runs out or a
 * row-count boundary is reached. A row's BeaconStatus picks a template row by defined name, and
 * that name's child names give each column's letter and cell style. Dates, revision text, page
 * headers and the logo come from the master sequence's configuration elements, with the Settings
 * hashtable as fallback. SummaryReport stores the master sequence in a field that
 * InsertReportStrings, ReplaceHeader and InsertLogo read later.
 */
using System;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
namespace ValteRen
{
    public class clsOutput
    {

        /// <summary>
        /// Raised for progress messages: start and end of the report, and every 100th output row.
        /// </summary>
        public delegate void StatusRefreshHandler(string message);
        public event StatusRefreshHandler StatusRefresh;

        /// <summary>
        /// Raises StatusRefresh only when at least one handler is attached, so calling it with no
        /// subscribers does nothing.
        /// </summary>
        protected void OnStatusRefresh(string message)
        {
            if (StatusRefresh != null)
            {
                StatusRefresh(message);
            }
        }
        /// <summary>
        /// Raised for data warnings, such as a row whose BeaconStatus is null.
        /// </summary>
        public delegate void StatusHandler(string message);
        public event StatusHandler Status;

        protected void OnStatus(string message)
        {
            if (Status != null)
            {
                Status(message);
            }
        }

        /// <summary>
        /// Marker value in the raw table. Each column of the raw table's first record that holds
        /// this exact text gets a warning row below the data.
        /// </summary>
        private const string sFailedQuery = "Failed Query";
        private const string sTypeSummaryReport = "summary report";

        /// <summary>
        /// Name of the sheet that HideChartSheet makes very hidden in every workbook after the
        /// first.
        /// </summary>
        private const string GRAPH_SHEET = "Chart_Action_Plan";

        /// <summary>
        /// These keys are looked up both as master sequence configuration elements and in Settings.
        /// InsertReportStrings also matches them as prefixes of defined names to find the cells
        /// that receive the values.
        /// </summary>
        public const string SETTINGS_LOGO_FILE = "ClientLogoFile";

        public const string SETTINGS_REPORT_DATE = "ReportDate";
        public const string SETTINGS_DATA_DATE = "ReportDataDate";
        public const string SETTINGS_REPORT_REVISION = "ReportRevisionNumber";
        public const string SETTINGS_REVISION_DESCRIPTION = "ReportRevisionDescription";
        public const string SETTINGS_RUN_DESCRIPTION = "ReportRunDescription";

        /// <summary>
        /// Column letter used for the failed-query warning rows.
        /// </summary>
        private const string alphabet_a = "A";
        /// <summary>
        /// Serves as the 26 digits of the base-26 column numbering in valueOfExcelColumn and
        /// excelColumnFromValue. A letter's index plus one is its digit value.
        /// </summary>
        private const string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        private string logo_file = string.Empty;

        /// <summary>
        /// These values live on the instance and are reused across calls. Once InsertReportStrings
        /// fills one, it is only replaced by a non-null override value from the master sequence.
        /// </summary>
        private string report_date = string.Empty;
        private string data_date = string.Empty;
        private string report_revision = string.Empty;
        private string revision_description = string.Empty;
        private string run_description = string.Empty;

        /// <summary>
        /// Whenever the current output row number is a multiple of this count, SummaryReportSub
        /// stops and SummaryReport starts a new workbook. The shared reader resumes at the next
        /// record.
        /// </summary>
        private const int MEMORYRESET_ROWCOUNT = 60000;

        /// <summary>
        /// Supplies the database file, source and raw table names, output and template spreadsheet
        /// names, target worksheet, first data row and the report rows that map statuses to defined
        /// names.
        /// </summary>
        public clsOutputElement outputelement;
        public string sError = "";
        /// <summary>
        /// Folder that receives the numbered workbooks. When statusRefresh is false it is also
        /// where the database file is looked for.
        /// </summary>
        public string FileOutputLocation = "";
        public string TemplateOutputLocation = "";

        /// <summary>
        /// Fallback values keyed by the SETTINGS_* constants. Lookups call ToString on the entry,
        /// so any key that is actually consulted must be present; a missing key makes the lookup
        /// throw.
        /// </summary>
        public Hashtable Settings;

        public const string OUTPUT_FILE_NAME_LEXICAL = "OutputFileName";
        public const string OUTPUT_DB_FILE_NAME_LEXICAL = "OutputDBFileName";
        public const string OUTPUT_TEMPLATE_FILEPATH = "TemplateFilepath";

        /// <summary>
        /// Set on each SummaryReport call, possibly to null. A null value makes every lookup below
        /// fall back to Settings.
        /// </summary>
        private clsMasterSequence clsmastersequence;

        /// <summary>
        /// If the configured output location cannot be obtained, the application's startup folder
        /// is used instead, so construction itself does not fail on that.
        /// </summary>
        public clsOutput()
        {
            try
            {
                FileOutputLocation = clsUtility.getFileOutputLocation();
            }
            catch
            {
                TagCheckerTool.BeaconLogger.post ("Using startup path for BQS engine output");
                FileOutputLocation = System.Windows.Forms.Application.StartupPath;
            }
            Settings = new Hashtable ();
        }

        /// <summary>
        /// Both the master sequence and the output element are cloned unconditionally, so neither
        /// may be null. Settings gets a shallow Hashtable copy, and event subscribers are not
        /// carried over.
        /// </summary>
        public clsOutput Clone()
        {
            return new clsOutput() {
                clsmastersequence = this.clsmastersequence.Clone(),
                data_date = this.data_date,
                FileOutputLocation = this.FileOutputLocation,
                logo_file = this.logo_file,
                outputelement = this.outputelement.Clone(),
                report_date = this.report_date,
                report_revision = this.report_revision,
                revision_description = this.revision_description,
                run_description = this.run_description,
                sError = this.sError,
                Settings = (Hashtable) this.Settings.Clone(),
                TemplateOutputLocation = this.TemplateOutputLocation
            };
        }

        /// <summary>
        /// Builds configuration elements with empty Value and Filter whose keys match the lookups
        /// in SummaryReport. One supplies a file-name prefix for the workbooks, one supplies a
        /// prefix for the copied database file, and the third is a template path.
        /// </summary>
        public static clsConfigurationElement createOutputFileNameLexicalElement()
        {
            return new clsConfigurationElement()
            {
                Key = OUTPUT_FILE_NAME_LEXICAL,
                Value = string.Empty,
                Filter = string.Empty
            };
        }

        public static clsConfigurationElement createOutputDBFileNameLexicalElement()
        {
            return new clsConfigurationElement()
            {
                Key = OUTPUT_DB_FILE_NAME_LEXICAL,
                Value = string.Empty,
                Filter = string.Empty
            };
        }

        public static clsConfigurationElement createOutputTemplateFilepathLexicalElement()
        {
            return new clsConfigurationElement()
            {
                Key = OUTPUT_TEMPLATE_FILEPATH,
                Value = string.Empty,
                Filter = string.Empty
            };
        }

        /// <summary>
        /// Doubles each closing bracket so the name can sit inside Access square-bracket quoting.
        /// For example, a]b becomes a]]b, which the query wraps as [a]]b].
        /// </summary>
        private static string EscapeIdentifier(object name)
        {
            return Convert.ToString(name).Replace("]", "]]");
        }

        /// <summary>
        /// Runs without a master sequence. No file-name prefix or database copy is applied, and
        /// every header value comes from Settings.
        /// </summary>
        public void SummaryReport(bool statusRefresh, bool addToExistingFile, bool includeHeaderUpdates)
        {

            this.SummaryReport(statusRefresh, addToExistingFile, includeHeaderUpdates, null);
        }
        public void SummaryReport(bool statusRefresh, bool addToExistingFile, bool includeHeaderUpdates, clsMasterSequence clsmastersequence)
        {
            this.clsmastersequence = clsmastersequence;
            // One timestamp in yyyyMMdd_HHmm form is shared by all workbooks of this run, so they
            // differ only in their trailing index.
            DateTime currenttime = DateTime.Now;
            string strDateTime = currenttime.ToString("yyyyMMdd_HHmm");

            string connectionString;

            // With statusRefresh, the output and template folders are re-read from the utility
            // settings. Without it, the FileOutputLocation and TemplateOutputLocation already on
            // the instance are used as they stand.
            if (statusRefresh)
            {
                connectionString = clsGlobal.PrependFolder(clsUtility.getFileOutputLocation(), this.outputelement.Database);

                FileOutputLocation = clsUtility.getFileOutputLocation();
                TemplateOutputLocation = clsUtility.getTemplateLocation(this.clsmastersequence);
            }
            else
            {
                connectionString = clsGlobal.PrependFolder(FileOutputLocation, this.outputelement.Database);
            }
            
            // The connection string is the Access provider prefix followed by the full database
            // path. The connection stays open across all workbook passes because the reader
            // depends on it.
            OleDbConnection con = new OleDbConnection(clsAuditQueries.sConnectionStringAccess + connectionString);
            clsAccess.OpenWithLog(con, "clsOutput::SummaryReport", false);
            string query;

            OleDbCommand cmd;
            OleDbDataReader datareaderSummary;
            
            // The sorted query is tried first. If it throws, for instance when the table has no
            // BeaconLineNumber column, the same table is read in whatever order the provider
            // returns.
            try
            {
                query = "select * from [" + EscapeIdentifier(this.outputelement.Table) + "] order by [BeaconLineNumber]";
                cmd = new OleDbCommand(query, con);
                datareaderSummary = cmd.ExecuteReader();

            }
            catch (System.Exception nosorterr)
            {
                //no BeaconLineNumber -> no order by
                query = "select * from [" + EscapeIdentifier(this.outputelement.Table) + "]";
                cmd = new OleDbCommand(query, con);
                datareaderSummary = cmd.ExecuteReader();

            }

            // First spreadsheet row for data. int.Parse throws if this setting is not a whole
            // number.
            int currentRow = int.Parse(this.outputelement.SpreadsheetFirstRowYesReport);
            // Zero-based count of workbooks written so far. It becomes the 1-based suffix of the
            // file name and tells SummaryReportSub whether this is a later workbook.
            int iWorkbookindex = 0;

            bool finished = false;
            // Each pass writes one workbook. The pass ends when SummaryReportSub reports that the
            // reader was exhausted rather than stopped at a boundary.
            while (!finished)
            {
                if (statusRefresh) { OnStatusRefresh("Construction of Summary Report begins"); }

                string partialfileoutput = "";

                // The file name is the optional prefix, then the first dot-separated part, the
                // timestamp and the 1-based index, then the remaining parts. With prefix X,
                // Summary.xlsx and index 0 this gives XSummary_<stamp>_1.xlsx; a.b.xlsx becomes
                // a_<stamp>_1.b.xlsx.
                clsConfigurationElement outputFileNameLexicalElement = clsmastersequence != null ? clsmastersequence.getConfigurationElement(OUTPUT_FILE_NAME_LEXICAL, string.Empty) : null;
                if (outputFileNameLexicalElement != null)
                {
                    partialfileoutput += outputFileNameLexicalElement.getValue().ToString();
                 }

                string[] fileparts = outputelement.ReportSpreadsheet.Split('.');
                bool first = false;
                foreach (string filepart in fileparts)
                {
                    if (!first)
                    {
                        partialfileoutput += filepart + "_" + strDateTime + "_" + (iWorkbookindex + 1);
                        first = true;
                    }
                    else { partialfileoutput += "." + filepart; }
                }

                string destinationfile = clsGlobal.PrependFolder(FileOutputLocation, partialfileoutput);

                string templatespreadsheet = clsGlobal.PrependFolder(TemplateOutputLocation, this.outputelement.TemplateSpreadsheet);

                // When addToExistingFile is true, nothing is copied, so a file with this
                // timestamped name must already exist for SummaryReportSub to open. Otherwise the
                // template overwrites the destination, and any copy failure is rethrown with the
                // original message appended.
                if (!addToExistingFile)
                {
                    try
                    {
                        File.Create(destinationfile).Close();
                        File.Copy(templatespreadsheet, destinationfile, true);
                    }
                    catch (System.Exception cant) 
                    {
                        throw new System.Exception("Template cannot be copied:" + cant.Message);
                    }
                }

                // Alldefinednames holds every defined name that refers to the target worksheet.
                // templaterowdefinednames keeps only those whose name equals a report row's
                // DefinedName. Hashtable.Add throws if two report rows name the same defined name.
                ArrayList Alldefinednames = new ArrayList();
                Hashtable templaterowdefinednames = new Hashtable();
                // Defined names are read from the template, not the destination. This is valid
                // because the destination starts as a copy of it.
                using (SpreadsheetDocument document = SpreadsheetDocument.Open(templatespreadsheet, true))
                {
                    string sSheet = "";
                    WorkbookPart workbookpartReport = document.WorkbookPart;
                    Sheets sheetsReport = workbookpartReport.Workbook.Sheets;
                    // Names are compared after trimming. If no sheet matches, sSheet stays empty
                    // and only defined names with nothing before the ! pass the filter below.
                    foreach (Sheet sheetReport in sheetsReport)
                    {
                        if (((string)sheetReport.Name).ToString().Trim().Equals(this.outputelement.Worksheet.ToString().Trim()))
                        {
                            sSheet = (string)(sheetReport.Name);
                            break;
                        }
                    }
                    // GetFirstChild returns null when the template has no defined names, which
                    // makes this foreach throw. The template therefore needs at least one.
                    foreach (DefinedName definedName in workbookpartReport.Workbook.GetFirstChild<DefinedNames>())
                    {
                        string definednamevalue = definedName.InnerText;
                        string[] worksheetsplit = definednamevalue.Split('!');
                        // The sheet part of a reference loses its quotes, so 'Action Plan'!$A$6
                        // yields Action Plan for the comparison.
                        definednamevalue = worksheetsplit[0].Replace ("'", "");
                        if (!sSheet.Equals(definednamevalue)) { continue; }

                        clsDefinedName dn = new clsDefinedName();

                        dn.ExtractComponents(definedName);
                        Alldefinednames.Add(dn);
                        foreach (clsReportRow reportrow in this.outputelement.ReportRow)
                        {
                            if (dn.name == reportrow.DefinedName)
                            {
                                templaterowdefinednames.Add(dn.name, dn);
                            }
                        }
                    }
                }
                // Every workbook after the first gets the chart sheet set to very hidden.
                if (iWorkbookindex > 0) { this.HideChartSheet(destinationfile); }
                // currentRow is passed by value and never updated by SummaryReportSub. Each later
                // workbook therefore starts one row below where the previous one started: with a
                // first row of 8, the second begins at 9 and the third at 10.
                if (iWorkbookindex > 0) { currentRow++; }
                finished = SummaryReportSub(currentRow, iWorkbookindex, datareaderSummary, templaterowdefinednames, Alldefinednames, destinationfile, con, includeHeaderUpdates);
                iWorkbookindex++;
                // Closes the connection only after the last workbook, because every earlier pass
                // still reads from it.
                if (finished)
                {
                    con.Close();
                    // DataSource is read after Close, so the database file path is still available
                    // for the copy below.
                    String sourcefile = con.DataSource;
                    con.Dispose();
                    GC.Collect();
                    try
                    {
                        // Waits five seconds after closing the connection and forcing a
                        // collection, before the database file is touched.
                        Thread.Sleep(5000);
                        clsConfigurationElement outputDBFileNameLexicalElement = clsmastersequence != null ? clsmastersequence.getConfigurationElement(OUTPUT_DB_FILE_NAME_LEXICAL, string.Empty) : null;
                        // The copy is made only when the prefix element exists and has a non-empty
                        // value. data.mdb with prefix Run1_ becomes Run1_data.mdb in the same
                        // folder, and any existing file of that name is deleted first.
                        if (outputDBFileNameLexicalElement != null && outputDBFileNameLexicalElement.getValue() != null && outputDBFileNameLexicalElement.getValue().ToString().Length > 0)
                        {
                            string newfile = Path.Combine(Path.GetDirectoryName(sourcefile), outputDBFileNameLexicalElement.getValue() + Path.GetFileNameWithoutExtension(sourcefile) + Path.GetExtension(sourcefile));
                            if (File.Exists(newfile)) { File.Delete(newfile); }
                            File.Copy(sourcefile, newfile);
                        }

                    }
                    catch (System.Exception moveerr) { MessageBox.Show("Could not rename .mdb file " + con.DataSource + " due to " + moveerr.Message); }
                }
            }






                // Raised whether or not statusRefresh was set, unlike the start message.
                OnStatusRefresh("Construction of Summary Report complete");
            }

        /// <summary>
        /// Very hidden means the sheet is not offered in Excel's own unhide list. It is left
        /// untouched if the workbook has no sheet of that name.
        /// </summary>
        private void HideChartSheet(string destFile)
        {
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(destFile, true))
            {
                WorkbookPart workbookpart = document.WorkbookPart;
                Sheet ws = FindWorksheetAsSheet(workbookpart, GRAPH_SHEET);
                if (ws != null)
                {
                    ws.State = SheetStateValues.VeryHidden;
                }
            }
        }

        /// <summary>
        /// Removes the chart sheet entry and its part together. It then deletes every defined name
        /// in the workbook, not only the chart's, and prunes the calculation chain before saving.
        /// </summary>
        private void RemoveChartSheet(string destFile)
        {
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(destFile, true))
            {
                WorkbookPart workbookpart = document.WorkbookPart;
                Sheet ws = FindWorksheetAsSheet(workbookpart, GRAPH_SHEET);
                WorksheetPart wsp = FindWorksheet(workbookpart, GRAPH_SHEET);

                if ((ws != null) && (wsp != null))
                {
                    ws.Remove();
                    workbookpart.DeletePart(wsp);

                    bool dirty = false;
                    // The outer loop repeats until a full scan removes nothing. This way the
                    // result does not depend on how far one inner pass gets after removing an
                    // element. The workbook must contain a DefinedNames element.
                    do
                    {
                        dirty = false;
                        DefinedName dn = (DefinedName)workbookpart.Workbook.GetFirstChild<DefinedNames>().FirstChild;
                        for (; dn != null; dn = (DefinedName)dn.NextSibling())
                        {
                            dn.Remove();
                            dirty = true;
                        }
                    } while (dirty);

                    CalculationChainPart calcChainPart = workbookpart.CalculationChainPart;
                    if (calcChainPart != null)
                    {
                        do
                        {
                            dirty = false;
                            for (CalculationCell cc = calcChainPart.CalculationChain.GetFirstChild<CalculationCell>(); cc != null; cc = (CalculationCell)cc.NextSibling())
                            {
                                Regex reg = new Regex("[IJKLMNOPQRS]6", RegexOptions.IgnoreCase);
                                if (!reg.IsMatch((string)cc.CellReference))
                                {
                                    cc.Remove();
                                    dirty = true;
                                }
                            }
                        } while (dirty);

                        // An empty calculation chain part is deleted rather than left in the
                        // package.
                        if (calcChainPart.CalculationChain.ChildElements.Count == 0)
                        {
                            workbookpart.DeletePart(calcChainPart);
                        }
                    }
                    workbookpart.Workbook.Save();
                }
            }
        }

        /// <summary>
        /// Returns the greatest endcolumn by ordinary string comparison, not column order, so S
        /// ranks above AB. It returns a when no name has a greater endcolumn.
        /// </summary>
        private string getLastColumn(ArrayList definedNames)
        {
            string endcolumnmax = "a";
            foreach (clsDefinedName dn in definedNames)
            {
                if (dn.endcolumn != null && dn.endcolumn.CompareTo(endcolumnmax) > 0)
                {
                    endcolumnmax = dn.endcolumn;
                }
            }
            return endcolumnmax;
        }

        /// <summary>
        /// Writes data rows starting at rowindex until the reader is exhausted or a row number is a
        /// multiple of MEMORYRESET_ROWCOUNT. The return value tells the caller whether all rows
        /// were written. A failed open is retried up to five times.
        /// </summary>
        private bool SummaryReportSub(int rowindex, int rowmultiplier, OleDbDataReader datareaderSummary,
            Hashtable templaterowdefinednames, ArrayList alldefinednames, string destFile, OleDbConnection con,
            bool includeHeaderUpdates)
        {
            // Set true as soon as the document opens. It is set back to false only at the row
            // boundary, so the return value is true exactly when the reader was exhausted.
            bool bSheetQueryChanged = false;
            bool reachedBoundary = false;
            int attempt = 0;
            // Only a failure before the document opens is retried. After the open, the catch below
            // rethrows. A boundary stop ends the loop after a single pass.
            while (attempt < 5 && !bSheetQueryChanged && !reachedBoundary)
            {
                try
                {
                    attempt++;
                    if (attempt > 1) { MessageBox.Show("Trying again:" + attempt); }
                    using (SpreadsheetDocument document = SpreadsheetDocument.Open(destFile, true))
                    {
                        bSheetQueryChanged = true;
                        WorkbookPart workbookpartReport = document.WorkbookPart;
                        // FindWorksheet returns null for an unknown sheet name, so the configured
                        // worksheet must exist in the workbook.
                        WorksheetPart worksheetpartReport = FindWorksheet(workbookpartReport, this.outputelement.Worksheet);

                        SheetData sheetdataReport = worksheetpartReport.Worksheet.GetFirstChild<SheetData>();

                        Stylesheet styleSheet = workbookpartReport.WorkbookStylesPart.Stylesheet;
                        // The template must have calculation properties. These flags make Excel
                        // recalculate every formula when it opens the file, since written values
                        // do not update cached formula results.
                        workbookpartReport.Workbook.CalculationProperties.ForceFullCalculation = true;
                        workbookpartReport.Workbook.CalculationProperties.FullCalculationOnLoad = true;

                        // Keyed by lowercased defined name, with the style index of the template
                        // cell at each name's start cell. Building it also adds two new cell
                        // formats to the stylesheet on every pass.
                        Hashtable stylesByDefinedNameHashTable = createStylesByDefinedNameHashTable(styleSheet, alldefinednames, worksheetpartReport.Worksheet);

                        // Row-style inheritance below applies only to columns that compare at or
                        // before this one.
                        string ColumnBeforeFormulas = getLastColumn(alldefinednames);

                        bool previousrowblank = false;
                        try
                        {
                            while (datareaderSummary.Read())
                            {
                                Row row = new Row();
                                row.RowIndex = (uint)rowindex;
                                // A null status writes nothing and raises a warning. The row index
                                // still advances, and any template row already at that index is
                                // left in place.
                                if (!(datareaderSummary["BeaconStatus"] is DBNull))
                                {
                                    // A status without a matching template row leaves
                                    // fieldDefinedName empty. No fields are then collected, and an
                                    // empty Row replaces whatever was at this index.
                                    clsDefinedName dn = (clsDefinedName)templaterowdefinednames[datareaderSummary["BeaconStatus"].ToString()];
                                    Hashtable fieldDefinedName = new Hashtable();
                                    if (dn != null) fieldDefinedName = dn.ChildDefinedNamesAsHashTable(alldefinednames);

                                    ArrayList fields = new ArrayList();
                                    ArrayList headers = new ArrayList();
                                    for (int i = 0; i < datareaderSummary.FieldCount; i++)
                                    {
                                        if (!(datareaderSummary[i] is DBNull))
                                        {
                                            // Column names are lowercased and stripped of spaces
                                            // before lookup, so Due Date is looked up as duedate.
                                            string definedname = datareaderSummary.GetName(i).ToLower().Replace(" ", "");
                                            string column = "";
                                            if (fieldDefinedName.ContainsKey (definedname)) {
                                                column = ((clsDefinedName)fieldDefinedName[definedname]).startcolumn;
                                            }
                                            if (!String.IsNullOrEmpty(column))
                                            {
                                                clsField field = new clsField();
                                                field.sName = column;
                                                field.sData = datareaderSummary[i].ToString();
                                                // Fields are kept in column order by insertion, with
                                                // headers as a parallel list. By
                                                // ColumnStringCompare, fields at B, AA and C end up
                                                // ordered B, C, AA. A field whose column equals an
                                                // existing one goes after it.
                                                if (fields.Count == 0)
                                                {
                                                    fields.Add(field);
                                                    headers.Add(datareaderSummary.GetName(i).Replace(" ", ""));
                                                }
                                                else
                                                {
                                                    bool addedField = false;
                                                    for (int j = 0; j < fields.Count && !addedField; j++)
                                                    {
                                                        clsField fieldInner = (clsField)fields[j];
                                                        if (ColumnStringCompare(field.sName, fieldInner.sName) < 0)
                                                        {
                                                            fields.Insert(j, field);
                                                            headers.Insert(j, datareaderSummary.GetName(i).Replace(" ", ""));
                                                            addedField = true;
                                                        }
                                                    }
                                                    if (!addedField) {
                                                        fields.Add(field);
                                                        headers.Add(datareaderSummary.GetName(i).Replace(" ", ""));
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    string lastcolumn = string.Empty;
                                    // Gap cells take this style, the first field's style, unless a
                                    // child defined name covers their column.
                                    UInt32Value lastStyleIndex = 0;
                                    for (int i = 0; i < fields.Count; i++)
                                    {
                                        clsField field = (clsField)fields[i];
                                        // New retrieval of field style based on DefinedName associations begins here:
                                        string definedName = dn.name + "." + (string)headers[i];

                                        UInt32Value styleIndex = styleByDefinedName(definedName, stylesByDefinedNameHashTable);
                                        if (i == 0) { lastStyleIndex = styleIndex; }
                                        Cell c = CreateTextCell(field.sName, rowindex, field.sData, styleIndex);
                                        // Text that looks numeric and contains no minus or plus
                                        // sign becomes a number cell with the text stored as is.
                                        // So 12.5 is written as a number, while -5 or 1E+3 stay
                                        // text.
                                        if (Microsoft.VisualBasic.Information.IsNumeric(field.sData) && !(field.sData.Contains("-") || field.sData.Contains("+"))) { c = CreateNumberCell(field.sName, rowindex, field.sData, styleIndex); }
                                        if (c.StyleIndex == null)
                                        {
                                            // This is a string comparison: with
                                            // ColumnBeforeFormulas S, column AA still counts as at
                                            // or before it.
                                            if (ColumnBeforeFormulas.CompareTo(field.sName) >= 0)
                                            {
                                                c.StyleIndex = row.StyleIndex;
                                            }

                                        }
                                        // Fills every column skipped since the previous field with
                                        // an empty cell, starting from A for the first field.
                                        // Field D with nothing before it gets A, B and C. Each gap
                                        // cell takes the style of a child defined name starting in
                                        // that column if one exists.
                                        ArrayList columnsInBetween = getColumnsBetween(lastcolumn, field.sName);
                                        foreach (string s in columnsInBetween)
                                        {
                                            UInt32Value styleIndexMask = lastStyleIndex;
                                            foreach (clsDefinedName maskDefinedName in alldefinednames)
                                            {
                                                try
                                                {
                                                    if (maskDefinedName.name.StartsWith(dn.name + ".") && maskDefinedName.startcolumn.Equals(s))
                                                    {
                                                        styleIndexMask = styleByDefinedName(maskDefinedName.name, stylesByDefinedNameHashTable);
                                                        break;
                                                    }
                                                }
                                                catch { }
                                            }
                                            Cell cellBetween = CreateTextCell(s, rowindex, "", styleIndexMask);
                                            row.AppendChild(cellBetween);
                                        }

                                        row.AppendChild(c);
                                        lastcolumn = field.sName;
                                    }

                                    previousrowblank = false;
                                    // Any existing template row at this index is dropped first, so
                                    // the sheet never holds two rows with the same index. The new
                                    // row is appended at the end of SheetData.
                                    removeSheetRow(ref sheetdataReport, rowindex);
                                    sheetdataReport.AppendChild(row);
                                }
                                else
                                {
                                    //if selected from a blank row
                                    OnStatus("Output::SummaryReport - Unexpected null BeaconStatus encountered in summary report data.");
                                }

                                if (rowindex % 100 == 0)
                                {
                                    OnStatusRefresh("output row " + rowindex);
                                }

                                // At the boundary the flag is left false for this pass and
                                // rowindex is advanced, so the row just written is kept.
                                if (rowindex % MEMORYRESET_ROWCOUNT  == 0)
                                {
                                    bSheetQueryChanged = false;
                                    reachedBoundary = true;
                                    rowindex++;
                                    break;
                                }

                                rowindex++;
                            }

                            // Drops template rows at or beyond the next unused index, which
                            // removes sample rows below the data. At a boundary the index was
                            // already advanced, so the last written row survives.
                            RemoveRemainingSheetRows(ref sheetdataReport, rowindex);
                        }
                        catch (System.Exception readErr)
                        {
                            // Read errors are logged with their stack trace and rethrown. Because
                            // the document was already open, the outer catch rethrows them again
                            // instead of retrying.
                            clsGlobal.LogPost(clsGlobal.LogCommonName(), "clsOutput::SummaryReportSub error: " + readErr.Message + "\r\n");
                            clsGlobal.LogPost(clsGlobal.LogCommonName(), "Stacktrace: " + readErr.StackTrace + "\r\n");
                            throw readErr;
                        }

                        // In later workbooks, rows 6 and 7 lose their values, and their formulas
                        // become one that yields empty text.
                        if (rowmultiplier > 0)
                        {
                            cleanSheetRow(ref sheetdataReport, 6);
                            cleanSheetRow(ref sheetdataReport, 7);
                        }

                        // Header strings and the logo are written on every pass when requested, so
                        // each workbook gets them.
                        if (includeHeaderUpdates) {
                            InsertReportStrings(workbookpartReport, alldefinednames);
                            InsertLogo(document);
                        }

                        // Write out the unprocessed queries
                        if (this.outputelement.RawTable != null && this.outputelement.RawTable.ToString().Length > 0)
                        {
                            string queryRaw = "select * from [" + EscapeIdentifier(this.outputelement.RawTable) + "]";
                            OleDbCommand cmdRaw = new OleDbCommand(queryRaw, con);
                            OleDbDataReader datareaderRaw = cmdRaw.ExecuteReader();
                            rowindex += 2;
                            if (datareaderRaw.Read())
                            {
                                for (int k = 0; k < datareaderRaw.FieldCount; k++)
                                {
                                    if (!(datareaderRaw[k] is DBNull) && datareaderRaw[k].ToString() == sFailedQuery)
                                    {
                                        string warningMessage = "Error: data could not be read for " + datareaderRaw.GetName(k);
                                        Row row = new Row();
                                        row.RowIndex = (uint)rowindex;
                                        // Warning cells get no style index, so they use the
                                        // sheet's default format.
                                        row.AppendChild(CreateTextCell(alphabet_a, rowindex, warningMessage, null));

                                        sheetdataReport.AppendChild(row);
                                        rowindex++;
                                    }
                                }
                            }
                            clsGlobal.CloseTable(ref datareaderRaw, ref cmdRaw);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Every failure shows its exception type in a message box before it is either
                    // rethrown or retried.
                    MessageBox.Show("Exception type is:" + ex.GetType().ToString());
                    if (bSheetQueryChanged || reachedBoundary || attempt >= 5) { throw; }
                }
            }

            return bSheetQueryChanged;
        }

        /// <summary>
        /// Each value first takes a non-null override from the master sequence, then falls back to
        /// Settings only if it is still empty. Run description is handled differently: it always
        /// takes the element's value when the element exists. Matching defined-name cells and page
        /// headers are then filled in.
        /// </summary>
        private void InsertReportStrings(WorkbookPart workbookpartReport, ArrayList alldefinednames)
        {
            clsConfigurationElement configurationElement_ReportDate = null;
            clsConfigurationElement configurationElement_DataDate = null;
            clsConfigurationElement configurationElement_ReportRevisionNumber = null;
            clsConfigurationElement configurationElement_ReportRevisionDescription = null;
            clsConfigurationElement configurationElement_ReportRunDescription = null;
            if (clsmastersequence != null)
            {
                configurationElement_ReportDate = clsmastersequence.getConfigurationElement(SETTINGS_REPORT_DATE, string.Empty);
                configurationElement_DataDate = clsmastersequence.getConfigurationElement(SETTINGS_DATA_DATE, string.Empty);
                configurationElement_ReportRevisionNumber = clsmastersequence.getConfigurationElement(SETTINGS_REPORT_REVISION, string.Empty);
                configurationElement_ReportRevisionDescription = clsmastersequence.getConfigurationElement(SETTINGS_REVISION_DESCRIPTION, string.Empty);
                configurationElement_ReportRunDescription = clsmastersequence.getConfigurationElement(SETTINGS_RUN_DESCRIPTION, string.Empty);
                if (configurationElement_ReportDate != null && configurationElement_ReportDate.OverrideValue != null)
                {
                    report_date = configurationElement_ReportDate.OverrideValue.ToString();
                }
                if (configurationElement_DataDate != null && configurationElement_DataDate.OverrideValue != null)
                {
                    data_date = configurationElement_DataDate.OverrideValue.ToString();
                }
                if (configurationElement_ReportRevisionNumber != null && configurationElement_ReportRevisionNumber.OverrideValue != null)
                {
                    report_revision = configurationElement_ReportRevisionNumber.OverrideValue.ToString();
                }
                if (configurationElement_ReportRevisionDescription != null && configurationElement_ReportRevisionDescription.OverrideValue != null)
                {
                    revision_description = configurationElement_ReportRevisionDescription.OverrideValue.ToString();
                }
                if (configurationElement_ReportRunDescription != null && configurationElement_ReportRunDescription.OverrideValue != null)
                {
                    run_description = configurationElement_ReportRunDescription.OverrideValue.ToString();
                }
            }
            if (report_date.Equals(string.Empty))
            {
                report_date = Settings[SETTINGS_REPORT_DATE].ToString();
            }
            if (data_date.Equals(string.Empty))
            {
                data_date = Settings[SETTINGS_DATA_DATE].ToString();
            }
            if (report_revision.Equals(string.Empty))
            {
                report_revision = Settings[SETTINGS_REPORT_REVISION].ToString();
            }
            if (revision_description.Equals(string.Empty))
            {
                revision_description = Settings[SETTINGS_REVISION_DESCRIPTION].ToString();
            }
            if (configurationElement_ReportRunDescription == null)
            {
                run_description = Settings[SETTINGS_RUN_DESCRIPTION].ToString();
            }
            else
            {
                run_description = configurationElement_ReportRunDescription.getValue();
            }
            foreach (clsDefinedName dn in alldefinednames)
            {
                // A date that fails to parse leaves MinValue, which is replaced by the current
                // time. The cell then reads DATED or DATASET REPRESENTS followed by the
                // upper-cased month abbreviation, day and year.
                DateTime dt = DateTime.Now;
                string dv = string.Empty;
                if (dn.name.StartsWith(SETTINGS_REPORT_DATE))
                {
                    DateTime.TryParse(report_date, out dt);
                    if (dt.Equals(DateTime.MinValue))
                    {
                        dt = DateTime.Now;
                    }
                    dv = "DATED " + dt.ToString("MMM dd, yyyy").ToUpper();
                }
                else if (dn.name.StartsWith(SETTINGS_DATA_DATE))
                {
                    DateTime.TryParse(data_date, out dt);
                    if (dt.Equals(DateTime.MinValue))
                    {
                        dt = DateTime.Now;
                    }
                    dv = "DATASET REPRESENTS " + dt.ToString("MMM dd, yyyy").ToUpper();
                }
                else if (dn.name.StartsWith(SETTINGS_REPORT_REVISION))
                {
                    dv = report_revision;
                }
                else if (dn.name.StartsWith(SETTINGS_REVISION_DESCRIPTION))
                {
                    dv = revision_description;
                }
                else if (dn.name.StartsWith(SETTINGS_RUN_DESCRIPTION))
                {
                    dv = run_description;
                }

                // Names that match no key, or whose value is empty, are skipped. A non-numeric or
                // zero start row also skips the name.
                if (!string.IsNullOrEmpty(dv))
                {
                    int row = 0;
                    int.TryParse(dn.startrow, out row);
                    if (row > 0)
                    {
                        // The template must already have a cell at the name's start position,
                        // because GetCell returns null for a missing cell and the next line sets
                        // properties on it.
                        WorksheetPart wspReport = FindWorksheet(workbookpartReport, dn.worksheet);
                        Cell c = GetCell(wspReport.Worksheet, dn.startcolumn, (uint)row);
                        c.DataType = CellValues.InlineString;
                        c.InlineString = new InlineString(new DocumentFormat.OpenXml.Spreadsheet.Text(dv));
                    }
                }
            }
            // Header placeholders are replaced in every worksheet of the workbook, not only the
            // report sheet.
            foreach (WorksheetPart ws in workbookpartReport.WorksheetParts)
            {
                Worksheet worksheet = ws.Worksheet;
                foreach (HeaderFooter hf in worksheet.Descendants<HeaderFooter>())
                {
                    if (hf.OddHeader != null)
                    {
                        hf.OddHeader.Text = ReplaceHeader(hf.OddHeader.Text);
                    }
                    if (hf.EvenHeader != null)
                    {
                        hf.EvenHeader.Text = ReplaceHeader(hf.EvenHeader.Text);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike InsertReportStrings, this takes each element's value, not its override, and falls
        /// back to Settings only when the element itself is missing. Dates keep the month
        /// abbreviation's normal case. For example, with revision 3, [ReportRevisionNumber] becomes
        /// 3 and unknown placeholders are left as they are.
        /// </summary>
        private string ReplaceHeader(string header)
        {
            string reportDate = string.Empty;
            string dataDate = string.Empty;
            string reportRevision = string.Empty;
            string revisionDescription = string.Empty;
            string runDescription = string.Empty;
            clsConfigurationElement configurationElement_ReportDate = null;
            clsConfigurationElement configurationElement_DataDate = null;
            clsConfigurationElement configurationElement_ReportRevisionNumber = null;
            clsConfigurationElement configurationElement_ReportRevisionDescription = null;
            clsConfigurationElement configurationElement_ReportRunDescription = null;
            if (clsmastersequence != null)
            {
                configurationElement_ReportDate = clsmastersequence.getConfigurationElement(SETTINGS_REPORT_DATE, string.Empty);
                configurationElement_DataDate = clsmastersequence.getConfigurationElement(SETTINGS_DATA_DATE, string.Empty);
                configurationElement_ReportRevisionNumber = clsmastersequence.getConfigurationElement(SETTINGS_REPORT_REVISION, string.Empty);
                configurationElement_ReportRevisionDescription = clsmastersequence.getConfigurationElement(SETTINGS_REVISION_DESCRIPTION, string.Empty);
                configurationElement_ReportRunDescription = clsmastersequence.getConfigurationElement(SETTINGS_RUN_DESCRIPTION, string.Empty);
            }
            if (configurationElement_ReportDate == null)
            {
                reportDate = Settings[SETTINGS_REPORT_DATE].ToString();
            }
            else
            {
                reportDate = configurationElement_ReportDate.getValue();
            }
            if (configurationElement_DataDate == null)
            {
                dataDate = Settings[SETTINGS_DATA_DATE].ToString();
            }
            else
            {
                dataDate = configurationElement_DataDate.getValue();
            }
            if (configurationElement_ReportRevisionNumber == null)
            {
                reportRevision = Settings[SETTINGS_REPORT_REVISION].ToString();
            }
            else
            {
                reportRevision = configurationElement_ReportRevisionNumber.getValue();
            }
            if (configurationElement_ReportRevisionDescription == null)
            {
                revisionDescription = Settings[SETTINGS_REVISION_DESCRIPTION].ToString();
            }
            else
            {
                revisionDescription = configurationElement_ReportRevisionDescription.getValue();
            }
            if (configurationElement_ReportRunDescription == null)
            {
                runDescription = Settings[SETTINGS_RUN_DESCRIPTION].ToString();
            }
            else
            {
                runDescription = configurationElement_ReportRunDescription.getValue();
            }

            string stemp = header;
            DateTime dt = DateTime.Now;
            DateTime.TryParse(reportDate, out dt);
            if (dt.Equals(DateTime.MinValue))
            {
                dt = DateTime.Now;
            }
            stemp = stemp.Replace("[ReportDate]", dt.ToString("MMM dd, yyyy"));
            dt = DateTime.Now;
            DateTime.TryParse(dataDate, out dt);
            if (dt.Equals(DateTime.MinValue))
            {
                dt = DateTime.Now;
            }
            stemp = stemp.Replace("[ReportDataDate]", dt.ToString("MMM dd, yyyy"));
            stemp = stemp.Replace("[ReportRevisionNumber]", reportRevision);
            stemp = stemp.Replace("[ReportRevisionDescription]", revisionDescription);
            stemp = stemp.Replace("[ReportRunDescription]", runDescription);

            return stemp;
        }

        /// <summary>
        /// Header and footer pictures live in VML drawing parts. For each such part on every sheet,
        /// the data of its first image is replaced with the logo file's bytes. Nothing changes when
        /// the logo path is empty or the file does not exist.
        /// </summary>
        private void InsertLogo(SpreadsheetDocument document)
        {
            string logo = string.Empty;
            clsConfigurationElement configurationElement_ClientLogoFile = null;
            if (clsmastersequence != null)
            {
                configurationElement_ClientLogoFile = clsmastersequence.getConfigurationElement(SETTINGS_LOGO_FILE, string.Empty);
            }
            if (configurationElement_ClientLogoFile == null)
            {
                logo = Settings[SETTINGS_LOGO_FILE].ToString();
            }
            else
            {
                logo = configurationElement_ClientLogoFile.getValue();
            }
            if (!string.IsNullOrEmpty(logo) && File.Exists(logo))
            {
                foreach (WorksheetPart worksheetPart in document.WorkbookPart.GetPartsOfType<WorksheetPart>())
                {
                    Worksheet worksheet = worksheetPart.Worksheet;
                    foreach (VmlDrawingPart vmlDrawingPart in worksheetPart.VmlDrawingParts)
                    {
                        foreach (ImagePart imagePart in vmlDrawingPart.ImageParts)
                        {
                            using (FileStream stream = new FileStream(logo, FileMode.Open))
                            {
                                imagePart.FeedData(stream);
                            }
                            break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Returns the columns strictly between start and end. An empty start means the range
        /// begins at A, with A included unless end is A. For example, empty and D give A, B, C; B
        /// and E give C, D; empty and A give nothing.
        /// </summary>
        public static ArrayList getColumnsBetween(string start, string end)
        {
            ArrayList columnsInBetween = new ArrayList();
            if (start.Length == 0 && !end.Equals("A"))
            {
                start = "A";
                columnsInBetween.Add("A");
            }
            int startValue = valueOfExcelColumn(start);
            int endValue = valueOfExcelColumn(end);
            while (startValue + 1 < endValue)
            {
                startValue++;
                columnsInBetween.Add(excelColumnFromValue(startValue));
            }
            return columnsInBetween;
        }

        /// <summary>
        /// Reads the letters as a bijective base-26 number where A is 1 and Z is 26: AA is 1 times
        /// 26 plus 1, which is 27. Only upper-case letters count; any other character adds nothing.
        /// </summary>
        public static int valueOfExcelColumn(string col)
        {
            if (Convert.ToInt32(col.Length) == 0)
            {
                return 0;
            }
            else
            {
                // start at length of the string minus 1 for our exponent

                int returnvalue = 0;
                int exponent = col.Length - 1;
                char charat;

                // loop through each character
                foreach (char c in col)
                {
                    charat = c;

                    // get the position in the alphabet, where A equals 1 (rather than 0), times 26 to the power of the exponent
                    // to give us our value
                    returnvalue += (Convert.ToInt32(alphabet.IndexOf(charat) + 1) * Convert.ToInt32(Math.Pow(Convert.ToDouble(alphabet.Length), Convert.ToDouble(exponent))));
                    exponent -= 1;
                }

                return returnvalue;
            }
        }

        /// <summary>
        /// Math.Log gives the number of digits to try, and extra iterations are skipped once value
        /// reaches zero. For 700: 700 mod 26 is 24, giving X, which leaves 676. Then 676 mod 676 is
        /// 0, which divided by 26 stays 0 and maps to Z. The result is ZX.
        /// </summary>
        public static string excelColumnFromValue(int value)
        {
            string returnValue = string.Empty;
            // generate a letter for each iteration.
            int position = Convert.ToInt32(Math.Log(Convert.ToDouble(value), Convert.ToDouble(alphabet.Length)));

            for (int current = 0; current <= position; current++)
            {
                if (value > 0)
                {
                    int totalInMagnitude = Convert.ToInt32(Math.Pow(Convert.ToDouble(alphabet.Length), Convert.ToDouble(current + 1)));
                    int remainder = value % totalInMagnitude;
                    remainder /= Convert.ToInt32(Math.Pow(Convert.ToDouble(alphabet.Length), Convert.ToDouble(current)));
                    //if 0 then Z!
                    if (remainder == 0) { remainder = alphabet.Length; }
                    returnValue = returnValue.Insert(0, alphabet[remainder - 1].ToString());
                    value -= remainder * Convert.ToInt32(Math.Pow(Convert.ToDouble(alphabet.Length), Convert.ToDouble(current)));
                }

            }
            return returnValue;
        }

        /// <summary>
        /// Only the first row with this index is changed. Each cell loses its value, and any
        /// formula becomes one that yields empty text, so dependent formulas see blanks.
        /// </summary>
        private void cleanSheetRow(ref SheetData sheetdataReport, int rowindex)
        {
            Row rowFound = null;
            foreach (Row r in sheetdataReport.ChildElements)
            {
                if (r.RowIndex == rowindex)
                {
                    rowFound = r;
                    break;
                }
            }
            if (rowFound != null)
            {
                foreach (Cell c in rowFound.ChildElements)
                {
                    c.CellValue = new CellValue("");
                    if (c.CellFormula != null)
                    {
                        c.CellFormula = new CellFormula("\"\"");
                    }
                }
            }
        }

        /// <summary>
        /// Removes at most one row, the first with this index; it does nothing if there is none.
        /// </summary>
        private void removeSheetRow(ref SheetData sheetdataReport, int rowindex)
        {
            Row rowFound = null;
            foreach (Row r in sheetdataReport.ChildElements)
            {
                if (r.RowIndex == rowindex)
                {
                    rowFound = r;
                    break;
                }
            }
            if (rowFound != null)
            {
                sheetdataReport.RemoveChild(rowFound);
            }
        }

        /// <summary>
        /// Matching rows are collected first and removed afterwards, so the child list is not
        /// changed while it is being enumerated.
        /// </summary>
        private void RemoveRemainingSheetRows(ref SheetData sheetdataReport, int row)
        {
            List<Row> removeRows = new List<Row>();
            using (IEnumerator<OpenXmlElement> i = sheetdataReport.ChildElements.GetEnumerator())
            {
                while (i.MoveNext())
                {
                    Row r = (Row)i.Current;
                    if (r.RowIndex >= row)
                    {
                        removeRows.Add(r);
                    }
                }
            }
            foreach (Row r in removeRows)
            {
                Row removeRow = r;
                sheetdataReport.RemoveChild(removeRow);
            }
        }

        /// <summary>
        /// Keys are lowercased defined names mapped to the template cell's style index. A name
        /// whose cell is missing maps to null. Any failure in the try, including a duplicate name,
        /// is rethrown as a row-parsing error.
        /// </summary>
        private Hashtable createStylesByDefinedNameHashTable(Stylesheet styleSheet, ArrayList alldefinednames, Worksheet worksheet)
        {
            uint style1 = this.style1(styleSheet);
            uint style2 = this.style2(styleSheet);

            Hashtable styleHashTable = new Hashtable();
            foreach (clsDefinedName dn in alldefinednames)
            {
                try
                {
                    Cell cell = GetCell(worksheet, dn.startcolumn, (uint)Convert.ToInt32(dn.startrow, 10));

                    if (cell != null)
                    {
                        styleHashTable.Add(dn.name.ToLower(), cell.StyleIndex);
                    }
                    else {
                        styleHashTable.Add(dn.name.ToLower(), null);
                    }

                }
                catch { throw new Exception("Cannot parse row value of " + dn.startrow); }
            }
            return styleHashTable;
        }

        /// <summary>
        /// An unknown name gives style 0, the workbook's default format. A known name whose
        /// template cell was missing gives null, so the cell is written without a style attribute.
        /// </summary>
        private UInt32Value styleByDefinedName(string dn, Hashtable styleHashTable)
        {
            if (styleHashTable.ContainsKey(dn.ToLower()))
            {
                if (styleHashTable[dn.ToLower()] == null) { return null; }
                return (UInt32Value) styleHashTable[dn.ToLower()];
            }
            return (uint)0;
        }

        /// <summary>
        /// Orders columns the way Excel lays them out: a shorter name sorts first, and names of
        /// equal length compare case-insensitively. For example, Z comes before AA.
        /// </summary>
        private int ColumnStringCompare(string column1, string column2)
        {
            if (column1.Length == column2.Length)
            {
                return string.Compare(column1, column2, true);
            }
            else if (column1.Length < column2.Length)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Returns the start column of the first defined name ending in a dot followed by the
        /// space-stripped, lowercased name, or an empty string if none matches.
        /// </summary>
        private string DefinedNameColumn(ArrayList definednames, string name)
        {
            for (int i = 0; i < definednames.Count; i++)
            {
                clsDefinedName dn = (clsDefinedName)definednames[i];
                if (dn.name.ToLower().EndsWith("." + (name.ToLower()).Replace (" ",""))) { return dn.startcolumn;  }
            }
            return "";
        }

        /// <summary>
        /// Sheet names are matched exactly and case-sensitively. Returns null when no sheet has
        /// this name.
        /// </summary>
        private WorksheetPart FindWorksheet(WorkbookPart workbookpart, string name)
        {
            foreach (Sheet sheet in workbookpart.Workbook.Descendants<Sheet>())
            {
                if ((string)sheet.Name == name)
                    return (WorksheetPart)workbookpart.GetPartById(sheet.Id);
            }

            return null;
        }

        private Sheet FindWorksheetAsSheet(WorkbookPart workbookpart, string name)
        {
            foreach (Sheet sheet in workbookpart.Workbook.Descendants<Sheet>())
            {
                if ((string)sheet.Name == name)
                    return sheet;
            }

            return null;
        }

        /// <summary>
        /// Writes the text as an inline string, so the shared string table is not touched. A null
        /// style index leaves the cell without a style attribute.
        /// </summary>
        private Cell CreateTextCell(string column, int row, string s, UInt32Value styleIndex)
        {
            Cell c = new Cell();
            c.DataType = CellValues.InlineString;
            // CellReference example: A1.. Row is a 1-based index
            c.CellReference = column + row;

                // Add a new InlineString object to the cell.
            InlineString t = new InlineString();

                // Add a new Text object to the inline string.
            Text txt = new DocumentFormat.OpenXml.Spreadsheet.Text();
                // Set the text value of the text object to the contents of the cell.
            txt.Text = s;

                // Finally add the text object to the inline string object.
            t.AppendChild(txt);

                // Add the inline string from the t variable to the cell object c.
            c.AppendChild(t);
            c.StyleIndex = styleIndex;

            return c;
        }

        /// <summary>
        /// The text is stored unchanged as the cell's numeric value, so it must already be in a
        /// form Excel reads as a number.
        /// </summary>
        private Cell CreateNumberCell(string column, int row, string s, UInt32Value styleIndex)
        {
            Cell c = new Cell();
            c.DataType = CellValues.Number;
            // CellReference example: A1.. Row is a 1-based index
            c.CellReference = column + row;
            c.CellValue = new CellValue(s);

            c.StyleIndex = styleIndex;
            return c;
        }

        /// <summary>
        /// Appends a font and returns the old Count, which is the new font's zero-based index when
        /// Count matches the child elements. With Count 3, the font gets index 3 and Count becomes
        /// 4. Rebuilding the color with FromArgb makes ToHtml return #RRGGBB instead of a color
        /// name, so blue becomes 0000FF.
        /// </summary>
        private UInt32Value createFont(Stylesheet styleSheet, string fontName, double? fontSize, bool isBold, System.Drawing.Color foreColor)
        {
            DocumentFormat.OpenXml.Spreadsheet.Font font = new DocumentFormat.OpenXml.Spreadsheet.Font();
            if (!String.IsNullOrEmpty(fontName)) { 
                FontName fontname = new FontName();
                fontname.Val = fontName;
                font.FontName = fontname;
            }
            if (fontSize != null) { 
                FontSize fontsize = new FontSize();
                fontsize.Val = (double)fontSize;
                font.FontSize = fontsize;
            }
            if (isBold) { 
                Bold bold = new Bold();
                font.Bold = bold;
            }

            bool useColorIndex = false;

            DocumentFormat.OpenXml.Spreadsheet.Color font1Color = new DocumentFormat.OpenXml.Spreadsheet.Color();
            font1Color.Rgb = new HexBinaryValue();
            font1Color.Rgb.Value = ColorTranslator.ToHtml(System.Drawing.Color.FromArgb((int)foreColor.A, (int)foreColor.R, (int)foreColor.G, (int)foreColor.B)).Replace("#", "");
            font.Color = font1Color;
            styleSheet.Fonts.Append(font);
            UInt32Value result = styleSheet.Fonts.Count;
            styleSheet.Fonts.Count = (uint)styleSheet.Fonts.Count + 1;
            return result;
        }

        /// <summary>
        /// Appends a solid fill and returns its index using the same Count rule as createFont.
        /// </summary>
        private UInt32Value createFill(Stylesheet styleSheet, System.Drawing.Color fillColor)
        {
            // Fill
            Fill fill = new Fill();

            // PatternFill
            fill.PatternFill = new PatternFill();
            ForegroundColor foregroundColor = new ForegroundColor();
            foregroundColor.Rgb = new HexBinaryValue();
            foregroundColor.Rgb.Value = ColorTranslator.ToHtml(System.Drawing.Color.FromArgb((int)fillColor.A, (int)fillColor.R, (int)fillColor.G, (int)fillColor.B)).Replace("#", "");
            fill.PatternFill.PatternType = DocumentFormat.OpenXml.Spreadsheet.PatternValues.Solid;
            fill.PatternFill.ForegroundColor = foregroundColor;


            styleSheet.Fills.Append(fill);
            UInt32Value result = styleSheet.Fills.Count;
            styleSheet.Fills.Count = (uint)styleSheet.Fills.Count + 1;
            return result;

        }

        /// <summary>
        /// Appends a cell format pointing at the given font and fill, and returns its index the
        /// same way as createFont.
        /// </summary>
        private UInt32Value createCellFormat(Stylesheet styleSheet, UInt32Value fontIndex, UInt32Value fillIndex)
        {
            CellFormat cellformat1 = new CellFormat();
            if (fontIndex != null) cellformat1.FontId = fontIndex;
            if (fillIndex != null) cellformat1.FillId = fillIndex;
            styleSheet.CellFormats.Append(cellformat1);
            UInt32Value result = styleSheet.CellFormats.Count;
            styleSheet.CellFormats.Count = (uint)styleSheet.CellFormats.Count + 1;
            return result;
        }

        /// <summary>
        /// Each call adds one more font, fill and cell format to the stylesheet; calling it twice
        /// produces duplicate entries.
        /// </summary>
        private UInt32Value style1(Stylesheet styleSheet)
        {
            UInt32Value fontIndex = createFont(styleSheet, "Arial", 12.0, true, System.Drawing.Color.Black);
            UInt32Value fillIndex = createFill(styleSheet, System.Drawing.Color.White);
            UInt32Value myStyL = createCellFormat(styleSheet, fontIndex, fillIndex);
            return myStyL;
        }

        private UInt32Value style2(Stylesheet styleSheet)
        {
            UInt32Value fontIndex = createFont(styleSheet, "Arial", 12.0, true, System.Drawing.Color.Blue);
            UInt32Value fillIndex = createFill(styleSheet, System.Drawing.Color.Yellow);
            UInt32Value myStyT = createCellFormat(styleSheet, fontIndex, fillIndex);
            return myStyT;
        }

        /// <summary>
        /// Cell references are matched case-insensitively against the column plus row. Returns null
        /// when the row or the cell does not exist.
        /// </summary>
        private static Cell GetCell(Worksheet worksheet, string columnName, uint rowIndex)
        {
            Row row = GetRow(worksheet, rowIndex);

            if (row == null)
                return null;

            foreach (Cell c in row.Elements<Cell>())
            {
                if (string.Compare(c.CellReference.Value, columnName + rowIndex, true) == 0)
                {
                    return c;
                }
            }

            return null;
        }

        private static Row GetRow(Worksheet worksheet, uint rowIndex)
        {
            foreach (Row r in worksheet.GetFirstChild<SheetData>().Elements<Row>())
            {
                if (r.RowIndex == rowIndex)
                {
                    return r;
                }
            }

            return null;
        }

        /// <summary>
        /// Only widens the column, to the width needed for the cell's inline text in its own font.
        /// The style index and font id must both be keys in the two lookup tables.
        /// </summary>
        private void updateColumnWidth(ref Column column, Cell cell, Hashtable cellFormatsHashTable, Hashtable cellFontsHashTable)
        {
            if ((cell == null) || (column == null) || cellFormatsHashTable == null || cellFontsHashTable == null) return;

            CellFormat cellformat = (CellFormat)cellFormatsHashTable[(uint)cell.StyleIndex];
            DocumentFormat.OpenXml.Spreadsheet.Font font = (DocumentFormat.OpenXml.Spreadsheet.Font)cellFontsHashTable[(uint)cellformat.FontId];

            double targetwidth = clsMasterSequencer.calculateCellWidth(cell.InlineString.Text.Text, font.FontName.Val, font.FontSize.Val);

            double targetwidthstandard = clsMasterSequencer.calculateCellWidth(cell.InlineString.Text.Text, "Calibri", 11);

            if (column.Width < targetwidth) { column.Width = targetwidth; }
        }

        /// <summary>
        /// Walks the existing column definitions with a running 1-based column number. A
        /// single-column entry at the current number keeps its width. A single-column entry further
        /// right gets width-12 entries for the columns before it and for the current one. A
        /// multi-column entry only moves the counter to its last column.
        /// </summary>
        private void updateColumns(ref WorksheetPart worksheetpartReport)
        {
            Columns cs = worksheetpartReport.Worksheet.GetFirstChild<Columns>();
            Columns newColumns = new Columns();

            uint currentColumnInt = 1;

            using (IEnumerator<OpenXmlElement> j = cs.GetEnumerator())

                while (j.MoveNext())
                {
                    Column c2 = (Column)j.Current;

                    if ((uint)c2.Min == currentColumnInt && (uint)c2.Max == currentColumnInt)
                    {
                        newColumns.Append(CreateColumnData((uint)currentColumnInt, (uint)currentColumnInt, (double)c2.Width));
                    }
                    else if ((uint)c2.Min == (uint)c2.Max)
                    {
                        while ((uint)c2.Min > currentColumnInt)
                        {
                            newColumns.Append(CreateColumnData((uint)currentColumnInt, (uint)currentColumnInt,12));
                            currentColumnInt += 1;
                        }
                        newColumns.Append(CreateColumnData((uint)currentColumnInt, (uint)currentColumnInt, 12));
                    }
                    else
                    {
                        while ((uint)c2.Max > currentColumnInt)
                        {
                            currentColumnInt += 1;
                        }

                    }

                    currentColumnInt += 1;

                }

        }

        /// <summary>
        /// CustomWidth tells Excel to use the given width instead of its default.
        /// </summary>
        private static Column CreateColumnData(UInt32 StartColumnIndex, UInt32 EndColumnIndex, double ColumnWidth)
        {
            Column columnData = new Column
            {
                Min = StartColumnIndex,
                Max = EndColumnIndex,
                Width = ColumnWidth,
                CustomWidth = true
            };
            return columnData;
        }
    }
}
