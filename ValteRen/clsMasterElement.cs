using System;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace ValteRen
{
	/// <summary>
	/// Serialized under the root name "MasterElement"; each step of a sequence is one of these,
	/// with only the member for its kind set and the rest left null.
	/// </summary>
	[XmlRoot("MasterElement")]
	public class clsMasterElement
	{
        /// <summary>
        /// The only element that needs this information passed is the Date Code Edit.
        /// 
        /// Defines whether an edit for this element is checked.
        /// 
        /// Having no edit is considered being checked, therefore the default value
        /// for all elements is checked/True.
        /// </summary>
        public string Checked = "True";

        /// <summary>
        /// All elements must pass this member
        /// 
        /// </summary>
        public string Category = null;

        public clsControlParameterElement ControlParameter = null;

        public clsElementStatusList ElementStatusList = null;

        public clsFindElement Find = null;

        public clsForEach ForEach = null;

        public clsImport Import = null;

        /// <summary>
        /// See clsMasterElement for description.
        /// 
        /// Object must be serializable.
        /// </summary>
        public clsJoinConditionElement JoinCondition = null;

        public clsJoinConditionList JoinConditionList = null;

        public clsGenerateMasterSequence GenerateMasterSequence = null;

        /// <summary>
        /// See clsMasterElement for description.
        /// 
        /// Object must be serializable.
        /// </summary>
        public clsOutputElement Output = null;

        /// <summary>
        /// See clsMasterElement for description.
        /// 
        /// Object must be serializable.
        /// </summary>
        public clsPostcondition Postcondition = null;

        /// <summary>
        /// See clsMasterElement for description.
        /// 
        /// Object must be serializable.
        /// </summary>
        public clsPrecondition Precondition = null;

        /// <summary>
        /// See clsMasterElement for description.
        /// 
        /// Object must be serializable.
        /// </summary>
        public clsQuery Query = null;

        /// <summary>
        /// See clsMasterElement for description.
        /// 
        /// Object must be serializable.
        /// </summary>
        public clsQueryBuilderElement QueryBuilder = null;

        /// <summary>
        /// See clsMasterElement for description.
        /// 
        /// Object must be serializable.
        /// </summary>
        public clsQueryStatusElement QueryStatus = null;

        public clsRegionElement Region = null;

        /// <summary>
        /// See clsMasterElement for description.
        /// 
        /// Object must be serializable.
        /// </summary>
        public clsReport Report = null;

        public clsUnitBlendElement UnitBlend = null;

        /// <summary>
        /// See clsMasterElement for description.
        /// 
        /// Object must be serializable.
        /// </summary>
        public string DoNotUpdateQueriesListview = null;

        /// <summary>
        /// See clsMasterElement for description.
        /// 
        /// Object must be serializable.
        /// </summary>
        public string Type = null;

        /// <summary>
        /// See clsMasterElement for description.
        /// 
        /// Object must be serializable.
        /// </summary>
        public clsUpdateField UpdateField = null;

        public clsElementCreator ElementCreator;

        public DataTransfer DataTransfer = null;

        #region Common Method
        /// <summary>
        /// Two elements are equal when the compared members are reference-equal or use their own
        /// Equals; Checked, Category and the Find, ForEach and Join members are not part of the
        /// comparison.
        /// </summary>
        public override bool Equals(object obj)
		{
			// If parameter cannot be cast to clsMasterElement return false: 
			if (obj == null || GetType() != obj.GetType() ) { return false; }

			// If parameter is same object, return true: 
			if (base.Equals(obj)) { return true;}

			clsMasterElement p = (clsMasterElement)obj;
			// Return true if field values match:
			if ((Precondition == p.Precondition) &&
				(Type == p.Type) &&
				(Query == p.Query) &&
                (QueryStatus == p.QueryStatus) &&
				(ControlParameter == p.ControlParameter) &&
				(Report == p.Report) &&
				(Output == p.Output) &&
				(Import == p.Import) &&
				(this.DataTransfer == p.DataTransfer) &&
				(UnitBlend == p.UnitBlend) &&
				(ElementCreator == p.ElementCreator) &&
                (this.Postcondition == p.Postcondition))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Adds the hash codes of the non-null members that Equals compares, so equal elements hash
		/// alike; the sum may overflow, which wraps in the default unchecked context.
		/// ControlParameter is compared in Equals but not hashed, which still leaves equal elements
		/// with equal hashes.
		/// </summary>
		public override int GetHashCode()
		{
			// Sum the hash codes of the fields that are not null.
			int hashcode = 0;
			if (Precondition != null)
			{
				hashcode = hashcode + Precondition.GetHashCode();
			}
			if (Type != null)
			{
				hashcode = hashcode + Type.GetHashCode();
			}
			if (Query != null)
			{
				hashcode = hashcode + Query.GetHashCode();
			}
            if (QueryStatus != null)
            {
                hashcode = hashcode + QueryStatus.GetHashCode();
            }
			if (Report != null)
			{
				hashcode = hashcode + Report.GetHashCode();
			}
			if (Output != null)
			{
				hashcode = hashcode + Output.GetHashCode();
			}
			if (Import != null)
			{
				hashcode = hashcode + Import.GetHashCode();
			}
			if (this.DataTransfer != null)
			{
				hashcode = hashcode + this.DataTransfer.GetHashCode();
			}
			if (UnitBlend != null)
			{
				hashcode = hashcode + UnitBlend.GetHashCode();
			}
			if (Postcondition != null)
			{
				hashcode = hashcode + Postcondition.GetHashCode();
			}
			if (ElementCreator != null)
			{
				hashcode = hashcode + ElementCreator.GetHashCode();
			}
			return hashcode;
		}
		#endregion

		/// <summary>
		/// Copies each member by calling its own Clone; Import, DataTransfer, UnitBlend and
		/// UpdateField are shared with the copy by reference.
		/// </summary>
		public clsMasterElement Clone()
		{
			clsMasterElement element = new clsMasterElement();	      

			if (ControlParameter != null)
				element.ControlParameter = (clsControlParameterElement)ControlParameter.Clone();

			if (ElementStatusList != null)
				element.ElementStatusList = (clsElementStatusList)ElementStatusList.Clone();

			if (Find != null)
				element.Find = (clsFindElement)Find.Clone();

			if (ForEach != null)
				element.ForEach = (clsForEach)ForEach.Clone();

            // GenerateMasterSequence.Clone already returns the right type, so no cast is needed
            // here.
            if (GenerateMasterSequence != null)
                element.GenerateMasterSequence = GenerateMasterSequence.Clone();

			if (JoinCondition != null)
				element.JoinCondition = (clsJoinConditionElement)JoinCondition.Clone();

			if (JoinConditionList != null)
				element.JoinConditionList = (clsJoinConditionList)JoinConditionList.Clone();

			if (Precondition != null)
				element.Precondition = (clsPrecondition)Precondition.Clone();

			if (Query != null)
				element.Query = (clsQuery)Query.Clone();

			if (QueryBuilder != null)
				element.QueryBuilder = (clsQueryBuilderElement)QueryBuilder.Clone();

			if (QueryStatus != null)
				element.QueryStatus = (clsQueryStatusElement)QueryStatus.Clone();

			if (Region != null)
				element.Region = (clsRegionElement)Region.Clone();

			if (ElementCreator != null)
				element.ElementCreator = (clsElementCreator)ElementCreator.Clone();

			if (Report != null)
				element.Report = (clsReport)Report.Clone();

			if (Output != null)
				element.Output = (clsOutputElement)Output.Clone();

			// ElementStatusList is cloned a second time here; the second copy replaces the first,
			// so the result is the same.
			if (ElementStatusList != null)
				element.ElementStatusList = (clsElementStatusList)ElementStatusList.Clone();

			// Strings are immutable, so assigning them shares nothing that a later change could
			// affect.
			element.Checked = this.Checked;

			element.Category = Category;

			element.DoNotUpdateQueriesListview = DoNotUpdateQueriesListview;

			element.Type = Type;

			element.Import = Import;

			element.DataTransfer = this.DataTransfer;

			element.UnitBlend = UnitBlend;

			element.UpdateField = UpdateField;

			return element;
		}

		/// <summary>
		/// An empty array gives null rather than an empty array, so callers must handle null either
		/// way. A null entry in the array would throw on Clone.
		/// </summary>
		static public clsMasterElement[] CloneList(clsMasterElement[] masterelements)
		{
			if(masterelements == null || masterelements.Length == 0)
			{
				return null;
			}
			else
			{
				clsMasterElement[] returnelements = new clsMasterElement[masterelements.Length];

				for(int iIndex = 0; iIndex < masterelements.Length; iIndex ++)
				{
					returnelements[iIndex] = masterelements[iIndex].Clone();
				}

				return returnelements;
			}
		}

		/// <summary>
		/// Grows the array by one slot and stores a clone at the end, so the caller's element stays
		/// independent of the array. Array.Resize copies into a new array, which is why the
		/// parameter is passed by ref.
		/// </summary>
		static public void AppendElement(ref clsMasterElement[] elements, clsMasterElement element)
		{
			if(elements == null)
			{
				elements = new clsMasterElement[1];
			}
			else
			{
				Array.Resize(ref elements, elements.Length + 1);
			}

			// A null element still adds a slot, which stays null; for example, appending null to
			// two elements gives a length of three with index 2 null.
			if(element != null)
			{
				elements[elements.Length - 1] = element.Clone();
			}
		}

		/// <summary>
		/// Checked is kept as the text "True" or "False" rather than a bool, matching its
		/// serialized form.
		/// </summary>
		public void Check(bool check)
		{
			if(check)
			{
				Checked = "True";
			}
			else
			{
				Checked = "False";
			}
		}
	}
}
