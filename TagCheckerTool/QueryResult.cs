/*
 * Holds one result record as a mutable bag of values: project, tag, revision, form, loop, wiring,
 * line and equipment details, all kept as strings, plus three boolean flags. Every string field
 * starts as String.Empty and every bool as false, so an untouched instance reads empty strings
 * rather than null. Each property is a plain pass-through with no validation, trimming, parsing or
 * cross-field logic, so values stay exactly as callers assign them. The public string constants
 * group fixed codes, but the class never reads them or checks any property against them.
 */
using System;

namespace TagCheckerTool
{
    /// <summary>
    /// The class has no access modifier, so it is internal and its constants and properties can be
    /// used only from within this assembly.
    /// </summary>
    class QueryResult
    {
        /// <summary>
        /// Compile-time constants for the two compare kinds; as const values they are copied into
        /// each call site when compiled.
        /// </summary>
        public const String CompareClaim = "Claim";
        public const String CompareMerge = "Merge";
        /// <summary>
        /// Short report codes; C# string equality with == is ordinal and case-sensitive, so a
        /// stored "n/c" would not equal ReportNoChange.
        /// </summary>
        public const String ReportDelete = "D";
        public const String ReportInsert = "I";
        public const String ReportNoChange = "N/C";
        public const String ReportNotApplicable = "N/A";
        public const String ReportNotInScope = "N.I.S.";
        public const String ReportUpdate = "U";
        /// <summary>
        /// Comment category labels, kept apart from the report codes above; no property here is
        /// limited to these values.
        /// </summary>
        public const String CommentFYI = "FYI";
        public const String CommentRecommendation = "Recommendation";
        public const String CommentWarning = "Warning";

        #region fields
        /// <summary>
        /// Defaulting to String.Empty lets readers call string methods such as Length on an unset
        /// value without a null check, though a setter can still store null.
        /// </summary>
        private String _projectType = String.Empty;
        private String _projectID = String.Empty;
        private String _projectName = String.Empty;
        /// <summary>
        /// The deleted flag is text rather than bool, so whatever marker the caller stores,
        /// including an empty string, is kept unchanged.
        /// </summary>
        private String _deletedFlag = String.Empty;
        private String _mergeClaim = String.Empty;
        private String _tagID = String.Empty;
        private String _tagName = String.Empty;
        /// <summary>
        /// The old tag name is a separate field; assigning TagName never copies the previous value
        /// here, so callers must set both.
        /// </summary>
        private String _oldTagName = String.Empty;
        private String _status = String.Empty;
        private String _tagService = String.Empty;
        private String _revID = String.Empty;
        private String _revNo = String.Empty;
        /// <summary>
        /// Dates are held as raw text with no parsing, so comparing them orders by characters:
        /// "10/01" sorts before "9/01" because '1' is less than '9'.
        /// </summary>
        private String _revDate = String.Empty;
        private String _revDescription = String.Empty;
        private String _revBy = String.Empty;
        private String _archiveLink = String.Empty;
        private String _formNumber = String.Empty;
        private String _formName = String.Empty;
        private String _loopName = String.Empty;
        private String _loopService = String.Empty;
        private String _loopRevision = String.Empty;
        private String _loopDescription = String.Empty;
        private String _dpWiring = String.Empty;
        private String _extWiring = String.Empty;
        private String _controlSystem = String.Empty;
        private String _associatedDocuments = String.Empty;
        private String _date = String.Empty;
        private String _conclusion = String.Empty;
        /// <summary>
        /// Kept as plain text like the other fields; its name is used as it stands.
        /// </summary>
        private String _specUdfC205 = String.Empty;
        private String _generalSignal = String.Empty;
        private String _lineNumber = String.Empty;
        private String _equipmentName = String.Empty;
        /// <summary>
        /// These three project IDs are stored independently of ProjectID and of each other; nothing
        /// here keeps them consistent.
        /// </summary>
        private String _loopProjID = String.Empty;
        private String _lineProjID = String.Empty;
        private String _equipmentProjID = String.Empty;
        
        /// <summary>
        /// The three flags default to false and are not tied to the matching ProjID strings;
        /// setting one leaves the other untouched.
        /// </summary>
        private bool _dummyLoop = false;
        private bool _dummyLine = false;
        private bool _dummyEquipment = false;
        #endregion

        #region properties

