/*
 * Holds one revision of a loop and orders revisions newest first. CompareTo reduces each
 * upper-cased revision number to its numeric part through GetHardRevision, ranks higher numbers
 * first, and breaks ties with a reversed string comparison, so sorting a list of revisions puts
 * the latest at index 0.
 */
namespace BeaconRCM
{
	public class LoopRevision : System.IComparable
	{
		public int TEMPORARY_DWG_ID;

		// Private fields
		private int revisionID;
		private int loopID;
		private int melradexRevisionID;
		private string revisionNumber;
		private string revisionDescription;
		private System.DateTime revisionDate;
		private System.DateTime approvedDate;
		private System.DateTime forecastDate;
		private System.DateTime constructionDate;
		private string comment;
		private int melradexUserID;
		private int userID;
		private System.DateTime lastEdit;
		private int lastEditUserID;
		private bool isDeleted;
		private int projectID;
		private string project;
		private string jobNumber;
		private int ignoreAudit;
		private string melraDexUserName;

		// Public properties

		public int RevisionID
		{
			get
			{
				return this.revisionID;
			}
			set
			{
				this.revisionID=value;
			}
		}
		public int LoopID
		{
			get
			{
				return this.loopID;
			}
			set
			{
				this.loopID=value;
			}
		}
		public int MELRADEXRevisionID
		{
			get
			{
				return this.melradexRevisionID;
			}
			set
			{
				this.melradexRevisionID=value;
			}
		}
		public string RevisionNumber
		{
			get
			{
				// Returned upper-cased, so GetHardRevision's A–Z check and CompareTo's tiebreak
				// see "12b" as "12B". The stored value keeps the case it was set with.
				return this.revisionNumber==null ? null : this.revisionNumber.ToUpper();
			}
			set
			{
				this.revisionNumber=value;
			}
		}
		public string RevisionDescription
		{
			get
			{
				return this.revisionDescription;
			}
			set
			{
				this.revisionDescription=value;
			}
		}
		public System.DateTime RevisionDate
		{
			get
			{
				return this.revisionDate;
			}
			set
			{
				this.revisionDate=value;
			}
		}
		public System.DateTime ApprovedDate
		{
			get
			{
				return this.approvedDate;
			}
			set
			{
				this.approvedDate=value;
			}
		}
		public System.DateTime ForecastDate
		{
			get
			{
				return this.forecastDate;
			}
			set
			{
				this.forecastDate=value;
			}
		}
		public System.DateTime ConstructionDate
		{
			get
			{
				return this.constructionDate;
			}
			set
			{
				this.constructionDate=value;
			}
		}
		public string Comment
		{
			get
			{
				return this.comment;
			}
			set
			{
				this.comment=value;
			}
		}
		public int MELRADEXUserID
		{
			get
			{
				return this.melradexUserID;
			}
			set
			{
				this.melradexUserID=value;
			}
		}
		public int UserID
		{
			get
			{
				return this.userID;
			}
			set
			{
				this.userID=value;
			}
		}
		public System.DateTime LastEdit
		{
			get
			{
				return this.lastEdit;
			}
			set
			{
				this.lastEdit=value;
			}
		}
		public int LastEditUserID
		{
			get
			{
				return this.lastEditUserID;
			}
			set
			{
				this.lastEditUserID=value;
			}
		}
		public bool IsDeleted
		{
			get
			{
				return this.isDeleted;
			}
			set
			{
				this.isDeleted=value;
			}
		}
		public int ProjectID
		{
			get
			{
				return this.projectID;
			}
			set
			{
				this.projectID=value;
			}
		}
		public string Project
		{
			get
			{
				return this.project;
			}
			set
			{
				this.project=value;
			}
		}
		public string JobNumber
		{
			get
			{
				return this.jobNumber;
			}
			set
			{
				this.jobNumber=value;
			}
		}
		public int IgnoreAudit
		{
			get
			{
				return this.ignoreAudit;
			}
			set
			{
				this.ignoreAudit=value;
			}
		}
		public string MELRADEXUserName
		{
			get
			{
				return this.melraDexUserName;
			}
			set
			{
				this.melraDexUserName=value;
			}
		}

		// Public methods
		public static int GetHardRevision(string revNum)
		{
			// Returns the numeric part of a revision number, or -1 when there is none. "12B" drops
			// the trailing capital and gives 12, and "7" gives 7. "A" leaves an empty string,
			// while "B2", "12AB" and a raw "12b" fail to parse, so all of these give -1.
			if(revNum==null || revNum.Length==0) return -1;
			else
			{
				// A parse failure or an overflow is swallowed and leaves hardRev at -1 instead of
				// throwing.
				int hardRev=-1;
				if(revNum[revNum.Length-1]>='A'&&revNum[revNum.Length-1]<='Z')
				{
					// letter
					try
					{
						hardRev=int.Parse(revNum.Substring(0,revNum.Length-1));
					}
					catch
					{
					}
				}
				else
				{
					// number
					try
					{
						hardRev=int.Parse(revNum);
					}
					catch
					{
					}
				}

				return hardRev;
			}
		}
		/// <summary>
		/// Orders newest first. "12B" against "3" compares 12 with 3, and the negated result of -1
		/// puts "12B" earlier. With equal numbers, the negated culture-sensitive string compare
		/// puts "12B" before "12A" and "12A" before "12". Revisions whose number gives -1 sort
		/// after every non-negative one.
		/// </summary>
		public int CompareTo(object obj)
		{
			if(obj is LoopRevision)
			{
				LoopRevision rev=(LoopRevision)obj;

				int h1=LoopRevision.GetHardRevision(this.RevisionNumber);
				int h2=LoopRevision.GetHardRevision(rev.RevisionNumber);

				if(h1!=h2) return -h1.CompareTo(h2);
				else return -string.Compare(this.RevisionNumber,rev.RevisionNumber);
			}
			else
			{
				// Any other argument, null included, throws instead of comparing.
				throw new System.Exception("Can not compare LoopRevision with "+obj.GetType().Name+".");
			}
		}
		public Loop GetLoop()
		{
			throw new System.Exception("Not Implemented Yet!");
		}
	}
}
