/*
 * Defines revision records for tags, a user record, and an audit that gathers invalid tag
 * revisions. TagRevision orders itself by revision number: GetHardRevision pulls the integer part
 * out of text such as "12B". CompareTo sorts by that integer from highest to lowest, breaking ties
 * by the full text, also descending. MELRADEXUser is a plain holder of IDs and names.
 * TagRevisionAudit keeps invalid revisions alongside recommendations in the base audit, capped by
 * the inherited MAX_ERRORS.
 */
using System;


namespace BeaconRCM
{
    public class TagRevision : System.IComparable
    {
        public int TEMPORARY_DWG_ID;
        private int revisionID;
        private int tagID;
        private int melradexRevisionID;
        private string revisionNumber = null;
        private string revisionDescription = null;
        private System.DateTime revisionDate;
        private System.DateTime approvedDate;
        private System.DateTime forecastDate;
        private System.DateTime constructionDate;
        private string comment = null;
        private int melradexUserID;
        private int userID;
        private System.DateTime lastEdit;
        private int lastEditUserID;
        private bool isDeleted;
        private int projectID;
        private string project = null;
        private string jobNumber = null;
        /// <summary>
        /// ignoreAudit starts at 0 and is stored as an int, not a bool.
        /// </summary>
        private int ignoreAudit = 0;
        private string melraDexUserName = null;

        /// <summary>
        /// Returns the integer part of a revision number, or -1 when there is none. A single
        /// trailing capital letter is dropped before parsing, so "12B" gives 12 and "7" gives 7.
        /// "B" leaves an empty string and "12b" keeps its lowercase letter; both fail to parse and
        /// give -1, as do null and empty input.
        /// </summary>
        public static int GetHardRevision(string revNum)
        {
            if (revNum == null || revNum.Length == 0)
                return -1;
            int rev = -1;
            // Only A to Z counts as a trailing letter. Lowercase input arrives here uppercased
            // when it comes through the RevisionNumber getter.
            if ((revNum[revNum.Length - 1] >= 'A') && (revNum[revNum.Length - 1] <= 'Z'))// or is a letter
            {
                try
                {
                    rev = Int32.Parse(revNum.Substring(0, revNum.Length - 1));
                }
                catch { }
            }
            else
            {
                try
                {
                    rev = Int32.Parse(revNum);
                }
                catch { }
            }
            return rev;
        }

        /// <summary>
        /// Sorts newest first by flipping the sign of both comparisons. Example: "10" against "9"
        /// gives -1, so "10" comes first. "3B" against "3A" has equal numbers, and the reversed
        /// text comparison puts "3B" first. Unparsable numbers score -1, so they sort after every
        /// revision numbered 0 or more. Any other object type throws.
        /// </summary>
        public int CompareTo(object obj)
        {		
            if (obj is TagRevision)
            {
                TagRevision tr = (TagRevision)obj;
                int a, b;
                // Uses the uppercasing getter, so "3a" and "3A" compare as the same text.
                a = GetHardRevision(this.RevisionNumber);
                b = GetHardRevision(tr.RevisionNumber);
                if (a != b)
                    return -a.CompareTo(b);
                else
                    return -(string.Compare(this.RevisionNumber, tr.RevisionNumber));
            }
            else throw new Exception("Can not compare TagRevision with " + obj.GetType().Name + ".");
        }

        public void GetTag()
        {
            throw new Exception("Not Implemented Yet!");
        }

        #region Properties

        public int RevisionID
        {
            get { return revisionID; }
            set { revisionID = value; }
        }

        //This is the tag id
        public int TagID
        {
            get { return tagID; }
            set { tagID = value; }
        }

        public int MELRADEXRevisionID
        {
            get { return melradexRevisionID; }
            set { melradexRevisionID = value; }
        }

        /// <summary>
        /// A hard coded revision number or letter.
        /// </summary>
        public string RevisionNumber
        {
            //this was originally set up to display upper case letters
            get { return revisionNumber == null ? null : revisionNumber.ToUpper(); }
            // The raw value is stored as given; only reads are uppercased, and a null value reads
            // back as null.
            set { revisionNumber = value; }
        }

