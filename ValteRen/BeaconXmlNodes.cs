using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections;

namespace ValteRen
{
    /// <summary>
    /// Pairs a field name and a type name with a decimal value and a string value; no code in this
    /// class updates them.
    /// </summary>
    public class clsAggregateField
    {
        public decimal nAggregatedValue = 0;
        public string sAggregatedValue = null;
        public string sField = null;
        public string sType = null;
    }

    /// <summary>
    /// The sType constants are lower-case dotted type names, so they line up with a runtime type
    /// name only after lowercasing; for example, System.Decimal lowercased gives sTypeFloatDecimal.
    /// </summary>
    public class clsAggregate
    {
        public const string sTypeFloatDecimal = "system.decimal";

        public const string sTypeFloatDouble = "system.double";
        public const string sTypeInt = "system.int";
        public const string sTypeString = "system.string";
        private const string sSummaryField = "BeaconStatus";
        private const string sSummaryGrandTotal = "Grand Total";
        private const string sSummarySubtotal = "Subtotal";
        /// <summary>
        /// Untyped ArrayList, so every entry comes back as object and must be cast by whoever reads
        /// it.
        /// </summary>
        public System.Collections.ArrayList arraylistTriggers = new System.Collections.ArrayList();

        /// <summary>
        /// Starts true for each new instance, so the first record processed can be told apart from
        /// the later ones.
        /// </summary>
        public bool bFirstRecord = true;
    }

    /// <summary>
    /// Static-only file logger. Each post opens the log file in append mode, writes one timestamped
    /// line, flushes it and closes the file again, so the file is not held open between posts.
    /// </summary>
    public class DoctorLogger
    {
        /// <summary>
        /// The stream and writer are shared by every caller and are null between posts, because
        /// post ends with CleanUp.
        /// </summary>
        private static System.IO.FileStream _stream = null;
        private static System.IO.StreamWriter _writer = null;

        /// <summary>
        /// The file name is joined to LogPath with no directory of its own, so it resolves inside
        /// whatever LogPath names.
        /// </summary>
        private static string _logFile = "DoctorLog.log";
        /// <summary>
        /// The default path is the current working directory, so where the log lands depends on the
        /// process's directory when post runs.
        /// </summary>
        private static string _logPath = @".\";
        /// <summary>
        /// Starts empty, and post adds a prefix only when this has characters, so by default
        /// messages are written unchanged.
        /// </summary>
        private static string _sourceName = "";

        // prevent instantiation
        private DoctorLogger()
        {
        }
        ~DoctorLogger()
        {
            CleanUp();
        }

        /// <summary>
        /// Closes the writer before the stream because the writer wraps it and may still hold
        /// buffered text. Both fields are then set to null, so the next post opens a fresh stream.
        /// </summary>
        private static void CleanUp()
        {
            if (_writer != null) { _writer.Close(); _writer = null; }
            if (_stream != null) { _stream.Close(); _stream = null; }
        }

        public static void post(string message)
        {
            // With SourceName "Job" and message "done", the text written after the timestamp is
            // "Job done"; with an empty SourceName only "done" is written.
            if (_sourceName.Length > 0) message = _sourceName + " " + message;

            // Any failure while opening or writing is swallowed, so post never throws to its
            // caller and the message is lost.
            try
            {
                // Because CleanUp runs at the end of every post, this check finds null on each
                // call and the file is reopened every time.
                if (_stream == null)
                {
                    // FileMode.Append creates the file if it is missing and writes at its end.
                    // validPath adds the separator, so LogPath "logs" with the default name gives
                    // "logs\DoctorLog.log".
                    _stream = new System.IO.FileStream(validPath(LogPath) + LogFile, System.IO.FileMode.Append);
                    _writer = new System.IO.StreamWriter(_stream);
                }

                // Copies the current local time, so every field printed below comes from one
                // reading of the clock.
                DateTime date = new DateTime(DateTime.Now.Ticks);
                // The d4 and d2 formats pad with zeros, so month 3 prints as "03" and every line
                // starts with a fixed-width yyyy-MM-dd-HH:mm:ss stamp and a space.
                _writer.WriteLine("{0:d4}-{1:d2}-{2:d2}-{3:d2}:{4:d2}:{5:d2} {6}",
                    date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, message);

                // Pushes the buffered line to the file before CleanUp closes it.
                _writer.Flush();
            }
            catch { }

            // Runs after the try even when it failed, so a stream that was opened before an error
            // is still released.
            CleanUp();
        }

        // verify path
        public static string validPath(string path)
        {
            // Reads the last character with Substring(Length - 1), so an empty path throws
            // ArgumentOutOfRangeException and a null path throws NullReferenceException; inside
            // post either one is swallowed.
            string lastCharPath = path;

            // ensure path ends with "\"
            if (lastCharPath.Substring(lastCharPath.Length - 1) != @"\") path += @"\";

            // "logs" comes back as "logs\", and "logs\" is returned unchanged, so the result can
            // be joined directly to a file name.
            return path;
        }

        // properties
        public static string LogFile
        {
            // Closing here makes sure the next post opens the new file instead of writing to the
            // old one.
            set { _logFile = value; CleanUp(); }
            get { return _logFile; }
        }

        public static string LogPath
        {
            // Like LogFile, changing the path releases the current stream so the next post opens
            // the file at the new location.
            set { _logPath = value; CleanUp(); }
            get { return _logPath; }
        }

        public static string SourceName
        {
            // Does not touch the stream; it only changes the prefix of later messages.
            set { _sourceName = value; }
            get { return _sourceName; }
        }
    } // *** class DoctorLogger ***

    /// <summary>
    /// A named value with double, long and string slots, plus a Hashtable of child variables keyed
    /// by name. GetVariable creates a child when it is missing, while GetStringValue only reads and
    /// never creates one.
    /// </summary>
    public class clsVariable
    {
        #region variable constants

