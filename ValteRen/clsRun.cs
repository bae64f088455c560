/*
 * Runs one stored query (field q) and reports the outcome through sError, sStatus and
 * statusDisplay rather than through a return value. RunQuery picks the source: a name ending in
 * .mdb goes to AccessQuery over OleDb, and anything else goes to OracleOrMSSQLQuery on the
 * connection given to the constructor. For statements that return rows, both paths read the result
 * schema, build a matching Access create statement, and copy the rows with one parameterized
 * insert per row inside a single OleDb transaction on the output file sAccess. A 'commit' or
 * 'rollback' query ends the shared transaction field. RequestStop, which can be called from
 * another thread, sets a flag that the column and row loops check, so a copy ends early and is
 * rolled back.
 */
namespace ValteRen
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.OracleClient;
    using System.Data.Common;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using System.Reflection;
    using ADOX;

    public class clsRun
    {
        public const int TABLE_EXISTS_OLEDB_ERROR_CODE = -2147217900;
        /// <summary>
        /// Log file that OracleOrMSSQLQuery appends a dated entry to whenever running a statement,
        /// or reading its schema, fails.
        /// </summary>
        private const string sqlLogFileName = "sqlqueries.txt";
        /// <summary>
        /// The query to run. RunQuery and both helpers read its SQL text, source database, output
        /// table and options, so it must be set before RunQuery is called.
        /// </summary>
        public clsQuery q;
        private DateTime datetimeStart;
        /// <summary>
        /// Connection used for non-Access sources. RunQuery opens it when it is closed and reports
        /// "No database connection" when it is null.
        /// </summary>
        public DbConnection con;
        /// <summary>
        /// While this is false, stored query text goes through clsEncryptString.DecryptText before
        /// it is used. While it is true, the text is used exactly as stored.
        /// </summary>
        private bool EncryptQuery = false;

        /// <summary>
        /// When true, the Oracle/SQL Server copy writes string values that are empty or only
        /// whitespace as an empty string, instead of the text that was read.
        /// </summary>
        public bool reducedfetch = false;
        /// <summary>
        /// Fallback SQL Server command timeout in minutes, used when q.Timeout is not a positive
        /// integer. It is multiplied by 60, so the default 120 gives 7200 seconds.
        /// </summary>
        public int nTimeout = 120;
        /// <summary>
        /// Access file that row results are written to. The Oracle/SQL Server path resolves it
        /// through clsGlobal.PrependOutputFolder, while the Access path uses it as given.
        /// </summary>
        public string sAccess = "";
        /// <summary>
        /// Last error message; an empty value is what the status and commit checks treat as
        /// success. It is volatile because RequestStop can write it while a query runs.
        /// </summary>
        public volatile string sError = "";
        public string sSql = "";
        /// <summary>
        /// Outcome text: "Ran", "Error", or "Data being read" while rows are being copied.
        /// </summary>
        public volatile string sStatus = "";
        /// <summary>
        /// Progress and error lines appended in order as the run proceeds, for a caller to display.
        /// </summary>
        public ArrayList statusDisplay = new ArrayList();
        /// <summary>
        /// Raised only by RequestStop. The schema and row loops test it, so a copy ends at the next
        /// column or row and its OleDb transaction is rolled back.
        /// </summary>
        private volatile bool bStop = false;
        /// <summary>
        /// Transaction on con that outlives a single RunQuery call. Oracle and SQL Server commands
        /// are enlisted in it whenever it is set. A 'commit' or 'rollback' statement, or a failing
        /// statement, ends it, disposes it and clears it. Nothing in this class begins one.
        /// </summary>
        public volatile DbTransaction transaction = null;
        private string FileOutputLocation = "";
        /// <summary>
        /// When true, the Oracle/SQL Server path uses the stored text without decrypting it, just
        /// as EncryptQuery does.
        /// </summary>
        public bool quickRun=false;

        /// <summary>
        /// Stores the connection without opening it; RunQuery opens it when needed.
        /// </summary>
        public clsRun(DbConnection connection)
        {
            this.con = connection;
            FileOutputLocation = clsUtility.getFileOutputLocation();

        }

        /// <summary>
        /// The source falls back from q.SourceDatabase to q.Database and then to the shared
        /// clsAuditQueries.sConnectionString. Note that even the Access branch runs only when con
        /// is non-null.
        /// </summary>
        public void RunQuery()
        {
            /* get Database */
            try
            {
                string database = q.Database;
                string sourceDB = q.SourceDatabase;

                if (String.IsNullOrEmpty(sourceDB))
                {
                    sourceDB = database;
                }
                if (String.IsNullOrEmpty(sourceDB))
                {
                    sourceDB = clsAuditQueries.sConnectionString;
                }

                /* Run the query */
                if (!String.IsNullOrEmpty(sourceDB) && this.con != null)
                {
                    // The extension test ignores case, so "audit.MDB" also goes to AccessQuery.
                    // The file name is combined with the output folder by clsGlobal.PrependFolder
                    // before use.
                    if (clsGlobal.Right(sourceDB, 4).ToLower() == ".mdb")
                    {
                        AccessQuery(clsGlobal.PrependFolder(clsUtility.getFileOutputLocation(), sourceDB));
                    }
                    else
                    {
                        if (this.con.State.Equals(System.Data.ConnectionState.Closed))
                            this.con.Open();
                        // A false return means the failure or stop is already recorded in sError
                        // and sStatus. Returning here skips the "Ran" status below.
                        if (!this.OracleOrMSSQLQuery(sourceDB, this.con))
                            return;
                    }
                }
                // "Ran" is set only if no step left a message in sError. A stop leaves "Stopped"
                // there, so a stopped run never reports "Ran".
                if (String.IsNullOrEmpty(this.sError) && this.con != null)
                {
                    sStatus = "Ran";
                }
                if (this.con == null)
                {
                    this.sError = "No database connection";
                    this.sStatus = "Error";
                }
            }
            catch (ThreadAbortException x)
            {
                // The abort message is kept as the error; the runtime rethrows a
                // ThreadAbortException automatically when this catch block ends.
                this.sError = x.Message;
            }


        } // end RunQuery

        /// <summary>
        /// Used by AccessQuery to remove a SELECT INTO target table before the statement creates it
        /// again.
        /// </summary>
        public void DropTable(string accessdatabase, string table)
        {
            clsUtility.DropOutputTable(accessdatabase, table);
        }

        /// <summary>
        /// Runs q against an Access file. When q.SelectInto is set, the statement runs in its own
        /// transaction, and a select or create first has its target dropped. Otherwise insert and
        /// delete statements run directly, and any other statement is read and copied row by row
        /// into table [q.Name] in the file sAccess. Every failure ends in sError and sStatus;
        /// nothing propagates out.
        /// </summary>
        private void AccessQuery(string sourceDB)
        {
            string sSql;
            if (EncryptQuery)
            {
                // Line breaks become spaces and Trim removes leading blanks, so the StartsWith
                // keyword tests below see the statement's first word; for example, "\r\nSELECT
                // ..." still matches "select".
                sSql = q.Sql.Replace("\r", " ").Replace("\n", " ").Trim();
            }
            else
            {
                sSql = clsEncryptString.DecryptText(q.Sql).Replace("\r", " ").Replace("\n", " ").Trim();
            }


            try
            {
                // A "create" statement needs the target file to exist. The existence check and
                // the file created are both sourceDB.
                if (sSql.ToLower().StartsWith("create"))
                {
                    if (!System.IO.File.Exists(sourceDB))
                    {
                        /* Create Access DataBase */
                        CatalogClass cat = new CatalogClass();
                        cat.Create(clsAuditQueries.sConnectionStringAccess + sourceDB);
                        cat = null;
                    }
                }

                // This connection reads from the source .mdb. A plain select's rows are written
                // through two further connections to sAccess.
                OleDbConnection conAccess = new OleDbConnection(clsAuditQueries.sConnectionStringAccess + sourceDB);
                clsAccess.OpenWithLogThread(conAccess, "clsRun::AccessQuery - con",false);

                // The SELECT INTO path applies only when both the target name and the statement
                // text are non-empty.
                if (!String.IsNullOrEmpty(q.SelectInto) && !String.IsNullOrEmpty(sSql))
                {
                    if (sSql.ToLower().StartsWith("select") || sSql.ToLower().StartsWith("create"))
                    {
                        // The source connection is closed while clsUtility drops the old target
                        // table, then reopened before the statement runs against it.
                        conAccess.Close();
                        // Drops the query "Select into" table if present.
                        DropTable(sourceDB, q.SelectInto);
                        clsAccess.OpenWithLogThread(conAccess, "clsRun::AccessQuery - con - to be written to",false);

                    }

                    // The statement and its commit share one transaction; if it fails, the
                    // transaction is rolled back and only the message is kept.
                    OleDbTransaction transaction = conAccess.BeginTransaction();
                    try
                    {
                        OleDbCommand Command = new OleDbCommand(sSql, conAccess, transaction);
                        Command.ExecuteNonQuery();
                        transaction.Commit();
                    }
                    catch (Exception y)
                    {
                        this.sError = y.Message;
                        this.sStatus = "Error";
                        transaction.Rollback();
                    }
                }
                else
                {
                    // Create table from schema
                    // Add data to table

                    if (!string.IsNullOrEmpty(sSql) && (sSql.ToLower().StartsWith("insert")))  
                    {
                        // An insert runs in its own transaction, the same way as the SELECT INTO
                        // statement above.
                        OleDbTransaction transaction = conAccess.BeginTransaction();
                        try
                        {
                            OleDbCommand Command = new OleDbCommand(sSql, conAccess, transaction);
                            Command.ExecuteNonQuery();
                            transaction.Commit();
                        }
                        catch (Exception y)
                        {
                            this.sError = y.Message;
                            this.sStatus = "Error";
                            transaction.Rollback();
                        }
                        // With q.ReadCount "1" and no error so far, the cnt value from the first
                        // row of q.CountTable is copied into q.CountField of the q.CountsTable row
                        // whose TableName matches q.CountKey. If the count table is empty, reading
                        // cnt throws, and the outer catch records that as the error.
                        if (this.q.ReadCount == "1" && string.IsNullOrEmpty(sError))
                        {
                            // update counts table
                            string sqlReadTable = "select cnt from [" + this.q.CountTable + "]";
                            OleDbCommand commandReadTable = new OleDbCommand(sqlReadTable, conAccess);
                            OleDbDataReader dataReaderReadTable = commandReadTable.ExecuteReader();
                            dataReaderReadTable.Read();
                            string readcount = dataReaderReadTable["cnt"].ToString();
                            // The count is spliced in as text; for example, a cnt of 42 gives "set
                            // [field] = 42 where TableName = '...'".
                            string sqlUpdateCounts = "update [" + this.q.CountsTable + "] set [" + this.q.CountField + "] = " + readcount + " where TableName = '" + clsGlobal.Quote(this.q.CountKey) + "'";
                            // A new transaction is begun for the counts update, because the
                            // earlier one has already been committed or rolled back.
                            transaction = conAccess.BeginTransaction();
                            try
                            {
                                OleDbCommand Command = new OleDbCommand(sqlUpdateCounts, conAccess, transaction);
                                Command.ExecuteNonQuery();
                                transaction.Commit();
                            }
                            catch (Exception y)
                            {
                                this.sError = y.Message;
                                this.sStatus = "Error";
                                transaction.Rollback();
                            }
                            // The count reader stays open through the update and is closed only
                            // afterwards.
                            clsGlobal.CloseTableLoggedThread(ref dataReaderReadTable, ref commandReadTable);
                        }
                    }
                    else if (!string.IsNullOrEmpty(sSql) && (sSql.ToLower().StartsWith("delete")))  
                    {
                        
                        // A delete runs like an insert but without the counts update.
                        OleDbTransaction transaction = conAccess.BeginTransaction();
                        try
                        {
                            OleDbCommand Command = new OleDbCommand(sSql, conAccess, transaction);
                            Command.ExecuteNonQuery();
                            transaction.Commit();
                        }
                        catch (Exception y)
                        {
                            this.sError = y.Message;
                            this.sStatus = "Error";
                            transaction.Rollback();
                        }
                    }
                    else
                    {
                        try
                        {

                            // Final column names in schema order. The insert loop looks them up by
                            // field index, so their order must match the data reader's field
                            // order.
                            ArrayList arrRepeat = new ArrayList();
                            bool bCreate = true;
                            // One suffix counter is shared by all columns. The first duplicate of
                            // any name gets 2 and the next duplicate of any name gets 3; for
                            // example, A, A, B, B becomes A, A2, B, B3.
                            int nSub = 2;
                            int nFieldCount = 0;
                            int nRowCount = 0;

                            // Each progress message is appended to statusDisplay; nothing here
                            // clears the earlier ones.
                            statusDisplay.Add("\r\nQuery requesting from MDB");

                            OleDbCommand cmdProc = new OleDbCommand(sSql, conAccess);

                            // A schema-only read returns column names, types and sizes without
                            // fetching rows, so the create statement can be built before any data
                            // is read.
                            OleDbDataReader schemaDataReader = cmdProc.ExecuteReader(CommandBehavior.SchemaOnly);

                            DataTable Table = schemaDataReader.GetSchemaTable();
                            statusDisplay.Add("\r\nSchema read");
                            string table = "";
                            // The output table is named after the query, so a query named Orders
                            // writes to [Orders] in sAccess.
                            table = "[" + q.Name + "]";

                            string s = "create table " + table + " (";
                            // Each schema row describes one result column. Column 0 holds its
                            // name, and the clsAuditQueries.nSchemaType and nSchemaSize columns
                            // hold its type and size.
                            foreach (DataRow Row in Table.Rows)
                            {
                                // for each column,
                                // .. get column name
                                string sColName = Row[0].ToString();
                                nFieldCount++;

                                if (bStop)
                                {
                                    // A stop during the schema pass returns before the output file
                                    // or table is touched.
                                    return; // end RunQuery;
                                }

                                // detect duplicated name
                                bool bDup;
                                // Retries until the name is unused. If a suffixed name already
                                // exists, such as a real column ID2 when a second ID appears, the
                                // loop moves on to ID3. The comparison here is case-sensitive.
                                do
                                {
                                    bDup = false;
                                    int nDup = 0;

                                    while (!bStop && !bDup && nDup < arrRepeat.Count)
                                    {
                                        if (arrRepeat[nDup].ToString() == sColName)
                                        {
                                            bDup = true;
                                        }
                                        else
                                        {
                                            nDup++;
                                        }
                                    }

                                    if (bDup)
                                    {
                                        // ... append number to make field name unique
                                        sColName = Row[0].ToString() + nSub.ToString();
                                        nSub++;
                                    }

                                } while (bDup && !bStop);

                                // Each accepted name is recorded, so later columns are checked
                                // against it as well.
                                arrRepeat.Add(sColName);

                                // .. get column type
                                Type t = (Type)Row[clsAuditQueries.nSchemaType];

                                // .. get column size
                                int size = int.Parse(Row[clsAuditQueries.nSchemaSize].ToString());

                                // Create string for table schema
                                string sType = string.Empty;
                                string sMemo;
                                // Access text columns are limited to 255 characters, so anything
                                // larger becomes memo. A non-string column's size is its byte
                                // width, not its text length, so it gets text(255). For
                                // example, a string of size 300 gives memo, and size 40 gives
                                // text(40).
                                if (t != typeof(string))
                                {
                                    size = 255;
                                }
                                if (size > 255)
                                {
                                    sMemo = "memo";
                                }
                                else
                                {
                                    sMemo = "text(" + size + ")";
                                }

                                // Only DateTime, Decimal and Int32 get their own Access types, and
                                // decimal maps to double. Every other type falls back to the text
                                // or memo string chosen above; for example, an Int64 column
                                // becomes text(255).
                                switch (t.FullName.ToLower())
                                {
                                    case "system.datetime":
                                        sType = "date";
                                        break;
                                    case "system.decimal":
                                        sType = "double";
                                        break;
                                    case "system.int32":
                                        sType = "integer";
                                        break;
                                    default:
                                        sType = sMemo;
                                        break;
                                }

                                // A separator goes before every column except the first, for
                                // example "create table [Q] ([A] integer, [B] text(40))".
                                if (nFieldCount > 1)
                                {
                                    s += ", ";
                                }
                                s = s + "[" + sColName + "] " + sType;
                            }

                            s += ")";

                            // The schema reader is closed before the same command is executed
                            // again for data.
                            clsGlobal.CloseTableLoggedThread(ref schemaDataReader);

                            // These status lines mark the gap between preparing the schema and the
                            // moment the full result becomes available.
                            statusDisplay.Add("Executing Query");

                            // better memory management
                            OleDbDataReader rDataReader = cmdProc.ExecuteReader(CommandBehavior.SequentialAccess);

                            statusDisplay.Add("Query Executed");


                            /* Create Access DataBase */

                            if (!File.Exists(sAccess))
                            {
                                // A missing output file is created as an empty Access database
                                // through an ADOX catalog, from the OleDb connection prefix plus
                                // the path.
                                statusDisplay.Add("Creating file: " + clsAuditQueries.sConnectionStringAccess + sAccess);
                                CatalogClass cat = new CatalogClass();
                                cat.Create(clsAuditQueries.sConnectionStringAccess + sAccess);
                                cat = null;
                                statusDisplay.Add("Created file...");
                            }

                            /* Open Access Connection */


                            // .. open Access connection
                            OleDbConnection conAccess2 = new OleDbConnection(clsAuditQueries.sConnectionStringAccess + sAccess);
                            // Both connections open the output file. conAccessWrite carries the
                            // transaction for the drop, create and inserts, while conAccess2 is
                            // only opened and closed here.
                            OleDbConnection conAccessWrite = new OleDbConnection(clsAuditQueries.sConnectionStringAccess + sAccess);

                            clsAccess.OpenWithLogThread(conAccess2, "clsRun::AccessQuery - conAccess", false);
                            clsAccess.OpenWithLogThread(conAccessWrite, "clsRun::AccessQuery - conAccessWrite", false);

                            // .. Create transaction for insert

                            OleDbTransaction transactionOLEDB = conAccessWrite.BeginTransaction();
                            // Becomes false once the transaction has been rolled back, so the loop
                            // stops inserting and nothing is committed.
                            bool rowinsert = true;

                            statusDisplay.Add("Access IO started");

                            // .. Attempt to drop any existing table
                            try
                            {
                                // Dropping a table that does not exist throws; the empty catch
                                // lets the create step run either way.
                                OleDbCommand DropCommand = new OleDbCommand("DROP TABLE " + table, conAccessWrite, transactionOLEDB);
                                DropCommand.ExecuteNonQuery();
                            }
                            catch
                            {
                            }

                            // .. Create table
                            try
                            {
                                // The create statement built from the schema runs in the same
                                // transaction as the drop and the inserts.
                                OleDbCommand createCommand = new OleDbCommand(s, conAccessWrite, transactionOLEDB);
                                createCommand.ExecuteNonQuery();
                                statusDisplay.Add("Access table created");

                            }
                            catch (OleDbException x)
                            {
                                /* should fail when table exist */
                                this.sError = x.Message;
                                this.sStatus = "Error";
                                statusDisplay.Add("Error creating Access table: " + x.Message + " (Error Code: " + x.ErrorCode + ")");
                                // After a create failure the transaction is rolled back, and
                                // rowinsert being false keeps the row loop from starting.
                                transactionOLEDB.Rollback();
                                rowinsert = false;
                            }

                            statusDisplay.Add("Reading/Writing query result");
                            // Rows are read until the end, a stop, or a failed transaction,
                            // whichever comes first.
                            while (!bStop && rowinsert != false && rDataReader.Read())
                            {
                                this.sStatus = "Data being read";
                                // .. insert data into access
                                int nFieldNumber = rDataReader.FieldCount;
                                // Counts every row read, including rows skipped because sError is
                                // set; this counter drives the progress messages.
                                nRowCount++;

                                // .. create insert statement
                                if (!bStop && string.IsNullOrEmpty(sError))
                                {
                                    // .. Create insert statement --- USING [] is optional
                                    string insert = "insert into " + table + " (";
                                    // The column list is rebuilt for each row from arrRepeat, so
                                    // deduplicated names such as ID2 are used in every insert.
                                    for (int i = 0; i < nFieldNumber && !bStop; i++)
                                    {
                                        if (i > 0)
                                        {
                                            insert += ",";
                                        }
                                        insert = insert + "[" + arrRepeat[i].ToString() + "]";
                                    }

                                    insert += ") values (";
                                    ArrayList values = new ArrayList();
                                    // OleDb binds parameters by position, so each "?" placeholder
                                    // and the value added for it must stay in column order.
                                    for (int i = 0; i < nFieldNumber && !bStop; i++)
                                    {
                                        if (i > 0)
                                        {
                                            insert += ",";
                                        }
                                        insert += "?";
                                        // String columns are copied as text. A database null
                                        // string becomes "" because DBNull converts to an empty
                                        // string.
                                        if (rDataReader.GetFieldType(i).ToString().ToLower() == "system.string")
                                        {
                                            values.Add(rDataReader[i].ToString());
                                        }
                                        else if (rDataReader.GetFieldType(i).ToString().ToLower() == "system.datetime")
                                        {
                                            // A null date converts to an empty string and is
                                            // therefore written as DBNull rather than as a date.
                                            if (!string.IsNullOrEmpty(rDataReader[i].ToString()))
                                            {
                                                values.Add(rDataReader[i]);
                                            }
                                            else
                                            {
                                                values.Add(DBNull.Value);
                                            }
                                        }
                                        else
                                        {
                                            // For other types, only an empty text form means null.
                                            // A numeric 0 gives "0", which is not empty, so the
                                            // value 0 is kept.
                                            string sData = rDataReader[i].ToString();
                                            if (string.IsNullOrEmpty(sData))
                                            {
                                                values.Add(DBNull.Value);
                                            }
                                            else
                                            {
                                                values.Add(rDataReader[i]);
                                            }
                                        }
                                    }
                                    insert += ")";
                                    if (!bStop)
                                    {
                                        try
                                        {
                                            // .. execute insert
                                            OleDbCommand insertCommand = new OleDbCommand(insert, conAccessWrite, transactionOLEDB);
                                            foreach (object value in values)
                                            {
                                                // Each value's runtime type picks its OleDb
                                                // parameter type; see AddInsertParameter.
                                                AddInsertParameter(insertCommand, value);
                                            }
                                            insertCommand.ExecuteNonQuery();
                                        }
                                        catch (Exception y)
                                        {
                                            // The message includes the failing insert text.
                                            // Rethrowing ends the copy, and the catch at the end
                                            // of this branch records the message again.
                                            this.sError = "Error inserting into Access: (message) " + y.Message + " ;... (insert) " + insert;
                                            this.sStatus = "Error";
                                            statusDisplay.Add("\r\n" + sError);
                                            // Both write-side connections are closed before the
                                            // rethrow, because control leaves the method without
                                            // reaching the commit and close steps below.
                                            transactionOLEDB.Rollback();
                                            conAccessWrite.Close();
                                            conAccess2.Close();
                                            rowinsert = false;
                                            throw new Exception(sError);
                                        }
                                    }
                                }
                                if (!bStop)
                                {
                                    // A progress line is written every 100 rows, at rows 100, 200,
                                    // 300 and so on.
                                    if (nRowCount % 100 == 0)
                                    {
                                        statusDisplay.Add("Table " + table + ": row " + nRowCount);
                                    }
                                }
                                bCreate = false;
                            }


                            {
                                //Cleanup
                                clsGlobal.CloseTableLoggedThread(ref rDataReader, ref cmdProc);
                            }

                            // .. If stopped perform rollback
                            if (bStop && rowinsert)
                            {
                                // A stop rolls back the transaction that carried the drop, create
                                // and all inserted rows.
                                transactionOLEDB.Rollback();
                                rowinsert = false;
                            }

                            // .. Commit changes if successfull
                            if (string.IsNullOrEmpty(sError) && rowinsert)
                            {
                                // The commit happens only when no error is recorded and the
                                // transaction was not rolled back. A stop leaves "Stopped" in
                                // sError, so a stopped copy is never committed.
                                transactionOLEDB.Commit();
                            }
                            conAccessWrite.Close();
                            conAccess2.Close();


                        }
                        catch (Exception y)
                        {
                            this.sError = y.Message;
                            this.sStatus = "Error";
                        }
                    }
                }
                // The source connection is closed on every path that reaches this point; a failure
                // jumps to the catch below instead.
                conAccess.Close();
            }
            catch (Exception y)
            {
                this.sError = y.Message;
                this.sStatus = "Error";
            }
        } // End AccessQuery


        /// <summary>
        /// Runs q on an Oracle or SQL Server connection. Commit and rollback statements end
        /// this.transaction; statements starting with one of the listed keywords run without a
        /// result. Anything else is read for its schema and copied row by row into an Access table
        /// in sAccess, and the file is then compacted. Returns false when a failure is caught or a
        /// stop arrives during the schema pass, otherwise true; any other problem is left in
        /// sError.
        /// </summary>
        private bool OracleOrMSSQLQuery(string sourceDB, DbConnection con)
        {
            ArrayList arrRepeat = new ArrayList();
            bool bCreate = true;
            // Same shared duplicate-suffix counter as in AccessQuery; the first duplicate of any
            // name gets 2.
            int nSub = 2;
            int nFieldCount = 0;
            int nRowCount = 0;

            try
            {
                try
                {
                    // When q.RunSqlBuffer is set, it takes precedence over q.Sql.
                    if (!String.IsNullOrEmpty(q.RunSqlBuffer))
                    {
                        sSql = q.RunSqlBuffer;
                    }
                    else
                    {
                        sSql = q.Sql;
                    }

                    // Decryption is skipped when either EncryptQuery or quickRun is set. Line
                    // breaks become spaces and Trim makes the keyword tests below see the first
                    // word.
                    if (EncryptQuery || this.quickRun)
                    {
                        sSql = sSql.Replace("\r", " ").Replace("\n", " ").Trim();
                    }
                    else
                    {
                        sSql = clsEncryptString.DecryptText(sSql).Replace("\r", " ").Replace("\n", " ").Trim();
                    }
                }
                catch (Exception x)
                {
                    throw x;
                }

                // Remove terminating ; if it exists
                if (clsGlobal.Right(sSql, 1) == ";" && sSql.Length > 1)
                {
                    // One trailing semicolon is removed, so "select * from t;" becomes "select *
                    // from t". A statement that is only ";" is left unchanged.
                    sSql = clsGlobal.Left(sSql, sSql.Length - 1);
                }

                statusDisplay.Add("\r\nQuery requesting from Database");

                DbCommand cmdProc = null;
                DbDataReader schemaDataReader = null;

                // The whole statement must equal the keyword after lowercasing. "COMMIT" matches,
                // but "commit work" does not and is sent to the database as ordinary text.
                if (string.Compare(sSql.ToLower(), "commit") == 0 || string.Compare(sSql.ToLower(), "rollback") == 0)               
                {
                    // Commit or rollback an explicit transaction
                    if (this.transaction != null)
                    {
                        try
                        {
                            if (string.Compare(sSql.ToLower(), "commit") == 0)
                            {
                                this.transaction.Commit();
                                clsGlobal.LogPostThreadTransaction("clsRun::OracleOrMSSQLQuery", "committed", this.transaction);
                            }
                            else
                            {
                                this.transaction.Rollback();
                                clsGlobal.LogPostThreadTransaction("clsRun::OracleOrMSSQLQuery", "rolled back", this.transaction);
                            }
                        }
                        catch (Exception r)
                        {
                            clsGlobal.LogPostThreadTransaction("clsRun::OracleOrMSSQLQuery", "will roll back on error trying to commit or rollback - " + r.Message , this.transaction);
                            // If the commit fails, a rollback is still attempted before the error
                            // is reported. The transaction is then disposed and cleared before the
                            // throw.
                            try
                            {
                                this.transaction.Rollback();
                            }
                            finally
                            {
                                this.transaction.Dispose();
                                this.transaction = null;
                            }
                            throw new Exception("OracleOrMSSQLQuery - Failed to " + sSql.ToLower());
                        }
                        // After a successful commit or rollback, the transaction is disposed and
                        // cleared, so later statements run without one.
                        this.transaction.Dispose();
                        this.transaction = null;
                    }
                    else
                    {
                        // The exception reaches the general catch at the end, which records the
                        // message and returns false.
                        throw new Exception("OracleOrMSSQLQuery - No transaction exists while trying to " + sSql.ToLower());
                    }
                }
                else if (con is OracleConnection)
                {
                    // Commands are enlisted in the open transaction when one exists; that
                    // transaction must then be an OracleTransaction, or the cast throws.
                    if (this.transaction == null)
                    {
                        cmdProc = new OracleCommand(sSql, (OracleConnection)con);
                    }
                    else
                    {
                        cmdProc = new OracleCommand(sSql, (OracleConnection)con, (OracleTransaction)this.transaction);
                    }
                }
                else if (con is SqlConnection)
                {
                    if (this.transaction == null)
                    {
                        cmdProc = new SqlCommand(sSql, (SqlConnection)con);
                    }
                    else
                    {
                        cmdProc = new SqlCommand(sSql, (SqlConnection)con, (SqlTransaction)this.transaction);
                    }
                }
                else
                {
                    // Any other connection type is an error, caught by the general catch at the
                    // end.
                    throw new Exception("Database connection type not recognised:");
                }
                // .. read schema info

                if (cmdProc != null)
                {
                    int n = 0;
                    // Only SQL Server commands get a timeout set here; Oracle commands keep their
                    // default. For example, q.Timeout "5" gives 300 seconds, while "0", "-3" or
                    // non-numeric text gives nTimeout × 60, which is 7200 by default.
                    if (con is SqlConnection)
                    {
                        try
                        {
                            n = int.Parse(q.Timeout);
                            if (n > 0)
                            {
                                cmdProc.CommandTimeout = n * 60;
                            }
                            else
                            {
                                cmdProc.CommandTimeout = nTimeout * 60;
                            }
                        }
                        catch (Exception x)
                        {
                            cmdProc.CommandTimeout = nTimeout * 60;
                        }
                    }

                    try
                    {
                        // Only these leading keywords run without a result. Each keyword is
                        // compared over its own length. Anything else, including "create", is
                        // read for a schema.
                        if (string.Compare(clsGlobal.Left(sSql.ToLower(), 5), "alter") == 0 ||
                             string.Compare(clsGlobal.Left(sSql.ToLower(), 6), "delete") == 0 ||
                              string.Compare(clsGlobal.Left(sSql.ToLower(), 6), "insert") == 0 ||
                              string.Compare(clsGlobal.Left(sSql.ToLower(), 7), "disable") == 0 ||
                              string.Compare(clsGlobal.Left(sSql.ToLower(), 6), "enable") == 0 ||
                              string.Compare(clsGlobal.Left(sSql.ToLower(), 6), "update") == 0)
                        {

                            bool sysop = true;
                            try
                            {
                                // These statements run for their effect only and produce no
                                // schema, so schemaDataReader stays null and the copy step is
                                // skipped.
                                cmdProc.ExecuteNonQuery();
                            }
                            catch (Exception e)
                            {
                                // Failures of statements that mention "triggers" are neither
                                // logged nor raised. Other failures are logged through
                                // BeaconLogger and rethrown, unless the message contains "unique
                                // constraint", in which case the statement is treated as done.
                                if (!sSql.ToLower().Contains("triggers"))
                                {
                                    TagCheckerTool.BeaconLogger.post("Failed query:" + sSql);
                                    TagCheckerTool.BeaconLogger.post("Query not successful due to" + e.Message);
                                }
                                if (!sSql.ToLower().Contains("triggers") && !e.Message.Contains("unique constraint"))
                                    throw;
                            }


                        }
                        else
                        {
                            // A schema-only read gets column metadata without fetching rows; the
                            // full read happens after the create statement is built.
                            schemaDataReader = cmdProc.ExecuteReader(CommandBehavior.SchemaOnly);

                        }
                    }
                    catch (Exception x)
                    {
                        // A failure here records the error, ends any open transaction and appends
                        // the statement and message to sqlLogFileName. A transaction whose
                        // Connection is null has already finished, so it is left alone.
                        this.sError = x.Message;
                        this.sStatus = "Error";

                        if (transaction != null)
                        {
                            if (transaction.Connection != null)
                            {
                                this.transaction.Rollback();
                                clsGlobal.LogPostThreadTransaction("clsRun::OracleOrMSSQLQuery", "rollback on error - " + sError, this.transaction);
                                this.transaction.Dispose();
                                this.transaction = null;
                            }
                        }
                        sError = x.Message;
                        sStatus = "Error";
                        // The log entry has the query name (or nothing), the statement and the
                        // message, on separate lines.
                        string szErrorLogText = "clsRun error at query " + (q != null && !string.IsNullOrEmpty(q.Name) ? q.Name : "") + "\r\n" + sSql + "\r\n" + x.Message;
                        clsGlobal.LogPostDateLine(clsRun.sqlLogFileName, szErrorLogText);
                        return false;
                    }

                }

                // Only statements run for a schema reach this point; commit, rollback and the
                // listed keyword statements leave schemaDataReader null.
                if (schemaDataReader != null)
                {
                    DataTable Header = schemaDataReader.GetSchemaTable();
                    statusDisplay.Add("\r\nSchema read");
                    string sTable = "";
                    string sOutput = "";
                    // The output table is q.Table when that is set and q.Name otherwise, wrapped
                    // in brackets.
                    if (string.IsNullOrEmpty(q.Table))
                    {
                        sOutput = q.Name;
                    }
                    else
                    {
                        sOutput = q.Table;
                    }

                    sTable = "[" + sOutput + "]";

                    string s = "create table " + sTable + " (";
                    foreach (DataRow Row in Header.Rows)
                    {
                        // for each column,
                        // .. get column name
                        string sColName = Row[0].ToString();
                        nFieldCount++;

                        if (bStop)
                        {
                            // A stop during the schema pass returns false before any Access file
                            // or table is touched.
                            return false; // end RunQuery;
                        }

                        // detect duplicated name
                        bool bDup;
                        // Same retry as in AccessQuery, but the comparison ignores case, so Name
                        // followed by NAME gives NAME2.
                        do
                        {
                            bDup = false;
                            int nDup = 0;

                            while (!bStop && !bDup && nDup < arrRepeat.Count)
                            {
                                if (arrRepeat[nDup].ToString().ToUpper() == sColName.ToUpper())
                                {
                                    bDup = true;
                                }
                                else
                                {
                                    nDup++;
                                }
                            }

                            if (bDup)
                            {
                                // ... append number to make field name unique
                                sColName = Row[0].ToString() + nSub.ToString();
                                nSub++;
                            }

                        } while (bDup && !bStop);

                        arrRepeat.Add(sColName);

                        // .. get column type
                        Type t = null;
                        // When the schema type cell holds a bool rather than a Type, the column is
                        // treated as a string.
                        if (Row[clsAuditQueries.nSchemaType] is bool)
                        {
                            t = typeof(string);
                        }
                        else
                        {
                            t = (Type)Row[clsAuditQueries.nSchemaType];
                        }

                        // .. get column size
                        int size = int.Parse(Row[clsAuditQueries.nSchemaSize].ToString());

                        // Create string for table schema
                        string sType = string.Empty;
                        string sMemo;
                        // Sizes below 100 are raised to 100 and sizes above 255 become memo. For
                        // example, 20 gives text(100), 200 gives text(200), and 4000 gives memo.
                        // Non-string types are not forced to 255 as in AccessQuery, so an unmapped
                        // type with size 8 gives text(100).
                        if (size < 100)
                        {
                            size = 100;
                        }
                        if (size > 255)
                        {
                            sMemo = "memo";
                        }
                        else
                        {
                            sMemo = "text(" + size + ")";
                        }

                        // Same type mapping as in AccessQuery: DateTime to date, Decimal to
                        // double, Int32 to integer, and everything else to the text or memo string
                        // above.
                        switch (t.FullName.ToLower())
                        {
                            case "system.datetime":
                                sType = "date";
                                break;
                            case "system.decimal":
                                sType = "double";
                                break;
                            case "system.int32":
                                sType = "integer";
                                break;
                            default:
                                sType = sMemo;
                                break;
                        }

                        // Columns here are separated by "," with no space, unlike the AccessQuery
                        // version.
                        if (nFieldCount > 1)
                        {
                            s += ",";
                        }
                        s = s + "[" + sColName + "] " + sType;
                    }

                    s += ")";

                    statusDisplay.Add("Executing Query");
                    // The schema reader is closed before the same command is executed again for
                    // the full result.
                    schemaDataReader.Close();
                    DbDataReader rDataReader = cmdProc.ExecuteReader();
                    statusDisplay.Add("Query Executed");

                    /* Create Access DataBase */
                    if (!File.Exists(clsGlobal.PrependOutputFolder( sAccess)))
                    {
                        // A missing output file in the output folder is created as an empty Access
                        // database through an ADOX catalog.
                        statusDisplay.Add("Creating file: " + clsAuditQueries.sConnectionStringAccess + clsGlobal.PrependOutputFolder(sAccess));
                        CatalogClass cat = new CatalogClass();
                        cat.Create(clsAuditQueries.sConnectionStringAccess + clsGlobal.PrependOutputFolder(sAccess));
                        cat = null;
                        statusDisplay.Add("Created file...");
                    }

                    string accesspath = clsGlobal.PrependOutputFolder(sAccess);

                    OleDbConnection conAccess2 = null;
                    // clsGlobal.ConnectAccess assigns the connection through ref. The check after
                    // it rejects any connection that did not end up open.
                    clsGlobal.ConnectAccess(ref conAccess2, accesspath, clsGlobal.AccessConnectionType.Access);
                    if (conAccess2.State != ConnectionState.Open)
                    {
                        throw new Exception("Error - clsRun::OracleOrMSSQLQuery connection conAccess is not open");
                    }

                    // True means the table still has to be dropped and created. Without append it
                    // always stays true; in append mode it becomes false only when the existing
                    // table can be read.
                    bool isAccessTableCreated = true;
                    if (this.q.Append == "1")
                    {
                        // Check the table exists

                        isAccessTableCreated = false;
                        // A read of one row succeeds only if the table exists. In that case it is
                        // kept and rows are appended; if the read throws, the table is rebuilt.
                        string cmdtext = "select top 1 * from " + sTable;
                        OleDbCommand cmd = new OleDbCommand(cmdtext, conAccess2);
                        try
                        {
                            OleDbDataReader reader = cmd.ExecuteReader();
                            clsGlobal.CloseTableLoggedThread(ref reader);
                        }
                        catch (Exception x)
                        {
                            isAccessTableCreated = true;
                        }

                        cmd.Dispose();
                        cmd = null;
                    }

                    /* Open Access Connection */

                    OleDbConnection conAccessWrite = null;
                    // A second connection to the same file carries the write transaction;
                    // conAccess2 served only the existence check.
                    clsGlobal.ConnectAccess(ref conAccessWrite, accesspath, clsGlobal.AccessConnectionType.AccessWrite);
                    if (conAccessWrite.State != ConnectionState.Open)
                    {
                        throw new Exception("Error - clsRun::OracleOrMSSQLQuery connection conAccessWrite is not open");
                    }
                
                    //Create transaction for insert
                    OleDbTransaction transactionOLEDB = conAccessWrite.BeginTransaction();
                    // Becomes false once the transaction is rolled back or table creation fails,
                    // which stops the row loop and blocks the commit.
                    bool rowinsert = true;

                    statusDisplay.Add("Access IO started");

                    // Attempt to drop any existing table
                    if (isAccessTableCreated)
                    {
                        // Dropping a missing table throws; the empty catch lets creation continue
                        // either way.
                        try
                        {
                            OleDbCommand DropCommand = new OleDbCommand("DROP TABLE " + sTable, conAccessWrite, transactionOLEDB);
                            DropCommand.ExecuteNonQuery();
                        }
                        catch
                        {
                        }

                        // When clsGlobal.bDoNotCreateEmptyTable is set, no table is made here, so
                        // a result with no rows leaves no table. The table is then made on the
                        // first row by the block inside the loop.
                        if (!clsGlobal.bDoNotCreateEmptyTable)
                        {
                            // Create table
                            try
                            {
                                OleDbCommand createCommand = new OleDbCommand(s, conAccessWrite, transactionOLEDB);
                                createCommand.ExecuteNonQuery();
                                statusDisplay.Add("Access table created");

                            }
                            catch (OleDbException x)
                            {
                                /* should fail when table exist */
                                this.sError = x.Message;
                                this.sStatus = "Error";
                                statusDisplay.Add("Error creating Access table: " + x.Message + " (Error Code: " + x.ErrorCode + ")");
                                transactionOLEDB.Rollback();
                                rowinsert = false;
                            }
                        }
                    }
                    statusDisplay.Add("Reading/Writing query result");
                    while (!bStop && rowinsert != false && rDataReader.Read())
                    {

                        // isAccessTableCreated is still true on the first row whenever
                        // drop-and-create was chosen. So clsGlobal.CreateAccessTable runs on that
                        // row only, and the flag is then cleared.
                        if (isAccessTableCreated)
                        {
                            
                            try
                            {
                                clsGlobal.CreateAccessTable(conAccessWrite, transactionOLEDB, sTable, s);
                                statusDisplay.Add("Access table created");
                                isAccessTableCreated = false;

                            }
                            catch (Exception x)
                            {
                                // sError set here makes this row's insert be skipped, and
                                // rowinsert being false ends the loop and blocks the commit.
                                this.sError = x.Message;
                                this.sStatus = "Error";
                                statusDisplay.Add(sError);
                                rowinsert = false;
                            }
                        }
                        // The status is rewritten on every row and stays "Data being read" until
                        // RunQuery sets "Ran".
                        this.sStatus = "Data being read";
                        // .. insert data into access
                        int nFieldNumber = rDataReader.FieldCount;
                        nRowCount++;


                        // .. create insert statement
                        if (!bStop && string.IsNullOrEmpty(sError))
                        {
                            // .. Create insert statement --- USING [] is optional
                            string insert = "insert into " + sTable + " (";
                            for (int i = 0; i < nFieldNumber && !bStop; i++)
                            {
                                if (i > 0)
                                {
                                    insert += ",";
                                }
                                insert = insert + "[" + arrRepeat[i].ToString() + "]";
                            }

                            insert += ") values (";
                            ArrayList values = new ArrayList();
                            for (int i = 0; i < nFieldNumber && !bStop; i++)
                            {
                                if (i > 0)
                                {
                                    insert += ",";
                                }
                                insert += "?";
                                if (rDataReader.GetFieldType(i).ToString().ToLower() == "system.string")
                                {
                                    string sQuotes = rDataReader[i].ToString();

                                    // With reducedfetch, a value that is empty after trimming,
                                    // such as "   ", is written as "". Otherwise the text is
                                    // written unchanged, including a null converted to "".
                                    if (!this.reducedfetch || !String.IsNullOrEmpty(sQuotes.Trim()))
                                    {
                                        values.Add(sQuotes);
                                    }
                                    else {
                                        values.Add("");
                                    }
                                }
                                else if (rDataReader.GetFieldType(i).ToString().ToLower() == "system.datetime")
                                {
                                    // A null date converts to an empty string and is written as
                                    // DBNull.
                                    if (!string.IsNullOrEmpty(rDataReader[i].ToString()))
                                    {
                                        values.Add(rDataReader[i]);
                                    }
                                    else
                                    {
                                        values.Add(DBNull.Value);
                                    }
                                }
                                else  if (rDataReader.GetFieldType(i).ToString().ToLower() == "system.byte[]")
                                {
                                    // Binary columns are written as this fixed placeholder text
                                    // rather than their bytes.
                                    values.Add("BLOB data - not supported yet");
                                }
                                else
                                {
                                    // For other types, only an empty text form means null, so 0 is
                                    // kept and a null number becomes DBNull.
                                    string sData = rDataReader[i].ToString();
                                    if (string.IsNullOrEmpty(sData))
                                    {
                                        values.Add(DBNull.Value);
                                    }
                                    else
                                    {
                                        values.Add(rDataReader[i]);
                                    }
                                }
                            }

                            insert += ")";
                            if (!bStop)
                            {
                                try
                                {
                                    // .. execute insert
                                    OleDbCommand insertCommand = new OleDbCommand(insert, conAccessWrite, transactionOLEDB);
                                    foreach (object value in values)
                                    {
                                        AddInsertParameter(insertCommand, value);
                                    }
                                    insertCommand.ExecuteNonQuery();
                                }
                                catch (Exception x)
                                {
                                    // On any insert failure, the transaction is rolled back and
                                    // the write connection, reader and check connection are
                                    // closed. A ThreadAbortException is not wrapped, because the
                                    // runtime rethrows it when this catch ends and the abort
                                    // handler below records it.
                                    this.sStatus = "Error";
                                    statusDisplay.Add("\r\n" + sError);
                                    transactionOLEDB.Rollback();
                                    conAccessWrite.Close();
                                    rDataReader.Close();
                                    conAccess2.Close();
                                    rowinsert = false;
                                    if (!(x is ThreadAbortException))
                                    {
                                        // The message names the failing insert text. The general
                                        // catch below stores it in sError and returns false.
                                        this.sError = "Error inserting into Access: (message) " + x.Message + " ;... (insert) " + insert;
                                        throw new Exception(sError);
                                    }
                                }
                            }
                        }
                        if (!bStop)
                        {
                            // A progress line is written every 250 rows, at rows 250, 500 and so
                            // on.
                            if (nRowCount % 250 == 0)
                            {
                                statusDisplay.Add("Table " + sTable + ": row " + nRowCount);
                            }
                        }
                        bCreate = false;
                    }

                    // .. If stopped perform rollback
                    if (bStop && rowinsert)
                    {
                        // A stop rolls back every row copied so far, along with the drop and
                        // create issued in this transaction.
                        transactionOLEDB.Rollback();
                        rowinsert = false;
                    }

                    // .. Commit changes if successfull
                    if (string.IsNullOrEmpty(sError) && rowinsert)
                    {
                        // The commit happens only when no error is recorded; a stop leaves
                        // "Stopped" in sError, so a stopped copy is never committed.
                        transactionOLEDB.Commit();
                    }

                    rDataReader.Close();
                    conAccessWrite.Close();
                    conAccess2.Close();

                    // The file is compacted after every copy that was not stopped, including one
                    // whose insert failed and was rolled back.
                    if (!bStop)
                    {
                        TryCompact(clsGlobal.PrependOutputFolder( sAccess));
                    }

                }
            }
            catch (ThreadAbortException x)
            {
                // An abort leaves only its message; sStatus keeps its last value.
                this.sError = x.Message;
                return false;
            }
            catch (Exception x)
            {
                
                // The message and stack trace go to statusDisplay, and q.Error is appended after
                // them.
                statusDisplay.Add("Error: " + x.Message);
                statusDisplay.Add("Stacktrace: " + x.StackTrace);
                sError = x.Message;
                sStatus = "Error";
                statusDisplay.Add("\r\nError: " + q.Error);

                return false;
            }

            return true;

        } // end OracleOrMSSQLQuery

        /// <summary>
        /// Binds one value to the next "?" placeholder. A DateTime is bound as Date, and a decimal
        /// is converted to Double, so 12.5m becomes 12.5. An int, string or DBNull has its type
        /// inferred by AddWithValue. Anything else, such as a long, bool or double, is bound as its
        /// current-culture text; for example, a long 7 becomes "7".
        /// </summary>
        private static void AddInsertParameter(OleDbCommand command, object value)
        {
            if (value is DateTime)
            {
                command.Parameters.Add("?", OleDbType.Date).Value = value;
            }
            else if (value is decimal)
            {
                command.Parameters.Add("?", OleDbType.Double).Value = Convert.ToDouble(value);
            }
            else if (value is int || value is string || value is DBNull)
            {
                command.Parameters.AddWithValue("?", value);
            }
            else
            {
                command.Parameters.AddWithValue("?", Convert.ToString(value));
            }
        }

        /// <summary>
        /// Attempts the compaction up to five times and stops at the first success. Failures are
        /// ignored unless the query is named "compact" (any case), in which case the latest
        /// failure's message becomes sError.
        /// </summary>
        private void TryCompact(string accessdatabase)
        {
            // Trying to stop the mdb being locked after running on big database
            System.GC.Collect();
            // Only a completed Compact call sets this, which ends the retry loop early.
            bool bCompact = false;
            int compctr = 0;
            while (compctr < 5 && !bCompact)
            {
                try
                {
                    Compact(accessdatabase);
                    bCompact = true;
                }
                catch (Exception x)
                {
                    if (this.q.Name.ToLower() == "compact")
                    {
                        this.sError = "clsRun::TryCompact error - " + x.Message;
                    }
                }
                compctr++;
            }
        }

        /// <summary>
        /// Compacts through JRO's JetEngine, created late-bound from its type name, into a new file
        /// beside the original. It then replaces the original with the compacted copy and reports
        /// the sizes before and after to statusDisplay. If the type cannot be loaded, the call
        /// throws and TryCompact counts it as a failed attempt.
        /// </summary>
        private void Compact(string accessdatabase)
        {
            string sPath = Path.GetFullPath(accessdatabase);
            // The "N" format gives 32 hex digits without hyphens, so the temporary file is named
            // like 3f2a…c9.mdb in the same folder.
            string tempPath = Path.Combine(Path.GetDirectoryName(sPath), Guid.NewGuid().ToString("N") + ".mdb");

            using (FileStream fs = File.OpenRead(sPath))
            {
                statusDisplay.Add("size before compact (" + accessdatabase + "): " + fs.Length);
            }
            object jro = Activator.CreateInstance(Type.GetType("JRO.JetEngine, Jet"));
            object[] args = new object[] {   
                clsAuditQueries.sConnectionStringAccess + sPath,  
                clsAuditQueries.sConnectionStringAccess + tempPath   
            };

            jro.GetType().InvokeMember("CompactDatabase", BindingFlags.InvokeMethod, null, jro, args);

            // File.Move cannot overwrite an existing file, so the original is deleted before the
            // compacted copy takes its name.
            File.Delete(sPath);
            File.Move(tempPath, sPath);

            using (FileStream fs = File.OpenRead(sPath))
            {
                statusDisplay.Add("size after compact (" + accessdatabase + "): " + fs.Length);
            }

            // The COM engine object is released explicitly, not left for the garbage collector to
            // finalize.
            if (System.Runtime.InteropServices.Marshal.IsComObject(jro)) System.Runtime.InteropServices.Marshal.ReleaseComObject(jro);
            jro = null;
        }

        // Stop the query thread gracefully
        public void RequestStop()
        {
            // Only raises the flag; the running query sees it at its next column or row check.
            // Setting sError to "Stopped" keeps RunQuery from reporting "Ran" and blocks the
            // commit.
            bStop = true;
            sError = "Stopped";
        }
    }
}
