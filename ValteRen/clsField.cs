/*
 * Describes one database column for query building: its table, name, optional alias and the value
 * to put into SQL. When loaded from the Oracle catalog, it also holds the declared type, length,
 * precision and scale. The catalog-reading constructor fills that metadata, which GetValueForQuery
 * then needs to decide how to render objData as a SQL literal. Static helpers clone fields and
 * lists, find a field by table and name, build upper-cased double-quoted table.column names, and
 * make case-insensitive predicates for List searches.
 */
using System;
using System.Collections.Generic;
using BeaconRCM;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Collections;

namespace ValteRen
{
    /// <summary>
    /// This class stores information about a database field including datatype, etc.
    /// </summary>
    public class clsField
    {
        ///////////////////////////////////////////////////////////////////
        
        public const string oracletype_char = "CHAR";
        /// <summary>
        /// These are compared against data_type. GetValueForQuery switches on the CHAR, NCHAR,
        /// VARCHAR2, NVARCHAR2, DATE, FLOAT and NUMBER values, so data_type must hold one of those
        /// exactly, upper case included.
        /// </summary>
        public const string oracletype_char2 = "NCHAR";
        public const string oracletype_date = "DATE";
        public const string oracletype_floatingpoint = "FLOAT";
        public const string oracletype_largeobject = "LONG";
        public const string oracletype_largeobject2 = "LONG RAW";
        public const string oracletype_numeric = "NUMBER";
        public const string oracletype_variablechar = "VARCHAR2";
        public const string oracletype_variablechar2 = "NVARCHAR2";

        public const string oracleType_longraw = "LONG RAW";
        public const string oracleType_blob = "BLOB";

        public const string sqlType_integer = "INT";
        public const string sqlType_char = "CHAR";
        public const string sqlType_datetime = "DATETIME";
        public const string sqlType_nvarchar = "NVARCHAR";
        public const string sqlType_float = "FLOAT";
        public const string sqlType_date = "DATE";
        public const string sqlType_long = "LONG";
        public const string sqlType_varchar = "VARCHAR";

        /////////
											
        ///////////////////////////////////////////////////////////////////
        public string sAlias = "";
        public string sName = "";
        /// <summary>
        /// When non-empty, sData is written into queries as-is and takes precedence over objData.
        /// </summary>
        public string sData = "";			
        public string sTable = "";
        public object objData;
        /// <summary>
        /// Receives the message from a failed metadata lookup instead of an exception being thrown.
        /// </summary>
        public string error = "";

        public bool primarykey = false;
        public bool selected = false;

        public Type typeData;
        public string data_type;
        public string data_type_mod;
        public int data_length;
        public int data_precision;
        public int data_scale;
        public int char_length;

        ///////////////////////////////////////////////////////////////////
        public clsField()
        {
            objData = null;
            typeData = null;
        }

        ///////////////////////////////////////////////////////////////////
        public clsField(string table, string field)
        {
            objData = null;
            typeData = null;

            sTable = table;
            sName = field;
        }