        /// <summary>
        /// Lower-case, space-separated names that serve as variable or parameter keys;
        /// InitializeQueryBuilder looks up a parameter by sVariableTable to find its table.
        /// </summary>
        public const string sVariableCountField = "count field";
        public const string sVariableCountsTable = "counts table";
        public const string sVariableDestinationDatabase = "destination database";
        public const string sVariableField = "field";
        public const string sVariableJobNumber = "job number";
        public const string sVariableName = "name";
        public const string sVariableQuery = "query";
        public const string sVariableReplaceRegex = "replace regex";
        public const string sVariableReplaceSubstring = "replace substring";
        public const string sVariableSearchFilter = "search filter";
        public const string sVariableSearchKey = "search key";
        public const string sVariableSearchKeyFields = "search key fields";
        public const string sVariableSearchName = "search name";
        public const string sVariableSearchRegex = "search regex";
        public const string sVariableSearchResultsDatabase = "search results database";
        public const string sVariableTable = "table";
        public const string sVariableMasterElementList = "master element list";

        #endregion variable constants

        public string Name;
        public string Type;
        public double doublevalue;
        public long longvalue;
        public string stringvalue;
        /// <summary>
        /// The Hashtable indexer returns null for a missing key instead of throwing, and keys match
        /// case-sensitively by default.
        /// </summary>
        public System.Collections.Hashtable variables = new System.Collections.Hashtable();

        public clsVariable GetVariable(string variablename)
        {
            // A null or empty name returns null and creates nothing, so callers have to check the
            // result.
            if (string.IsNullOrEmpty(variablename))
            {
                return null;
            }
            // Try to find a variable with the name specified
            clsVariable variable = (clsVariable)(variables[variablename]);
            // If a variable was not found
            if (variable == null)
            {
                // Create the variable, with the specified name
                variable = new clsVariable();

                // Add the variable to the list
                variables.Add(variablename, variable);
            }
            // Return a pointer to the variable
            return variable;
        }

        public string GetStringValue(string variablename)
        {
            if (string.IsNullOrEmpty(variablename))
            {
                return null;
            }
            // Find the variable in Variable List
            clsVariable variable = (clsVariable)(variables[variablename]);
            // A missing variable and a variable with no string set both return null, so the caller
            // cannot tell the two cases apart.
            if (variable == null)
            {
                return null;
            }

            // Return the variable's string value
            return variable.stringvalue;
        }

        public void SetValue(string variablename, string value)
        {
            // Goes through GetVariable, so setting an unknown name creates it; a null or empty
            // name makes this call do nothing.
            clsVariable variable = GetVariable(variablename);
            if (variable != null)
            {
                variable.stringvalue = value;
            }
        }
    } // *** class clsVariable ***

    /// <summary>
    /// Update Map Element
    /// Used to map the values of a source key to a destination key when updating a record
    /// </summary>
    [XmlRoot("UpdateMap")]
    public class clsUpdateMap
    {
        /// <summary>
        /// Source Key
        /// </summary>
        public string SourceKey;

        /// <summary>
        /// Destination Key
        /// </summary>
        public string DestinationKey;
    }

    /// <summary>
    /// Four plain strings read from XML, with no parsing or checks applied here.
    /// </summary>
    [XmlRoot("UnitBlendElement")]
    public class clsUnitBlendElement
    {
        public string Commit;
        public string DestinationDatabase;
        public string Run;
        public string Rollback;
    }

    [XmlRoot("QueryStatusElement")]
    public class clsQueryStatusElement
    {
        /// <summary>
        /// XmlArray names the wrapping XML element QueryStatusLists, and each list becomes a child
        /// element inside it.
        /// </summary>
        [XmlArray("QueryStatusLists")]
        public clsQueryStatusList[] arrayofQueryStatusList;

        public clsQueryStatusElement Clone()
        {
            clsQueryStatusElement queryelement = new clsQueryStatusElement();

            // Leaves copying the array, including any null handling, to
            // clsQueryStatusList.CloneList.
            queryelement.arrayofQueryStatusList = clsQueryStatusList.CloneList(this.arrayofQueryStatusList);

            return queryelement;
        }
    }

    /// <summary>
    /// Collects the pieces of a FROM clause and a WHERE clause that arrive one at a time. It joins
    /// pieces that belong together into single entries of From_ArrayList and Where_ArrayList.
    /// </summary>
    public class clsQueryParseObject
    {
        public System.Collections.ArrayList From_ArrayList { get; set; }
        public System.Collections.ArrayList Where_ArrayList { get; set; }

        /// <summary>
        /// Holds a FROM piece that had no comma until the next call decides whether it stands alone
        /// or is joined to what follows. A piece that never gets a follow-up call stays here and
        /// never reaches From_ArrayList.
        /// </summary>
        public string fromBuffer = "";
        public string groupByBuffer = "";

        public clsQueryParseObject() {
            this.From_ArrayList = new System.Collections.ArrayList();
            this.Where_ArrayList = new System.Collections.ArrayList();
        }

        public void addTo_From(string stringToAdd) {
            // A non-empty piece with no comma that arrives while nothing is held is kept, not
            // added. An empty string fails this test, splits into a single empty part and adds
            // nothing; a null argument throws here.
            if (!stringToAdd.Contains(",") && stringToAdd.Length > 0 && fromBuffer.Length == 0) {
                fromBuffer = stringToAdd; // stringToAdd is something like "udt_simulation.dbo.job_data as j"
                return;
            }

            // string = udt_simulation.dbo.job_data as j, udt_simulation.dbo.company c
            bool begin = stringToAdd.Trim().StartsWith(",");
            // The split does not trim, so parts keep their spaces: ", company c" splits into ""
            // and " company c".
            string[] stringArray = stringToAdd.Split(new Char[] { ',' });
            foreach (string s in stringArray) { // s will be "udt_simulation.dbo.job_data as j" and "udt_simulation.dbo.company c"
                if (s.Length == 0) {
                    continue;
                }
                // Worked case: "job_data as j" is held, then ", company c" adds "job_data as j"
                // and " company c" as two entries. If "job_data" is held instead and "as j"
                // follows, the loop adds the single entry "job_data as j".
                if (fromBuffer.Length > 0) { // 2nd part of From collection clause arrived - add to From_ArrayList
                    if (begin) {
                        this.From_ArrayList.Add(fromBuffer);
                        this.From_ArrayList.Add(s);
                    }
                    else {
                        this.From_ArrayList.Add(fromBuffer + " " + s);
                    }
                    fromBuffer = "";
                }
                else { // 1st part of From  collection clause arrived, add to fromBuffer
                    // When nothing is held, each comma-separated part becomes its own entry; "a x,
                    // b y" adds "a x" and " b y".
                    this.From_ArrayList.Add(s);
                }
            }

        }

