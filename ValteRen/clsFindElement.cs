using System;
using System.Xml.Serialization;
using System.Xml;
using System.Data.OleDb;

namespace ValteRen
{
	/// <summary>
	/// Used by find and replace to search within XML documents
	/// </summary>
	[System.Xml.Serialization.XmlRoot("Search")]
	public class clsFindElement
	{
		/// <summary>This is the value to use to replace a section of XML</summary>
		/// <value>This value is a field like RECORD_ID that will replace a value that the searches found</value>
		public clsDataValueElement ReplaceValue;

        /// <summary>The condition used for the search</summary>
        public clsExpressionElement SearchCondition;

		/// <summary>
		/// This is a filter that adds additional filter on what information will be found
		/// </summary>
		/// <value>It contains a represenation of a VB WHERE clause in XML format</value>
		public clsExpressionElement Where;

        /// <summary>This field holds an element that is used for join table search</summary>
        /// <value>contains an element that represents a table that is joined to the database table being used
        ///     if the name "" then it will not be applied
        ///     <code>
        /// <!--join tables to this table-->
        ///       <JoinSource>
        ///         <JoinTable Table="[TRACKING_INDIVIDUAL_EVENT]" Alias="[TIE]">
        ///           <JoinTableField TableField="ARREST_TAG" AliasField="ARREST_TAG" />
        ///         </JoinTable>
        ///         <Where Operand="1==1">
        ///           <Item1 Type="parenthetical">
        ///             <Operator Type="keyword">AND
        ///               <Item1 Type="field">[TIE].[PERSON_RID]
        ///               </Item1>
        ///               <Item2 Type="variable">$PERSON_1_RID$
        ///               </Item2>
        ///             </Operator>
        ///           </Item1>
        ///         </Where>
        ///       </JoinSource>
        ///     </code>
        /// </value>
        public clsJoinElement JoinSource;

        /// <summary>
        /// These string settings are serialized as XML elements named the same as the fields. Any
        /// field added to the class must also be copied in Clone, or it will be lost when the
        /// object is copied.
        /// </summary>
        public string CountField;
        public string CountResults;
        public string CountsTable;
        public string DeleteAllCounts;
        public string DeleteResultsDatabase;

        /// <summary> field on the given table to do the search on </summary>
        public string Field;

        /// <summary> a filter to apply to the results </summary>
        public string Filter;

        public string InitializeCounts;

        /// <summary>
        /// This is a string that will represent that key in the search and replace against the xml documents
        /// </summary>
        /// <value>It contains a string representing the key that will be used</value>
        public string Key;

        /// <summary>
        /// This field gives the name of the search and replace
        /// </summary>
        /// <value>It holds a string that is the button name</value>
        public string Name;

        public string NewReplaceUpdate;
        public string NewSearch;
        public string NewTableSearch;
        public string Replace;
        public string ReplaceConstructUpdate;

		/// <summary>This field holds the replacement value</summary>
		/// <value>It is used in the regular expression to search for elemenets within the XML document</value>
		public string ReplaceField;

		/// <summary>
		/// This is the regular expression to search for elements within the XML document
		/// </summary>
		/// <value>It is used to expand the results of SearchField</value>
		public string ReplaceRegex;

        /// <summary>
        /// This is the option to reset the current keylist before searching for more
        /// </summary>
        /// <value>It contains a string value of either Yes or No.  Default is 'Yes'</value>
        public string ResetKeys;

        public string ResultsDatabase;
        public string SearchField;

		/// <summary>This is the regular expression to search for elements within the XML document</summary>
		/// <value>It is used to search for elements within the XML document</value>
		public string SearchRegex;

		/// <summary>This is the file type that the XML document is in</summary>
		/// <value>It holds the file type to use it is used to make sure that on Case|Finding|Arrest Warrants | Search & Seizure | Vehicles|Inventory Report are not cross used</value>
		public string SearchXml;

        /// <summary>
        /// This field is used to determine if a create query should be made for this table
        /// </summary>
        /// The SetFlag field specifies a flag field to set if the table search finds rows.
        /// <code>
        /// <Item Type="create" Table="WRITE_WARRANT_SEARCH" SetFlag="AW_REC">
        /// </code>
        public string SetFlag;

        /// <summary>
        /// This field is used to determine that a create query should be made for this table
        /// and the create should not occur if there are no rows in it.
        /// </summary>
        /// The SetFlagDoNotCreateEmptyTable field specifies a flag field to set if the table search finds rows.
        /// <code>
        /// <Item Type="create" Table="WEAPON_DATE _RANGE" SetFlagDoNotCreateEmptyTable="Y">
        /// </code>
        public string SetFlagDoNotCreateEmptyTable;

        /// <summary>
        /// This is a string that gives the name of the table where a search will be performed
        /// </summary>
        /// <value>It contains a string representing a table name the search will be performed on</value>
        public string Table;

        public string TableSearchSelect;
        public string ThisTable;
        public string UpdatePrimaryKeyField;
        public string WriteScript;
        
        ////make a clone method so we can return a new object and not a reference to this object
        public clsFindElement Clone()
        {
            // The object-valued parts are cloned deeply when present, and null stays null. The
            // strings share references, which is fine because strings cannot change.
            clsFindElement RetVal = new clsFindElement();

            ////if this object is not null then clone else do nothing
            if (this.ReplaceValue != null) RetVal.ReplaceValue = this.ReplaceValue.Clone();
            if (this.SearchCondition != null) RetVal.SearchCondition = this.SearchCondition.Clone();
            if (this.Where != null) RetVal.Where = this.Where.Clone();
            if (this.JoinSource != null) RetVal.JoinSource = this.JoinSource.Clone();

            RetVal.CountField = this.CountField;
            RetVal.CountResults = this.CountResults;
            RetVal.CountsTable = this.CountsTable;
            RetVal.DeleteAllCounts = this.DeleteAllCounts;
            RetVal.DeleteResultsDatabase = this.DeleteResultsDatabase;
            RetVal.Field = this.Field;
            RetVal.Filter = this.Filter;
            RetVal.InitializeCounts = this.InitializeCounts;
            RetVal.Key = this.Key;
            RetVal.Name = this.Name;
            RetVal.NewReplaceUpdate = this.NewReplaceUpdate;
            RetVal.NewSearch = this.NewSearch;
            RetVal.NewTableSearch = this.NewTableSearch;
            RetVal.Replace = this.Replace;
            RetVal.ReplaceConstructUpdate = this.ReplaceConstructUpdate;
            RetVal.ReplaceField = this.ReplaceField;
            RetVal.ReplaceRegex = this.ReplaceRegex;
            RetVal.ResetKeys = this.ResetKeys;
            RetVal.ResultsDatabase = this.ResultsDatabase;
            RetVal.SearchField = this.SearchField;
            RetVal.SearchRegex = this.SearchRegex;
            RetVal.SearchXml = this.SearchXml;
            RetVal.SetFlag = this.SetFlag;
            RetVal.SetFlagDoNotCreateEmptyTable = this.SetFlagDoNotCreateEmptyTable;
            RetVal.Table = this.Table;
            RetVal.TableSearchSelect = this.TableSearchSelect;
            RetVal.ThisTable = this.ThisTable;
            RetVal.UpdatePrimaryKeyField = this.UpdatePrimaryKeyField;
            RetVal.WriteScript = this.WriteScript;

            return RetVal;
        }
    }
}
