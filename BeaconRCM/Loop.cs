/*
 * Holds one loop's naming fields, audit and edit data and two pairs of parallel project ID and
 * name lists, and orders loops by their names. Copy overwrites this instance from another loop
 * field by field and rebuilds the project lists as new lists. CompareTo takes the list of name
 * components from this loop's Unit and pairs each component's value from both loops in that order.
 * It stops at the first pair that decides, with empty values first and, when either side is
 * numeric, shorter values first. GetNameOrder returns the components that CompareTo's switch
 * recognises. A loop needs its Unit set, with a non-null LoopComponents list, before CompareTo can
 * order it by name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
namespace BeaconRCM
{
    /// <summary>
    /// Summary description for Loop.
    /// </summary>
    public class Loop : IComparable
    {
        #region Fields

        /// <summary>
        /// Date fields keep DateTime.MinValue until a caller sets them.
        /// </summary>
        private DateTime approvedDate;

        /// <summary>
        /// Every name component starts as an empty string rather than null, which CompareTo needs
        /// because it calls Trim on both values of each pair it compares.
        /// </summary>
        private string areaName = string.Empty;

        private DateTime asBuiltDate;

        private string comment;

        private DateTime constructionDate;

        private int creatorUserID;

        private short deletedState;

        private string equipment = string.Empty;

        private DateTime forecastedImplementation;

        private string freeSegment = string.Empty;

        private int ignoreAudit;

        private bool ignoreNonMerged;

        private bool ignoreRevisions;

        private bool isWired;

        private bool isApproved;

        /// <summary>
        /// Unlike the name components, JobNumber, Comment, Project and MELRADEXUserName start null;
        /// CompareTo never reads them.
        /// </summary>
        private string jobNumber;

        private DateTime lastAudit;

        private DateTime lastEdit;

        private int lastEditUserID;

        private string line = string.Empty;

        private int loopID;

        private string loopFunction = string.Empty;

        /// <summary>
        /// Regex that matches one run of characters with no hyphen, i.e. one dash-separated name
        /// component.
        /// </summary>
        public const string RegexComponent = "([^-])+";

        private string loopMeasuredVar = string.Empty;

        private string loopName = string.Empty;

        /// <summary>
        /// Stored as text even though CompareTo may treat it as a number; see the length rule
        /// there.
        /// </summary>
        private string loopNumber = string.Empty;

        private string loopPrefix = string.Empty;

        private string loopSuffix = string.Empty;
        /// <summary>
        /// Each ID list runs parallel to its name list: entry i of one pairs with entry i of the
        /// other.
        /// </summary>
        private IList<int> _melradexProjectIDList = null;
        private IList<string> _melradexProjectNameList = null;
        private IList<int> _rcmProjectIDList = null;
        private IList<string> _rcmProjectNameList = null;

        private string pid = string.Empty;

        private string plantName = string.Empty;

        private string project;

        private int projectID;

        private string melraDexUserName;

        private int melradexLoopID;

        private int melradexUserID;

        private string unitName = string.Empty;

        private string unitNumber = string.Empty;

        /// <summary>
        /// Set only through the Unit property; CompareTo reads this field on both loops, and this
        /// loop's unit supplies the component order.
        /// </summary>
        private Unit unit;

        #endregion Fields

        /// <summary>
        /// Starting the four lists empty means the list getters return a usable list for any new
        /// loop, and Copy can read Count from a new source without a null check.
        /// </summary>
        public Loop()
        {
            _melradexProjectIDList = new List<int>();
            _melradexProjectNameList = new List<string>();

            _rcmProjectIDList = new List<int>();
            _rcmProjectNameList = new List<string>();
        }
        #region Methods 

        // Public Methods 

        public void Copy(Loop source)
        {
            // A null source leaves this loop unchanged.
            if (source != null)
            {
                // Each assignment goes through a property that only stores the value, so the order
                // of these lines has no effect on the outcome.
                JobNumber = source.JobNumber;
                LoopID = source.LoopID;
                MELRADEXLoopID = source.MELRADEXLoopID;

                // AreaName through UnitNumber are the fields CompareTo reads, so once the copy is
                // given the same Unit as its source, the two compare as 0 as long as those fields
                // are non-null.
                AreaName = source.AreaName;
                Equipment = source.Equipment;
                FreeSegment = source.FreeSegment;
                Line = source.Line;
                LoopFunction = source.LoopFunction;
                LoopMeasuredVar = source.LoopMeasuredVar;
                LoopName = source.LoopName;
                LoopNumber = source.LoopNumber;
                LoopPrefix = source.LoopPrefix;
                LoopSuffix = source.LoopSuffix;
                PID = source.PID;
                PlantName = source.PlantName;
                UnitName = source.UnitName;
                UnitNumber = source.UnitNumber;

                // CreatorUserID, IsApproved, AsBuiltDate, ConstructionDate and Unit are not
                // copied.
                this.Project = source.Project;
                // Project and ProjectID are copied as their own pair; nothing here derives them
                // from the project lists below.
                this.ProjectID = source.ProjectID;
                this.IsWired = source.IsWired;
                this.ApprovedDate = source.ApprovedDate;
                this.ForecastedImplementation = source.ForecastedImplementation;
                this.Comment = source.Comment;
                this.MELRADEXUserID = source.MELRADEXUserID;
                this.LastEdit = source.LastEdit;
                this.LastEditUserID = source.LastEditUserID;
                this.IgnoreAudit = source.IgnoreAudit;
                this.IgnoreRevisions = source.IgnoreRevisions;
                this.IgnoreNonMerged = source.IgnoreNonMerged;
                this.DeletedState = source.DeletedState;
                this.LastAudit = source.LastAudit;
                this.MELRADEXUserName = source.MELRADEXUserName;

                // New lists are created so the copy does not share list instances with the source.
                _melradexProjectIDList = new List<int>();
                _melradexProjectNameList = new List<string>();

                _rcmProjectIDList = new List<int>();
                _rcmProjectNameList = new List<string>();

                // Relies on each name list being at least as long as its ID list, otherwise
                // indexing throws.
                for (int i = 0; i < source.MELRADEXProjectIDList.Count; i++)
                {
                    // The getters return the lists created just above, so entries go into this
                    // loop's own lists and index i in the ID list still pairs with index i in the
                    // name list.
                    MELRADEXProjectIDList.Add(source.MELRADEXProjectIDList[i]);
                    MELRADEXProjectNameList.Add(source.MELRADEXProjectNameList[i]);
                }
                // Same copying rule as the MELRADEX lists; the two pairs of lists are independent
                // of each other and may have different lengths.
                for (int k = 0; k < source.RCMProjectIDList.Count; k++)
                {
                    RCMProjectIDList.Add(source.RCMProjectIDList[k]);
                    RCMProjectNameList.Add(source.RCMProjectNameList[k]);
                }
            }
        }


        public ArrayList GetTags()
        {
            throw new Exception("Not Implemented Yet!");
        }

        public ArrayList GetRevisions()
        {
            throw new Exception("Not Implemented Yet!");
        }

        // end Public Methods

        // Static Methods 

        public static ArrayList GetNameOrder()
        {
            // Lists every name component the comparison can handle, in enum declaration order
            // rather than naming order.
            ArrayList list = new ArrayList();

            // Fourteen entries, one per case of the switch in CompareTo; a component added to one
            // of them needs adding to the other so the two stay in step.
            list.Add(NameComponent.NameOrder.AreaName);
            list.Add(NameComponent.NameOrder.Equipment);
            list.Add(NameComponent.NameOrder.FreeSegment);
            list.Add(NameComponent.NameOrder.Line);
            list.Add(NameComponent.NameOrder.LoopFunction);
            list.Add(NameComponent.NameOrder.LoopMeasuredVar);
            list.Add(NameComponent.NameOrder.LoopName);
            list.Add(NameComponent.NameOrder.LoopNumber);
            list.Add(NameComponent.NameOrder.LoopPrefix);
            list.Add(NameComponent.NameOrder.LoopSuffix);
            list.Add(NameComponent.NameOrder.PID);
            list.Add(NameComponent.NameOrder.PlantName);
            list.Add(NameComponent.NameOrder.UnitName);
            list.Add(NameComponent.NameOrder.UnitNumber);

            // A new ArrayList is built on each call, so a caller that changes the returned list
            // does not affect later calls.
            return list;
        }

        /// <summary>
        /// Works in two passes. The first gathers a pair of values, this loop's then the other's,
        /// for each entry of this loop's Unit.LoopComponents. The second walks the pairs in that
        /// order and stops at the first one that decides. Only this loop's component list is read,
        /// so when two units list components differently, a.CompareTo(b) and b.CompareTo(a) can use
        /// different orders.
        /// </summary>
        public int CompareTo(object obj)
        {
            // Needs this loop's Unit, because that unit's LoopComponents set which fields are
            // compared and in what order. A null other loop gives -1; loops without a unit sort
            // before those with one.
            if (obj == null)
                return -1;
            // Worked cases: this unit missing and the other's present gives 0 - 1 = -1, the
            // reverse gives 1 - 0 = 1, and both missing gives 0, so loops without a unit compare
            // equal to each other.
            if (unit == null || ((Loop)obj).unit == null)
                return (unit == null ? 0 : 1) - (((Loop)obj).unit == null ? 0 : 1);

            // Stays 0 when nothing decides, which also covers an empty LoopComponents list; a null
            // LoopComponents throws in the foreach below.
            int retValue = 0;
            // Cast fails with InvalidCastException when obj is not a Loop.
            Loop loop = (Loop)obj; // other loop, this refers to the current loop

            // Each entry is a two-element string array: index 0 holds this loop's value and index
            // 1 the other loop's.
            ArrayList nameArrayList = new ArrayList();

            // foreach NameComponent in the unit's collection
            foreach (NameComponent nc in unit.LoopComponents)
            {
                // we have to match these names with those of the proper loop
                switch (nc.Attribute)
                {
                    // An Attribute that matches no case adds no pair and so plays no part in the
                    // order; a component listed twice adds two identical pairs, which cannot
                    // change the result.
                    case NameComponent.NameOrder.AreaName:
                        nameArrayList.Add(new string[] { AreaName, loop.AreaName });
                        break;

                    case NameComponent.NameOrder.Equipment:
                        nameArrayList.Add(new string[] { Equipment, loop.Equipment });
                        break;

                    case NameComponent.NameOrder.FreeSegment:
                        nameArrayList.Add(new string[] { FreeSegment, loop.FreeSegment });
                        break;

                    case NameComponent.NameOrder.Line:
                        nameArrayList.Add(new string[] { Line, loop.Line });
                        break;

                    case NameComponent.NameOrder.LoopFunction:
                        nameArrayList.Add(new string[] { LoopFunction, loop.LoopFunction });
                        break;

                    case NameComponent.NameOrder.LoopMeasuredVar:
                        nameArrayList.Add(new string[] { LoopMeasuredVar, loop.LoopMeasuredVar });
                        break;

                    case NameComponent.NameOrder.LoopName:
                        nameArrayList.Add(new string[] { LoopName, loop.LoopName });
                        break;

                    case NameComponent.NameOrder.LoopNumber:
                        nameArrayList.Add(new string[] { LoopNumber, loop.LoopNumber });
                        break;

                    case NameComponent.NameOrder.LoopPrefix:
                        nameArrayList.Add(new string[] { LoopPrefix, loop.LoopPrefix });
                        break;

                    case NameComponent.NameOrder.LoopSuffix:
                        nameArrayList.Add(new string[] { LoopSuffix, loop.LoopSuffix });
                        break;

                    case NameComponent.NameOrder.PID:
                        nameArrayList.Add(new string[] { PID, loop.PID });
                        break;

                    case NameComponent.NameOrder.PlantName:
                        nameArrayList.Add(new string[] { PlantName, loop.PlantName });
                        break;

                    case NameComponent.NameOrder.UnitName:
                        nameArrayList.Add(new string[] { UnitName, loop.UnitName });
                        break;

                    case NameComponent.NameOrder.UnitNumber:
                        nameArrayList.Add(new string[] { UnitNumber, loop.UnitNumber });
                        break;
                }
            }
            
            // Earlier components outrank all later ones: with LoopPrefix before LoopNumber,
            // prefixes "A" and "B" give a negative result even when the numbers are "5" and "1".
            foreach (string[] strArray in nameArrayList)
            {
                // Fields are compared trimmed and uppercased, so case and surrounding spaces do
                // not matter. A null field throws.
                string s1 = strArray[0].Trim().ToUpper();
                string s2 = strArray[1].Trim().ToUpper();
                
                // An empty field sorts before a filled one and ends the comparison. If both are
                // empty, the next component is checked.
                if (s1 == string.Empty || s1.Length == 0 || s2 == string.Empty || s2.Length == 0)
                {
                    // indification that one or the other is empty
                    if ((s1 == string.Empty || s1.Length == 0) && (s2 == string.Empty || s2.Length == 0))
                    {
                        retValue = 0;
                        continue;
                    }
                    else if (s1 == string.Empty || s1.Length == 0)
                    {
                        retValue = -1;
                        break;
                    }
                    else                    
                    {
                        retValue = 1;

                        break;
                    }
                }
                // i only receives the parsed value, which is never read; the two flags are all
                // that matter.
                int i;
                
                    // int.TryParse accepts a leading sign, so "-5" counts as a number, while a
                    // digit string too large for Int32 fails and is treated as text.
                    bool b1IsANumber = int.TryParse(s1, out i);
                    bool b2IsANumber = int.TryParse(s2, out i);

                    // Equal-length values, or two non-numeric values, are compared as text.
                    // Otherwise the shorter one sorts first, so "9" comes before "10". This length
                    // rule also applies when only one side is numeric, e.g. "9" comes before "AB".
                    if (s1.Length == s2.Length || (!b1IsANumber && !b2IsANumber))                    
                    
                {
                    // string.CompareTo compares with the current culture, so equal-length numbers
                    // such as "12" and "13" are ordered digit by digit as text.
                    retValue = s1.CompareTo(s2);
                    
                    // The first component that differs decides the result; if all match, the
                    // result is 0.
                    if (retValue != 0) 
                    {
                        break;
                    }
                }
                else
                {
                    
                    // Reached only when the lengths differ and at least one side parsed, so
                    // exactly one of these two branches runs and the loop always stops here.
                    if (s1.Length < s2.Length)
                    {
                        retValue = -1;
                        break;
                    }
                    else if (s1.Length > s2.Length)
                    {
                        retValue = 1;
                        break;
                    }
                }
            }
            // Callers should test only the sign, because a text comparison can return any negative
            // or positive value rather than exactly -1 or 1.
            return retValue;
        }

        #endregion Methods 

        #region Accessors 

        public DateTime ApprovedDate
        {
            get { return approvedDate; }
            set { approvedDate = value; }
        }

        public string AreaName
        {
            get { return areaName; }
            set { areaName = value; }
        }

        public DateTime AsBuiltDate
        {
            get { return asBuiltDate; }
            set { asBuiltDate = value; }
        }

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        public DateTime ConstructionDate
        {
            get { return constructionDate; }
            set { constructionDate = value; }
        }

        public int CreatorUserID
        {
            get { return creatorUserID; }
            set { creatorUserID = value; }
        }

        public short DeletedState
        {
            get { return deletedState; }
            set { deletedState = value; }
        }


        public string Equipment
        {
            get { return equipment; }
            set { equipment = value; }
        }

        public DateTime ForecastedImplementation
        {
            get { return forecastedImplementation; }
            set { forecastedImplementation = value; }
        }

        public string FreeSegment
        {
            get { return freeSegment; }
            set { freeSegment = value; }
        }


        public int IgnoreAudit
        {
            get { return ignoreAudit; }
            set { ignoreAudit = value; }
        }

        public bool IgnoreNonMerged
        {
            get { return ignoreNonMerged; }
            set { ignoreNonMerged = value; }
        }

        public bool IgnoreRevisions
        {
            get { return ignoreRevisions; }
            set { ignoreRevisions = value; }
        }

        public bool IsWired
        {
            get { return isWired; }
            set { isWired = value; }
        }

        public bool IsApproved
        {
            get { return isApproved; }
            set { isApproved = value; }
        }

        public string JobNumber
        {
            get { return jobNumber; }
            set { jobNumber = value; }
        }

        public DateTime LastAudit
        {
            get { return lastAudit; }
            set { lastAudit = value; }
        }


        public DateTime LastEdit
        {
            get { return lastEdit; }
            set { lastEdit = value; }
        }

        public int LastEditUserID
        {
            get { return lastEditUserID; }
            set { lastEditUserID = value; }
        }



        public string Line
        {
            get { return line; }
            set { line = value; }
        }

        /// <summary>
        /// Primary key from Loop Table
        /// </summary>
        public int LoopID
        {
            get { return loopID; }
            set { loopID = value; }
        }

        public string LoopFunction
        {
            get { return loopFunction; }
            set { loopFunction = value; }
        }

        public string LoopMeasuredVar
        {
            get { return loopMeasuredVar; }
            set { loopMeasuredVar = value; }
        }

        public string LoopName
        {
            get { return loopName; }
            set { loopName = value; }
        }

        public string LoopNumber
        {
            get { return loopNumber; }
            set { loopNumber = value; }
        }

        public string LoopPrefix
        {
            get { return loopPrefix; }
            set { loopPrefix = value; }
        }

        public string LoopSuffix
        {
            get { return loopSuffix; }
            set { loopSuffix = value; }
        }
        /// <summary>
        /// The project lists are read-only references, but callers can still change their contents.
        /// </summary>
        public IList<int> RCMProjectIDList
        {
            get
            {
                return _rcmProjectIDList;
            }
        }
        public IList<string> RCMProjectNameList
        {
            get
            {
                return _rcmProjectNameList;
            }
        }
        /// <summary>
        /// Copy reads this list by index alongside MELRADEXProjectNameList, so callers that add
        /// entries should add to both together.
        /// </summary>
        public IList<int> MELRADEXProjectIDList
        {
            get
            {
                return _melradexProjectIDList;
            }
        }
        public IList<string> MELRADEXProjectNameList
        {
            get
            {
                return _melradexProjectNameList;
            }
        }
        public string PID
        {
            get { return pid; }
            set { pid = value; }
        }

        public string PlantName
        {
            get { return plantName; }
            set { plantName = value; }
        }

        public string Project
        {
            get { return project; }
            set { project = value; }
        }

        public int ProjectID
        {
            get { return projectID; }
            set { projectID = value; }
        }

        public string MELRADEXUserName
        {
            get { return melraDexUserName; }
            set { melraDexUserName = value; }
        }

        public int MELRADEXLoopID
        {
            get { return melradexLoopID; }
            set { melradexLoopID = value; }
        }

        public int MELRADEXUserID
        {
            get { return melradexUserID; }
            set { melradexUserID = value; }
        }

        /// <summary>
        /// Holds the loop's own unit name text, compared as a name component; setting it does not
        /// change the Unit object, and setting Unit does not change it.
        /// </summary>
        public string UnitName
        {
            get { return unitName; }
            set { unitName = value; }
        }

        public string UnitNumber
        {
            get { return unitNumber; }
            set { unitNumber = value; }
        }

        /// <summary>
        /// The unit whose LoopComponents decide CompareTo's order when this loop is on the left;
        /// both loops need a unit for a name comparison to happen at all.
        /// </summary>
        public Unit Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        #endregion Accessors 
    }
}