        public void addTo_Where(string stringToAdd) {

            // A closing bracket is appended to the last entry with a space, so the list must
            // already hold an entry.
            if (stringToAdd.Equals(")")) {
                string prevString = (string)Where_ArrayList[Where_ArrayList.Count - 1] + " " + stringToAdd;
                Where_ArrayList.RemoveAt(Where_ArrayList.Count - 1);
                Where_ArrayList.Add(prevString);
            }
            else if (stringToAdd.Equals("(") && Where_ArrayList.Count > 0) {
                // An opening bracket goes in front of the last entry with a trailing space, so "a
                // = 1" becomes "(a = 1 ". If the list is empty, the bracket falls through to the
                // final branch and becomes its own entry.
                string prevString = stringToAdd + (string)Where_ArrayList[Where_ArrayList.Count - 1] + " ";
                Where_ArrayList.RemoveAt(Where_ArrayList.Count - 1);
                Where_ArrayList.Add(prevString);
            }
            else if (Where_ArrayList.Count > 0 &&
                clsQueryParser.CountStringOccurrences((string)Where_ArrayList[Where_ArrayList.Count - 1],
                "'") % 2 != 0) {
                // Joined when clsQueryParser.CountStringOccurrences gives an odd value for a
                // single quote in the last entry; if it gives 1 for "name = 'New", then "York'"
                // joins to form "name = 'New York'".
                string prevString = (string)Where_ArrayList[Where_ArrayList.Count - 1] + " " + stringToAdd;
                Where_ArrayList.RemoveAt(Where_ArrayList.Count - 1);
                Where_ArrayList.Add(prevString);
            }
            else {
                Where_ArrayList.Add(stringToAdd);
            }

        }

    }

    /// <summary>
    /// XML description of one query. Clone copies it with its nested elements,
    /// InitializeQueryBuilder moves it into a runtime clsQueryBuilder, and SimpleBuild builds the
    /// SQL and writes any error to Status.
    /// </summary>
    [XmlRoot("QueryBuilder")]
    public class clsQueryBuilderElement
    {
        /// <summary>
        /// Values that QueryType holds; this class copies QueryType to the builder without
        /// comparing it to these.
        /// </summary>
        public const string sQueryTypeDisableTrigger = "disable trigger";
        public const string sQueryTypeDelete = "delete";
        public const string sQueryTypeEnableTrigger = "enable trigger";
        public const string sQueryTypeInsert = "insert";
        public const string sQueryTypeSelect = "select";
        public const string sQueryTypeTransaction = "transaction";
        public const string sQueryTypeUpdate = "update";
        public clsExpressionElement NameMaker;
        public clsExpressionElement Where;
        public clsFieldElement Field;
        public clsTableElement Table;
        public clsFieldElement[] AddFieldList;
        public clsUpdateField[] AddUpdateFieldList;
        public string AddAllFields;
        public string AddField;
        public string ConstructQuery;
        public string DestinationDatabase;
        public string Name;
        public string NewQuery;
        public string Query;
        public string QueryType;
        public string Status;

        /// <summary>
        /// Nested elements are copied through their own Clone and stay null when null. The strings
        /// are shared, which is harmless because .NET strings cannot be changed.
        /// </summary>
        public clsQueryBuilderElement Clone()
        {
            clsQueryBuilderElement newbuilderelement = new clsQueryBuilderElement();

            if (NameMaker != null)
            {
                newbuilderelement.NameMaker = NameMaker.Clone();
            }
            if (Where != null)
            {
                newbuilderelement.Where = Where.Clone();
            }
            if (Field != null)
            {
                newbuilderelement.Field = Field.Clone();
            }
            if (Table != null)
            {
                newbuilderelement.Table = Table.Clone();
            }
            if (AddFieldList != null)
            {
                // For a zero-based array GetUpperBound(0) + 1 equals Length, so three fields have
                // upper bound 2 and give a new array of 3. Every entry must be non-null, because
                // each one is cloned.
                newbuilderelement.AddFieldList = (clsFieldElement[])Array.CreateInstance(typeof(clsFieldElement), AddFieldList.GetUpperBound(0) + 1);
                for (int j = 0; j <= AddFieldList.GetUpperBound(0); j++)
                {
                    newbuilderelement.AddFieldList[j] = AddFieldList[j].Clone();
                }
            }
            if (AddUpdateFieldList != null)
            {
                // Same copy as AddFieldList; every update field entry must be non-null.
                newbuilderelement.AddUpdateFieldList = (clsUpdateField[])Array.CreateInstance(typeof(clsUpdateField), AddUpdateFieldList.GetUpperBound(0) + 1);
                for (int j = 0; j <= AddUpdateFieldList.GetUpperBound(0); j++)
                {
                    newbuilderelement.AddUpdateFieldList[j] = AddUpdateFieldList[j].Clone();
                }
            }

            newbuilderelement.AddAllFields = AddAllFields;
            newbuilderelement.AddField = AddField;
            newbuilderelement.ConstructQuery = ConstructQuery;
            newbuilderelement.DestinationDatabase = DestinationDatabase;
            newbuilderelement.Name = Name;
            newbuilderelement.NewQuery = NewQuery;
            newbuilderelement.Query = Query;
            newbuilderelement.QueryType = QueryType;
            newbuilderelement.Status = Status;


            return newbuilderelement;
        }

