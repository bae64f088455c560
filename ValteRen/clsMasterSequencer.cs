using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace ValteRen
{
    /// <summary>
    /// Sequences a Sequence of Queries and returns the results.
    /// </summary>
    public partial class clsMasterSequencer
    {
        public const string sElementTypeControlParameter = "control parameter";
        public const string sElementTypeDataTransfer = "datatransfer";
        public const string sElementTypeDisabledQuery = "disabled query";
        public const string sElementTypeElementCreator = "element creator";
        public const string sElementTypeFind = "find";
        public const string sElementTypeForEach = MASTER_ELEMENT_TYPE_FOREACH;
        public const string sElementTypeGenerateMasterSequence = "generate master sequence";
        public const string sElementTypeImport = "import";
        public const string sElementTypeJoinCondition = "join condition";
        public const string sElementTypeJoinConditionList = "join condition list";

        public const string sElementTypeOutput = MASTER_ELEMENT_TYPE_OUTPUT;

        public const string sElementTypeQuery = "query";
        public const string sElementTypeQueryBuilder = "query builder";
        public const string sElementTypeQueryStatus = MASTER_ELEMENT_TYPE_QUERY_STATUS;
        public const string sElementTypeRegion = "region";
        public const string sElementTypeReplace = "replace";
        public const string sElementTypeReport = MASTER_ELEMENT_TYPE_REPORT;
        public const string sElementTypeUnitBlend = "unit blend";
        public const string sElementTypeUpdateField = "update field";
        // The master element types are most of static strings but there are some static strings that are only used
        // when exporting out the xml
        public const string MASTER_ELEMENT_TYPE_FOREACH = "for each";
        public const string MASTER_ELEMENT_TYPE_OUTPUT = "output";
        public const string MASTER_ELEMENT_TYPE_QUERY_STATUS = "query status";
        public const string MASTER_ELEMENT_TYPE_REPORT = "report";
        public const string MASTER_ELEMENT_QUERY_COMPACT = "compact";

        public const string sElementNameCompact = "compact";

        public const string sControlParameterDoNotCreateEmptyTable = "do not create empty table";
        public const string sControlParameterDoNotGeneratePreview = "do not generate preview";
        public const string sControlParameterFinalMessage = "final message";
        public const string sControlParameterUpdateQueriesListview = "update queries listview";

        public const string sQueryStatusCurrent = "current";
        public const string sQueryStatusLast = "last";
        public const string sQueryStatusPrevious = "previous";
        public const string sQueryStatusNext = "next";
        public const string dataTransferDisplayName = "Data Transfer";

        public const string sOperatorAbsent = "absent";

        public const string sOutputTypeSummary = "summary report";

        public const string sQueryStatusError = ELEMENT_STATUS_ERROR;
        public const string sQueryStatusSuccess = ELEMENT_STATUS_SUCCESS;
        public const string ELEMENT_STATUS_ERROR = "Error";
        public const string ELEMENT_STATUS_SUCCESS = "Ran";

        public const string ALL_GROUPS = "All groups";
        public static List<clsVariable> variables = new List<clsVariable>();

        public const string dateTimeFormat1 = "M/d/yyyy h:mm:ss tt";
        public const string dateTimeFormat2 = "dd-MMM-yy h:mm:ss tt";

        public const string sGenerateActionAppend = "append";
        public const string sGenerateActionAppendQuery = "append query";
        public const string sGenerateActionInhibitUpdateListview = "inhibit update listview";
        public const string sGenerateActionOpen = "open";
        public const string sGenerateActionRegion = "region";
        public const string sGenerateActionReplace = "replace";
        public const string sGenerateActionSave = "save";
        public const string sGenerateActionListPrimaryKeys = "list primary keys";
        public const string sGenerateActionSchema = "schema";

        public const string sGeneratedQueryTypeCount = "count";
        public const string sGeneratedQueryTypeDeleteCount = "dc";
        public const string sGeneratedQueryTypeDisableTrigger = "(disable trigger)";
        public const string sGeneratedQueryTypeEnableTrigger = "(enable trigger)";
        public const string sGeneratedQueryTypePreviewFinal = "(final)";
        public const string sGeneratedQueryTypePreviewInsertCount = "ic";
        public const string sGeneratedQueryTypePreviewPost = "(post)";
        public const string sGeneratedQueryTypePreviewPre = "(pre)";
        public const string sGeneratedQueryTypePreviewUpdate = "(update)";

        public const string sElementDescriptionCategory = "category";
        public const string sElementDescriptionQueryNameContains = "query name contains";

        private const int NUMBER_OF_QUERY_STATUSES_SAVED_PER_ELEMENT = 3;

        public const string EMPTY_TIME = "00:00:00";
        private const int FindReplaceTruncatedNameLength = 35;
        public const string countfield = "cnt";

        public const string sParameterBoundary = "boundary";
        public const string sParameterFieldException = "Field Exception";
        public const string sParameterFieldRequirement = "Field Requirement";
        public const string sParameterJoin = "join";
        public const string sParameterLoopVariable = "loop variable";
        public const string sParameterName = "name";
        public const string sParameterOracle = "oracle";
        public const string sParameterTable = "Table";
        public const string sParameterTableException = "Table Exception";
        public const string sParameterTableRequirement = "Table Requirement";
        public const string sParameterTableUnconditional = "Table Unconditional";
        public const string sParameterThisTable = "table";
        public const string sParameterUseAlias = "use alias";
        public const string sParameterMarkerSearch = "search";

        public const string escape = "\\";
        public const string lexicalsubstitutiondelimiter = "#";

        public const string sRegularExpressionBasicLike = "LIKE";
        public const string sRegularExpressionLike = "REGEXP_LIKE";
        public const string sRegularExpressionReplace = "REGEXP_REPLACE";
        public const string sRegularExpressionInstring = "REGEXP_INSTR";
        public const string sRegularExpressionSubstring = "REGEXP_SUBSTR";
        public const string sRegularExpressionNotLike = "NOT LIKE";
        public const string sRegularExpressionNotEquals = "!=";
        public const string sRegularExpressionGreaterThan = ">";
        public const string sRegularExpressionGreaterThanOrEqualsTo = ">=";
        public const string sRegularExpressionLessThan = "<";
        public const string sRegularExpressionLessThanOrEqualsTo = "<=";
        public const string sRegularExpressionEquals = "=";
        public const string sRegularExpressionAND = "AND";
        public const string sRegularExpressionOR = "OR";
        public const string sRegularExpressionISNULL = "IS NULL";

        public const string sJoinInner = "inner";
        public const string sJoinLeft = "left";
        public const string sJoinNotApplicable = "not applicable";
        public const string sJoinRight = "right";

        public const string sTableConditionHasField = "has field";
        public const string sTableConditionDoesNotHaveField = "not has field";
        public const string sTableConditionNotPrimaryKey = "not primary key";

        public const string sPAUValidatorOrphanPlant = "Orphan Plant";
        public const string sPAUValidatorOrphanPlantArea = "Orphan Plant Area";
        public const string sPAUValidatorOrphanPlantAreaUnit = "Orphan Plant Area Unit";
        public const string sPAUValidatorPlantArea = "Invalid Parent Plant Area";
        public const string sPAUValidatorPlantAreaUnit = "Invalid Parent Plant Area Unit";

        public const string sRegionBegin = "begin";
        public const string sRegionEnd = "end";

        public clsRunQueries _runQueries;
        public clsRunImports _runImports;

        public clsOutput output;
        public clsRunReports clsrunreports;

        public bool quickRun = false;
        private ArrayList originalQueries;
        private List<String> uniquetruncatednames;
        /// <summary>
        /// If true, do DoEvents after every query execution so that form will update after visit.
        /// If false, this will allow other processes to operate more smoothly.
        /// </summary>
        public bool allowdoevents = false;
        /// <summary>
        /// Save generated mastersequence to file during <c>RunQueries()</c> if a generated mastersequence appears
        /// in the querystatuses list from a previous generate master sequence element.
        /// Note: This can expose transient data like passwords in generated mastersequence file.
        /// </summary>
        public bool savegeneratedmastersequence = false;

        /// <summary>
        /// The database connection for the current Beacon database.
        /// </summary>
        private DbConnection con;
        public DbConnection Con
        {
            get { return con; }
            set
            {
                this.updateConnections(value);
                this.con = value;
            }
        }

        private clsMasterSequencer parentMasterSequencer;
        public clsMasterSequencer ParentMasterSequencer
        {
            get { return parentMasterSequencer; }
            set { parentMasterSequencer = value; }
        }

        /// <summary>
        /// If null, this <c>clsMasterSequencer</c> is not a child master sequencer from generate master sequence
        /// element.
        /// </summary>
        public clsMasterSequencer parentmastersequencer = null;

        public clsProgress progress = null;
        public int sequencernumber = -1;

        /// <summary>
        /// Hashtable of element counts for queries for group.
        /// </summary>
        private Hashtable groupElementCount = new Hashtable();
        /// <summary>
        /// Hashtable of element counts done for queries for group.
        /// </summary>
        private Hashtable groupElementProgress = new Hashtable();
        /// <summary>
        /// Hashtable of run times for element for the last run of group.
        /// </summary>
        /// <remarks>
        /// For query refresh.
        /// </remarks>
        private Hashtable elementPreviousRunTimePerGroup = new Hashtable();
        /// <summary>
        /// Hashtable of the most recent run time for element for the last query status.
        /// </summary>
        /// <remarks>
        /// For query refresh.
        /// Stores the elapsed time of last run of element.
        /// Used for progress bars.
        /// Key is clsMasterElement reference.
        /// </remarks>
        private Hashtable elementPreviousRunTimePerElementForStatus = new Hashtable();
        /// <summary>
        /// Hashtable of the most recent run time for element by date and time for the last query status.
        /// </summary>
        /// <remarks>
        /// For query refresh.
        /// Stores date and time of last run of element.
        /// Key is clsMasterElement reference.
        /// </remarks>
        private Hashtable elementPreviousRunTimeDateForStatus = new Hashtable();

        /// <summary>
        /// XML file containing a Beacon master sequence.
        /// </summary>
        public clsMasterSequence clsmastersequence = new clsMasterSequence();
        /// <summary>
        /// All the querystatuses belonging to this clsMasterSequencer.
        /// </summary>
        public clsQueryStatusList clsquerystatuslist = new clsQueryStatusList();

        public string sMasterSequenceXML = "";
        public List<clsQueryStatus> _listQueryStatuses = new List<clsQueryStatus>();

        public List<clsParameter> tableunconditional = null;

        public bool bGeneratePreviews = true;

        private bool bReplaceTables = false;

        public DbTransaction transaction = null;
        public string finalmessage = "Done";

        public string sOwner = "";

        public int querystatusindex = -1;

        public bool bUnitBlend = false;

        /// <summary>
        /// Settings related to the unit blend element.
        /// </summary>
        public string sUnitBlendXML = "";

        public bool PAUFixOnly = false;

        #region Search element related items

        /// <summary>
        /// Search criteria for execution of the master sequencer.
        /// Not part of master sequence xml element definition.
        /// Only one clsMasterSequencer instance uses this for search element.
        /// </summary>
        public clsSearch search = null;

        #endregion Search element related items

        public bool bGUI = true;
        public bool bGenerateTransaction = false;
        private bool bUpdateListview = true;
        public bool bStop = false;

        public bool eventsinitialized = false;

        #region For substituting the number of plants, plant areas or plant area units in TABLESPACE
        public string substitutionplantfilter = "";
        public string substitutionplantareafilter = "";
        public string substitutionplantareaunitfilter = "";

        public string substitutionprojectfilter = "";
        public string substitutionprojectplantfilter = "";
        public string substitutionprojectplantareafilter = "";
        public string substitutionprojectplantareaunitfilter = "";
        #endregion For substituting the number of plants, plant areas or plant area units in TABLESPACE

        #region Event handlers
        /// <summary>
        /// Signature for <c>UpdateAllAnalysisListViewStatuses</c>.
        /// </summary>
        public delegate void UpdateAllAnalysisListViewStatusesHandler();
        /// <summary>
        /// Invokes a response method when the analysis statuses needed to be refreshed, as
        /// when all statuses were updated.
        /// </summary>
        /// <remarks>
        /// Subscribing methods can show something like a watch cursor.
        /// For <c>frmAnalysis</c>.
        /// </remarks>
        public event UpdateAllAnalysisListViewStatusesHandler UpdateAllAnalysisListViewStatuses;
        /// <summary>
        /// Response for when analysis statuses should be updated for all elements.
        /// </summary>
        protected void OnUpdateAllAnalysisListViewStatuses()
        {
            if (!bGUI) return;
            if (UpdateAllAnalysisListViewStatuses != null)
            {
                UpdateAllAnalysisListViewStatuses();
            }
        }

        /// <summary>
        /// Signature for <c>InitializeProgressAll</c>.
        /// </summary>
        public delegate void InitializeProgressAllHandler();
        /// <summary>
        /// Invokes a response method when the progress bar for all elements should be
        /// set back to zero.
        /// </summary>
        /// <remarks>
        /// For <c>frmAnalysis</c>.
        /// </remarks>
        public event InitializeProgressAllHandler InitializeProgressAll;
        /// <summary>
        /// Response for when the progress for all elements should be initialized and reset.
        /// </summary>
        protected void OnInitializeProgressAll()
        {
            if (!bGUI) return;
            if (InitializeProgressAll != null)
            {
                InitializeProgressAll();
            }
        }

        /// <summary>
        /// Signature for <c>StatusRefresh</c>.
        /// </summary>
        public delegate void StatusRefreshHandler(string message);
        /// <summary>
        /// Invokes a response method when a message should be updated for a specific event.
        /// </summary>
        /// <remarks>
        /// For <c>frmAnalysis</c>.
        /// </remarks>
        public event StatusRefreshHandler StatusRefresh;
        /// <summary>
        /// Response for when a message should be updated.
        /// </summary>
        /// <param name="message">Message to display.</param>
        protected void OnStatusRefresh(string message)
        {
            if (!bGUI) return;
            if (StatusRefresh != null)
            {
                StatusRefresh(message);
            }
        }

        /// <summary>
        /// Signature for <c>Status</c>.
        /// </summary>
        public delegate void StatusHandler(string message);
        /// <summary>
        /// Invokes a response method when a message should be updated for a specific event.
        /// </summary>
        /// <remarks>
        /// For <c>frmAnalysis</c> and <c>frmOLAP</c>.
        /// Even if <c>bGUI</c> is false, message must be passed to 
        /// subscribers to the event for tracking elementstatuses.
        /// </remarks>
        public event StatusHandler Status;
        /// <summary>
        /// Response for when a message should be updated.
        /// </summary>
        /// <param name="message">Message to display.</param>
        protected void OnStatus(string message)
        {
            if (Status != null)
            {
                Status(message);
            }
        }
        /// <summary>
        /// Propagate the status message up through parentmastersequencers.
        /// </summary>
        /// <param name="message"></param>
        public void PropagateStatus(string message)
        {
            if (this.parentmastersequencer == null) this.OnStatus(message);
            else
                this.parentmastersequencer.PropagateStatus(message);
        }

        /// <summary>
        /// Signature for <c>ShowQueryRunning</c>.
        /// </summary>
        public delegate void ShowQueryRunningHandler(string message);
        /// <summary>
        /// Invokes a response method when a message should be updated for collective eventsinitialized statuses.
        /// </summary>
        /// <remarks>
        /// For <c>frmAnalysis</c>.
        /// </remarks>
        public event ShowQueryRunningHandler ShowQueryRunning;
        /// <summary>
        /// Response for when a message should be updated.
        /// </summary>
        /// <param name="message">Message to display.</param>
        protected void OnShowQueryRunning(string message)
        {
            if (!bGUI) return;
            if (ShowQueryRunning != null)
            {
                ShowQueryRunning(message);
            }
        }

        /// <summary>
        /// Signature for <c>AnalysisLights</c>.
        /// </summary>
        public delegate void AnalysisLightsHandler(string message, bool b);
        /// <summary>
        /// Invokes a response method when the analysis lights for eventsinitialized queries should be updated.
        /// </summary>
        /// <remarks>
        /// For <c>frmAnalysise</c>.
        /// Uses the combobox to get the query name which should be the same as the 
        /// built query going in.
        /// </remarks>
        public event AnalysisLightsHandler AnalysisLights;
        /// <summary>
        /// Response for when analysis lights for eventsinitialized queries should be updated.
        /// </summary>
        /// <param name="message">Message to display.</param>
        /// <param name="b">If true, show analysis light as passing, otherwise, failing.</param>
        protected void OnAnalysisLights(string message, bool b)
        {
            if (!bGUI) return;
            if (AnalysisLights != null)
            {
                AnalysisLights(message, b);
            }
        }

        /// <summary>
        /// Signature for <c>UpdateAnalysisListViewRow</c>.
        /// </summary>
        public delegate void UpdateAnalysisListViewRowHandler(clsMasterElement element);
        /// <summary>
        /// Invokes a response method when the analysis listview row for eventsinitialized queries should be updated.
        /// </summary>
        /// <remarks>
        /// For <c>frmAnalysise</c>.
        /// Uses the combobox to get the query name which should be the same as the 
        /// built query going in.
        /// </remarks>
        public event UpdateAnalysisListViewRowHandler UpdateAnalysisListViewRow;
        /// <summary>
        /// Response for when analysis lights for eventsinitialized queries should be updated.
        /// </summary>
        /// <param name="element"><c>clsMasterElement</c> being processed when control returned from OnQuery event.</param>
        protected void OnUpdateAnalysisListViewRow(clsMasterElement element)
        {
            if (!bGUI) return;
            if (UpdateAnalysisListViewRow != null)
            {
                UpdateAnalysisListViewRow(element);
            }
        }

        /// <summary>
        /// Signature for <c>ShowReportRunning</c>.
        /// </summary>
        public delegate void ShowReportRunningHandler(string message);
        /// <summary>
        /// Invokes a response method when a message should be updated for report element.
        /// </summary>
        /// <remarks>
        /// For <c>frmAnalysis</c>.
        /// </remarks>
        public event ShowReportRunningHandler ShowReportRunning;
        /// <summary>
        /// Response for when a message should be updated.
        /// </summary>
        /// <param name="message">Message to display.</param>
        protected void OnShowReportRunning(string message)
        {
            if (!bGUI) return;
            if (ShowReportRunning != null)
            {
                ShowReportRunning(message);
            }
        }

        /// <summary>
        /// Signature for <c>ReportLights</c>.
        /// </summary>
        public delegate void ReportLightsHandler(string message, bool b);
        /// <summary>
        /// Invokes a response method when the analysis lights for report queries should be updated.
        /// </summary>
        /// <remarks>
        /// For <c>frmAnalysise</c>.
        /// </remarks>
        public event ReportLightsHandler ReportLights;
        /// <summary>
        /// Response for when analysis lights for report queries should be updated.
        /// </summary>
        /// <param name="message">Message to display.</param>
        /// <param name="b">If true, show analysis light as passing, otherwise, failing.</param>
        protected void OnReportLights(string message, bool b)
        {
            if (!bGUI) return;
            if (ReportLights != null)
            {
                ReportLights(message, b);
            }
        }

        /// <summary>
        /// Signature for <c>OutputLights</c>.
        /// </summary>
        public delegate void OutputLightsHandler(string message, bool b);
        /// <summary>
        /// Invokes a response method when the analysis lights for output queries should be updated.
        /// </summary>
        /// <remarks>
        /// For <c>frmAnalysis</c>.
        /// </remarks>
        public event OutputLightsHandler OutputLights;
        /// <summary>
        /// Response for when analysis lights for output queries should be updated.
        /// </summary>
        /// <param name="message">Message to display.</param>
        /// <param name="b">If true, show analysis light as passing, otherwise, failing.</param>
        protected void OnOutputLights(string message, bool b)
        {
            if (!bGUI) return;
            if (OutputLights != null)
            {
                OutputLights(message, b);
            }
        }

        /// <summary>
        /// Signature for <c>AdjustAnalysisColumns</c>.
        /// </summary>
        public delegate void AdjustAnalysisColumnsHandler();
        /// <summary>
        /// Invokes a response method when the columns of the analysis listview should be adjusted.
        /// </summary>
        /// <remarks>
        /// For <c>frmAnalysis</c>.
        /// </remarks>
        public event AdjustAnalysisColumnsHandler AdjustAnalysisColumns;
        /// <summary>
        /// Response for when analysis statuses should be adjusted.
        /// </summary>
        protected void OnAdjustAnalysisColumns()
        {
            if (!bGUI) return;
            if (AdjustAnalysisColumns != null)
            {
                AdjustAnalysisColumns();
            }
        }

        /// <summary>
        /// Signature for <c>StopProgress</c>.
        /// </summary>
        public delegate void StopProgressHandler();
        /// <summary>
        /// Invokes a response method when the progress bars must be stopped.
        /// </summary>
        /// <remarks>
        /// For <c>frmAnalysis</c>.
        /// </remarks>
        public event StopProgressHandler StopProgress;
        /// <summary>
        /// Response for when analysis statuses should be adjusted.
        /// </summary>
        protected void OnStopProgress()
        {
            if (!bGUI) return;
            if (StopProgress != null)
            {
                StopProgress();
            }
        }

        /// <summary>
        /// Signature for <c>UpdateStatusDisplayHandler</c>.
        /// </summary>
        public delegate void UpdateStatusDisplayHandler();
        /// <summary>
        /// Invokes a response method when the master sequence run started and ended
        /// so that the main form's label can be updated with elapsed time.
        /// </summary>
        /// <remarks>
        /// For <c>frmAnalysis</c>.
        /// </remarks>
        public event UpdateStatusDisplayHandler UpdateStatusDisplay;
        /// <summary>
        /// Response for when the status of the master sequence should be adjusted. 
        /// </summary>
        protected void OnUpdateStatusDisplay()
        {
            if (UpdateStatusDisplay != null)
            {
                UpdateStatusDisplay();
            }
        }

        /// <summary>
        /// Signature for <c>ProgressAllPercentageHandler</c>.
        /// </summary>
        public delegate void ProgressAllPercentageHandler(int i, int j);

        /// <summary>
        /// Signature for <c>ProgressCurrentHandler</c>.
        /// </summary>
        public delegate void ProgressCurrentPercentageHandler(string group, int i, int j);
        
        #endregion Event handlers
        
        /// <summary>
        /// Query has begun or completed.
        /// </summary>
        public delegate void OnQueryHandler(clsQuery query, DbTransaction transaction);

        public OnQueryHandler OnQuery = null;

        public bool validateTemplatePathOnRun = true;
        public bool validateOutputPathOnRun = true;

        public clsMasterSequencer(DbConnection connection)
        {
            con = connection;
            _runQueries = new clsRunQueries(con);
            _runImports = new clsRunImports();
            output = new clsOutput();
            clsrunreports = new clsRunReports();
        }

        private Hashtable bufferedDateTimePerString = new Hashtable();
        
        private bool debugbreakonce_flag = false;

        private ProgressBar externalProgressBar = null;
        
        /// <summary>
        /// Force connections to switch to a new connection during backup and restore.
        /// </summary>
        public void updateConnections(DbConnection connection)
        {
            if (this.con != null)
            {
                this.con.Close();
            }
         
            if (this._runQueries.con != null)
            {
                this._runQueries.con.Close();
            }

            this.con = connection;
            this._runQueries.con = connection;
        } // updateConnections()

        // Trap any error messages and write them out.
        #region Xml Parse Stuff
        public static void AddErrorOpenXml(string error)
        {
            if (errors_openxml == null) errors_openxml = new List<string>();
            errors_openxml.Add(DateTime.Now.ToString(clsGlobal.TIME_FORMAT) + " - " + error);
        }

        /// <summary>
        /// Loads the master sequence xml file into memory.
        /// </summary>
        /// <returns></returns>
        public clsMasterSequence LoadXml()
        {
            return LoadXml(true);
        }

        /// <summary>
        /// Loads the master sequence xml file into memory.
        /// </summary>
        /// <param name="loadinterrupted">If true, attempt to load from interrupted run, otherwise simply load from master sequence xml file</param>
        /// <returns></returns>
        public clsMasterSequence LoadXml(bool loadinterrupted)
        {
            try
            {
                this._listQueryStatuses = new List<clsQueryStatus>();
                // The stream is closed only on the success path; an exception before the Close
                // call leaves the file handle open until finalization.
                FileStream fileStreamXML = new FileStream(sMasterSequenceXML, FileMode.Open);
                XmlSerializer serializer = new XmlSerializer(typeof(clsMasterSequence));
                // Make it so serializer doesn't bomb if it finds unknown node
                serializer.UnknownNode += new XmlNodeEventHandler(XmlSerializer_UnknownNode);
                serializer.UnknownAttribute += new XmlAttributeEventHandler(XmlSerializer_UnknownAttribute);
                this.clsmastersequence = new clsMasterSequence();
                // A quick run reads the file as plain XML; every other load treats the whole file
                // as encrypted text and decrypts it before deserializing.
                if (quickRun)
                {
                    XmlReader xml = new XmlTextReader(fileStreamXML);
                    this.clsmastersequence = (clsMasterSequence)serializer.Deserialize(xml);
                }
                else
                {
                    // Length is cast to Int32, so a file of 2 GB or more overflows the cast; a
                    // single Read call is relied on to fill the whole buffer.
                    MemoryStream contents = new MemoryStream((Int32)fileStreamXML.Length);
                    fileStreamXML.Read(contents.GetBuffer(), 0, (Int32)fileStreamXML.Length);

                    System.Text.Encoding enc = System.Text.Encoding.UTF8;
                    // GetBuffer returns the whole underlying array, which here was sized exactly
                    // to the file length, so no trailing zero bytes enter the string.
                    String contentsasstring = (enc.GetString(contents.GetBuffer()));
                    String contentsasstringdecrypted = clsEncryptString.DecryptText(contentsasstring);
                    contents.Close();
                    byte[] buffer = System.Text.Encoding.UTF8.GetBytes(contentsasstringdecrypted);
                    contents = new MemoryStream(buffer);
                    this.clsmastersequence = (clsMasterSequence)serializer.Deserialize(contents);
                }

                // Verify chksums for queries
                this.MD5_Queries();
                this.CleanDestinationDatabases();
                this.resetInitialQueries();
                fileStreamXML.Close();
                // Run times are rebuilt from the statuses just loaded, so this must follow
                // deserialization and the cleanup calls above.
                populatePreviousRunTimes();
            }
            catch (Exception xcpt)
            {
                // Any load failure leaves an empty sequence in place and returns it, so callers
                // never receive null from this path.
                var error = "Cannot load necessary xml files due to " + xcpt.Message;
                AddErrorOpenXml(error);
                MessageBox.Show(error);
                this.clsmastersequence = new clsMasterSequence();
                return this.clsmastersequence;
            }
            // The interrupted-run file is considered only after the main file loaded, and only
            // when USE_ALL_MASTER_IN_PROGRESS is set and the file sits beside the executable.
            if (loadinterrupted)
            {
                try
                {
                    if (USE_ALL_MASTER_IN_PROGRESS && File.Exists(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), allMasterFileInProgress)))
                    {
                        // Both helper sequencers are built with a null connection; they only hold
                        // sequences for UpdateMasterSequencer and never run queries.
                        clsMasterSequencer mastersequencer = new clsMasterSequencer(null);
                        clsMasterSequence loadedmastersequence = this.clsmastersequence;
                        mastersequencer.clsmastersequence = LoadFromInterrptedRunXml();

                        clsMasterSequencer tempinterruptedmastersequencer = new clsMasterSequencer(null);
                        tempinterruptedmastersequencer.clsmastersequence = loadedmastersequence;

                        // mastersequencer was just constructed, so this test always passes; an
                        // unreadable interrupted file yields an empty sequence rather than null.
                        if (mastersequencer != null)
                        {
                            // Synchronize this loaded master sequence to mastersequence read from interrupted run xml file.
                            clsUtility.UpdateMasterSequencer(ref tempinterruptedmastersequencer, ref mastersequencer);
                            // The synchronized copy replaces the sequence loaded from
                            // sMasterSequenceXML.
                            this.clsmastersequence = tempinterruptedmastersequencer.clsmastersequence;
                        }
                    }
                }
                catch (Exception)
                {
                    // On failure the file is reloaded without the interrupted-run step; the return
                    // value is discarded, but the reload resets clsmastersequence, which is
                    // returned below.
                    LoadXml(false);
                }
            }
            return this.clsmastersequence;
        } // clsMasterSequence loadXml()

        /// <summary>
        /// Attempt loading interrupted run xml file to update clsMasterSequence element.
        /// </summary>
        /// <returns></returns>
        public clsMasterSequence LoadFromInterrptedRunXml()
        {
            // The local name shadows the static file name and holds its full path beside the
            // executable.
            string allMasterFileInProgress = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), clsMasterSequencer.allMasterFileInProgress);

            try
            {
                this._listQueryStatuses = new List<clsQueryStatus>();
                FileStream fileStreamXML = new FileStream(allMasterFileInProgress, FileMode.Open);
                XmlSerializer serializer = new XmlSerializer(typeof(clsMasterSequence));
                // Make it so serializer doesn't bomb if it finds unknown node
                serializer.UnknownNode += new XmlNodeEventHandler(XmlSerializer_UnknownNode);
                serializer.UnknownAttribute += new XmlAttributeEventHandler(XmlSerializer_UnknownAttribute);

                this.clsmastersequence = new clsMasterSequence();
                MemoryStream contents = new MemoryStream((Int32)fileStreamXML.Length);
                fileStreamXML.Read(contents.GetBuffer(), 0, (Int32)fileStreamXML.Length);

                // Unlike LoadXml, which uses UTF8, this path decodes and re-encodes with ASCII, so
                // non-ASCII characters in the saved progress file become '?'.
                System.Text.Encoding enc = System.Text.Encoding.ASCII;
                String contentsasstring = (enc.GetString(contents.GetBuffer()));
                String contentsasstringdecrypted = clsEncryptString.DecryptText(contentsasstring);
                contents.Close();
                byte[] buffer = System.Text.Encoding.ASCII.GetBytes(contentsasstringdecrypted);
                contents = new MemoryStream(buffer);
                this.clsmastersequence = (clsMasterSequence)serializer.Deserialize(contents);

                fileStreamXML.Close();
                return this.clsmastersequence;
            }
            catch (Exception xcpt)
            {
                // A failure here is reported and an empty sequence is returned; LoadXml then
                // merges that empty sequence instead of throwing.
                MessageBox.Show("Cannot load necessary xml files due to " + xcpt.Message);
                this.clsmastersequence = new clsMasterSequence();
                return this.clsmastersequence;
            }
        } // LoadFromInterrptedRunXml()

        /// <summary>
        /// Updates query statuses listview and the progress for all elements for frmanalysis, adjusting the columns as needed.
        /// </summary>
        public void SaveResults()
        {
            this.SaveXML();
            this.OnAdjustAnalysisColumns();
        }
        #endregion Xml Parse Stuff

        
        public void SaveXML()
        {
            SaveXML(false, false);
        }

        public void SaveXML(bool overrideEncrypt)
        {
            SaveXML(overrideEncrypt, false);
        }
        public void SaveXML(bool overrideEncrypt, bool disableVerification)
        {
            // These built-in start sequences are never written back; a path containing any of the
            // names, in any letter case, makes the save do nothing.
            if (sMasterSequenceXML.ToUpper().Contains("Find Start.xml".ToUpper())
                || sMasterSequenceXML.ToUpper().Contains("AreaFieldUpdate Start.xml".ToUpper())
                || sMasterSequenceXML.ToUpper().Contains("PAU Validator Start.xml".ToUpper())
                || sMasterSequenceXML.ToUpper().Contains("Find cascadePAUupdatePanelStripSaveRevisionStore.xml".ToUpper())
                || sMasterSequenceXML.ToUpper().Contains("PAU Validator Delete Orphans Start.xml".ToUpper()))
                return; // a save of a find or a area field update or is saved internally, so do not overwrite the existing xml file
            string error;

            // A failed validation shows the error and returns before anything is written, so the
            // file on disk and the in-progress file are both left unchanged.
            if (!disableVerification)
            {
                error = string.Empty;
                var verification = clsMasterSequencerValidator.verifyMasterSequencer(this, ref error);                
                if (!verification)
                {
                    var messageBoxResult = MessageBox.Show("AllMasterElements has detected a problem while saving. " + error);
                    return;
                }
            }            
          
            // Statuses are trimmed to the newest three per element before every save, which
            // changes the in-memory sequence as well as the file.
            reduceElementStatuses(NUMBER_OF_QUERY_STATUSES_SAVED_PER_ELEMENT);
            MemoryStream temporaryWriter = new MemoryStream();

            StreamWriter streamWriter = new StreamWriter(temporaryWriter);
            // Client builds write encrypted text unless overrideEncrypt is set; the plain branch
            // writes the XML straight to the target file.
            if (clsUtility.forClient && !overrideEncrypt)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(clsMasterSequence));
                // streamWriter is never flushed before saveEncryptedXML reads the MemoryStream, so
                // the buffer may hold less than the full XML.
                serializer.Serialize(streamWriter, this.clsmastersequence);
                saveEncryptedXML(temporaryWriter, sMasterSequenceXML);
            }
            else
            {
                TextWriter serializationWriter = new StreamWriter(sMasterSequenceXML);
                XmlSerializer serializer = new XmlSerializer(typeof(clsMasterSequence));
                serializer.Serialize(serializationWriter, this.clsmastersequence);
                serializationWriter.Close();
            }   

            // A completed save removes the in-progress file so a later LoadXml does not merge a
            // stale interrupted run; a delete failure is rethrown.
            clearAllMasterInProgress();
        }

        /// <summary>
        /// Writes the current sequence to the in-progress file beside the executable so an
        /// interrupted run can be resumed by LoadXml.
        /// </summary>
        public void SaveDuringRunXML()
        {
            try
            {
                // The local name shadows the static file name and holds its full path.
                string allMasterFileInProgress = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), clsMasterSequencer.allMasterFileInProgress);

                if (sMasterSequenceXML.ToUpper().Contains("Find Start.xml".ToUpper())
                    || sMasterSequenceXML.ToUpper().Contains("AreaFieldUpdate Start.xml".ToUpper())
                    || sMasterSequenceXML.ToUpper().Contains("PAU Validator Start.xml".ToUpper())
                    || sMasterSequenceXML.ToUpper().Contains("Find cascadePAUupdatePanelStripSaveRevisionStore.xml".ToUpper())
                    || sMasterSequenceXML.ToUpper().Contains("PAU Validator Delete Orphans Start.xml".ToUpper()))
                    return; // a save of a find or a area field update or is saved internally, so do not overwrite the existing xml file
                // Trimming here also changes the in-memory sequence, even though this is only a
                // progress save.
                reduceElementStatuses(NUMBER_OF_QUERY_STATUSES_SAVED_PER_ELEMENT);
                MemoryStream temporaryWriter = new MemoryStream();

                StreamWriter streamWriter = new StreamWriter(temporaryWriter);
                XmlSerializer serializer;
                if (clsUtility.forClient)
                {
                    serializer = new XmlSerializer(typeof(clsMasterSequence));
                    serializer.Serialize(streamWriter, this.clsmastersequence);
                    saveEncryptedXML(temporaryWriter, allMasterFileInProgress);
                }
                else
                {
                    TextWriter serializationWriter = new StreamWriter(allMasterFileInProgress);
                    serializer = new XmlSerializer(typeof(clsMasterSequence));
                    serializer.Serialize(serializationWriter, this.clsmastersequence);
                    serializationWriter.Close();
                }
            }
            catch (Exception)
            {
                // Any failure is swallowed so a failed progress save never stops the run.
                return;
            }
        }

        /// <summary>
        /// Encodes the buffer as ASCII, encrypts it and writes the result to outputFilePath; the
        /// caller's stream is always closed here.
        /// </summary>
        private void saveEncryptedXML(MemoryStream stream,String outputFilePath)
        {
            try
            {
                if (stream != null)
                {
                    System.Text.Encoding enc = System.Text.Encoding.ASCII;
                    // GetBuffer returns the whole internal array, which can be larger than the
                    // written data, so only the written length is read from it.
                    String contentsasstring = (enc.GetString(stream.GetBuffer(), 0, (Int32)stream.Length));
                    String contentsasstringEncrypted = clsEncryptString.EncryptQueryAsText(contentsasstring);
                    StreamWriter  streamWriteFinal = new StreamWriter(outputFilePath);
                    streamWriteFinal.Write(contentsasstringEncrypted);
                    streamWriteFinal.Close();
                }
            }
            catch
            {
                // A write failure only shows a message; the caller continues as if the save
                // succeeded.
                MessageBox.Show("Unable to save encrypted xml file.");
            }
            finally
            {
                // A null stream would throw here, since the null test above does not cover
                // finally.
                stream.Close();
            }
        }

        /// <summary>
        /// Provide a callback mechanism instead of having an exception thrown due to unknown node.
        /// </summary>
        private void XmlSerializer_UnknownNode(object sender, XmlNodeEventArgs e)
        {
            // Unknown nodes are reported through Status, which fires even when bGUI is false,
            // rather than stopping deserialization.
            OnStatus("Serializer sees unknown node" + e.Name + "," + e.Text);
        }

        /// <summary>
        /// Provide a callback mechanism instead of having an exception thrown due to unknown attribute.
        /// </summary>
        private void XmlSerializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
            XmlAttribute attr = e.Attr;
            OnStatus("Serializer sees unknown attribute" + attr.Name + "," + attr.Value);
        }

        private void clearAllMasterInProgress()
        {
            string allMasterFileInProgress = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), clsMasterSequencer.allMasterFileInProgress);

            try
            {
                if (File.Exists(allMasterFileInProgress))
                {
                    File.Delete(allMasterFileInProgress);
                }
            }
            catch (Exception xcpt)
            {
                // The original exception is rethrown as a message only, so its stack trace is
                // lost.
                throw new Exception("Cannot clear AllMasterInProgress.xml due to " + xcpt.Message);
            }
        }

        /// <summary>
        /// Populate the run times for queries by group based on the query names in clsmastersequence.masterelement.query.name.
        /// </summary>
        private void populatePreviousRunTimes()
        {
            string group = "";
            clsGrouping[] grouping = this.clsmastersequence.GroupingElement;
            clsMasterElement[] masterelement = clsmastersequence.MasterElement;
            // With no grouping or no elements the table stays as it was.
            if (grouping == null ||
                masterelement == null)
                return;

            Int32 elementnumber = 0;
            foreach (clsMasterElement element in masterelement)
            {
                if (element != null)
                {
                    switch (element.Type)
                    {
                        case clsMasterSequencer.sElementTypeDisabledQuery:
                            break;
                        case clsMasterSequencer.sElementTypeQuery:

                            Hashtable timeForElements = new Hashtable();
                         
                            String name = element.Query.Name;
                            // Compact queries all share one name, so the title is used to keep
                            // their keys distinct.
                            if (name.Equals(clsMasterSequencer.sElementNameCompact)) name = element.Query.Title;

                            group = findGroupForMasterElement(grouping, name);
                            // Elements that belong to no group get no recorded run time.
                            if (group == null)
                                break;

                            clsElementStatus mostrecent = getMostRecentStatus(element);
                            String elapsed = clsMasterSequencer.EMPTY_TIME;
                            if (mostrecent != null)
                                elapsed = mostrecent.ElapsedTime;

                            // The group's existing table is taken out and added back below, so Add
                            // never sees a duplicate key; a repeated name overwrites its earlier
                            // time.
                            if (this.elementPreviousRunTimePerGroup.ContainsKey(group))
                            {
                                String nameExceptCompactCase = element.Query.Name;
                                if (nameExceptCompactCase.Equals(clsMasterSequencer.sElementNameCompact)) nameExceptCompactCase = element.Query.Title;
                                
                                timeForElements = (Hashtable)(this.elementPreviousRunTimePerGroup[group]);
                                timeForElements.Remove(nameExceptCompactCase);
                                timeForElements.Add(nameExceptCompactCase, elapsed);
                                this.elementPreviousRunTimePerGroup.Remove(group);
                            }
                            else
                            {
                                String nameExceptCompactCase = element.Query.Name;
                                if (nameExceptCompactCase.Equals(clsMasterSequencer.sElementNameCompact)) nameExceptCompactCase = element.Query.Title;
                                
                                timeForElements.Remove(nameExceptCompactCase);
                                timeForElements.Add(nameExceptCompactCase, elapsed);
                            }
                            this.elementPreviousRunTimePerGroup.Add(group, timeForElements);
                            
                            break;

                        case clsMasterSequencer.sElementTypeReport:
                            break;

                        case clsMasterSequencer.sElementTypeImport:
                            break;

                        case clsMasterSequencer.sElementTypeOutput:
                            break;

                        case clsMasterSequencer.sElementTypeDataTransfer:
                            break;

                        case clsMasterSequencer.sElementTypeUnitBlend:
                            break;
                    }
                    // Counted but not used in this method.
                    ++elementnumber;
                }
            }
        } // private void populatePreviousRunTimes()

        #region Generated MasterSequence
        /// <summary>
        /// Registers an empty generated sequence for xmlfile in the global list unless one already
        /// exists, so each file appears at most once.
        /// </summary>
        private void LoadGeneratedMasterSequence(String xmlfile)
        {
            // The global list is created on first use.
            if (clsGlobal.generatedmastersequences == null)
            {
                clsGlobal.generatedmastersequences
                = new List<clsGeneratedMasterSequence>();
            }
            int index = clsGeneratedMasterSequence.FindIndexGeneratedMasterSequence(clsGlobal.generatedmastersequences, xmlfile);
            if (index < 0)
            {
                clsGeneratedMasterSequence generatedmastersequence = new clsGeneratedMasterSequence();
                generatedmastersequence.mastersequence = new clsMasterSequence();
                generatedmastersequence.xmlfile = xmlfile;
                clsGlobal.generatedmastersequences.Add(generatedmastersequence);
            }
            return;
        }

        /// <summary>
        /// Delete global clsGlobal.generatedmastersequences entry given its mastersequence file.
        /// </summary>
        /// <param name="xmlfile"></param>
        private void DeleteGeneratedMasterSequence(String xmlfile)
        {
            // Removes only the first matching entry; an unknown file is ignored.
            int index = clsGeneratedMasterSequence.FindIndexGeneratedMasterSequence(clsGlobal.generatedmastersequences, xmlfile);
            if (index < 0)
            {
                return;
            }
            else
            {
                clsGlobal.generatedmastersequences.RemoveAt(index);
            }
        }
        #endregion Generated MasterSequence

        public List<String> GetUniqueTruncatedNames()
        {
            // Returns the list itself, not a copy, so callers share and can change it.
            return uniquetruncatednames;
        }

        public void SetUniqueTruncatedNames(List<String> names)
        {
            this.uniquetruncatednames = names;
        }
    }
}
