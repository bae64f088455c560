/*
 * Holds a master element, the query elements joined to it and a join key, and offers string
 * helpers that pull bracketed names and dotted key fields out of a query text split on the
 * case-sensitive words iif and into.
 */
using System;
using System.Collections.Generic;

namespace ValteRen
{
    public class clsJoin
    {
        public List<clsMasterElement> Queries;
        public clsMasterElement Master;
        public string JoinKey;

        public clsJoin()
        {
            Queries = new List<clsMasterElement>();
            Master = new clsMasterElement();

            JoinKey = string.Empty;
        }

        /// <summary>
        /// Stores the given references as they are, so the caller's list and master stay shared
        /// with this join.
        /// </summary>
        public clsJoin(List<clsMasterElement> Queries, clsMasterElement Master, string JoinKey)
        {
            this.Queries = Queries;
            this.Master = Master;
            this.JoinKey = JoinKey;
        }

        public void populateJoinDetails(clsQuery joinQuery)
        {
            if (null != joinQuery.Sql)
            {
                String sSql = joinQuery.Sql;

            }
        }

        //Generic method to get the master element name
        public string getMastersName(string query)
        {
            // Returns the text between the first '[' and the next ']', e.g. "x [Main] y" gives
            // Main; a query with no '[' makes IndexOf(']', -1) throw ArgumentOutOfRangeException.
            int StartIndex = query.IndexOf('[', 0);
            int EndIndex = query.IndexOf(']', StartIndex);

            string Name = query.Substring(StartIndex + 1, EndIndex - 1 - StartIndex);

            return Name;
        }

        //Generic method to get the query names
        public List<string> getQueryNames(string query)
        {
            string[] separators = { "iif", "into" };
            string[] parts = query.Split(separators, StringSplitOptions.None);

            List<string> querysToJoin = new List<string>();

            // Only the pieces between the first and last split pieces are read: "a iif [Q1] b iif
            // [Q2] c into d" yields Q1 and Q2.
            for (int i = 1; i < parts.Length - 1; i++)
            {
                string part = parts[i];

                int StartIndex = part.IndexOf('[', 0);
                int EndIndex = part.IndexOf(']', StartIndex);

                string queryName = part.Substring(StartIndex + 1, EndIndex - 1 - StartIndex);

                querysToJoin.Add(queryName);
            }

            return querysToJoin;
        }

        //Generic method to set the join key
        public void setJoinKey(string query)
        {
            string[] separators = { "iif", "into" };
            string[] parts = query.Split(separators, StringSplitOptions.None);

            // Reads just the first middle piece, taking the text after its first '.' up to the
            // next space, e.g. " [Q1].Id = 1" sets JoinKey to Id; with fewer than three pieces
            // JoinKey is left unchanged.
            for (int i = 1; i < parts.Length - 1; i++)
            {
                string part = parts[i];

                int StartIndex = part.IndexOf('.', 0);
                int EndIndex = part.IndexOf(' ', StartIndex);

                string JKey = part.Substring(StartIndex + 1, EndIndex - 1 - StartIndex);
                this.JoinKey = JKey;

                break;
            }
        }

        //Generic method to get the join key
        public string getJoinKey(string query)
        {
            string[] separators = { "iif", "into" };
            string[] parts = query.Split(separators, StringSplitOptions.None);

            string JKey = string.Empty;

            // Unlike setJoinKey this walks every middle piece, so the key from the last one wins;
            // with fewer than three pieces it returns an empty string.
            for (int i = 1; i < parts.Length - 1; i++)
            {
                string part = parts[i];

                int StartIndex = part.IndexOf('.', 0);
                int EndIndex = part.IndexOf(' ', StartIndex);

                JKey = part.Substring(StartIndex + 1, EndIndex - 1 - StartIndex);
            }

            return JKey;
        }
    }
}