        /// <summary>
        /// Leaves Name unchanged when there is no NameMaker. It passes the alias list on, while
        /// SimpleBuild passes null for aliases.
        /// </summary>
        public void SetName(System.Collections.Generic.List<clsParameter> parameters, System.Collections.Generic.List<clsField> aliases)
        {
            if (NameMaker != null)
            {
                Name = NameMaker.Expression(parameters, aliases);
            }
        }

        public clsQueryBuilder InitializeQueryBuilder(System.Collections.Generic.List<clsParameter> parameters)
        {

            clsQueryBuilder querybuilder = new clsQueryBuilder();

            // Copy data to QueryBuilder clsQueryBuilderElement
            if (NameMaker != null)
            {
                // The builder gets its own copy of the name maker rather than a reference to this
                // element's copy.
                querybuilder.namemaker = NameMaker.Clone();
            }
            querybuilder.name = Name;
            querybuilder.query = Query;
            querybuilder.querytype = QueryType;

            // Determine Table. If Table = 1 then get table name from parameter. Otherwise get from this.Table.TableName.
            if (Table != null)
            {
                // Only the exact string "1" takes the table from the parameter named by
                // sVariableTable. Any other value, null included, uses Table.TableName.
                if (Table.ThisTable == "1")
                {
                    clsParameter parameter = clsParameter.FindParameterByName(parameters, clsVariable.sVariableTable);
                    if (parameter == null)
                    {
                        // A missing table parameter stops initialization here; SimpleBuild catches
                        // this and writes the message to Status.
                        throw new Exception("Error in clsQueryBuilderElement::InitializeQueryBuilder - could not determine table from table parameter");
                    }
                    querybuilder.table = parameter.Value;
                }
                else
                {
                    querybuilder.table = Table.TableName;
                }
            }
            // Only the exact string "1" turns on addallfields; any other value leaves the
            // builder's own setting.
            if (AddAllFields == "1") { querybuilder.addallfields = true; }

            // Copy the FieldList
            querybuilder.AddFieldList(AddFieldList);

            // Copy the UpdateFieldList
            querybuilder.AddUpdateFieldList(AddUpdateFieldList);

            // Copy the WHERE clause
            if (Where != null)
            {
                // The WHERE expression is resolved against the parameters with no aliases.
                querybuilder.where = Where.Expression(parameters, null);
            }

            return querybuilder;
        }

        /// <summary>
        /// Uses two separate try blocks, so a failed build does not stop the name maker from
        /// running. Errors go to Status and do not reach the caller.
        /// </summary>
        public string SimpleBuild(System.Collections.Generic.List<clsParameter> parameters)
        {

            try
            {
                // Initialize the clsQueryBuilder
                clsQueryBuilder querybuilder = InitializeQueryBuilder(parameters);

                // Build query
                Query = querybuilder.Build();
            }
            catch (Exception error)
            {
                // Overwrites any earlier Status. Query keeps the value it had before the call,
                // which is what this method returns.
                Status = "error in clsQueryBuilderElement::SimpleBuild - " + error.Message;
            }

            // Remaining Name Maker
            try
            {
                // Name is filled only while it is still empty, so a Name from XML or from an
                // earlier SetName call is kept.
                if (NameMaker != null && string.IsNullOrEmpty(Name))
                {
                    Name = NameMaker.Expression(parameters, null);
                }
            }
            catch (Exception nameMakerException)
            {
                // When the build already failed, the name-maker message is added on a new line, so
                // Status reads "error in ... - X" followed by a line "Y".
                if (string.IsNullOrEmpty(Status))
                {
                    Status = "error in clsQueryBuilderElement::SimpleBuild - " + nameMakerException.Message;
                }
                else
                {
                    Status += "\n" + nameMakerException.Message;
                }
            }

            // Returns the new SQL on success, or the unchanged earlier Query when Build or
            // initialization threw.
            return Query;
        }
    }

    [XmlRoot("PostconditionSuccess")]
    public class clsPostconditionSuccess
    {
        /// <summary>
        /// XmlArray makes StatementList the wrapping element for the statements.
        /// </summary>
        [XmlArray("StatementList")]
        public clsStatement[] Statement;
    }

    /// <summary>
    /// Describes one output target, with spreadsheet settings and database settings all held as
    /// strings from XML.
    /// </summary>
    [XmlRoot("Output")]
    public class clsOutputElement
    {
        public string Name;
        public string Type;

        public string TemplateSpreadsheet;
        public string ReportSpreadsheet;
        public string Worksheet;
        public string SpreadsheetFirstRowYesReport;

        // XML NATIVE database object
        public string Database;
        public string RawTable;
        public string Table;

        public string AddToExistingFile;

        [XmlArray("ReportRows")]
        public clsReportRow[] ReportRow;

        public clsOutputElement Clone()
        {
            clsOutputElement newOutputElement = new clsOutputElement();

            newOutputElement.AddToExistingFile = this.AddToExistingFile;
            newOutputElement.Database = this.Database;
            newOutputElement.Name = this.Name;
            newOutputElement.RawTable = this.RawTable;
            // Array.Clone is shallow: the new array holds the same clsReportRow objects, so
            // changing a row through the copy changes it in the original too.
            newOutputElement.ReportRow = this.ReportRow == null ? null : (clsReportRow[])this.ReportRow.Clone();
            newOutputElement.ReportSpreadsheet = this.ReportSpreadsheet;
            newOutputElement.SpreadsheetFirstRowYesReport = this.SpreadsheetFirstRowYesReport;
            newOutputElement.Table = this.Table;
            newOutputElement.TemplateSpreadsheet = this.TemplateSpreadsheet;
            newOutputElement.Type = this.Type;
            newOutputElement.Worksheet = this.Worksheet;

            return newOutputElement;
        }
    }

    [XmlRoot("GenerateMasterSequence")]
    public class clsGenerateMasterSequence
    {
        public string Action;
        [XmlArray("Parameters")]
        public clsParameter[] Parameter;
        public string Category;
        public string Query;
        public string QueryName;
        public string ThisQuery;
        public string XmlFile;

        public clsMasterElement MasterElement;