        /// <summary>
        /// A description of the revision, this might include a change such as "wire count from 35-20".
        /// </summary>
        public string RevisionDescription
        {
            get { return revisionDescription; }
            set { revisionDescription = value; }
        }

        public System.DateTime RevisionDate
        {
            get { return revisionDate; }
            set { revisionDate = value; }
        }

        public System.DateTime ApprovedDate
        {
            get { return approvedDate; }
            set { approvedDate = value; }
        }

        public System.DateTime ForecastDate
        {
            get { return forecastDate; }
            set { forecastDate = value; }
        }

        public System.DateTime ConstructionDate
        {
            get { return constructionDate; }
            set { constructionDate = value; }
        }

        /// <summary>
        /// The Comments linked to this instance of the TagRevision Object.
        /// </summary>
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        /// <summary>
        /// The ID for this MELRADEXUser.
        /// </summary>
        public int MELRADEXUserID
        {
            get { return melradexUserID; }
            set { melradexUserID = value; }
        }

        /// <summary>
        /// The User that edited this TagRevisions's property.
        /// </summary>
        public int UserID
        {
            get { return userID; }
            set { userID = value; }
        }

        public System.DateTime LastEdit
        {
            get { return lastEdit; }
            set { lastEdit = value; }
        }

        public int LastEditUserID
        {
            get { return lastEditUserID; }
            set { lastEditUserID = value; }
        }

        public bool IsDeleted
        {
            get { return isDeleted; }
            set { isDeleted = value; }
        }

        public int ProjectID
        {
            get { return projectID; }
            set { projectID = value; }
        }

        public string Project
        {
            get { return project; }
            set { project = value; }
        }

        public string JobNumber
        {
            get { return jobNumber; }
            set { jobNumber = value; }
        }

        public int IgnoreAudit
        {
            get { return ignoreAudit; }
            set { ignoreAudit = value; }
        }

        public string MELRADEXUserName
        {
            get { return melraDexUserName; }
            set { melraDexUserName = value; }
        }
        #endregion
    }

    /// <summary>
    /// A plain holder for a user's record ID, an integer ID and two name fields; every property
    /// stores its value unchecked.
    /// </summary>
    public class MELRADEXUser
    {
        private int id;
        private int melradexID;
        private string intoolsUserName = null;
        private string intoolsUserNote = null;

        #region Properties

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// SPIID reads and writes the melradexID field.
        /// </summary>
        public int SPIID
        {
            get { return melradexID; }
            set { melradexID = value; }
        }

        public string IntoolsUserName
        {
            get { return intoolsUserName; }
            set { intoolsUserName = value; }
        }

        public string IntoolsUserNote
        {
            get { return intoolsUserNote; }
            set { intoolsUserNote = value; }
        }
        #endregion
    }

    public class TagRevisionAudit : Audit
    {
        private System.Collections.ArrayList invalidTagRevisions;

        public TagRevisionAudit()
            : base()
        {
            invalidTagRevisions = new System.Collections.ArrayList();
        }

        #region Properties

        public System.Collections.ArrayList InvalidTagRevisions
        {
            get { return invalidTagRevisions; }
            set { invalidTagRevisions = value; }
        }
        #endregion

        /// <summary>
        /// Adds the revision and its recommendation together only while fewer than MAX_ERRORS
        /// revisions are held, so the two lists keep matching positions.
        /// </summary>
        public void AddInvalidTagRevision(BeaconRCM.TagRevision invalidTagRevision, Recommendation recommendation)
        {
            // A caller may have set InvalidTagRevisions to null through the property; it is
            // recreated empty here.
            if (invalidTagRevisions == null)
                invalidTagRevisions = new System.Collections.ArrayList();

            if (invalidTagRevisions.Count < MAX_ERRORS)
            {
                invalidTagRevisions.Add(invalidTagRevision);
                base.Recommendations.Add(recommendation);
            }
        }
    }
}
