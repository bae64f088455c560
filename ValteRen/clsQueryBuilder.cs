/*
 * Collects the parts of a SQL statement (type, table, where text and field lists), and Build turns
 * them into one statement string, stores it in query and returns it. Field lists are filled lazily
 * through the Add methods, which store copies of what they are given. Any failure in Build writes
 * its message to status before throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValteRen
{
    public class clsQueryBuilder
    {
        public bool addallfields = false;
        public List<clsField> fields;
        public List<clsUpdateField> updatefields;
        public clsExpressionElement namemaker;
        public clsJoinElement join;
        public string name;
        public string query;
        public string querytype;
        public string status;
        public string table;
        public string where;

        // Create a SQL statement using the information provided in the query builder
        public string Build()
        {
            string result = query;

            // querytype matching is exact and case-sensitive; a null or unknown type falls to the
            // default branch and throws.
            switch (querytype)
            {
                case "disable trigger":
                    // Table names are wrapped in double quotes, while the where text is appended
                    // unquoted, exactly as given.
                    result = "alter table " + '"' + table + '"' + " disable all triggers";
                    break;
                case "enable trigger":
                    result = "alter table " + '"' + table + '"' + " enable all triggers";
                    break;
                case "delete":
                    result = "delete " + '"' + table + '"';
                    if (!String.IsNullOrEmpty(where))
                    {
                        result += " where " + where;
                    }
                    break;
                case "select":
                    if (join != null)
                    {
                        status = "clsQueryBuilder::Build - Select - joins not yet implemented";
                        throw new Exception(status);
                    }
                    else
                    {
                        result = "select ";
                        if (addallfields == true)
                        {
                            result += "*";
                        }
                        else
                        {
                            bool first = true;
                            // The field checks run only when addallfields is false, since "*"
                            // needs no list.
                            if (fields == null || fields.Count == 0)
                            {
                                status = "clsQueryBuilder::Build - Select - no fields selected";
                                throw new Exception(status);
                            }
                            foreach (clsField t in fields)
                            {
                                if (first == false)
                                {
                                    result += ",";
                                }
                                first = false;
                                // A field named null in any letter case is written bare as a SQL
                                // null and all others are double-quoted: fields id and Null on
                                // table T with where x=1 give select "id",null from "T" where x=1.
                                if (t.sName.ToUpper() != "null".ToUpper())
                                {
                                    result += '"' + t.sName + '"';
                                }
                                else
                                {
                                    result += "null";
                                }
                            }
                        }
                        if (String.IsNullOrEmpty(table))
                        {
                            status = "clsQueryBuilder::Build - Select - missing table name";
                            throw new Exception(status);
                        }
                        result += " from " + '"' + table + '"';
                        if (!String.IsNullOrEmpty(where))
                        {
                            result += " where " + where;
                        }
                    }
                    break;
                case "transaction":
                    // For transaction the result is the stored query itself, so Build only checks
                    // that it is present.
                    if (String.IsNullOrEmpty(this.query))
                    {
                        status = "clsQueryBuilder::Build - query type " + querytype + " - the query value is missing.";
                        throw new Exception(status);
                    }
                    break;
                default:
                    status = "clsQueryBuilder::Build - query type " + querytype + " not yet implemented";
                    throw new Exception(status);
            }

            // Writing back to query means later calls for transaction return this text, while
            // other types rebuild it from their parts.
            this.query = result;            

            return query;
        }

        #region Constructor Helpers

        /// <summary>
        /// The lists start null and are created on the first add, so a builder with nothing added
        /// keeps fields and updatefields null.
        /// </summary>
        private void InitializeFieldsList()
        {
            if (this.fields == null)
                this.fields = new List<clsField>();
        }
        private void InitializeUpdateFieldsList()
        {
            if (this.updatefields == null)
                this.updatefields = new List<clsUpdateField>();
        }
        public void AddField(clsField field)
        {
            InitializeFieldsList();
            // Stores the object returned by Clone() rather than the caller's instance.
            this.fields.Add(field.Clone());
        }
        /// <summary>
        /// A null argument leaves the list untouched, possibly still null, while an empty one still
        /// creates it.
        /// </summary>
        public void AddFieldList(List<clsField> addfields)
        {
            if (addfields != null)
            {
                InitializeFieldsList();
                foreach (clsField f in addfields)
                    this.fields.Add(f.Clone());
            }
        }
        public void AddFieldList(clsFieldElement[] addfields)
        {
            if (addfields != null)
            {
                InitializeFieldsList();
                // GetUpperBound(0) is the last index, so the inclusive loop covers every element,
                // each converted through clsField.CloneFromFieldElement.
                for (int i = 0; i <= addfields.GetUpperBound(0); i++)
                    this.fields.Add(clsField.CloneFromFieldElement(addfields[i]));
            }
        }
        public void AddUpdateField(clsUpdateField field)
        {
            InitializeUpdateFieldsList();
            this.updatefields.Add(field.Clone());
        }
        public void AddUpdateFieldList(List<clsUpdateField> addfields)
        {
            if (addfields != null)
            {
                InitializeUpdateFieldsList();
                foreach (clsUpdateField f in addfields)
                    this.updatefields.Add(f.Clone());
            }
        }
        public void AddUpdateFieldList(clsUpdateField[] addfields)
        {
            if (addfields != null)
            {
                InitializeUpdateFieldsList();
                // A null element in the array would throw NullReferenceException at Clone().
                for (int i = 0; i <= addfields.GetUpperBound(0); i++)
                    this.updatefields.Add(addfields[i].Clone());
            }
        }
        #endregion

        
    }
}