        public clsGenerateMasterSequence Clone()
        {
            clsGenerateMasterSequence newGenerateMasterSequence = new clsGenerateMasterSequence();

            // MasterElement is cloned only when present, and the parameters go through
            // clsParameter.CloneList, so both nested parts are copied rather than shared.
            if (MasterElement != null)
            {
                newGenerateMasterSequence.MasterElement = this.MasterElement.Clone();
            }
            newGenerateMasterSequence.Parameter = clsParameter.CloneList(Parameter);
            newGenerateMasterSequence.Action = Action;
            newGenerateMasterSequence.Category = Category;
            newGenerateMasterSequence.Query = Query;
            newGenerateMasterSequence.QueryName = QueryName;
            newGenerateMasterSequence.ThisQuery = ThisQuery;
            newGenerateMasterSequence.XmlFile = XmlFile;

            return newGenerateMasterSequence;
        }
    }

    [XmlRoot("FolderList")]
    public class clsFolderList
    {
        /// <summary>
        /// The folders are read and written as child elements of a Folders element.
        /// </summary>
        [XmlArray("Folders")]
        public clsFolder[] clsfolderFolders;
    }

    /// <summary>
    /// Static wrapper around the Krypto class. Every call first writes this class's vector and key
    /// into Krypto's static sIV and sKey, replacing whatever values were there.
    /// </summary>
    public class clsEncryptString
    {
        /// <summary>
        /// Public and writable, so assigning a new value here changes what every later call pushes
        /// into Krypto.
        /// </summary>
        public static string initializationvector = "YOUR_ENCRYPTION_IV";
        public static string key = "YOUR_ENCRYPTION_KEY";

        /// <summary>
        /// Must run before each Krypto call, because Krypto reads its key and vector from static
        /// fields that other code can also set.
        /// </summary>
        private static void SetKeysToDefault() {
            BeaconRCM.Krypto.sIV = initializationvector;
            BeaconRCM.Krypto.sKey = key;
        }

        public static string EncryptQueryAsText(string sQuery) {

            SetKeysToDefault();
            return BeaconRCM.Krypto.EncryptQueryAsText(sQuery);
        }

        public static string EncryptText(string text) {
            SetKeysToDefault();
            // Calls the same Krypto method as EncryptQueryAsText, so both give the same output for
            // the same input.
            return BeaconRCM.Krypto.EncryptQueryAsText(text);
        }

        public static string DecryptText(string text) {
            SetKeysToDefault();
            // Uses the same key and vector as the encrypt methods, which a round trip needs.
            return BeaconRCM.Krypto.DecryptText(text);
        }

    }

    /// <summary>
    /// A keyed configuration value tied to database names through Filter and FilterList, with
    /// access-control tags and an override that exists only in memory.
    /// </summary>
    [XmlRoot("ConfigurationElement")]
    public class clsConfigurationElement
    {
        public const string configtypesubstitution = "substitution";

        /// <summary>
        /// A FilterList entry equal to this exact upper-case text makes checkFilter match any
        /// filter.
        /// </summary>
        public const string ALL_DATABASES = "ALL";
        public const string plantfilter = "_P_Filter";
        public const string plantareafilter = "_PA_Filter";
        public const string plantareaunitfilter = "_PAU_Filter";
        public const string projectfilter = "_Project_Filter";
        public const string projectplantfilter = "_Project_P_Filter";
        public const string projectplantareafilter = "_Project_PA_Filter";
        public const string projectplantareaunitfilter = "_Project_PAU_Filter";
        public const string jobnumberdropdown = "_Job_Number_DropDown";
        public const string jobnumberfield = "_Job_Number_Field";
        public const string jobnumberfilter = "_Job_Number_Filter";
        public const string jobnumbertable = "_Job_Number_Table";
        public const string udfcomponentfilter = "_UDF_COMPONENT_Filter";
        public const string udfcomponentfilterfield = "_UDF_COMPONENT_Filter_Field";
        public const string udfcomponentfilterfield_ado = "_UDF_COMPONENT_Filter_Field_ADO";
        public const string udtsupportfilter = "_UDT_SUPPORT_Filter";
        public const string udtsupportfilterfield = "_UDT_SUPPORT_Filter_Field";
        public const string oraclerownumlimiter = "_oracle_rownum_limiter";
        public const string sqlserverrownumlimiter = "_sqlserver_rownum_limiter";
        public string Type;
        public string Key;
        public string Value;
        public string Title;
        public string Description;
        public string Filter;
        /// <summary>
        /// Compared by compare but not by Equals or GetHashCode, and not copied by Clone.
        /// </summary>
        public string System;

        [XmlArray("FilterList")]
        public string[] FilterList;

        [XmlArray("AccessControlTags")]
        public clsAccessControlTag[] AccessControlTag;
        //memory only
        [System.Xml.Serialization.XmlIgnore]
        public string OverrideValue = null;
        /// <summary>
        /// Even an empty-string override is non-null, so it takes the place of Value.
        /// </summary>
        public string getValue() {
            if (OverrideValue == null)
                return Value;
            return OverrideValue;
        }

        // default constructor
        public clsConfigurationElement()
        {
            // Starting with an empty array lets Clone, checkFilter and compare loop over
            // FilterList when an element is built in code.
            FilterList = new string[0];
        }

        // copy constructors
        public clsConfigurationElement(clsConfigurationElement copy)
        {
            // Copies only Type, Key, Value, Filter and FilterList. Title, Description, System, the
            // access tags and OverrideValue stay at their defaults, and copy.FilterList must be
            // non-null.
            Type = copy.Type;
            Key = copy.Key;
            Value = copy.Value;
            Filter = copy.Filter;

            // A new array means later changes to either element's list do not show in the other.
            FilterList = new string[copy.FilterList.Length];
            int i = 0;
            foreach (string filter in copy.FilterList)
            {
                FilterList[i] = filter;
                ++i;
            }
        }