        /// <summary>
        /// Each property reads and writes its backing field directly, so a caller sees exactly the
        /// last value assigned, including null.
        /// </summary>
        public String ProjectType
        {
            get { return _projectType; }
            set { _projectType = value; }
        }

        public String ProjectID
        {
            get { return _projectID; }
            set { _projectID = value; }
        }


        public String ProjectName
        {
            get { return _projectName; }
            set { _projectName = value; }
        }

        public String DeletedFlag
        {
            get { return _deletedFlag; }
            set { _deletedFlag = value; }
        }

        /// <summary>
        /// MergeClaim takes any string; nothing restricts it to CompareClaim or CompareMerge.
        /// </summary>
        public String MergeClaim
        {
            get { return _mergeClaim; }
            set { _mergeClaim = value; }
        }

        public String TagID
        {
            get { return _tagID; }
            set { _tagID = value; }
        }

        public String TagName
        {
            get { return _tagName; }
            set { _tagName = value; }
        }


        public String OldTagName
        {
            get { return _oldTagName; }
            set { _oldTagName = value; }
        }

        /// <summary>
        /// Status accepts any text; the report-code constants are not enforced here.
        /// </summary>
        public String Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public String TagService
        {
            get { return _tagService; }
            set { _tagService = value; }
        }

        public String RevID
        {
            get { return _revID; }
            set { _revID = value; }
        }

        public String RevNo
        {
            get { return _revNo; }
            set { _revNo = value; }
        }

        public String RevDate
        {
            get { return _revDate; }
            set { _revDate = value; }
        }

        public String RevDescription
        {
            get { return _revDescription; }
            set { _revDescription = value; }
        }

        public String RevBy
        {
            get { return _revBy; }
            set { _revBy = value; }
        }

        public String ArchiveLink
        {
            get { return _archiveLink; }
            set { _archiveLink = value; }
        }

        public String FormNumber
        {
            get { return _formNumber; }
            set { _formNumber = value; }
        }

        public String FormName
        {
            get { return _formName; }
            set { _formName = value; }
        }

        public String LoopName
        {
            get { return _loopName; }
            set { _loopName = value; }
        }

        public String LoopService
        {
            get { return _loopService; }
            set { _loopService = value; }
        }

        public String LoopRevision
        {
            get { return _loopRevision; }
            set { _loopRevision = value; }
        }

        public String LoopDescription
        {
            get { return _loopDescription; }
            set { _loopDescription = value; }
        }

        public String DPWiring
        {
            get { return _dpWiring; }
            set { _dpWiring = value; }
        }

        public String EXTWiring
        {
            get { return _extWiring; }
            set { _extWiring = value; }
        }

        public String ControlSystem
        {
            get { return _controlSystem; }
            set { _controlSystem = value; }
        }

        public String AssociatedDocuments
        {
            get { return _associatedDocuments; }
            set { _associatedDocuments = value; }
        }

        public String Date
        {
            get { return _date; }
            set { _date = value; }
        }

        /// <summary>
        /// Conclusion is free text with no check against the comment categories above.
        /// </summary>
        public String Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }

        public String SpecUdfC205
        {
            get { return _specUdfC205; }
            set { _specUdfC205 = value; }
        }

        public String GeneralSignal
        {
            get { return _generalSignal; }
            set { _generalSignal = value; }
        }

        public String LineNumber
        {
            get { return _lineNumber; }
            set { _lineNumber = value; }
        }

        public String EquipmentName
        {
            get { return _equipmentName; }
            set { _equipmentName = value; }
        }

         public String LoopProjID
        {
            get { return _loopProjID; }
            set { _loopProjID = value; }
        }

        public String LineProjID
        {
            get { return _lineProjID; }
            set { _lineProjID = value; }
        }

        public String EquipmentProjID
        {
            get { return _equipmentProjID; }
            set { _equipmentProjID = value; }
        }

        /// <summary>
        /// DummyLoop is a plain bool with no link to LoopName or LoopProjID; a caller can set it
        /// while those fields still hold values.
        /// </summary>
        public bool DummyLoop
        {
            get { return _dummyLoop; }
            set { _dummyLoop = value; }
        }

        public bool DummyLine
        {
            get { return _dummyLine; }
            set { _dummyLine = value; }
        }

        public bool DummyEquipment
        {
            get { return _dummyEquipment; }
            set { _dummyEquipment = value; }
        }        
        #endregion
    }
}