        ///////////////////////////////////////////////////////////////////
        public clsField(string table, string field, OracleConnection connection, string owner, OracleTransaction transaction)
        {
            objData = null;
            typeData = null;

            sTable = table;
            sName = field;
            string sqlcommand;
            OracleDataReader reader = null;

            // Table, column and owner are upper-cased for the all_tab_columns lookup. Any failure,
            // including a null owner failing on ToUpper, is caught and written to error, so
            // callers must check error. The reader is closed in every case.
            try
            {
                sqlcommand = "select data_type,data_type_mod,data_length,data_precision,data_scale,char_length from all_tab_columns\r\n" +
                             " where\r\n" + 
                             " table_name = '" + clsGlobal.Quote(table.ToUpper()) + "'\r\n" + 
                             " and column_name = '" + clsGlobal.Quote(field.ToUpper()) + "'\r\n" + 
                             " and owner = '" + clsGlobal.Quote(owner.ToUpper()) + "'";

                reader = DatabaseUtility.ExecuteQuery(sqlcommand, connection, transaction, true);

                data_type = DatabaseUtility.DbString(reader, "data_type");
                data_type_mod = DatabaseUtility.DbString(reader, "data_type_mod");
                char_length = DatabaseUtility.DbInt(reader, "char_length");
                data_length = DatabaseUtility.DbInt(reader, "data_length");
                data_precision = DatabaseUtility.DbInt(reader, "data_precision");
                data_scale = DatabaseUtility.DbInt(reader, "data_scale");
            }
            catch (Exception e)
            {
                // The table, column and owner are named in the message only when all three are
                // non-empty; otherwise a generic signature is used.
                if (!string.IsNullOrEmpty(sTable) && !string.IsNullOrEmpty(sName) && !string.IsNullOrEmpty(owner))
                {
                    error = "Error in constructor (" + sTable + "," + sName + ", connection, " + owner + "): " + e.Message;
                }
                else
                {
                    error = "Error in constructor (table, field, connection, owner): " + e.Message;
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        ///////////////////////////////////////////////////////////////////
        public clsField Clone()
        {
            // Copies every field except selected, which stays false on the clone. objData is
            // copied as a reference, so clone and original share the same value object.
            clsField clone = new clsField();
            clone.objData = objData;
            clone.sAlias = sAlias;
            clone.sName = sName;
            clone.sData = sData;
            clone.sTable = sTable;
            clone.error = error;
            clone.typeData = typeData;
            clone.data_type = data_type;
            clone.data_type_mod = data_type_mod;
            clone.data_length = data_length;
            clone.data_precision = data_precision;
            clone.data_scale = data_scale;
            clone.char_length = char_length;
            clone.primarykey = primarykey;
            return clone;
        }

        ///////////////////////////////////////////////////////////////////
        public static List<clsField> CloneList(List<clsField> fields)
        {
            // A null list gives null rather than an empty list. Each element is cloned, so the
            // result holds no clsField objects from the input.
            if (fields == null)
            {
                return null;
            }
            List<clsField> clonedfields = new List<clsField>();
            foreach (clsField field in fields)
            {
                clonedfields.Add(field.Clone());
            }
            return clonedfields;
        }

        ///////////////////////////////////////////////////////////////////
        public static clsField CloneFromFieldElement(clsFieldElement fieldelement)
        {
            // Only the field and table names carry over; type metadata and values keep their
            // defaults.
            clsField field = new clsField();
            field.sName = fieldelement.FieldName;
            field.sTable = fieldelement.TableName;
            return field;
        }

        ///////////////////////////////////////////////////////////////////
        public static clsField FindField(List<clsField> fields, string table, string field)
        { 
            // Returns the first field whose table and name both match, ignoring case, or null for
            // a null list or no match.
            if (fields != null)
            {
                foreach (clsField fieldobj in fields)
                {
                    if (fieldobj.sTable.ToUpper() == table.ToUpper() && fieldobj.sName.ToUpper() == field.ToUpper())
                    {
                        return fieldobj;
                    }
                }
            }
            return null;
        }

        ///////////////////////////////////////////////////////////////////
		public static string QuotedName(string table, string field, Hashtable tablealiases, Hashtable fieldaliases)
		{
			// Returns null for an empty table or field. Otherwise either part is replaced by its
			// alias when the alias table has an entry under the upper-cased name, and the result
			// is upper-cased and double-quoted. For example, emp, name and table aliases {EMP: e}
			// give "E"."NAME".
			if (string.IsNullOrEmpty(table) || string.IsNullOrEmpty(field))
            {
                return null;
            }

			string qq = table;
			string qq2 = field;
			if (tablealiases != null && tablealiases.ContainsKey(table.ToUpper()))
			{
				qq = (string)tablealiases[table.ToUpper()];
			}
			if (fieldaliases != null && fieldaliases.ContainsKey(field.ToUpper()))
			{
				qq2 = (string)fieldaliases[field.ToUpper()];
			}
			string qq3 = "\"" + qq.ToUpper() + "\".\"" + qq2.ToUpper() + "\"";
			return qq3;
		}

		///////////////////////////////////////////////////////////////////
		public static string QuotedName(string table, string field)
		{
			return QuotedName(table, field, null, null);
		}

        ///////////////////////////////////////////////////////////////////


        private static bool MatchFieldObjectAndFieldName(clsField fieldobj, string field)
        {
            if (fieldobj == null)
            {
                return false;
            }
            // Compares the name only, ignoring case; a null field never matches.
            return string.Compare(fieldobj.sName, field, true) == 0;
        }

        /// <summary>
        /// Matches when the string equals either the field name or its alias, ignoring case; a null
        /// field never matches.
        /// </summary>
        private static bool MatchFieldObjectAndFieldNameOrAlias(clsField fieldobj, string field)
        {
            if (fieldobj == null)
            {
                return false;
            }
            return string.Compare(fieldobj.sName, field, true) == 0 || string.Compare(fieldobj.sAlias, field, true) == 0;
        }

        /// <summary>
        /// When clsGlobal.MatchesAsNulls reports a null among the two fields, its nullsMatch result
        /// decides; otherwise the names are compared ignoring case. FieldsMatchByAlias follows the
        /// same pattern for aliases.
        /// </summary>
        private static bool FieldsMatchByName(clsField f1, clsField f2)
        {
            bool hasNulls = false;
            bool nullsMatch = false;
            clsGlobal.MatchesAsNulls(f1, f2, ref hasNulls, ref nullsMatch);
            if (hasNulls)
            {
                return nullsMatch;
            }
            return string.Compare(f1.sName, f2.sName, true) == 0;
        }

        private static bool FieldsMatchByAlias(clsField f1, clsField f2)
        {
            bool hasNulls = false;
            bool nullsMatch = false;
            clsGlobal.MatchesAsNulls(f1, f2, ref hasNulls, ref nullsMatch);
            if (hasNulls)
            {
                return nullsMatch;
            }
            return string.Compare(f1.sAlias, f2.sAlias, true) == 0;
        }

        ///////////////////////////////////////////////////////////////////
        public static Predicate<clsField> MatchToStringPredicate(string field)
        {
            // Returns a closure over the string, so List<clsField>.Find and similar methods can
            // locate a field by name or alias.
            return delegate(clsField implicitfield)
            {
                return clsField.MatchFieldObjectAndFieldNameOrAlias(implicitfield, field);
            };
        }

        /// <summary>
        /// Predicate matching fields equal to f by name; MatchAliasPredicate does the same by
        /// alias.
        /// </summary>
        public static Predicate<clsField> MatchPredicate(clsField f)
        {
            return delegate(clsField implicitparameter)
            {
                return clsField.FieldsMatchByName(implicitparameter, f);
            };
        }

        public static Predicate<clsField> MatchAliasPredicate(clsField f)
        {
            return delegate(clsField implicitparameter)
            {
                return clsField.FieldsMatchByAlias(implicitparameter, f);
            };
        }

        ///////////////////////////////////////////////////////////////////
        public void GetValueForQuery(ref string value, ref string error)
        {
            // Renders the field as a SQL literal into value, checking in order. A missing name is
            // an error, non-empty sData is used verbatim, null objData becomes the keyword null,
            // and otherwise data_type chooses the format. The error paths leave value unchanged.
            if (string.IsNullOrEmpty(sName))
            {
                error = "No field name";
                return;
            }

            if (!string.IsNullOrEmpty(sData)) 
            {
                value = sData;
                error = null;
                return;
            }

            if (objData == null)
            {
                value = "null";
                error = null;
                return;
            }

            if (string.IsNullOrEmpty(data_type))
            {
                error = "No type";
                return;
            }

            switch (data_type)
            {
                case oracletype_char:
                case oracletype_char2:
                case oracletype_variablechar:
                case oracletype_variablechar2:
                case oracletype_date:
                    // Character and DATE columns are wrapped in single quotes around the
                    // clsGlobal.Quote result of objData's text.
                    value = "'" + clsGlobal.Quote(objData.ToString()) + "'";
                    break;
                case oracletype_floatingpoint:
                    // objData is unboxed as decimal before conversion to double, so FLOAT values
                    // must arrive as boxed decimals; any other type throws InvalidCastException
                    // here, and nothing catches it.
                    value = ((double)(decimal)objData).ToString();
                    break;
                case oracletype_numeric:
                    value = objData.ToString();
                    break;
                default:
                    // Any other data_type, such as LONG or BLOB, sets error and leaves value
                    // unchanged.
                    error = "Type not supported/unknown (" + data_type + ")";
                    break;
            }
        }

    }
}
