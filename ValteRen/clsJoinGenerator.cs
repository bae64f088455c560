using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace ValteRen
{
	/// <summary>
	/// Join Generator takes information on how many queries to join together and then join on which field
	/// </summary>
	public class clsJoinGenerator
	{
        public static string _NOMASTERQUERYERROR = "No Master Query";

		/// <summary>
		/// create a join query with the queries
		/// </summary>
		/// <param name="queries">list of queries that want to be joined together</param>
		/// <param name="joinField">field to join on</param>
		/// <param name="joinTableName">name of the table after the join</param>
		/// <returns>the query created</returns>
		public String createJoinQuery(List<clsQuery> queries,clsQuery masterOfJoin,String joinField,String joinTableName)
		{
            // Returns the error text in place of SQL rather than throwing, so callers must compare
            // against _NOMASTERQUERYERROR before running the result.
            if (masterOfJoin == null)
            {
                return _NOMASTERQUERYERROR;
            }

		    	//---------------here is the select part of the query-----------
		    	String query = String.Empty;
		    	// All master columns come first, followed by one flag column per query named after
		    	// that query.
		    	query = query + "select [" + masterOfJoin.Name +"].* ";
                for (int i = 0; i < queries.Count; i++)
                {
                    if (i == 0)
                    {
                        query += ", iif([";
                    }
                    else
                    {
                        query += ",iif([";
                    }

                    query = query + queries[i].Name + "].";
                    // The flag is 'Y' when the left join found a matching row in that query and
                    // blank when it did not. For example, with queries A and B on field ID:
                    // iif([A].ID is null, '', 'Y') as [A].
                    query = query +joinField+ " is null, '', 'Y') as [";
                    query = query + queries[i].Name + "] ";

                   
                }
                
                
                // Uses the Access-style SELECT ... INTO, which creates joinTableName and fails if
                // that table already exists.
                query = query + "into [" + joinTableName + "] from ";

		    	//----------------finished select-------------------------------

		    	//-------------do the from--------------------------
                int startI = 1;
                int beginJ = 0;
                //if the first query is the same as the master of the join start at 2
                if (queries[0].Name.Equals(masterOfJoin.Name))
                {
                    startI = 2;
                    beginJ = 1;
                }
                // Opens one bracket per nested join, as Access requires. For 3 queries with no
                // match to the master: "((" then master, join 0 ")", join 1 ")", join 2.
                for (int i = startI; i < queries.Count; i++)
                {
                    query += "(";
                }
                query = query + " [" + masterOfJoin.Name + "]";
                // Each query is reduced to its distinct join values first, so the left join adds
                // at most one row per master row.
                for (int i = beginJ; i < queries.Count; i++)
                {
                    query = query + " left join ( select distinct " + joinField + " from [" + queries[i].Name + "]) [" + queries[i].Name + "] on [" + masterOfJoin.Name+"].";
                    query = query +joinField+ " = [" + queries[i].Name + "].";
                    query = query + joinField;
                    // The last join gets no closing bracket, which keeps the brackets balanced
                    // with the ones opened above.
                    if (i < queries.Count - 1)
                    {
                        query += ")";
                    }
                }

		    	//-----------------finished from------------------------
		    	return query; //return the query


		}
	}
}
