/*
 * Holds process-wide constants, shared static state and helper routines used across the tool.
 * These cover 1-based string slicing, list and folder helpers, Oracle schema lookups, Access
 * connections, logging, grid and cursor helpers, and license-key strings made of '0' and '1'
 * characters. Every member is static, so fields such as clstableschemaFull,
 * clstableschemaPrimaryKeys, search, InjectionParameters and the cached Access connections are
 * shared by all callers in the process. Schema lookups depend on call order: TableSchemas and
 * ListPrimaryKeys must fill their lists before TableHasField(string, string) or IsPrimaryKeyField
 * is used, or those methods throw. Access connections are opened fresh on each call, or, when
 * ConnectOnceToAccess is set, cached one per connection type and reused while the requested file
 * name stays the same.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.Data.Common;
using BeaconRCM;
using System.Collections;
using TagCheckerTool;
using System.Security.Cryptography;
using System.IO;
using System.Data.OracleClient;
using System.Drawing;
using Microsoft.VisualBasic;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace ValteRen
{
    /// <summary>
    /// Every member is static, so the class acts as a single shared store. A field written by one
    /// form or thread is what every other reader in the process sees.
    /// </summary>
    public class clsGlobal
    {
        #region Constants

            /// <summary>
            /// Table names in upper case. IsPrimaryKeyField compares table names case-sensitively
            /// against names read from the Oracle dictionary, which stores unquoted names in upper
            /// case, so only the upper-case spelling matches.
            /// </summary>
            public const string APPARATUS = "APPARATUS";
            public const string CABINET_RACK = "CABINET_RACK";
            public const string CABLE = "CABLE";
            public const string CABLE_CONFIG = "CABLE_CONFIG";
            public const string CABLE_CONFIG_SET_TYPE = "CABLE_CONFIG_SET_TYPE";
            public const string CABLE_CONFIG_SET_TYPE_WIRE = "CABLE_CONFIG_SET_TYPE_WIRE";
            public const string CABLE_SET = "CABLE_SET";
            public const string CHANNEL = "CHANNEL";
            public const string PANEL = "PANEL";
            public const string PANEL_STRIP = "PANEL_STRIP";
            public const string PANEL_STRIP_TERM = "PANEL_STRIP_TERM";
            public const string RACK_POSITION = "RACK_POSITION";
            public const string STRIP_CONFIG = "STRIP_CONFIG";
            public const string STRIP_CONFIG_TERM = "STRIP_CONFIG_TERM";
            public const string WIRE = "WIRE";

            /// <summary>
            /// Names of embedded manifest resources. The form is default namespace, folder and file
            /// name joined by dots, so renaming or moving an image file changes the string needed
            /// here.
            /// </summary>
            public const string GREEN_ICON = "ValteRen.Images.dot_green_1.gif";
            public const string ORANGE_ICON = "ValteRen.Images.dot_orange_1.gif";
            public const string RED_ICON = "ValteRen.Images.dot_red_1.gif";

            public const string INFO_ICON = "ValteRen.Images.BeaconInfo.png";
            public const string CHECK_ICON = "ValteRen.Images.BeaconCheck.png";
            public const string QUESTION_ICON = "ValteRen.Images.BeaconQuestion.png";
            public const string WARNING_ICON = "ValteRen.Images.BeaconWarning.png";
            public const string STOPX_ICON= "ValteRen.Images.BeaconX.png";
            public const string FOLDER_ICON = "ValteRen.Images.Folder.png";
            public const string UNDO_ICON = "ValteRen.Images.Edit_UndoHS.png";
            public const string FILTER_ICON = "ValteRen.Images.Filter.png";

            /// <summary>
            /// Tree-node icons for the plant hierarchy, named the same way as the embedded
            /// resources above.
            /// </summary>
            public const string APPARATUS_ICON="ValteRen.Images.Apparatus.png";
            public const string APPARATUSGROUP_ICON = "ValteRen.Images.ApparatusGroup.png";
            public const string AREA_ICON = "ValteRen.Images.Area.png";
            public const string CABINET_ICON="ValteRen.Images.Cabinet.png";
            public const string CABLE_ICON="ValteRen.Images.Cable.png";
            public const string CABLESET_ICON="ValteRen.Images.CableSet.png";
            public const string CABLEWIRE_ICON="ValteRen.Images.CableWire.png";
            public const string CHANNEL_ICON="ValteRen.Images.Channel.png";
            public const string DCS_ICON="ValteRen.Images.DCS.png";
            public const string DEVICEPANEL_ICON = "ValteRen.Images.DevicePanel.png";
            public const string DEVICEPANELMULTI_ICON = "ValteRen.Images.DevicePanelMulti.png";
            public const string DEVICEPANELSTRIP_ICON = "ValteRen.Images.DevicePanelStrip.png";
            public const string DOMAIN_ICON = "ValteRen.Images.Domain.png";
            public const string FFCABLE_ICON= "ValteRen.Images.FFCable.png";
            public const string IOCARD_ICON="ValteRen.Images.IOCard.png";
            public const string JUNCTIONBOX_ICON= "ValteRen.Images.JunctionBox.png";
            public const string MARSHALLINGRACK_ICON="ValteRen.Images.MarshallingRack.png";
            public const string PANELSTRIP_ICON = "ValteRen.Images.PanelStrip.png";
            public const string PLANT_ICON = "ValteRen.Images.Plant.png";
            public const string PLC_ICON="ValteRen.Images.PLC.png";
            public const string PROJECT_ICON="ValteRen.Images.Project.png";
            public const string RACK_ICON = "ValteRen.Images.Rack.png";
            public const string SAFETYSYSTEM_ICON="ValteRen.Images.SafetySystem.png";
            public const string SLOT_ICON="ValteRen.Images.Slot.png";
            public const string TERMINAL_ICON="ValteRen.Images.Terminal.png";
            public const string UNIT_ICON = "ValteRen.Images.Unit.png";

            /// <summary>
            /// Default master sequence file name. SetMasterSequenceFilename combines it with the
            /// application startup folder when a requested path cannot be used.
            /// </summary>
            public const string MAIN_MASTER_SEQUENCE_XML = "AllMasterElements.xml";
            /// <summary>
            /// RemoveMidnight removes exactly this text. Dates rendered in a 24-hour format, or in
            /// a culture with other AM/PM markers, are not matched.
            /// </summary>
            public const string sMidnight = "12:00:00 AM";
            /// <summary>
            /// Length of every key built by OneTabLicenseKey, and the upper limit on the positions
            /// OrLicenseKeys combines.
            /// </summary>
            public const int NAV_TAB_LICENSE_COUNT = 64;
            public const string DOCTOR = "Doctor";
            public const string INSIGHT = "Insight";

            /// <summary>
            /// Holds 47 members with ordinals 0 to 46, which fits inside the 64 positions given by
            /// NAV_TAB_LICENSE_COUNT.
            /// </summary>
            public enum NavTabs
            {
                Engineering,
                PID,
                Line,
                Equipment,
                Inst_Type,
                Tag,
                Datasheet,
                Datasheet_Is_Missing,
                IO,
                Control_System_Tag,
                Loop,
                FF,
                Cable,
                Wire,
                Panel,
                Panel_Strip,
                Advanced,
                Find_And_Replace,
                PAU_Blend,
                PAU_Relationship,
                PAU_Validation,
                PAU_Cascade,
                Zero_ID_Validation,
                Unit_Clone,
                Merge_Claim_Analysis,
                Archives,
                RE_Link,
                RCM_PSM,
                Insight,
                InsightOwnerOp,
                Doctor, //30
                

                MCA,
                REM,
                UnitDelete,
                Data_Portal,
                BeaconDbViewer,
                FF_Tags,
                Test,
                AsBuilt_Transformer,
                Database_Compare,
                Translate,
                BeaconStock,
                Insight_Admin,
                Merge_Release,
                OrphanFinder,
                BeaconStockMTL,
                //  Any new nav tabs must be added to the end of the list!
                DBBoot
            };

            public enum CredentialSources
            {
                System,
                Domain
            }

            /// <summary>
            /// Chooses which cached connection slot ConnectAccess uses when ConnectOnceToAccess is
            /// true. Each member has its own connection and its own remembered file name.
            /// </summary>
            public enum AccessConnectionType
            {
                Access,
                AccessWrite
            }

            /// <summary>
            /// Unspecified values take the first member, NoType, because it has ordinal zero.
            /// </summary>
            public enum QueryType {NoType,Master,Join,Basic}

            /// <summary>
            /// IsTrueString accepts the short and long true codes in any letter case. The false
            /// codes are not checked there, so any other text counts as false.
            /// </summary>
            public const string sTrueCode = "1";
            public const string sFalseCode = "0";
            public const string sTrueCodeLong = "True";
            public const string sFalseCodeLong = "False";

            /// <summary>
            /// Used by YesToTrue and TrueToYes to convert between bool and the Yes/No text.
            /// </summary>
            public const string AYE = "Yes";
            public const string NAY = "No";

            /// <summary>
            /// A static event keeps references to its subscribers for the life of the process.
            /// Subscribers must be removed explicitly to be released.
            /// </summary>
            public static event DebugBootExtraSessionCandidateHandler DebugBootExtraSessionCandidate;
            public delegate void DebugBootExtraSessionCandidateHandler();
            /// <summary>
            /// Prefix of both log file names built by LogCommonName and LogThreadName.
            /// </summary>
            public const string logfilebase = "BQS Log ";
            /// <summary>
            /// Starts out true, so LogPost returns at once and writes nothing until some caller
            /// sets this to false.
            /// </summary>
            public static bool disableLog = true;
            public static string _SELECT_STATEMENT = "select";
            public static string _SELECT_DISTINCT_STATEMENT = "select distinct";
            public static string _CANT_CONNECT_TO_DATABASE = "Can't connect to database";
            /// <summary>
            /// Same pattern that LogPostDateLine writes literally, with four digits of fractional
            /// seconds.
            /// </summary>
            public static string TIME_FORMAT = "yyyy/MM/dd HH:mm:ss.ffff";
            public static string TIME_FORMAT_BASIC = "yyyy/MM/dd HH:mm:ss";
            /// <summary>
            /// Starts at tick zero. Until it is assigned, every log file name carries that same
            /// zero date stamp, so all runs share one file.
            /// </summary>
            public static DateTime logdate = new DateTime(0);
            public static int eventinevent = 0;
            public const string SPEC_SHEET_MODE = "spec_sheet";

            public const string sTypeBoolean = "boolean";
            public const string sTypeDate = "date";
            public const string sTypeNull = "null";
            public const string sTypeNumeric = "number";
            public const string sTypeString = "string";
            /// <summary>
            /// The single quotes are part of the value, so it can be placed directly as the format
            /// argument of an Oracle date conversion.
            /// </summary>
            public const string ORACLEDATEYMDHMS = "'YYYY/MM/DD HH24:MI:SS'";
            public const string sStatusDone = "done";
            public const string sStatusError = "error";

            //XML Constants
            public const string updatedvaluesseparator = "::";

            public const bool applyrownumlimiter = false;

            public const string areafieldupdatestartxml = "AreaFieldUpdate Start.xml";
            public const string cascadepanelstripsaverevisionstore = "Find cascadePAUupdatePanelStripSaveRevisionStore.xml";
            public const string pauvalidatordeleteorphansstartxml = "PAU Validator Delete Orphans Start.xml";
            public const string pauvalidatordeleteorphansxml = "PAU Validator Delete Orphans.xml";
            public const string pauvalidatorstartxml = "PAU Validator Start.xml";
            public const string searchstartxml = "Find Start.xml";

        #endregion

        #region Class-level Variables
            /// <summary>
            /// When true, the three-argument ConnectAccess hands out the cached connections below
            /// instead of creating a new one on each call.
            /// </summary>
            public static bool ConnectOnceToAccess = false;
            /// <summary>
            /// Cached connections, one per AccessConnectionType. Each is closed and replaced when a
            /// different file is requested for that type.
            /// </summary>
            private static OleDbConnection _conAccess = null;
            private static OleDbConnection _conAccessWrite = null;
            /// <summary>
            /// File behind the cached read connection. The helper compares it with the requested
            /// file, exactly and case-sensitively, to decide whether to reuse the connection.
            /// </summary>
            private static string ConnectOnceAccessFile = "";

            /// <summary>
            /// Starts as a bare file name, which resolves against the current working directory.
            /// SetMasterSequenceFilename replaces it with a full path.
            /// </summary>
            public static string mastersequencefilename = MAIN_MASTER_SEQUENCE_XML;
            private static string ConnectOnceAccessWriteFile = "";

            public static bool bAreaBlendReleaseBuild = true;
            public static bool bFindReplaceReleaseBuild = true;
            public static bool bUnitBlendReleaseBuild = true;

            public static bool bDebugAreaBlend = false;
            public static bool bDebugBootExtraSession = false;
            public static bool bDebugBootExtraSessionLoadLocks = false;
            public static bool bDebugConnection = false;
            public static bool bDebugFindReplace = false;
            public static bool bDebugProgress = false;
            public static bool bDebugSearchCount = false;
            public static bool bDebugSubstitution = false;
            public static bool bDebugUnitBlend = false;
            public static string sDebugSubstitution = "dubthee 36 = 36";

            public static bool bDoNotCreateEmptyTable = false;

            public static List<clsGeneratedMasterSequence> generatedmastersequences = null;
            public static List<clsQuery> updatefielddisabletriggers;
            public static List<clsQuery> updatefieldenabletriggers;
            public static List<clsQuery> updatefieldselects_pre;
            public static List<clsQuery> updatefieldselects_post;
            public static List<clsQuery> updatefieldselects_rollback;
            public static List<clsQuery> updatefieldupdates;
            /// <summary>
            /// Both lists stay null until TableSchemas or ListPrimaryKeys fills them. Each call to
            /// those methods replaces its list completely.
            /// </summary>
            public static List<clsTableSchema> clstableschemaFull = null;
            public static List<clsTableSchema> clstableschemaPrimaryKeys = null;

            public static bool bModeFixPlantIDAreaIDExecuteScript = false;
            public static bool bModeFixPlantIDAreaIDGenerateScript = false;
            /// <summary>
            /// Set by SetMouseHourglass and cleared by SetMouseDefault. DoEvents reads it to decide
            /// whether to restore the cursor after pumping messages.
            /// </summary>
            public static bool bModePreserveMousePointer = false;
            public static bool bModeReplaceExecuteScript = false;
            public static bool bModeReplaceGenerateScript = false;

            public static clsVariable variables = new clsVariable();
            public static Hashtable builtqueries = new Hashtable();
            public static List<clsSearch> searches = new List<clsSearch>();
            /// <summary>
            /// SetSearchCountsTable and SetSearchCountField recreate this object if it has been set
            /// to null.
            /// </summary>
            public static clsSearch search = new clsSearch();
            public static string searchrunxml = "Find.xml";

            public static string lastgeneratedfieldupdatescript = "";
            public static string resultsdatabase = "";
            /// <summary>
            /// InjectParameter appends to this list, and DeleteInjectedParameters removes every
            /// entry whose Marker matches.
            /// </summary>
            public static List<clsParameter> InjectionParameters = new List<clsParameter>();
            /// <summary>
            /// A single shared instance. New Random objects created in quick succession are seeded
            /// from the clock and can repeat the same sequence.
            /// </summary>
            public static Random picky = new Random();

            public static string administrationpassword = "";
            public static bool debugloadlocksinprogress = false;
        #endregion

        /// <summary>
        /// Raises the event only when it has subscribers. Invoking a null delegate would throw
        /// NullReferenceException.
        /// </summary>
        public static void OnDebugBootExtraSessionCandidate()
        {
            if (DebugBootExtraSessionCandidate != null) DebugBootExtraSessionCandidate();
        }

        #region Streams, Strings, Lists

        /// <summary>
        /// Mirrors VB Left. A count larger than the string is clipped, so Left("abc", 5) gives
        /// "abc". A negative count reaches Substring as a negative length and throws.
        /// </summary>
        public static string Left(string s, int nLeft)
        {
            if(string.IsNullOrEmpty(s)) return "";
            return s.Substring(0, Min(nLeft, s.Length));
        }
        /// <summary>
        /// Keeps the last nRight characters. Right("abcdef", 2) computes Substring(6 - 2) and gives
        /// "ef". A count larger than the string returns the whole string.
        /// </summary>
        public static string Right(string s, int nRight)
        {
            if (string.IsNullOrEmpty(s)) return "";
            return s.Substring(s.Length-Min(nRight, s.Length));
        }
        /// <summary>
        /// Mirrors VB Mid with a 1-based start, so Mid("abcdef", 3) computes Substring(2) and gives
        /// "cdef". A start past the end gives "", and a start of 0 or less throws.
        /// </summary>
        public static string Mid(string s, int nStart)
        {
            if (string.IsNullOrEmpty(s)) return ""; 
            if(nStart <= s.Length) return s.Substring(nStart - 1);
            return "";
        }
        /// <summary>
        /// The length is clipped to what remains after the 1-based start. Mid("abcdef", 2, 3) gives
        /// "bcd", and Mid("abcdef", 5, 10) computes Substring(4, Min(10, 2)) and gives "ef".
        /// </summary>
        public static string Mid(string s, int nStart, int nLength)
        {
            if (string.IsNullOrEmpty(s)) return ""; 
            if(nStart <= s.Length) return s.Substring(nStart - 1, Min(nLength, s.Length-nStart+1));
            return "";
        }

        /// <summary>
        /// Turns null into "" so results can be concatenated or compared without null checks.
        /// </summary>
        public static string EmptyNull(string s)
        {
            if(string.IsNullOrEmpty(s)) return "";
            return s;
        }

        /// <summary>
        /// Doubles each single quote for use inside an SQL string literal, so it's becomes it''s.
        /// The caller adds the surrounding quotes, and null or empty input gives "".
        /// </summary>
        public static string Quote(string s)
        {
            if(string.IsNullOrEmpty(s)) return "";
            return s.Replace("'", "''");
        }

        /// <summary>
        /// Wraps a name in double quotes for use as a case-sensitive quoted identifier. Null or
        /// empty input returns "", not a pair of quotes.
        /// </summary>
        public static string QuoteSurround(string name)
        {
            if(string.IsNullOrEmpty(name)) return "";
            return "\"" + name + "\"";
        }

        /// <summary>
        /// Pads text that VB Information.IsNumeric accepts with one space on each side, so "12"
        /// becomes " 12 ". Other text passes through unchanged.
        /// </summary>
        public static string VBNumberSpacing(string s)
        {
            if(Information.IsNumeric(s)) return " " + s + " ";
            else return s;
        }

        /// <summary>
        /// Removes the first occurrence of the midnight time text and keeps everything around it. A
        /// string without that text is returned unchanged.
        /// </summary>
        public static string RemoveMidnight(string sDate)
        {
            if (string.IsNullOrEmpty(sDate)) return "";
            int index = sDate.IndexOf(sMidnight);
            // The + 1 turns the zero-based index into Mid's 1-based start. For "D 12:00:00 AM" the
            // index is 2, Left gives "D ", and Mid(s, 14) is past the end and gives "", so the
            // result is "D ".
            if (index >= 0) return Left(sDate, index) + Mid(sDate, index + 1 + sMidnight.Length);
            return sDate;
        }

        //  Matches in the beginning any string of numbers.
        public static string NumberAtBeginning(string input)
        {
            // A new Regex is built on every call. "123abc" gives "123", text without leading
            // digits gives null rather than "", and null input makes Match throw.
            Regex regex = new Regex("^[0-9]+");
            Match match = regex.Match(input);
            if (match.Success) return match.Captures[0].ToString();
            return null;
        }

        /// <summary>
        /// Removes a leading prefix and then any whitespace that follows it.
        /// TrimStartSubstring("SELECT  x", "select", false) takes Mid(s, 7) and trims it to "x".
        /// Empty s gives null, and an empty prefix returns s unchanged.
        /// </summary>
        public static string TrimStartSubstring(string s, string start, bool casesensitive)
        {
            if (string.IsNullOrEmpty(s)) return null;
            if (string.IsNullOrEmpty(start)) return s;
            if ((casesensitive && s.StartsWith(start)) || (!casesensitive && s.ToUpper().StartsWith(start.ToUpper())))
                return Mid(s, start.Length + 1).TrimStart();
            return s;
        }

        /// <summary>
        /// Removes a trailing suffix and then any whitespace before it. For "x ," with suffix ",",
        /// Left(s, 2) gives "x ", which trims to "x". Empty s gives null.
        /// </summary>
        public static string TrimEndSubstring(string s, string end, bool casesensitive)
        {
            if (string.IsNullOrEmpty(s)) return null;
            if (string.IsNullOrEmpty(end)) return s;
            if ((casesensitive && s.EndsWith(end)) || (!casesensitive && s.ToUpper().EndsWith(end.ToUpper())))
                return Left(s, s.Length - end.Length).TrimEnd();
            return s;
        }

        /// <summary>
        /// Strips spaces and '\n' from both ends one character at a time, recursing once per
        /// removed character. Tabs and '\r' stop the trim, so "a\r\n" becomes "a\r".
        /// </summary>
        public static string XmlTrim(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            // Mid(s, 2) drops the first character before recursing.
            if (Left(s, 1) == " " || Left(s, 1) == "\n") return XmlTrim(Mid(s, 2));
            // Mid(s, 1, Length - 1) drops the last character before recursing.
            if (Right(s, 1) == " " || Right(s, 1) == "\n") return XmlTrim(Mid(s, 1, s.Length - 1));
            return s;
        }

        //Lists
        public static void ListString_Add(ref List<string> list, string item)
        {
            // Passes addifempty as true, so null and empty items are added too.
            ListString_Add(ref list, item, true);
        }

        /// <summary>
        /// The list is passed by ref so it can be created on the first add. A caller that starts
        /// with null gets null back if nothing was added, and DeleteFolderItems relies on this to
        /// report "no problems".
        /// </summary>
        public static void ListString_Add(ref List<string> list, string item, bool addifempty)
        {
            if (!addifempty && string.IsNullOrEmpty(item)) return;
            if (list == null) list = new List<string>();
            list.Add(item);
        }

        /// <summary>
        /// Null input gives null, and an empty list gives "". Null entries become "", and with
        /// linebreaks a newline goes between items but not after the last one.
        /// </summary>
        public static string ConcatenateStrings(List<string> strings, bool linebreaks)
        {
            if (strings == null) return null;
             StringBuilder sb = new  StringBuilder();
            for(int i = 0; i < strings.Count; i++)
            {
                if (linebreaks && i > 0) sb.Append(Environment.NewLine);
                sb.Append(EmptyNull(strings[i]));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Hashtable.Add throws on a duplicate key, so each failure moves to the next numbered
        /// candidate. If "Tag" and "Tag0001" are taken, the result is "Tag0002". A null s fails
        /// first because Hashtable rejects null keys, so the result becomes "0001".
        /// </summary>
        public static string GetUniqueString(ref Hashtable strings, string s, object associated)
        {
            bool succeeded = false;
            int number = 0;
            string unique = s;
            while (!succeeded)
            {
                try
                {
                    strings.Add(unique, associated);
                    succeeded = true;
                }
                catch(Exception)
                {
                    number++;
                    // The "0000" format pads to four digits and grows past 9999, giving 10000 and
                    // so on.
                    if (string.IsNullOrEmpty(s)) unique = number.ToString("0000");
                    else unique = s + number.ToString("0000");
                }
            }
            return unique;
        }

        /// <summary>
        /// Empty input returns null rather than an empty array. The copy is shallow, which is
        /// enough because strings are immutable.
        /// </summary>
        public static string[] CopyStringArray(string[] strings)
        {
            if (strings == null || strings.Length == 0) return null;
            string[] copy = new string[strings.Length];
            for (int i = 0; i < strings.Length; i++) copy[i] = strings[i];
            return copy;
        }

        /// <summary>
        /// Uses ordinal, case-sensitive equality. A null match finds null entries in the list.
        /// </summary>
        public static bool InStringList(string match, List<string> strings)
        {
            if (strings == null || strings.Count == 0) return false;
            foreach (string s in strings) { if (s == match) return true; }
            return false;
        }

        /// <summary>
        /// Treats null and "" as equal. Otherwise the strings must match exactly.
        /// </summary>
        public static bool EqualsPlus(string s1, string s2)
        {
            if (string.IsNullOrEmpty(s1) && string.IsNullOrEmpty(s2)) return true;
            return s1 == s2;
        }

        /// <summary>
        /// Null and "" are equal to each other, but not to any other text. Non-empty strings are
        /// compared after ToUpper, which uses the current culture.
        /// </summary>
        public static bool EqualsPlusCaseInsensitive(string s1, string s2)
        {
            if (string.IsNullOrEmpty(s1) && string.IsNullOrEmpty(s2)) return true;
            if (string.IsNullOrEmpty(s1) || string.IsNullOrEmpty(s2)) return false;
            return s1.ToUpper() == s2.ToUpper();
        }

        #endregion

        #region Numbers

        public static int Max(int n1, int n2)
        {
            if (n1 > n2) return n1;
            return n2;
        }

        public static int Min(int n1, int n2)
        {
            if (n1 < n2) return n1;
            return n2;
        }

        /// <summary>
        /// Caps only the upper end. In the default unchecked context an int sum past int.MaxValue
        /// wraps negative and passes under the cap.
        /// </summary>
        public static int ClipSum(int n1, int n2, int max)
        {
            return Min(n1 + n2, max);
        }

        /// <summary>
        /// The bytes are promoted to int before adding, so 200 + 100 is 300 rather than wrapping.
        /// ClipSum(200, 100, 255) gives 255.
        /// </summary>
        public static int ClipSum(byte n1, byte n2, byte max)
        {
            return Min(n1 + n2, max);
        }

        /// <summary>
        /// Clamps to both bounds, so ClipSum(10, 5, 20, 255) raises the sum of 15 to 20.
        /// </summary>
        public static int ClipSum(byte n1, byte n2, byte min, byte max)
        {
            return Max(Min(n1 + n2, max), min);
        }

        /// <summary>
        /// OffsetFromColor uses this to keep each colour channel between 0 and 255.
        /// </summary>
        public static int ClipSumMinMax(int n1, int n2, int min, int max) { return Max(Min(n1 + n2, max), min); }

        /// <summary>
        /// Counts declared names, so members that share a value are each counted.
        /// EnumCount(typeof(NavTabs)) gives 47.
        /// </summary>
        public static int EnumCount(Type enumeration)
        {
            int count = Enum.GetNames(enumeration).GetLength(0);
            return count;
        }

        #endregion

        #region File System

        /// <summary>
        /// Keeps only the file name from path and places it in the overriding folder, so "out" with
        /// "a\b.xml" gives "out\b.xml". If either argument is empty, path is returned unchanged.
        /// </summary>
        public static string OverrideFolder(string overridingfolder, string path)
        {
            if (!string.IsNullOrEmpty(overridingfolder) && !string.IsNullOrEmpty(path))
            {
                string file = Path.GetFileName(path);                
                return Path.Combine(overridingfolder ,file);
            }
            return path;
        }

        /// <summary>
        /// Prepends only when file contains no DirectorySeparatorChar, and adds a separator only if
        /// folder lacks a trailing one. "out" or "out\" with "f.log" both give "out\f.log", while
        /// "sub\f.log" is returned unchanged.
        /// </summary>
        public static string PrependFolder(string folder, string file)
        {
            if (!string.IsNullOrEmpty(folder) && !string.IsNullOrEmpty(file) && !file.Contains(Path.DirectorySeparatorChar.ToString())) return folder + (string.Compare(Right(folder, 1), Path.DirectorySeparatorChar.ToString()) == 0 ? "" : Path.DirectorySeparatorChar.ToString()) + file;
            return file;
        }

        /// <summary>
        /// Resolves a bare file name against the configured output folder. Paths that already
        /// contain a separator pass through.
        /// </summary>
        public static string PrependOutputFolder(string path)
        {
            return PrependFolder(clsUtility.getFileOutputLocation(), path);
        }

        /// <summary>
        /// The items come from Directory.GetFiles or GetDirectories and are full paths.
        /// Path.Combine returns a rooted second argument unchanged, so s is the item itself. The
        /// result is null when every item was deleted.
        /// </summary>
        private static List<string> DeleteFolderItems(string path, List<string> items)
        {
            List<string> problems = null;
            string s;
            foreach (string newitem in items)
            {
                s = Path.Combine(path, newitem);
                try
                {
                    // Subfolders recurse through DeleteFolder, and its message, which is null on
                    // success, is kept only when non-empty. GetAttributes throws if an item has
                    // vanished, and that is reported like any other failure.
                    if ((System.IO.File.GetAttributes(s) & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        string problem = DeleteFolder(s);
                        ListString_Add(ref problems, problem, false);
                    }
                    else System.IO.File.Delete(s);
                }
                catch(Exception exc)
                {
                    ListString_Add(ref problems, "Could not delete " + s + " due to " + exc.Message);
                }
            }
            return problems;
        }

        /// <summary>
        /// Returns null when the folder was removed or never existed, an "Aborted" message for the
        /// protected paths below, or otherwise the problems joined by newlines. It recurses through
        /// DeleteFolderItems for subfolders.
        /// </summary>
        public static string DeleteFolder(string path)
        {
            // Runs of two backslashes after the first character are then collapsed until none
            // remain. A leading network-share prefix of two backslashes survives this.
            if (string.IsNullOrEmpty(path)) return null;
            while (path.Substring(1).Contains("\\\\")) path = path.Substring(0, 1) + path.Substring(1).Replace("\\\\", "\\");
            //  Prevent accidental deletes of root, Windows and others.
            if (path.EndsWith(":\\")) return "Aborted DeleteFolder - cannot delete the root of a drive";
            // These guards compare only the end of the lower-cased path, so "D:\Program Files" is
            // refused whatever its case or drive letter. Deeper folders under these locations are
            // not blocked.
            if (path.ToLower().EndsWith(":\\program files") || path.ToLower().EndsWith(":\\program files (x86)")) return "Aborted DeleteFolder - cannot delete Program Files";
            if (path.ToLower().EndsWith(":\\windows")) return "Aborted DeleteFolder - cannot delete Windows";
            if (path.ToLower().EndsWith(":\\documents and settings")) return "Aborted DeleteFolder - cannot delete Documents and Settings";
            if (path.ToLower().EndsWith(":\\temp")) return "Aborted DeleteFolder - cannot delete Temp";
            if (path.ToLower().EndsWith(":\\tmp")) return "Aborted DeleteFolder - cannot delete tmp";
            if (path.ToLower().EndsWith(":\\recycler")) return "Aborted DeleteFolder - cannot delete RECYCLER";
            if (path.ToLower().EndsWith(":\\users")) return "Aborted DeleteFolder - cannot delete Users";

            List<string> problems = null;
            // A path that does not exist leaves problems null and returns null, the same result as
            // a successful delete.
            if (System.IO.Directory.Exists(path))
            {
                    try
                    {
                            // Files are deleted first and subfolders second. Problems from both
                            // passes are gathered into one list.
                            string[] files = System.IO.Directory.GetFiles(path);
                            List<string> someproblems = DeleteFolderItems(path, new List<string>(files));
                            if (someproblems != null)
                            {
                                    foreach (string newproblem in someproblems)
                                    {
                                            string problem = newproblem;
                                            if (problems == null) problems = new List<string>();
                                            problems.Add(problem);
                                    }
                            }

                            string[] dirs = System.IO.Directory.GetDirectories(path);
                            someproblems = DeleteFolderItems(path, new List<string>(dirs));
                            if (someproblems != null)
                            {
                                    foreach (string newproblem in someproblems)
                                    {
                                            string problem = newproblem;
                                            if (problems == null) problems = new List<string>();
                                            problems.Add(problem);
                                    }
                            }
                            
                            // The folder itself is removed only when all of its contents were
                            // deleted, because Directory.Delete without the recursive flag throws
                            // on a non-empty folder.
                            if (problems == null)
                            {
                                System.IO.Directory.Delete(path);    
                            }
                            
                    }
                    catch (Exception exc)
                    {
                            // Catches failures of the listing calls and of the final
                            // Directory.Delete.
                            ListString_Add(ref problems, "Could not delete " + path + " due to " + exc.Message);
                    }
            }
            string result = ConcatenateStrings(problems, true);
            return result;
        }

        #endregion

        #region Database

        /// <summary>
        /// Builds a comma-separated list of quoted primary-key columns for one table, for example
        /// "UNIT"."PLANT_ID" as PK_PLANT_ID,"UNIT"."UNIT_ID" as PK_UNIT_ID when manglepau is set.
        /// It works only with Oracle, returns null for other connections or for a table with no
        /// key, and the table name must match the dictionary's case exactly.
        /// </summary>
        public static string PrimaryKeys(string table, DbConnection con, bool manglepau)
        {
            DbCommand command = null;
            string sQuery;
            if (con is OracleConnection)
            {
                sQuery = "SELECT cols.table_name,cols.column_name from all_constraints cons, all_cons_columns cols where cols.table_name = :tablename and cons.constraint_type = 'P' and cons.constraint_name = cols.constraint_name and cons.owner = cols.owner";
                command = new OracleCommand(sQuery, (OracleConnection)con);
                command.Parameters.Add(new OracleParameter("tablename", (object)table ?? DBNull.Value));
            }
            else return null;
            bool first = true;
            string keystring = null;
            DbDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                // The first flag avoids a leading comma, and keystring stays null when no rows
                // come back. Columns appear in the order Oracle returns them, because the query
                // has no ORDER BY.
                if (first)
                {
                    keystring = "";
                    first = false;
                }
                else keystring += ",";
                string name = reader["column_name"].ToString();
                keystring += "\"" + table + "\"" + "." + "\"" + name + "\"";
                // The PK_ alias is added only for the three plant, area and unit id columns,
                // whatever their case.
                if (manglepau && (string.Compare(name.ToUpper(), "PLANT_ID") == 0 || string.Compare(name.ToUpper(), "AREA_ID") == 0 || string.Compare(name.ToUpper(), "UNIT_ID") == 0))
                {
                    keystring += " as PK_" + name;
                }
            }
            reader.Close();
            return keystring;
        }

        /// <summary>
        /// Rebuilds clstableschemaFull with one clsTableSchema per table, or per non-view object,
        /// owned by the given schema. Rows arrive sorted by table and column, so a change in
        /// table_name marks the start of the next table. For non-Oracle connections the list is
        /// left empty. Failures show a message box and then throw a new Exception that carries only
        /// the message.
        /// </summary>
        public static void TableSchemas(DbConnection con, string owner)
        {
            clstableschemaFull = new List<clsTableSchema>();
            try
            {
                DbCommand command = null;
                string sQuery;
                if (con is OracleConnection)
                {
                    sQuery = "SELECT table_name,column_name from all_tab_columns where owner = :owner and table_name not in (select view_name from all_views where owner = :owner) order by table_name,column_name";
                    command = new OracleCommand(sQuery, (OracleConnection)con);
                    // The owner is upper-cased to match the dictionary. A null owner throws here,
                    // and the catch below reports it.
                    command.Parameters.Add(new OracleParameter("owner", owner.ToUpper()));
                }
                else return;
                clsTableSchema schema = null;
                string lasttable = "";
                DbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // lasttable starts as "", so the first row opens a schema without adding
                    // anything to the list.
                    if (String.Compare(lasttable, reader["table_name"].ToString()) != 0)
                    {
                        // A new table name means the previous schema is complete, so it is added
                        // to the list.
                        if (!string.IsNullOrEmpty(lasttable)) clstableschemaFull.Add(schema);
                        schema = new clsTableSchema();
                        lasttable = reader["table_name"].ToString();
                        schema.sTable = lasttable;
                    }
                    schema.arraylistFields.Add(reader["column_name"].ToString());
                }
                // Adds the last table, which the loop never gets to add. schema is still null when
                // the query returned no rows.
                if (schema != null) clstableschemaFull.Add(schema);
                // Pumps pending UI messages so the window stays responsive after a long dictionary
                // query.
                DoEvents();
            }
            catch (Exception ex)
            {
                string err = "Could not make schemas - error: " + ex.Message;
                MessageBox.Show(err);
                throw new Exception(err);
            }
        }

        /// <summary>
        /// Rebuilds clstableschemaPrimaryKeys in the same grouped form, keeping only primary-key
        /// columns. Unlike TableSchemas, the owner is not upper-cased here, so it must be passed in
        /// the case the dictionary stores.
        /// </summary>
        public static void ListPrimaryKeys(DbConnection con, string owner)
        {
            clstableschemaPrimaryKeys = new List<clsTableSchema>();
            try
            {
                DbCommand command = null;
                string sQuery;
                if (con is OracleConnection)
                {
                    sQuery = "SELECT cols.table_name,cols.column_name from all_constraints cons, all_cons_columns cols where cons.constraint_type = 'P' and cons.constraint_name = cols.constraint_name and cons.owner = cols.owner and cols.owner = :owner order by cols.table_name,cols.column_name";
                    command = new OracleCommand(sQuery, (OracleConnection)con);
                    command.Parameters.Add(new OracleParameter("owner", (object)owner ?? DBNull.Value));
                }
                else return;
                clsTableSchema schema = null;
                string lasttable = "";
                DbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    if (String.Compare(lasttable, reader["table_name"].ToString()) != 0)
                    {
                        if (!string.IsNullOrEmpty(lasttable)) clstableschemaPrimaryKeys.Add(schema);
                        schema = new clsTableSchema();
                        lasttable = reader["table_name"].ToString();
                        schema.sTable = lasttable;
                    }
                    schema.arraylistFields.Add(reader["column_name"].ToString());
                }
                if (schema != null) clstableschemaPrimaryKeys.Add(schema);
                DoEvents();                
            }
            catch (Exception ex)
            {
                string err = "Could not obtain list of primary keys - error: " + ex.Message;
                MessageBox.Show(err);
                throw new Exception(err);
            }
        }

        /// <summary>
        /// Scans the field list linearly, comparing both sides in upper case. A null schema throws.
        /// </summary>
        public static bool TableHasField(clsTableSchema schema, string search)
        {
            foreach (string s in schema.arraylistFields) { if (String.Compare(s.ToUpper(), search.ToUpper()) == 0) return true; } 
            return false;
        }

        /// <summary>
        /// Requires TableSchemas to have found at least one table, and throws otherwise. Table
        /// names are compared case-insensitively, and the field test is done by
        /// clsTableSchema.HasField.
        /// </summary>
        public static bool TableHasField(string table, string field)
        {
            if(clstableschemaFull == null || clstableschemaFull.Count == 0) throw new Exception("IfField - list of schemas needs to be built");
            foreach (clsTableSchema schema in clstableschemaFull)
            {
                if (String.Compare(schema.sTable.ToUpper(), table.ToUpper()) == 0 && schema.HasField(field)) return true;
            }
            return false;
        }

        /// <summary>
        /// Requires ListPrimaryKeys to have run first. Table names are compared case-sensitively
        /// here, unlike TableHasField.
        /// </summary>
        public static bool IsPrimaryKeyField(string table, string field, DbConnection con)
        {
            if (clstableschemaPrimaryKeys == null || clstableschemaPrimaryKeys.Count == 0) throw new Exception("IsPrimaryKeyField - primary key list not created yet");
            foreach (clsTableSchema stableschemaPrimaryKeys in clstableschemaPrimaryKeys)
            {
                if (String.Compare(stableschemaPrimaryKeys.sTable, table) == 0 && stableschemaPrimaryKeys.HasField(field)) return true;
            }
            return false;
        }

        /// <summary>
        /// Same lookup as IsPrimaryKeyField, but against the primary-key list held by
        /// clsUnitBlender, which is filled separately from clstableschemaPrimaryKeys.
        /// </summary>
        public static bool IsPrimaryKeyField_Blender(string table, string field, DbConnection con)
        {
            if (clsUnitBlender.clstableschemaPrimaryKeys == null || clsUnitBlender.clstableschemaPrimaryKeys.Count == 0) throw new Exception("IsPrimaryKeyField - primary key list not created yet");
            foreach (clsTableSchema stableschemaPrimaryKeys in clsUnitBlender.clstableschemaPrimaryKeys)
            {
                if (String.Compare(stableschemaPrimaryKeys.sTable, table) == 0 && stableschemaPrimaryKeys.HasField(field)) return true;
            }
            return false;
        }

        /// <summary>
        /// Retries opening only when the error message contains "unspecified", and rethrows any
        /// other error at once. With interval 500 and maxtries 3, three such failures sleep 1.5 s
        /// in total and return null. A maxtries of 0 or less returns null without trying.
        /// </summary>
        public static OleDbConnection ConnectAccess(string file, int interval, int maxtries)
        {
            string sConnect = clsAuditQueries.sConnectionStringAccess + file;
             OleDbConnection con = null;
            bool giveup = false;
            bool success = false;
            int count = 0;
            while (!giveup && !success && count < maxtries)
            {
                try
                {
                    con = new OleDbConnection(sConnect);
                    clsAccess.OpenWithLog(con, "clsGlobal::ConnectAccess(file, interval, maxtries)", false);
                    success = true;
                }
                catch (Exception exc)
                {
                    if (!exc.Message.ToLower().Contains("unspecified"))
                    {
                        giveup = true;
                        throw exc;
                    }
                    con.Close();
                    con.Dispose();
                    con = null;
                    Thread.Sleep(interval);
                    count++;
                }
            }
            return con;
        }

        /// <summary>
        /// Without ConnectOnceToAccess, every call creates a new connection. With it set, con
        /// receives the cached connection shared with later callers, so closing it affects them.
        /// The check below reopens any connection found not open.
        /// </summary>
        public static void ConnectAccess(ref OleDbConnection con, string accessfile, AccessConnectionType accessType)
        {
            if(ConnectOnceToAccess)
            {
                switch(accessType)
                {
                    case AccessConnectionType.Access:   
                        ConnectAccess(ref con, accessfile, ref ConnectOnceAccessFile, ref _conAccess);
                        break;
                    case AccessConnectionType.AccessWrite: 
                        ConnectAccess(ref con, accessfile, ref ConnectOnceAccessWriteFile, ref _conAccessWrite); 
                        break;
                }
            }
            else con = new OleDbConnection(clsAuditQueries.sConnectionStringAccess + accessfile);
            if (con.State != ConnectionState.Open) clsAccess.OpenWithLog(con, "clsGlobal::ConnectAccess(con, accessfile, accessType)", false);
        }

        /// <summary>
        /// Replaces the cached connection when none exists, when no file is recorded, or when the
        /// requested file differs. Requesting A, then A, reuses one connection, and requesting B
        /// next closes A and opens B.
        /// </summary>
        private static void ConnectAccess(ref OleDbConnection con, string accessFile, ref string existingFile, ref OleDbConnection existingConnection)
        {
            if (existingConnection == null || string.IsNullOrEmpty(existingFile) || existingFile != accessFile)
            {
                if (existingConnection != null && !string.IsNullOrEmpty(existingFile))
                {
                    existingConnection.Close();
                    existingConnection.Dispose();
                    existingConnection = null;
                }
                existingFile = accessFile;
                existingConnection = new OleDbConnection(clsAuditQueries.sConnectionStringAccess + accessFile);
                clsAccess.OpenWithLog(existingConnection, "clsGlobal::ConnectAccess(con, accessFile, existingFile, existingConnection)", false);
            }
            con = existingConnection;
        }

        /// <summary>
        /// Closes the reader before disposing its command, then forces a full garbage collection on
        /// every call. That collection is costly, which is why the niceness overload can thin it
        /// out.
        /// </summary>
        public static void CleanUpCursor(DbCommand command, DbDataReader reader)
        {
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
                reader = null;
            }
            if (command != null)
            {
                command.Dispose();
                command = null;
            }
            GC.Collect();
        }

        /// <summary>
        /// Counts calls to the throttled overload and is reset after 100,000,000 so it stays well
        /// below int.MaxValue.
        /// </summary>
        static int cleanupcursorcount = 0;
        /// <summary>
        /// With niceness 10 only every tenth call cleans up, and the other calls leave the reader
        /// and command as they are. A niceness of 0 or less cleans up on every call.
        /// </summary>
        public static void CleanUpCursor(DbCommand command, DbDataReader reader, int niceness)
        {
            cleanupcursorcount++;
            if (cleanupcursorcount > 100000000) cleanupcursorcount = 0;
            if (niceness <= 0 || (cleanupcursorcount % niceness == 0)) CleanUpCursor(command, reader);
        }

        /// <summary>
        /// Drops the table, ignoring any error, and then creates it from the given DDL. A failed
        /// create rolls back the caller's transaction before throwing, so that transaction is
        /// already finished when the exception arrives.
        /// </summary>
        public static void CreateAccessTable(OleDbConnection con, OleDbTransaction transaction, string table, string create)
        {
            try
            {
                OleDbCommand delete = new OleDbCommand("DROP TABLE " + table, con, transaction);
                delete.ExecuteNonQuery();
            }
            catch{} //  Nonexistent table is expected result here
            try
            {
                OleDbCommand command = new OleDbCommand(create, con, transaction);
                command.ExecuteNonQuery();
            }
            catch (OleDbException exc)
            {
                string error = "Error creating Access table: " + exc.Message + " (Error Code: " + exc.ErrorCode + ")";
                transaction.Rollback();
                throw new Exception(error);
            }
        }

        /// <summary>
        /// Sets the caller's variable to null, so a second call returns without doing anything.
        /// </summary>
        public static void CloseTable(ref OleDbDataReader datareader)
        {
            if (datareader == null) return;
            datareader.Close();
            datareader.Dispose();
            datareader = null;
        }

        public static void CloseTable(ref OleDbDataReader datareader, ref OleDbCommand command)
        {
            CloseTable(ref datareader);
            if (command == null) return;
            command.Dispose();
            command = null;
        }

        /// <summary>
        /// Both LoggedThread variants only forward to CloseTable and log nothing.
        /// </summary>
        public static void CloseTableLoggedThread(ref OleDbDataReader datareader)
        {
            CloseTable(ref datareader);
        }

        public static void CloseTableLoggedThread(ref OleDbDataReader datareader, ref OleDbCommand command)
        {
            CloseTable(ref datareader, ref command);
        }

          /// <summary>
          /// Joins fields as "NAME" = value terms with " and ", using the value that
          /// GetValueForQuery gives back in its first output. It returns null for a null or empty
          /// list, an unnamed field, or a non-empty second output.
          /// </summary>
          private static string ConjoinedFieldsQueryComponent(List<clsField> fields)
        {
            if (fields == null || fields.Count == 0) return null;
            string query = "";
            foreach (clsField field in fields)
            {
                if (string.IsNullOrEmpty(field.sName)) return null;
                if (!string.IsNullOrEmpty(query)) query += " and ";
                string s = "", q = "";
                field.GetValueForQuery(ref s, ref q);
                if (!string.IsNullOrEmpty(q)) return null;
                query += "\"" + field.sName.ToUpper() + "\" = " + s;
            }
            return query;
        }

        /// <summary>
        /// Builds select "FIELD" from "TABLE" where filter. The names are upper-cased and quoted so
        /// they match Oracle's upper-case dictionary names exactly. Any empty argument gives null.
        /// </summary>
        private static string QueryForRecord(string table, string field, string primarykeysfilter)
        {
            if (string.IsNullOrEmpty(table) || string.IsNullOrEmpty(field) || string.IsNullOrEmpty(primarykeysfilter)) return null;
            string sQuery = "select " + "\"" + field.ToUpper() + "\"" + " " + "from" + " " + "\"" + table.ToUpper() + "\"" + " " + "where" + " " + primarykeysfilter;
            return sQuery;
        }

        /// <summary>
        /// Selects the key columns, then the field, filtered on every key. Keys A and B with field
        /// F on table T give select "A","B","F" from "T" where "A" = … and "B" = …, with each value
        /// as GetValueForQuery produces it.
        /// </summary>
        private static string QueryForRecord(string table, string field, List<clsField> primarykeys)
        {
            if (string.IsNullOrEmpty(table) || string.IsNullOrEmpty(field) || primarykeys == null || primarykeys.Count == 0) return null;
            string sQuery = "select" + " ";
            string sConjunctivePrimaryKeys = "";
            foreach (clsField primarykey in primarykeys)
            {
                if (string.IsNullOrEmpty(primarykey.sName)) return null;
                if (!string.IsNullOrEmpty(sConjunctivePrimaryKeys))
                {
                    sQuery += ",";
                    sConjunctivePrimaryKeys += " and ";
                }
                sQuery += "\"" + primarykey.sName.ToUpper() + "\"";
                string s = "", q = "";
                primarykey.GetValueForQuery(ref s, ref q);
                if (!string.IsNullOrEmpty(q)) return null;
                sConjunctivePrimaryKeys += "\"" + primarykey.sName.ToUpper() + "\"" + " = " + s;
            }
            sQuery += ",\"" + field.ToUpper() + "\"" + " " + "from" + " " + "\"" + table.ToUpper() + "\"" + " " + "where" + " " + sConjunctivePrimaryKeys;
            return sQuery;
        }

        /// <summary>
        /// Returns "" when the copy is allowed, or a message when it is not. Only Oracle
        /// connections that are open are accepted. Matching data types always pass, and the only
        /// mixed pair allowed is NVARCHAR2 to FLOAT.
        /// </summary>
        public static string CanCopyFields(string sourcetable, string sourcefield, string destinationtable, string destinationfield,
            string sourceprimarykeysfilter, DbConnection connection, DbTransaction transaction, string owner)
        {
            if (connection == null || connection.State != ConnectionState.Open) return "Not connected.";
            if (!(connection is OracleConnection)) return "Only Oracle is supported.";
            clsField sourcefieldvalue = new clsField(sourcetable, sourcefield, (OracleConnection)connection, owner, (OracleTransaction)transaction);
            clsField destinationfieldvalue = new clsField(destinationtable, destinationfield, (OracleConnection)connection, owner, (OracleTransaction)transaction);
            if(sourcefieldvalue.data_type != destinationfieldvalue.data_type && 
                (sourcefieldvalue.data_type != "NVARCHAR2" || destinationfieldvalue.data_type != "FLOAT" ))
                return "Copying from " + sourcefieldvalue.data_type + " to " + destinationfieldvalue.data_type + " is not supported (yet).";
            // For NVARCHAR2 to FLOAT, the first matching source row must parse as a double in the
            // current culture. If no row matches, nothing is checked and "" is returned.
            if (sourcefieldvalue.data_type == "NVARCHAR2" && destinationfieldvalue.data_type == "FLOAT")
            {
                string sQuery = QueryForRecord(sourcetable, sourcefield, sourceprimarykeysfilter);
                OracleDataReader reader = DatabaseUtility.ExecuteQuery(sQuery, (OracleConnection)connection, (OracleTransaction)transaction);
                // The using statement disposes the reader once the single-row check is done.
                using (reader)
                if (reader.Read())
                {
                    try
                    {
                        double number = double.Parse(reader[sourcefield].ToString());
                    }
                    catch (Exception) { return "Cannot convert to FLOAT"; }
                }
            }
            return "";
        }

        /// <summary>
        /// Turns the key fields into a where-clause filter, then runs the string-filter overload.
        /// </summary>
        public static string CanCopyFields(string sourcetable, string sourcefield, string destinationtable, string destinationfield,
            List<clsField> sourceprimarykeys, DbConnection connection, DbTransaction transaction, string owner)
        {
            string sourceprimarykeysfilter = ConjoinedFieldsQueryComponent(sourceprimarykeys);
            return CanCopyFields(sourcetable, sourcefield, destinationtable, destinationfield, sourceprimarykeysfilter, connection, transaction, owner);
        }

        #endregion

        #region Logging

        /// <summary>
        /// The stamp has minute precision, so every entry written under the same logdate goes to
        /// one file. The thread log differs only by its " thread" suffix.
        /// </summary>
        public static string LogCommonName()
        {
            return logfilebase + logdate.ToString("yyyyMMdd_HHmm") + ".log";
        }
        public static string LogThreadName()
        {
            return logfilebase + logdate.ToString("yyyyMMdd_HHmm") + " thread.log";
        }

        /// <summary>
        /// Writes through BeaconLogger to the output folder using only the file-name part of file,
        /// encrypted with the clsEncryptString key material. Failures are shown in a message box
        /// instead of being thrown.
        /// </summary>
        public static void LogPost(string file, string s)
        {
            if (disableLog) return;
            try
            {
                TagCheckerTool.BeaconLogger.post(s, false, "", clsUtility.getFileOutputLocation(), Path.GetFileName(file), Encoding.UTF8,
                    clsEncryptString.initializationvector, clsEncryptString.key);
            }
            catch (Exception exc)
            {
                MessageBox.Show("LogPost error: " + exc.Message);
            }
        }

        public static void LogPostDateLine(string file, string s)
        {
            // Puts a timestamp in the TIME_FORMAT pattern before the text and ends the entry with
            // CRLF.
            clsGlobal.LogPost(file, System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.ffff") + " " + s + "\r\n");
        }

        /// <summary>
        /// Writes a multi-line entry that shows whether the transaction is null and the state of
        /// its connection, or "no connection".
        /// </summary>
        public static void LogPostTransaction(string source, string message, DbTransaction transaction)
        {
            LogPostDateLine(LogCommonName(), "transaction @ " + source + "\r\n  " + message + "\r\n  transaction = " +
                (transaction == null ? clsGlobal.sTypeNull : "not null") + "\r\n  transaction.Connection.State = " +
                (transaction == null || transaction.Connection == null ? "no connection" : transaction.Connection.State.ToString()));
        }

        public static void LogPostThreadTransaction(string source, string message, DbTransaction transaction)
        {
            LogPostDateLine(LogThreadName(), "transaction @ " + source + "\r\n  " + message + "\r\n  transaction = " +
                (transaction == null ? clsGlobal.sTypeNull : "not null") + "\r\n  transaction.Connection.State = " +
                (transaction == null || transaction.Connection == null ? "no connection" : transaction.Connection.State.ToString()));
        }

        #endregion

        #region Results

        /// <summary>
        /// DBNull gives 0. Any other value must be a boxed decimal, as OracleClient returns for
        /// NUMBER columns. Unboxing needs the exact type, so a boxed int or double throws
        /// InvalidCastException.
        /// </summary>
        public static double ZeroIfNull(object value)
        {
            if (value is DBNull) return 0;
            return (double)(decimal)value;
        }

        /// <summary>
        /// Converts through the string form, parsed in the current culture. If that fails, the
        /// value is unboxed directly as a double.
        /// </summary>
        public static double ZeroIfNullSql(object value)
        {
            if (value is DBNull) return 0;
            try { string s = value.ToString(); return Convert.ToDouble(s); }
            catch (Exception) { return (double)value; }
        }

        public static void SetSearchCountsTable(string table)
        {
            if (search == null) search = new clsSearch();
            search.countstable = table;
        }
        public static void SetSearchCountField(string field)
        {
            if (search == null) search = new clsSearch();
            search.countfield = field;
        }

        /// <summary>
        /// The index moves on only when nothing was removed, so adjacent matches are all caught.
        /// Markers [a, a, b] with marker a shrink to [a, b], then [b], and the loop ends.
        /// </summary>
        public static void DeleteInjectedParameters(string marker)
        {
            if (InjectionParameters == null) return;
            int index = 0;
            while (index < InjectionParameters.Count)
            {
                if (InjectionParameters[index].Marker == marker) InjectionParameters.RemoveAt(index);
                else index++;
            }
        }

        /// <summary>
        /// Appends without checking for duplicates. The marker groups entries so
        /// DeleteInjectedParameters can remove them together.
        /// </summary>
        public static void InjectParameter(string type, string value, string value2, string marker)
        {
            if (InjectionParameters == null) InjectionParameters = new List<clsParameter>();
            clsParameter parameter = new clsParameter();
            parameter.Name = type;
            parameter.Value = value;
            parameter.Value2 = value2;
            parameter.Marker = marker;
            InjectionParameters.Add(parameter);
        }

        #endregion

        //  General Utilities

        public static string VerboseStackTrace()
        {
            // Frame 0 is this method itself, and each deeper frame is indented two more spaces.
            // File names and line numbers are present only when debug symbols are available;
            // without them they come out empty or 0.
            StackTrace st = new StackTrace(true); 
            string stringTabs = "";
            string result = "";
            for (int i = 0; i < st.FrameCount; i++)
            {
                StackFrame sf = st.GetFrame(i);
                result += stringTabs + sf.GetFileName() +
                    updatedvaluesseparator + sf.GetMethod() + " - Line " + sf.GetFileLineNumber() + "\r\n";
                stringTabs = stringTabs + "  ";
            }
            return result;
        }

        /// <summary>
        /// Takes object so it can be a ParameterizedThreadStart target. The text runs under cmd /c
        /// with no window, and any exception is swallowed.
        /// </summary>
        public static void RunCommandSynchronous(object command)
        {
              ProcessStartInfo startinfo = new ProcessStartInfo("cmd", "/c " + command);
              startinfo.RedirectStandardInput = true;
              startinfo.UseShellExecute = false;
              startinfo.CreateNoWindow = true;
              Process process = new Process();
              process.StartInfo = startinfo;
              try
              {
                  process.Start();
                  string result = process.StandardOutput.ReadToEnd();
              }
              catch (Exception)
              {
              }
        }

        /// <summary>
        /// The thread is a background thread, so a running command does not keep the application
        /// alive when it exits.
        /// </summary>
        public static void RunCommandAsynchronous(string command)
        {
            ParameterizedThreadStart ts = new ParameterizedThreadStart(RunCommandSynchronous);
            Thread thread = new Thread(ts);
            thread.IsBackground = true;
            thread.Start(command);
        }

        /// <summary>
        /// Opens Explorer with path as its argument. Failures are ignored without notice.
        /// </summary>
        public static void RunWindowsExplorer(string path)
        {
            try
            {
                Process process = new Process();
                ProcessStartInfo startinfo = new ProcessStartInfo();
                startinfo.FileName = @"explorer.exe";
                startinfo.Arguments = path;
                startinfo.UseShellExecute = false;
                startinfo.RedirectStandardInput = true;
                process.StartInfo = startinfo;
                process.Start();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Application.DoEvents can change the cursor. The saved cursor is put back only while
        /// hourglass mode is set.
        /// </summary>
        public static void DoEvents()
        {
            Cursor cursor = Cursor.Current;
            Application.DoEvents();
            if (bModePreserveMousePointer) Cursor.Current = cursor;
        }

        public static void SetMouseDefault()
        {
            bModePreserveMousePointer = false;
            Cursor.Current = Cursors.Default;
        }

        public static void SetMouseHourglass()
        {
            bModePreserveMousePointer = true;
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Cuts any earlier "(Count" suffix before adding the new count, so repeated calls don't
        /// stack. "Tags  (Count: 5)" with count 7 becomes "Tags  (Count: 7)", and the label width
        /// is set to 255.
        /// </summary>
        public static void AugmentLabelWithCount(System.Windows.Forms.Label label, long count)
        {
            if (label == null) return;
            int substringpos = label.Text.IndexOf("(Count");
            string modifiedlabeltext = "";
            if (substringpos == -1) modifiedlabeltext = label.Text;
            else modifiedlabeltext = Left(label.Text, substringpos).Trim();
            label.Text = modifiedlabeltext + "  (Count: " + count.ToString() + ")";
            label.Width = 255;
        }

        public static bool EnumIsDefined(Type enumtype, string s)
        {
            return false;
        }

        /// <summary>
        /// Builds an SQL where clause one condition at a time. "a" and "b" give "a and b", or
        /// "a\r\n and b" with newline set. An empty expression returns the conjunct itself, even
        /// when that is null.
        /// </summary>
        public static string Conjoin(string expression, string conjunct, bool newline)
        {
            if (string.IsNullOrEmpty(expression)) return conjunct;
            string result = expression;
            if (!string.IsNullOrEmpty(conjunct))
            {
                if (newline) result += "\r\n";
                result += " and " + conjunct;
            }
            return result;
        }

        /// <summary>
        /// Returns an ordinal equality test for use with List.Find, Exists or RemoveAll.
        /// </summary>
        public static Predicate<string> MatchPredicate(string s) { return (delegate(string i) { return i == s; }); }

        /// <summary>
        /// A helper for comparers. If both values are non-null, returnthevalue is false and the
        /// caller must compare them itself. Otherwise returnvalue is true only when both are null,
        /// so (null, "x") gives true and false.
        /// </summary>
        public static void MatchesAsNulls(object f1, object f2, ref bool returnthevalue, ref bool returnvalue)
        {
            if (f1 != null && f2 != null)
            {
                returnthevalue = false;
                returnvalue = false;
                return;
            }
            returnthevalue = true;
            returnvalue = f1 == null && f2 == null;
        }

        /// <summary>
        /// Accepts "1" or "true" in any letter case. bool.TrueString is "True", the same text as
        /// sTrueCodeLong.
        /// </summary>
        public static bool IsTrueString(string boolstring) { return !string.IsNullOrEmpty(boolstring) &&
            ((boolstring.ToUpper() == clsGlobal.sTrueCode.ToUpper()) || (boolstring.ToUpper() == clsGlobal.sTrueCodeLong.ToUpper()) || (boolstring.ToUpper() == bool.TrueString.ToUpper()));
        }

        /// <summary>
        /// Only "yes", in any case, gives true. TrueToYes gives back exactly "Yes" or "No".
        /// </summary>
        public static bool YesToTrue(string yesno) { return !string.IsNullOrEmpty(yesno) && yesno.ToUpper() == AYE.ToUpper(); }
        public static string TrueToYes(bool b) { return b ? AYE : NAY; }

        /// <summary>
        /// Returns "" and stores the trimmed path when the file exists. Otherwise it returns the
        /// reason plus the fallback path, and stores the default file in the startup folder.
        /// </summary>
        public static string SetMasterSequenceFilename(string mastersequencefilename)
        {
                string defaultfilename = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, clsGlobal.MAIN_MASTER_SEQUENCE_XML);
                string result = "";
                if (string.IsNullOrEmpty(mastersequencefilename)) result = "Error: Attempt to set master sequence path to empty string.";
                else
                {
                    string trimmedfilename = mastersequencefilename.Trim();
                    try
                    {
                        if (System.IO.File.Exists(trimmedfilename))
                        {
                            ValteRen.clsGlobal.mastersequencefilename = trimmedfilename;
                            return "";
                        }
                        result = "Master sequence path not set. Could not find file at " + trimmedfilename;
                    }
                    catch (Exception exc)
                    {
                        result = "Master sequence path not set. Could not find file at " + trimmedfilename + ".\r\nFile system error: " + exc.Message;
                    }
                }
                result += "\r\nMaster sequence file path will be " + defaultfilename;
                ValteRen.clsGlobal.mastersequencefilename = defaultfilename;
                return result;
        }

        public static string QueryCheckIfNumber(string field, bool trim)
        {
            //  This is an Oracle-specific query snippet with keywords that will break in SQL Server.
            string trimmed = trim ? "trim(" + field + ")" : field;
            // The inner translate deletes digits, '-' and '.', leaving only the other characters.
            // The outer translate deletes those, so equal lengths mean nothing else was present.
            // The chr(1) keeps translate's arguments non-null when a result is empty, because
            // Oracle treats '' as NULL. The rest requires at most one '-', only in first place,
            // and any '.' next to a digit. '12.5' passes, while '1-2' and 'abc' give null.
            string s = @"case when
  length(" + trimmed + @") - length(translate(" + trimmed + @", chr(1) || translate(" + trimmed + @", chr(1) || '-.1234567890', chr(1)), chr(1))) = 0
  and (instr(" + trimmed + @",'-') = 0 or instr(" + trimmed + @",'-') = 1)
  and instr(" + field + @",'-',1,2) = 0
  and ( instr(" + field + @",'.') = 0
        or (substr(" + trimmed + @",instr(" + trimmed + @",'.') - 1,1) >= '0' and substr(" + trimmed + @",instr(" + trimmed + @",'.') - 1,1) <= '9')
        or (substr(" + trimmed + @",instr(" + trimmed + @",'.') + 1,1) >= '0' and substr(" + trimmed + @",instr(" + trimmed + @",'.') + 1,1) <= '9')
      )
  then " + field + @"
  else null
  end    
";
            return s;
        }

        /// <summary>
        /// Each channel is clamped to 0–255 after adding its offset. An R of 250 plus 20 gives 255,
        /// and a G of 10 minus 30 gives 0.
        /// </summary>
        public static Color OffsetFromColor(Color c, int a, int r, int g, int b)
        {
            int max = 255;
            int min = 0;
            
            Color result = System.Drawing.Color.FromArgb(
                ClipSumMinMax(c.A, a, min, max),
                ClipSumMinMax(c.R, r, min, max),
                ClipSumMinMax(c.G, g, min, max),
                ClipSumMinMax(c.B, b, min, max));
            return result;
        }

        /// <summary>
        /// Compares the RGB vector's length with magnitude by comparing squares, which avoids a
        /// square root. The largest sum is 195075, which fits in an int. (100, 100, 100) against
        /// 173 gives 30000 against 29929, so the result is 1.
        /// </summary>
        public static int CompareColorMagnitude(byte r, byte g, byte b, int magnitude)
        {
            int sumrgb = (r * r) + (g * g) + (b * b);
            int magsqrd = magnitude * magnitude;
            if (sumrgb < magsqrd) return -1;
            if (sumrgb > magsqrd) return 1;
            return 0;
        }

        /// <summary>
        /// The second collection reclaims objects that only became unreachable once their
        /// finalizers ran.
        /// </summary>
        public static void CleanMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Adds a day part only for spans of a day or more. Hours come from the 0–23 component, so
        /// 1 day 2 h 3 m 4 s gives "1d 02:03:04" and 45 minutes gives "00:45:00".
        /// </summary>
        public static string FormatTime(TimeSpan span)
        {
            string days = "";
            string hours = span.Hours.ToString("00");
            string minutes = span.Minutes.ToString("00");
            string seconds = span.Seconds.ToString("00");
            if (span.TotalDays >= 1) days = ((int)span.TotalDays).ToString() + "d ";
            string result = days + hours + ":" + minutes + ":" + seconds;
            return result;
        }

        /// <summary>
        /// Reverses FormatTime by turning "1d 02:03:04" into "1.02:03:04" for TimeSpan.Parse. Only
        /// one pass of double-space collapsing is done. Unparsable or null input gives
        /// TimeSpan.MinValue as the failure value.
        /// </summary>
        public static TimeSpan ParseToTimeSpan(string t)
        {
            try
            {
                string trimmed = t.Replace("  ", " ").Trim();
                return  TimeSpan.Parse(trimmed.Replace("d ", "."));
            }
            catch (Exception)
            {
                return TimeSpan.MinValue;   
            }
        }

        /// <summary>
        /// Returns "null" for an empty cell, null on success with the number in cellvalue, or
        /// "Error: …" when the value is not a boxed int. On failure cellvalue is left unchanged.
        /// </summary>
        public static string GridCellInt(DataGridViewCell cell, ref int cellvalue)
        {
            if (cell == null || cell.Value == null) return clsGlobal.sTypeNull;
            else
            {
                try
                {
                    cellvalue = (int)cell.Value;
                    return null;
                }
                catch (Exception exc) { return "Error: " + exc.Message; }
            }
        }

        public static string GridCellString(DataGridViewCell cell)
        {
            if (cell == null || cell.Value == null) return null;
            return cell.Value.ToString();
        }

        /// <summary>
        /// Clears every selection, selects one row and scrolls it to the top. An index out of range
        /// does nothing.
        /// </summary>
        public static void SelectGridRow(DataGridView grid, int index)
        {
            if (grid == null || grid.Rows == null || index < 0 || index >= grid.Rows.Count) return;
            foreach (DataGridViewRow row in grid.Rows) row.Selected = false;
            grid.Rows[index].Selected = true;
            grid.FirstDisplayedScrollingRowIndex = index;
        }

        /// <summary>
        /// Builds 64 characters of '0' with a single '1' at the zero-based index, so index 2 gives
        /// "001" followed by 61 zeros. An index outside 0–63 makes PadLeft throw.
        /// </summary>
        public static string OneTabLicenseKey(int index)
        {
            string s = "".PadLeft(index, '0') + "1" + "".PadLeft(NAV_TAB_LICENSE_COUNT - index - 1, '0');
            return s;
        }

        /// <summary>
        /// Combines two keys position by position. Equal characters are copied, and a mismatched
        /// pair gives "1" if either side has "1", else "0". So "0101" and "0011" give "0111", and
        /// an empty key returns the other one.
        /// </summary>
        public static string OrLicenseKeys(string key1, string key2)
        {
            if (string.IsNullOrEmpty(key1)) return key2;
            if (string.IsNullOrEmpty(key2)) return key1;
            string key = "";
            for (int i = 1; i <= Math.Min(key1.Length, Math.Min(key2.Length, NAV_TAB_LICENSE_COUNT)); i++)
            {
                if (Mid(key1, i, 1) == Mid(key2, i, 1)) key += Mid(key1, i, 1);
                else if (Mid(key1, i, 1) == "1" || Mid(key2, i, 1) == "1") key += "1";
                else key += "0";
            }
            // Characters past the end of the shorter key are copied unchanged from the longer one.
            if (key1.Length < key2.Length) key += Mid(key2, key1.Length + 1);
            else if (key2.Length < key1.Length) key += Mid(key1, key2.Length + 1);
            return key;
        }
    }
}
