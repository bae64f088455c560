/*
 * Holds query results in memory as a list of clsRecord rows with a cursor index, so callers can
 * walk them like a recordset without keeping the database reader open. Open runs an Oracle query,
 * takes column names from a separate schema-only run of the same command, and copies each row into
 * clsField objects. Callers then move the cursor with MoveFirst, MoveNext and MovePrevious, test
 * EOF and BOF, and read the current row through Field. Open calls Close first, so each Open
 * replaces earlier rows. Errors are reported through the ref flags and also by throwing
 * clsRecordsetException with the "(rs) - " prefix.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;
using System.Data.OracleClient;
using System.Data.SqlClient;

namespace ValteRen
{
    //-- basic class for simulating a recordset without an actual database
    public class clsRecordset
    {
        private const string sException = "(rs) - ";
        public void Close()
        {
            nIndex = 0;
            arrayRows.Clear();
        }
        public bool BOF()
        {
            // The cursor reaches -1 only through MovePrevious from row 0.
            return (nIndex < 0);
        }
        public bool EOF()
        {
            // With no rows, EOF is true at once, because index 0 is not below a count of 0.
            return (nIndex >= RecordCount());
        }
        public object Field(string sName, ref bool bError, ref string sError)
        {
            bError = false;
            sError = "";
            // The error flags are set before the throw, so callers that catch the exception still
            // see bError and sError filled in.
            if ((nIndex >= 0) && (nIndex < RecordCount()))
            {
                clsRecord record = (clsRecord)arrayRows[nIndex];
                return record.Field(sName, ref bError, ref sError);
            }
            else
            {
                bError = true;
                sError = "Current row is beyond beginning or end of recordset.";
                throw new clsRecordsetException(sException + sError);
            }
        }
        public object Field(int nField, ref bool bError, ref string sError)
        {
            bError = false;
            sError = "";
            if ((nIndex >= 0) && (nIndex < RecordCount()))
            {
                clsRecord record = (clsRecord)arrayRows[nIndex];
                return record.Field(nField, ref bError, ref sError);
            }
            else
            {
                bError = true;
                sError = "Current row is beyond beginning or end of recordset.";
                throw new clsRecordsetException(sException + sError);
            }
        }
        public void MoveFirst()
        {
            nIndex = 0;
        }
        public void MoveNext()
        {
            // The cursor can stop at RecordCount, one past the last row, which is where EOF
            // becomes true.
            if (!this.EOF())
            {
                nIndex++;
            }
        }
        public void MovePrevious()
        {
            if (!this.BOF())
            {
                nIndex--;
            }
        }
        public void Open(string sSql, System.Data.OracleClient.OracleConnection conn, ref bool bError, ref string sError)
        {
            bError = false;
            sError = "";
            OracleCommand cmd = new OracleCommand(sSql, conn);
            // Close runs before the try, so a failed query leaves an empty recordset, or the rows
            // read before the failure.
            Close();
            try
            {
                OracleDataReader odr = cmd.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
                // A second, schema-only execution supplies the column metadata.
                OracleDataReader odr2 = cmd.ExecuteReader(System.Data.CommandBehavior.SchemaOnly);
                DataTable schemaTable = odr2.GetSchemaTable();
                odr2.Close();
                System.Collections.ArrayList arrayFieldNames = new System.Collections.ArrayList();
                foreach (DataRow rowItem in schemaTable.Rows)
                {
                    // Column 0 of each schema row is taken as the column name, and names match
                    // reader fields by position.
                    arrayFieldNames.Add(rowItem[0]);
                }
                clsRecord record;
                bool isBlob = false;
                int i;
                clsField field;
                while (odr.Read())
                {
                    record = new clsRecord();

                    for (i = 0; i < odr.FieldCount; i++)
                    {
                        isBlob = false;
                        field = new clsField();
                        field.sName = arrayFieldNames[i].ToString();
                        field.typeData = odr.GetFieldType(i);
                        // Byte-array columns are marked as blobs, and their values are stored as
                        // null.
                        if (field.typeData.ToString().ToLower() == "system.byte[]")
                        {
                            isBlob = true;
                        }
                        if (!odr.IsDBNull(i))
                        {
                            if (!isBlob)
                            {
                                field.objData = (object)odr[i];
                            }
                            else
                            {
                                field.objData = null;
                            }
                        }
                        else
                        {
                            field.objData = null;
                        }
                        record.arrayFields.Add(field);
                    }
                    arrayRows.Add(record);
                }
                odr.Close();
            }
            catch (System.Exception e)
            {
                bError = true;
                // sError receives the full exception text, while the thrown exception carries only
                // its message.
                sError = e.ToString();
                throw new clsRecordsetException(sException + e.Message);
            }
        }

        public int RecordCount()
        {
            return arrayRows.Count;
        }

        public System.Collections.ArrayList arrayRows = new System.Collections.ArrayList();
        /// <summary>
        /// Index of the current row; valid rows are 0 to RecordCount minus 1.
        /// </summary>
        public int nIndex = 0;
    }
}