        public clsConfigurationElement Clone()
        {
            // Copies Title, Description and the access tags as well, but not System or
            // OverrideValue, so both are null in the clone.
            clsConfigurationElement newConfigurationElement = new clsConfigurationElement();

            newConfigurationElement.Description = Description;
            newConfigurationElement.Filter = Filter;
            newConfigurationElement.Key = Key;
            newConfigurationElement.Title = Title;
            newConfigurationElement.Type = Type;
            newConfigurationElement.Value = Value;
            newConfigurationElement.FilterList = new string[this.FilterList.Length];
            int i = 0;
            foreach (string filter in this.FilterList)
            {
                newConfigurationElement.FilterList[i] = filter;
                i++;
            }
            newConfigurationElement.AccessControlTag = clsAccessControlTag.CloneList(AccessControlTag);
            return newConfigurationElement;
        }

        public bool checkFilter(string filter) {
            // Checks only FilterList, not Filter, using exact case-sensitive matches: {"db1"} does
            // not match "db2" or "DB1", while {"ALL"} matches anything.
            System.Collections.ArrayList filters = new ArrayList(FilterList);
            if (filters.Contains(filter) ||
                filters.Contains(ALL_DATABASES))
                return true; 

            return false;
        }

        public static clsConfigurationElement[] CloneList(clsConfigurationElement[] configurationelements)
        {

            // A null or empty input gives null rather than an empty array; every entry must be
            // non-null because each one is cloned.
            if (configurationelements == null || configurationelements.Length == 0)
            {
                return null;
            }

            clsConfigurationElement[] arraylist = new clsConfigurationElement[configurationelements.Length];

            for (int loop = 0; loop < configurationelements.Length; loop++)
            {
                arraylist[loop] = configurationelements[loop].Clone();
            }

            return arraylist;
        }

        /// <summary>
        /// See <see cref="Object.Equals(object)"/>.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The exact-type check means a subclass instance never equals a base instance, even
            // with the same values.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            clsConfigurationElement compared = (clsConfigurationElement)obj;
            // Equality covers Type, Key, Filter, Value and the FilterList entries in order; Title,
            // Description, System, the access tags and OverrideValue are ignored.
            if (Type == compared.Type &&
                Key == compared.Key &&
                Filter == compared.Filter &&
                Value == compared.Value)
            {
                int i = 0;
                if (FilterList != null && compared.FilterList != null &&
                    FilterList.Length == compared.FilterList.Length)
                {
                    foreach (string filter in FilterList)
                    {
                        // Compares position by position, so {"a","b"} and {"b","a"} are not equal;
                        // a null entry in this element's list throws.
                        if (!filter.Equals(compared.FilterList[i]))
                        {
                            return false;
                        }
                        i++;
                    }
                }
                else if (FilterList != null || compared.FilterList != null)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// See <see cref="Object.GetHashCode()"/>.
        /// </summary>
        public override int GetHashCode()
        {
            // Adds the hash codes of the same fields Equals uses, so equal elements get equal
            // sums. Because addition ignores order, {"a","b"} and {"b","a"} share a hash while
            // staying unequal, and overflow wraps around silently.
            int hash = 0;

            if (Type != null)
            {
                hash += Type.GetHashCode();
            }
            if (Key != null)
            {
                hash += Key.GetHashCode();
            }
            if (Filter != null)
            {
                hash += Filter.GetHashCode();
            }
            if (Value != null)
            {
                hash += Value.GetHashCode();
            }

            if (FilterList != null)
            {
                foreach (string filter in FilterList)
                {
                    hash += filter.GetHashCode();
                }
            }

            return hash;
        }

        public static clsConfigurationElement FindConfigurationElement(clsMasterSequence mastersequence, string key)
        {
            // Returns the first element whose Key matches exactly and case-sensitively, or null
            // when there is no sequence or no list.
            if (mastersequence == null || mastersequence.ConfigurationElement == null)
            {
                return null;
            }

            foreach (clsConfigurationElement configuration in mastersequence.ConfigurationElement)
            {
                if (key == configuration.Key)
                {
                    return configuration;
                }
            }
            return null;
        }

        public static clsConfigurationElement FindConfigurationElement(clsMasterSequence mastersequence,
            string key, string filter)
        {
            // find configuration item with matching key and filter
            string configurationFilter;
            // Unlike the other overload, there are no null checks: the sequence, its list, each
            // Key and each FilterList must be non-null.
            foreach (clsConfigurationElement configurationelement in mastersequence.ConfigurationElement) {
                if (configurationelement.Key.Equals(key)) {
                    configurationFilter = configurationelement.Filter;
                    // A null Filter is treated as "", so it matches a filter argument of ""
                    // exactly.
                    if (configurationFilter == null) { configurationFilter = ""; }
                    if (configurationFilter.Equals(filter) || 
                        configurationFilter.ToLower().Equals("all")) {
                        return configurationelement;
                    }
                    else {
                        // Reached only when Filter did not match; any FilterList entry equal to
                        // the filter, or spelling "all" in any case, selects the element.
                        foreach (string filtername in configurationelement.FilterList) {
                            if (filtername.Equals(filter) ||
                                filtername.ToLower().Equals("all")) {
                                return configurationelement;
                            }
                        }
                    }
                }
            }

            return null;
        }

        public bool compare(clsConfigurationElement other)
        {
            bool cond = false;

            // Unlike Equals, this also compares System; both elements' FilterLists must be
            // non-null.
            if ((this.Key == other.Key) && (this.Type == other.Type) && (this.Value == other.Value) && (this.Filter == other.Filter)
                && (this.System == other.System))
            {
                cond = true;

                // Only this element's entries are walked, so an other list that starts with the
                // same entries but is longer still compares true: {"a"} against {"a","b"} gives
                // true.
                for (int i = 0; i < this.FilterList.Length; i++)
                {
                    if (i >= other.FilterList.Length || this.FilterList[i] != other.FilterList[i])
                    {
                        cond = false;
                    }
                }
            }
            else
            {
                cond = false;
            }

            return cond;
        }

        public static void AppendListToArray(ref clsConfigurationElement[] array, System.Collections.Generic.List<clsConfigurationElement> list)
        {
            // A null or empty list returns early and leaves the array as it was, even when the
            // array is null.
            if (list == null || list.Count == 0) { return; }
            int length;
            if (array == null)
            {
                array = new clsConfigurationElement[list.Count];
                length = 0;
            }
            else
            {
                length = array.Length;
                // Array.Resize keeps the existing entries, so an array of 2 plus a list of 3
                // becomes length 5, and the clones fill indices 2 through 4.
                Array.Resize<clsConfigurationElement>(ref array, array.Length + list.Count);
            }
            foreach (clsConfigurationElement item in list)
            {
                array[length] = item.Clone();
                length++;
            }
        }

        public static System.Collections.Generic.List<clsConfigurationElement> AuthorizedConfigurationElements(clsConfigurationElement[] configurationelements, string accessibleuser)
        {
            // Returns null for no input but an empty list when there are elements and none are
            // authorized, so callers must handle both.
            if (configurationelements == null || configurationelements.Length == 0)
            {
                return null;
            }

            System.Collections.Generic.List<clsConfigurationElement> configurations = new System.Collections.Generic.List<clsConfigurationElement>();

            foreach (clsConfigurationElement configurationelement in configurationelements)
            {
                if (clsAccessControlTag.Authorized(configurationelement.AccessControlTag, accessibleuser))
                {
                    // Authorized elements are cloned, so changing the returned list does not alter
                    // the source array.
                    configurations.Add(configurationelement.Clone());
                }
            }

            return configurations;
        }
    }

