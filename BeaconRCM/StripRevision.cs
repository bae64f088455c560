/*
 * Holds one strip revision record and orders revisions by their revision number string. A revision
 * number is read as an integer with an optional single uppercase letter after it. GetHardRevision
 * extracts that integer, or -1 when it can't. IsHardRevision checks whether the string is exactly
 * that integer. CompareTo uses GetHardRevision so that sorting puts the newest revisions first.
 * GetStrip throws on every call.
 */
using System;

namespace BeaconRCM
{
	/// <summary>
	/// Summary description for StripRevision.
	/// </summary>
	public class StripRevision : IComparable
	{
        #region Fields (22)

        private DateTime approvedDate;

        private DateTime asBuiltDate;

        private string category;

        private string comment;

        private DateTime constructionDate;

        private bool deleted;

        private DateTime ifcDate;

        private string jobNumber;

        private DateTime lastEdit;

        private int lastEditUserID;

        private string project;

        private int projectID;

        private string revisionDescription;

        private DateTime revisionDate;

        private int revisionID;

        /// <summary>
        /// String form parsed by GetHardRevision and compared by CompareTo.
        /// </summary>
        private string revisionNumber;

        private int melradexRevisionID;

        private string melraDexUserName;

        private int melradexStripID;

        private int melradexUserID;

        private int stripID;

        private int userID;

        #endregion Fields

        #region Constructors

        public StripRevision()
		{
			
		}
		#endregion Constructors

		#region Methods

        /// <summary>
        /// Gets the int part of the revision number.
        /// </summary>
        /// <param name="revNum"></param>
        /// <returns></returns>
		public static int GetHardRevision(string revNum)
		{
			// Null or empty input gives -1, the same result as an unparsable string.
			if(revNum == null || revNum.Length == 0 ) return -1;

			int i=-1;

			// Only the last character is checked, and only 'A' to 'Z' counts as a suffix; "12a"
			// takes the else branch, where int.Parse fails and -1 is returned.
			if( revNum[revNum.Length-1]>='A' && revNum[revNum.Length-1]<='Z' )
			{
				try
				{
					// Example: "12B" gives "12", which parses to 12. A lone "B" leaves an empty
					// string, so the parse throws and i stays -1.
					i=int.Parse(revNum.Substring(0, revNum.Length-1));
				}
				catch
				{
				}
			}
			else
			{
                // Example: "7" gives 7. Inputs like "7.5" or values too large for an int throw,
                // the exception is swallowed, and -1 is returned.
                try
                {
                    i = int.Parse(revNum);
                }
                catch
                {
                }
			}

			return i;
		}


        /// <summary>
        /// returns true if the revision number is a whole number.
        /// </summary>
        /// <param name="revNum"></param>
        /// <returns></returns>
		public static bool IsHardRevision(string revNum)
		{
			// revNum must not be null, because Equals is called on it. "0" is rejected here even
			// though it would pass the round-trip test below.
			if(revNum.Equals("0"))
				return false;

			// Round-trip test: "12" gives 12, then "12", so the result is true. "12B" gives "12",
			// and "012" gives "12", so both are false. "abc" gives "-1", which is also false.
			if(revNum.Equals(GetHardRevision(revNum).ToString()))
			{
				return true;
			}
			return false;
		}

        public int CompareTo(object obj)
        {
            // Mixing in objects of another type makes a sort throw rather than order them.
            if (!(obj is StripRevision))
                throw new Exception("Can not compare StripRevision with " + obj.GetType().Name + ".");

            StripRevision stripRevision = (StripRevision)obj;

            int hardRevision1 = GetHardRevision(this.RevisionNumber);
            int hardRevision2 = GetHardRevision(stripRevision.RevisionNumber);

            // Negated so higher numbers come first: "3" sorts before "2B". Unparsable numbers get
            // -1 and fall after all non-negative ones.
            if (hardRevision1 != hardRevision2)
                return -hardRevision1.CompareTo(hardRevision2);
            // Same integer part: the full strings are compared with the culture-aware comparer and
            // the result negated. So "2B" precedes "2A", and "2A" precedes the bare "2".
            return -string.Compare(this.RevisionNumber, stripRevision.RevisionNumber);
		}


		/// <summary>
		/// Every call throws.
		/// </summary>
		public void GetStrip()
		{
			throw new Exception("StripRevision::GetStrip () - not implemented.");
		}

        #endregion Methods

        #region Accessors (22)

        public DateTime ApprovedDate
        {
            get { return approvedDate; }
            set { approvedDate = value; }
        }

        public DateTime AsBuiltDate
        {
            get { return asBuiltDate; }
            set { asBuiltDate = value; }
        }

        public string Category
        {
            get { return category; }
            set { category = value; }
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

        public bool Deleted
        {
            get { return deleted; }
            set { deleted = value; }
        }

        public DateTime IFCDate
        {
            get { return ifcDate; }
            set { ifcDate = value; }
        }

        public string JobNumber
        {
            get { return jobNumber; }
            set { jobNumber = value; }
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

        public string RevisionDescription
        {
            get { return revisionDescription; }
            set { revisionDescription = value; }
        }

        public DateTime RevisionDate
        {
            get { return revisionDate; }
            set { revisionDate = value; }
        }

        public int RevisionID
        {
            get { return revisionID; }
            set { revisionID = value; }
        }

        public string RevisionNumber
        {
            get { return revisionNumber; }
            set { revisionNumber = value; }
        }

        public int MELRADEXRevisionID
        {
            get { return melradexRevisionID; }
            set { melradexRevisionID = value; }
        }

        public string MELRADEXUserName
        {
            get { return melraDexUserName; }
            set { melraDexUserName = value; }
        }

        public int MELRADEXStripID
        {
            get { return melradexStripID; }
            set { melradexStripID = value; }
        }

        public int MELRADEXUserID
        {
            get { return melradexUserID; }
            set { melradexUserID = value; }
        }
        /// <summary>
        /// The associated strip ID.
        /// </summary>
        public int StripID
        {
            get { return stripID; }
            set { stripID = value; }
        }

        public int UserID
        {
            get { return userID; }
            set { userID = value; }
        }


        #endregion Accessors
    }

}
