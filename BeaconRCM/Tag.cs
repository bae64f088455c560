/*
 * Holds the name segments and bookkeeping fields of one tag, and orders tags by the segments their
 * Unit names. CompareTo walks the Unit's TagComponents list in order, pairs each named segment of
 * both tags, and compares the pairs in that order, treating numbers by length. Copy transfers most
 * fields from another tag. GetNameOrder returns a fresh list of all eighteen segment kinds.
 */
using System;

namespace BeaconRCM
{
	public class Tag : System.IComparable
	{
		/// <summary>
		/// Matches a run of one or more characters other than '-'. Because the group itself
		/// repeats, it captures only the last character of the run.
		/// </summary>
		public const string RegexComponent="([^-])+";
		// Private fields
		private int tagID;
		private int melradexTagID;
		private int loopID;

		/// <summary>
		/// The eighteen segments start as empty strings. CompareTo calls Trim on every segment it
		/// compares, so those segments must not be set to null.
		/// </summary>
		private string areaName=string.Empty;
		private string componentNumber = string.Empty;
		private string componentPrefix = string.Empty;
		private string componentSuffix = string.Empty;
		private string equipment = string.Empty;
		private string freeSegment = string.Empty;
		private string instrumentType = string.Empty;
		private string line = string.Empty;
		private string loopFunction = string.Empty;
		private string loopMeasuredVar = string.Empty;
		private string loopNumber = string.Empty;
		private string loopParameterArea = string.Empty;
		private string loopSuffix = string.Empty;
		private string pid = string.Empty;
		private string plantName = string.Empty;
		private string tagNumber = string.Empty;
		private string unitName = string.Empty;
		private string unitNumber = string.Empty;

		private System.DateTime ifcDate;
		private System.DateTime constructionDate;
		private System.DateTime asBuiltDate;
		private bool isApproved;
		private System.DateTime approvedDate;
		private string comment;
		private int userID;
		private System.DateTime lastEdit;
		private int lastEditUserID;
		private int ignoreAudit;
		private short deletedState;
		private System.DateTime lastAudit;
		private string melradexProject;
		private int melradexProjectID;
		private string jobNumber;
		private int melradexUserID;
		private string melraDexUserName;
		/// <summary>
		/// Supplies the TagComponents list that decides which segments CompareTo looks at and in
		/// what order. Without a Unit, CompareTo returns -1.
		/// </summary>
		private Unit unit;