    public class clsUnitBlend
    {
        /// <summary>
        /// Both stay null until set; no code in this class fills them.
        /// </summary>
        public clsUnit clsunitMaster = null;
        public List<clsUnit> clsunitSlaves = null;
    }

    [XmlRoot("Table")]
    public class clsTableElement
    {
        public string TableName;
        /// <summary>
        /// InitializeQueryBuilder treats the exact value "1" as "take the table name from the table
        /// parameter".
        /// </summary>
        public string ThisTable;

        public clsTableElement Clone()
        {
            clsTableElement newtableelement = new clsTableElement();

            newtableelement.TableName = TableName;
            newtableelement.ThisTable = ThisTable;

            return newtableelement;
        }
    }

    /// <summary>
    /// Each check reads the database's object catalogue for one object kind and returns the
    /// requested names it did not find. Any database error gives null instead of a list.
    /// </summary>
    public class clsStartupValidation
    {

        /// <summary>
        /// Names are matched by ArrayList.Contains, which uses exact, case-sensitive equality, so
        /// requested names must be spelled and cased as the catalogue returns them. For example,
        /// requesting {"A","B"} when only "A" exists returns {"B"}.
        /// </summary>
        public static System.Collections.ArrayList ValidateTables(System.Collections.ArrayList tableNames, System.Data.Common.DbConnection connection)
        {
            System.Collections.ArrayList existingTables = new System.Collections.ArrayList();
            System.Collections.ArrayList missingTables = new System.Collections.ArrayList();
            try
            {
                string sql;
                // For a connection that is neither Oracle nor SQL Server neither branch runs, the
                // list of existing names stays empty, and every requested name comes back as
                // missing.
                if (connection is System.Data.OracleClient.OracleConnection)
                {
                    sql = "select object_name from USER_OBJECTS where object_type = 'TABLE'";
                    System.Data.OracleClient.OracleDataReader datareader = BeaconRCM.DatabaseUtility.ExecuteQuery(sql, (System.Data.OracleClient.OracleConnection)connection);

                    if (datareader.HasRows)
                    {
                        while (datareader.Read())
                        {
                            string name = BeaconRCM.DatabaseUtility.DbString(datareader, "object_name");
                            existingTables.Add(name);
                        }
                    }
                }
                else if (connection is System.Data.SqlClient.SqlConnection)
                {
                    // In SQL Server's sysobjects, xtype 'U' marks user tables.
                    sql = "select name from SYSOBJECTS where xtype = 'U'";
                    System.Data.SqlClient.SqlCommand sqlquery = new System.Data.SqlClient.SqlCommand(sql, (System.Data.SqlClient.SqlConnection)connection);
                    // ExecuteReader needs an open connection; when it throws, the catch below
                    // returns null.
                    System.Data.Common.DbDataReader datareader = sqlquery.ExecuteReader();

                    if(datareader.HasRows)
                    {
                        while (datareader.Read())
                        {
                            // Trailing spaces are trimmed so that padded names still match the
                            // requested names.
                            string name = datareader["name"].ToString().TrimEnd();
                            existingTables.Add(name);
                        }
                    }
                    datareader.Close();
                }
            }
            catch
            {
                // Null means the check itself failed, while an empty list means every requested
                // name was found.
                return null;
            }

            // compare list of tables to check with list of tables in database
            foreach (string table in tableNames)
            {
                if (!existingTables.Contains(table))
                {
                    missingTables.Add(table);
                }
            }

            return missingTables;
        }


        /// <summary>
        /// Works like ValidateTables but for triggers: Oracle objects of type TRIGGER, or SQL
        /// Server sysobjects rows with xtype 'TR'.
        /// </summary>
        public static System.Collections.ArrayList ValidateTriggers(System.Collections.ArrayList triggerNames, System.Data.Common.DbConnection connection)
        {
            System.Collections.ArrayList existingTriggers = new System.Collections.ArrayList();
            System.Collections.ArrayList missingTriggers = new System.Collections.ArrayList();
            try
            {
                string sql;
                if (connection is System.Data.OracleClient.OracleConnection)
                {
                    sql = "select object_name from USER_OBJECTS where object_type = 'TRIGGER'";
                    System.Data.OracleClient.OracleDataReader datareader = BeaconRCM.DatabaseUtility.ExecuteQuery(sql, (System.Data.OracleClient.OracleConnection)connection);

                    if (datareader.HasRows)
                    {
                        while (datareader.Read())
                        {
                            string name = BeaconRCM.DatabaseUtility.DbString(datareader, "object_name");
                            existingTriggers.Add(name);
                        }
                    }
                }
                else if (connection is System.Data.SqlClient.SqlConnection)
                {
                    sql = "select name from SYSOBJECTS where xtype = 'TR'";
                    System.Data.SqlClient.SqlCommand sqlquery = new System.Data.SqlClient.SqlCommand(sql, (System.Data.SqlClient.SqlConnection)connection);
                    System.Data.Common.DbDataReader datareader = sqlquery.ExecuteReader();

                    if (datareader.HasRows)
                    {
                        while (datareader.Read())
                        {
                            string name = datareader["name"].ToString().TrimEnd();
                            existingTriggers.Add(name);
                        }
                    }
                    datareader.Close();
                }
            }
            catch
            {
                return null;
            }

            // compare list of triggers to check with list of triggers in database
            foreach (string trigger in triggerNames)
            {
                // Exact, case-sensitive match, so a trigger name must be given in the case the
                // catalogue uses.
                if (!existingTriggers.Contains(trigger))
                {
                    missingTriggers.Add(trigger);
                }
            }

            return missingTriggers;
        }


