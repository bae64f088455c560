/*
 * Loads the whole result of an Oracle query into memory as a list of records, each holding
 * per-column name, value and .NET type, and walks it with a cursor index. Open clears earlier
 * rows, takes column names from a separate schema-only run of the same command, then copies every
 * row with database nulls turned into null. Field, GetString and GetInt read from the row at the
 * cursor, while MoveFirst, MoveNext and MovePrevious shift it and BOF and EOF test its bounds.
 * Failures set the ref flag and message and also throw clsRecordsetException.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using ValteRen;

namespace TagCheckerTool
{
    public class clsRecordset
    {
        const string sException = "(rs) - ";

        /* Instance variables */
        public ArrayList arrayRows = new ArrayList();
        /// <summary>
        /// Cursor into arrayRows: readable rows are 0 to RecordCount()-1, -1 means BOF and
        /// RecordCount() means EOF.
        /// </summary>
        public int nIndex = 0;

        /* Public Interface */
        public void Close()
        {
            // Resetting the cursor here lets a reopened recordset start at its first row.
            nIndex = 0;
            arrayRows.Clear();
        }
        public bool BOF()
        {
            return nIndex < 0;
        }
        public bool EOF()
        {
            return nIndex >= RecordCount();
        }
        public object Field(string sName, ref bool bError, ref string sError)
        {
            bError = false; sError = "";
            // With 3 rows, an index of 3 (EOF) or -1 (BOF) throws instead of indexing out of
            // range.
            if (nIndex >= 0 && nIndex < RecordCount())
            {
                clsRecord r = (clsRecord)arrayRows[nIndex];
                return r.Field(sName, ref bError, ref sError);
            }
            else
            {
                bError = true; sError = "Current row is beyond beginning or end of recordset.";
                throw new clsRecordsetException(sException + sError);
            }
        }
        public object Field(int nField, ref bool bError, ref string sError)
        {
            bError = false; sError = "";
            if (nIndex >= 0 && nIndex < RecordCount())
            {
                clsRecord r = (clsRecord)arrayRows[nIndex];
                return r.Field(nField, ref bError, ref sError);
            }
            else
            {
                bError = true; sError = "Current row is beyond beginning or end of recordset.";
                throw new clsRecordsetException(sException + sError);
            }
        }
        /// <summary>
        /// Errors reach the caller only as the exception Field throws, because bError and sError
        /// are not passed back from here.
        /// </summary>
        public string GetString(string field, bool bError, string sError)
        {
           
            // Field is called twice, once to test for null and once to read the value.
            if (Field(field, ref bError, ref sError) == null)
                return string.Empty;
            else
                return Field(field, ref bError, ref sError).ToString().Trim(); 
        }

        public int GetInt(string field, bool bError, string sError)
        {
            string data = GetString(field, bError, sError);
            int value = 0;
            // A failed parse leaves 0, so text such as "abc" or the empty string from a null field
            // gives 0, while " 42 " is trimmed and gives 42.
            int.TryParse(data, out value);
            return value;
        }

        public void MoveFirst()
        {
            nIndex = 0;
        }
        public void MoveNext()
        {
            // The cursor stops at RecordCount(), so EOF stays true after further calls.
            if (!EOF())
                nIndex++;
        }
        public void MovePrevious()
        {
            // From row 0 one call moves to -1, after which BOF is true and further calls do
            // nothing.
            if (!BOF())
                nIndex--;
        }
        public void Open(string sSql, DbConnection conn, ref bool bError, ref string sError)
        {
            // Other connection types leave rows and error values unchanged.
            if (conn is OracleConnection)
            {
                bError = false; sError = "";

                OracleCommand cmd = new OracleCommand(sSql, (OracleConnection)conn);

                // Old rows are dropped before the query runs, so a failed query leaves the
                // recordset empty.
                Close();

                try
                {
                    OracleDataReader rdr = cmd.ExecuteReader();

                    // Each schema row describes one column in ordinal order, so name i pairs with
                    // reader column i.
                    OracleDataReader rdrSchema = cmd.ExecuteReader(CommandBehavior.SchemaOnly);
                    DataTable schemaTable = rdrSchema.GetSchemaTable();
                    rdrSchema.Close();

                    ArrayList arrayFieldNames = new ArrayList();

                    foreach (DataRow row in schemaTable.Rows)
                    {
                        arrayFieldNames.Add(row[0]);
                    }

                    while (rdr.Read())
                    {
                        clsRecord r = new clsRecord();

                        int cnt = rdr.FieldCount;

                        for (int i = 0; i < cnt; i++)
                        {

                            ValteRen.clsField f = new ValteRen.clsField();

                            f.sName = arrayFieldNames[i].ToString();
                            f.typeData = rdr.GetFieldType(i);

                            // Nulls become null, which GetString turns into an empty string.
                            if (!rdr.IsDBNull(i))
                            {
                                f.objData = rdr[i];
                            }
                            else
                            {
                                f.objData = null;
                            }
                            r.arrayFields.Add(f);
                        }
                        arrayRows.Add(r);

                    }
                    rdr.Close();
                }
                catch (Exception ex)
                {
                    // sError gets the full exception text, but the thrown exception carries only
                    // the message behind the "(rs) - " prefix.
                    bError = true; sError = ex.ToString();
                    throw new clsRecordsetException(sException + ex.Message);
                }
            }
        }
        public int RecordCount()
        {
            return arrayRows.Count;
        }

    }
    /// <summary>
    /// Holds one column's name, value and type, with an empty name and null value and type until
    /// set.
    /// </summary>
    class clsField
    {
        public string sName = "";
        public object objData;
        public Type typeData;

        public clsField()
        {
            objData = null;
            typeData = null;
        }
    }

}
