using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using System.Xml.Serialization;

namespace ValteRen
{
    /// <summary>
    /// Holds a search definition from input xml and the SQL statements generated when it runs.
    /// </summary>
    public class clsSearch
    {
        /// <summary>
        /// The countstable element in clsSearch, references the countstable referenced for this search.
        /// </summary>
        public const string countfieldcounttable = "CountTable";
        /// <summary>
        /// Names of count fields used with the counts table.
        /// </summary>
        public const string countfieldsearchname = "Name";
        public const string countfieldsearchsubname = "SubName";
        public const string countfieldsearchtable = "TableName";
        /// <summary>
        /// The master sequence generated for this search.
        /// </summary>
        public clsMasterSequence generatedmastersequence;
        /// <summary>
        /// These lists are null until filled elsewhere.
        /// </summary>
        public List<clsField> fields;
        public List<clsTableSchema> primarykeys;
        public List<clsUpdateField> updatefields;
        //sqlstatements generated when this search is run
        public List<clsQuery> disabletriggers;
        public List<clsQuery> enabletriggers;
        public List<clsQuery> sqlcountspost;
        public List<clsQuery> sqlcountspre;
        public List<clsQuery> sqldeletecountspost;
        public List<clsQuery> sqldeletecountspre;
        public List<clsQuery> sqlinsertcountspost;
        public List<clsQuery> sqlinsertcountspre;
        public List<clsQuery> sqlselectsfinal;
        public List<clsQuery> sqlselectspost;
        public List<clsQuery> sqlselectspre;
        public List<clsQuery> sqlupdates;
        /// <summary>
        /// Update statements kept as raw strings alongside the clsQuery list.
        /// </summary>
        public List<string> sqlupdatesraw;
        /// <summary>
        /// Specified in the input xml, a list of table searches embedded in this search.
        /// </summary>
        public List<clsSearch> tablesearches;
        /// <summary>
        /// Specified in the input xml, a list of replace values to be replaced in the final select statements.
        /// </summary>
        public List<clsSearch> replaces;
        public List<clsTableSchema> tableschemas;
        /// <summary>
        /// Depreciated Master Element Input
        /// </summary>
        public string destinationdatabase;
        /// <summary>
        /// MasterElementInput, the key associated with this clsSearch, useful with getting out ouput
        /// </summary>
        public string key;
        public string name;
        /// <summary>
        /// Specified in the input xml, the searchcondition for this search.
        /// </summary>
        public clsExpressionElement searchcondition;
        public string replaceregex;
        public string searchregex;
        /// <summary>
        /// Specified in the input xml, the filter for the final returned query. 
        /// </summary>
        public string filter;
        public bool deleteallcounts;
        public string sqlcount;
        public string sqlcountfinal;
        public string sqlcountpost;
        public string sqlcountpre;
        public string sqldeletecount;
        public string sqlinsertcount;
        public string sqlselect;
        public string sqlupdate;
        /// <summary>
        /// Specified in the input xml.
        /// </summary>
        public clsJoinElement join;
        public string table;
        public string countstable;
        public string countfield;
        /// <summary>
        /// Off unless set, so results are not counted by default.
        /// </summary>
        public bool countresults = false;
		/// <summary>
		/// Generates the select query
		/// </summary>
		public void GenerateSelect(){
			
			// Always throws; callers must not rely on it.
			throw new Exception("clsSearch::GenerateSelect - under construction");
			
		}
        public void SetTableSchemas(DbConnection con, String owner) {
            // Overwrites any schemas loaded before for the given connection and owner.
            tableschemas = clsTableSchema.GetTableSchemas(con, owner);
        }
        public void SetPrimaryKeys(DbConnection con, String owner) {
            // Overwrites any previously loaded primary keys.
            primarykeys = clsTableSchema.GetPrimaryKeys(con, owner);
        }
        /// <summary>
        /// Returns the first search whose key matches exactly (case-sensitive), or null.
        /// </summary>
        public static clsSearch FindSearchInList(List<clsSearch> searches, String findkey) {
            if (searches == null) {
                return null;
            } else if (String.IsNullOrEmpty(findkey)) {
                return null;
            }

            foreach (clsSearch search in searches) {
                // A null entry in the list would throw here.
                if (search.key == findkey) {
                    return search;
                }
            }
            return null;
        }
    }
}