        public static System.Collections.ArrayList ValidateSequences(System.Collections.ArrayList sequenceNames, System.Data.Common.DbConnection connection)
        {
            System.Collections.ArrayList existingSequences = new System.Collections.ArrayList();
            System.Collections.ArrayList missingSequences = new System.Collections.ArrayList();
            try
            {
                // Only Oracle is queried for sequences.
                if (connection is System.Data.OracleClient.OracleConnection)
                {
                    string sql = "select object_name from USER_OBJECTS where object_type = 'SEQUENCE'";
                    System.Data.OracleClient.OracleDataReader datareader = BeaconRCM.DatabaseUtility.ExecuteQuery(sql, (System.Data.OracleClient.OracleConnection)connection);

                    if (datareader.HasRows)
                    {
                        while (datareader.Read())
                        {
                            string name = BeaconRCM.DatabaseUtility.DbString(datareader, "object_name");
                            existingSequences.Add(name);
                        }
                    }
                }
                else if (connection is System.Data.SqlClient.SqlConnection)
                {
                    // do nothing
                    return missingSequences;
                }
            }
            catch
            {
                return null;
            }

            // compare list of sequences to check with list of sequences in database
            foreach (string sequence in sequenceNames)
            {
                if (!existingSequences.Contains(sequence))
                {
                    missingSequences.Add(sequence);
                }
            }

            return missingSequences;
        }

    } //*** class clsStartupValidation ***

    /// <summary>
    /// The Obsolete attribute makes the compiler warn wherever this type is used; every field, the
    /// times included, is a plain string.
    /// </summary>
    [XmlRoot("QueryStatus")]
    [Obsolete]
    public class clsQueryStatus
    {
        public string Name;
        public string Title;
        public string Type;
        public string Checked;
        public string Status;
        public string Error;
        public string StartTime;
        public string EndTime;
        public string ElapsedTime;
        public string Result;
        public string Timeout;
        public string System;

        public clsQueryStatus Clone()
        {
            clsQueryStatus newquerystatus = new clsQueryStatus();

            newquerystatus.Name = Name;
            newquerystatus.Title = Title;
            newquerystatus.Type = Type;
            newquerystatus.Checked = Checked;
            newquerystatus.Status = Status;
            newquerystatus.Error = Error;
            newquerystatus.StartTime = StartTime;
            newquerystatus.EndTime = EndTime;
            newquerystatus.ElapsedTime = ElapsedTime;
            newquerystatus.Result = Result;
            newquerystatus.Timeout = Timeout;
            newquerystatus.System = System;

            return newquerystatus;
        }

        public static clsQueryStatus[] CloneArray(clsQueryStatus[] querystatuses)
        {
            // Returns null for no input. Unlike clsConfigurationElement.CloneList, null entries
            // are skipped here and stay null in the copy.
            if (querystatuses == null || querystatuses.Length == 0)
            {
                return null;
            }

            clsQueryStatus[] arraylist = new clsQueryStatus[querystatuses.Length];

            for (int loop = 0; loop < querystatuses.Length; loop++)
            {
                if (querystatuses[loop] != null)
                {
                    arraylist[loop] = querystatuses[loop].Clone();
                }
            }

            return arraylist;
        }

        public bool IsSystem()
        {
            // Exactly "1" gives true; a null System compares as less than "1" and gives false.
            return string.Compare(System, "1") == 0;
        }
    }

    internal class clsQueryJoinObject : IComparable
    {
        public string leftString;
        public string onString;
        public string rightString;
        public leftorRightJoinType joinType;
        /// <summary>
        /// The join direction stored with each object; CompareTo does not use it.
        /// </summary>
        public enum leftorRightJoinType
        {
            left, right
        }

        public clsQueryJoinObject(string leftString, string onString, string rightString, leftorRightJoinType joinType)
        {
            this.leftString = leftString;
            this.onString = onString;
            this.rightString = rightString;
            this.joinType = joinType;
        }

        /// <summary>
        /// Orders join objects by leftString, then rightString, so a sorted list groups joins by
        /// their left side in a fixed order. A non-join argument compares as equal.
        /// </summary>
        public int CompareTo(object y){
            if (!(y is clsQueryJoinObject)) { return 0; }

            int compared = this.leftString.CompareTo(((clsQueryJoinObject)y).leftString);
            // Joins ("a","x") and ("a","y") have equal left sides, so the right sides decide and
            // the first sorts before the second. Both compares are culture-sensitive, and a null
            // leftString throws.
            return compared != 0 ? compared : this.rightString.CompareTo(((clsQueryJoinObject)y).rightString);
        }
    }

    /// <summary>
    /// Holds a formula string, an error text and a token list; tokens stays null until other code
    /// assigns it.
    /// </summary>
    public class clsParse
    {
        public string formula = ""; // formula - user enter logic field
        public string error = ""; // error string
        public List<clsToken> tokens = null;

        public void ParseInfixLogic() {
            if (string.IsNullOrEmpty(formula))
            {
                return;
            }

            string s = formula.Trim();

            return;

        } // *** ParseInfixLogic ***
    } // *** clsParse ***
}