		// Public properties
		public int TagID
		{
			get
			{
				return this.tagID;
			}
			set
			{
				this.tagID=value;
			}
		}
		public int MELRADEXTagID
		{
			get
			{
				return this.melradexTagID;
			}
			set
			{
				this.melradexTagID=value;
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
		public string AreaName
		{
			get
			{
				return this.areaName;
			}
			set
			{
				this.areaName=value;
			}
		}
		public string ComponentNumber
		{
			get
			{
				return this.componentNumber;
			}
			set
			{
				this.componentNumber=value;
			}
		}
		public string ComponentPrefix
		{
			get
			{
				return this.componentPrefix;
			}
			set
			{
				this.componentPrefix=value;
			}
		}
		public string ComponentSuffix
		{
			get
			{
				return this.componentSuffix;
			}
			set
			{
				this.componentSuffix=value;
			}
		}
		public string Equipment
		{
			get
			{
				return this.equipment;
			}
			set
			{
				this.equipment=value;
			}
		}
		public string FreeSegment
		{
			get
			{
				return this.freeSegment;
			}
			set
			{
				this.freeSegment=value;
			}
		}
		public string InstrumentType
		{
			get
			{
				return this.instrumentType;
			}
			set
			{
				this.instrumentType=value;
			}
		}
		public string Line
		{
			get
			{
				return this.line;
			}
			set
			{
				this.line=value;
			}
		}
		public string LoopFunction
		{
			get
			{
				return this.loopFunction;
			}
			set
			{
				this.loopFunction=value;
			}
		}
		public string LoopMeasuredVar
		{
			get
			{
				return this.loopMeasuredVar;
			}
			set
			{
				this.loopMeasuredVar=value;
			}
		}
		public string LoopNumber
		{
			get
			{
				return this.loopNumber;
			}
			set
			{
				this.loopNumber=value;
			}
		}
		public string LoopParameterArea
		{
			get
			{
				return this.loopParameterArea;
			}
			set
			{
				this.loopParameterArea=value;
			}
		}
		public string LoopSuffix
		{
			get
			{
				return this.loopSuffix;
			}
			set
			{
				this.loopSuffix=value;
			}
		}
		public string PID
		{
			get
			{
				return this.pid;
			}
			set
			{
				this.pid=value;
			}
		}
		public string PlantName
		{
			get
			{
				return this.plantName;
			}
			set
			{
				this.plantName=value;
			}
		}
		public string TagNumber
		{
			get
			{
				return this.tagNumber;
			}
			set
			{
				this.tagNumber=value;
			}
		}
		public string UnitName
		{
			get
			{
				return this.unitName;
			}
			set
			{
				this.unitName=value;
			}
		}
		public string UnitNumber
		{
			get
			{
				return this.unitNumber;
			}
			set
			{
				this.unitNumber=value;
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
		public short DeletedState
		{
			get
			{
				return this.deletedState;
			}
			set
			{
				this.deletedState=value;
			}
		}
		public System.DateTime LastAudit
		{
			get
			{
				return this.lastAudit;
			}
			set
			{
				this.lastAudit=value;
			}
		}
		public string MELRADEXProject
		{
			get
			{
				return this.melradexProject;
			}
			set
			{
				this.melradexProject=value;
			}
		}
		public int MELRADEXProjectID
		{
			get
			{
				return this.melradexProjectID;
			}
			set
			{
				this.melradexProjectID=value;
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
		public Unit Unit
		{
			get
			{
				return this.unit;
			}
			set
			{
				this.unit=value;
			}
		}
    public System.DateTime IFCDate
    {
      get { return this.ifcDate; }
      set { this.ifcDate = value; }
    }
    public System.DateTime ConstructionDate
    {
      get { return this.constructionDate; }
      set { this.constructionDate = value; }
    }
    public System.DateTime AsBuiltDate
    {
      get { return this.asBuiltDate; }
      set { this.asBuiltDate = value; }
    }
    public bool IsApproved
    {
      get { return this.isApproved; }
      set { this.isApproved = value; }
    }

		// Public methods
		public void Copy(Tag source)
		{
			// This is not a complete copy
			if(source!=null)
			{
				// Fields left at this tag's own values are userID, ifcDate, constructionDate,
				// asBuiltDate and isApproved. A null source changes nothing.
				this.jobNumber=source.JobNumber;
				this.tagID=source.TagID;
				this.loopID=source.LoopID;
				this.melradexTagID=source.MELRADEXTagID;

				this.areaName=source.AreaName;
				this.componentNumber=source.ComponentNumber;
				this.componentPrefix=source.ComponentPrefix;
				this.componentSuffix=source.ComponentSuffix;
				this.equipment=source.Equipment;
				this.freeSegment=source.FreeSegment;
				this.instrumentType=source.InstrumentType;
				this.line=source.Line;
				this.loopFunction=source.LoopFunction;
				this.loopMeasuredVar=source.LoopMeasuredVar;
				this.loopNumber=source.LoopNumber;
				this.loopParameterArea=source.LoopParameterArea;
				this.loopSuffix=source.LoopSuffix;
				this.pid=source.PID;
				this.plantName=source.PlantName;
				this.tagNumber=source.TagNumber;
				this.unitName=source.UnitName;
				this.unitNumber=source.UnitNumber;
				this.unit=source.Unit;
			
				this.melradexProject=source.MELRADEXProject;
				this.melradexProjectID=source.MELRADEXProjectID;
				this.approvedDate=source.ApprovedDate;
				this.comment=source.Comment;
				this.melradexUserID=source.MELRADEXUserID;
				this.lastEdit=source.LastEdit;
				this.lastEditUserID=source.LastEditUserID;
				this.ignoreAudit=source.IgnoreAudit;
				this.deletedState=source.DeletedState;
				this.lastAudit=source.LastAudit;
				this.melraDexUserName=source.MELRADEXUserName;
			}
		}
		public void GetLoop()
		{
			throw new System.Exception("Not Implemented Yet!");
		}
		public void GetRevisions()
		{
			throw new System.Exception("Not Implemented Yet!");
		}
		/// <summary>
		/// Builds a new list on every call, so a caller may change it without affecting later
		/// calls. The eighteen values follow the same sequence as the segment fields and the cases
		/// in CompareTo.
		/// </summary>
		public static System.Collections.ArrayList GetNameOrder()
		{
			// The order that the attributes are used in the tag name.
			System.Collections.ArrayList retLI=new System.Collections.ArrayList();
			retLI.Add(NameComponent.NameOrder.AreaName);
			retLI.Add(NameComponent.NameOrder.ComponentNumber);
			retLI.Add(NameComponent.NameOrder.ComponentPrefix);
			retLI.Add(NameComponent.NameOrder.ComponentSuffix);
			retLI.Add(NameComponent.NameOrder.Equipment);
			retLI.Add(NameComponent.NameOrder.FreeSegment);
			retLI.Add(NameComponent.NameOrder.InstrumentType);
			retLI.Add(NameComponent.NameOrder.Line);
			retLI.Add(NameComponent.NameOrder.LoopFunction);
			retLI.Add(NameComponent.NameOrder.LoopMeasuredVar);
			retLI.Add(NameComponent.NameOrder.LoopNumber);
			retLI.Add(NameComponent.NameOrder.LoopParameterArea);
			retLI.Add(NameComponent.NameOrder.LoopSuffix);
			retLI.Add(NameComponent.NameOrder.PID);
			retLI.Add(NameComponent.NameOrder.PlantName);
			retLI.Add(NameComponent.NameOrder.TagNumber);
			retLI.Add(NameComponent.NameOrder.UnitName);
			retLI.Add(NameComponent.NameOrder.UnitNumber);
			return retLI;
		}

		// Object interface methods
		public int CompareTo(Object obj)
		{
			// Both cases return -1 before any segment is read, so a tag without a Unit reads as
			// smaller than any tag it is compared with.
			if (obj == null || this.unit == null)
			{
				return -1;
			}

			int retInt = 0;
			// The cast throws InvalidCastException for an argument that is not a Tag. Only this
			// tag's Unit picks the segments, and compareTag's own Unit is not consulted.
			Tag compareTag = (Tag)obj;
			System.Collections.ArrayList al = new System.Collections.ArrayList();

			// First pass: for each attribute in this tag's TagComponents, in list order, store
			// this tag's value paired with the other tag's. An attribute matching none of the
			// eighteen cases adds no pair.
			foreach (NameComponent comp in this.unit.TagComponents)
			{
				switch(comp.Attribute)
				{
					case NameComponent.NameOrder.AreaName:
						al.Add(new string[]{this.AreaName, compareTag.AreaName});
						break;
					case NameComponent.NameOrder.ComponentNumber:
						al.Add(new string[]{this.ComponentNumber, compareTag.ComponentNumber});
						break;
					case NameComponent.NameOrder.ComponentPrefix:
						al.Add(new string[]{this.ComponentPrefix, compareTag.ComponentPrefix});
						break;
					case NameComponent.NameOrder.ComponentSuffix:
						al.Add(new string[]{this.ComponentSuffix, compareTag.ComponentSuffix});
						break;
					case NameComponent.NameOrder.Equipment:
						al.Add(new string[]{this.Equipment, compareTag.Equipment});
						break;
					case NameComponent.NameOrder.FreeSegment:
						al.Add(new string[]{this.FreeSegment, compareTag.FreeSegment});
						break;
					case NameComponent.NameOrder.InstrumentType:
						al.Add(new string[]{this.InstrumentType, compareTag.InstrumentType});
						break;
					case NameComponent.NameOrder.Line:
						al.Add(new string[]{this.Line, compareTag.Line});
						break;
					case NameComponent.NameOrder.LoopFunction:
						al.Add(new string[]{this.LoopFunction, compareTag.LoopFunction});
						break;
					case NameComponent.NameOrder.LoopMeasuredVar:
						al.Add(new string[]{this.LoopMeasuredVar, compareTag.LoopMeasuredVar});
						break;
					case NameComponent.NameOrder.LoopNumber:
						al.Add(new string[]{this.LoopNumber, compareTag.LoopNumber});
						break;
					case NameComponent.NameOrder.LoopParameterArea:
						al.Add(new string[]{this.LoopParameterArea, compareTag.LoopParameterArea});
						break;
					case NameComponent.NameOrder.LoopSuffix:
						al.Add(new string[]{this.LoopSuffix, compareTag.LoopSuffix});
						break;
					case NameComponent.NameOrder.PID:
						al.Add(new string[]{this.PID, compareTag.PID});
						break;
					case NameComponent.NameOrder.PlantName:
						al.Add(new string[]{this.PlantName, compareTag.PlantName});
						break;
					case NameComponent.NameOrder.TagNumber:
						al.Add(new string[]{this.TagNumber, compareTag.TagNumber});
						break;
					case NameComponent.NameOrder.UnitName:
						al.Add(new string[]{this.UnitName, compareTag.UnitName});
						break;
					case NameComponent.NameOrder.UnitNumber:
						al.Add(new string[]{this.UnitNumber, compareTag.UnitNumber});
						break;
				}
			}

			// Second pass: the first pair that differs decides the result. If every pair is equal,
			// or there are no pairs, the result stays 0.
			foreach (string[] chk in al)
			{
				// Surrounding spaces and case are ignored, so "ab " and "AB" compare equal. A null
				// segment throws at Trim.
				string thisStr = chk[0].Trim().ToUpper();
				string compStr = chk[1].Trim().ToUpper();

				// An empty segment is smaller than any non-empty one, so "" against "7" gives -1.
				// Two empties count as equal and the loop moves to the next pair.
				if((thisStr == string.Empty || thisStr.Length == 0) || (compStr == string.Empty || compStr.Length == 0))
				{
					//If both are empty then we'll say they're equal and continue.
					if((thisStr == string.Empty || thisStr.Length == 0) && (compStr == string.Empty || compStr.Length == 0))
					{
						retInt = 0;
						continue;
					}
					//If the first is empty then the second is larger.
					else if(thisStr == string.Empty || thisStr.Length == 0)
					{
						retInt = -1;
						break;
					}
					//Otherwise compStr.Length == 0 - the first is larger
					else
					{
						retInt = 1;
						break;
					}
				}

				int tryConvert;
				// Only whether each value parses as an int matters here; the parsed number itself
				// is discarded.
				bool thisIsNumber = int.TryParse(thisStr, out tryConvert);
				bool compIsNumber = int.TryParse(compStr, out tryConvert);

				// Equal lengths, or two non-numbers, use a culture-sensitive string compare.
				// Otherwise length decides when at least one side is numeric. "9" against "10"
				// gives -1, where a plain string compare would give 1. "AB" against "123" also
				// gives -1, on length alone.
				if(thisStr.Length == compStr.Length || (!thisIsNumber && !compIsNumber))
				{
					// A nonzero result ends the loop, and zero moves on to the next segment.
					retInt = thisStr.CompareTo(compStr);
					if(retInt != 0)
						break;
				}
				else
				{
					//The one that is shorter is the lesser integer.
					//The lesser integer will have more leading zeros.
					//Since it has more leading zeros we know that if
					//We do a string comparison it will also be lesser.
					if(thisStr.Length < compStr.Length)
					{
						retInt = -1;
						break;
					}
					else if(thisStr.Length > compStr.Length)
					{
						retInt = 1;
						break;
					}
				}
			}

			return retInt;
		}
	}
}
