/*
 * Builds a report table in an Access database from a source table. It drops the old report table,
 * creates an empty copy of the source columns plus a status column and a line-number column, then
 * reads the filtered, sorted source rows and writes detail rows and subtotal rows in a single
 * pass. ReportGenerate sets the order of these steps, and the steps share one connection, one
 * transaction and the bTransaction flag. When a command on the shared connection fails, the step
 * rolls back, clears the flag and rethrows, and ReportGenerate puts the message in sError.
 * Subtotals work as a control break: each trigger keeps its current and previous value, and a
 * change in one trigger writes subtotal rows for it and every later trigger before the new record
 * is handled.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;

namespace ValteRen
{
    public class clsRunReports
    {
        public delegate void StatusHandler(string message);
        /// <summary>
        /// Raised through OnStatus, which does nothing when no handler is subscribed.
        /// </summary>
        public event StatusHandler Status;

        protected void OnStatus(string message)
        {
            if (Status != null)
            {
                Status(message);
            }
        }

        public ArrayList arraylistReports = new ArrayList();

        public clsReportList clsreportlist = new clsReportList();
        /// <summary>
        /// Cleared at the start of each ReportGenerate and set from the caught exception, so
        /// callers read this field instead of catching the exception themselves.
        /// </summary>
        public string sError = "";
        string sSummaryDetail = "Detail";
        string sSummaryGrandTotal = "Grand Total";
        string sSummarySubtotal = "Subtotal";
        /// <summary>
        /// A trigger whose field has this name (case-insensitive) reads no data column, so its
        /// value never changes and it never starts a break itself. It is written only when an
        /// earlier trigger changes, or on the final flush pass, where every trigger is written.
        /// </summary>
        string sFieldGrandTotal = "#grand_total#";
        ArrayList arraylistJoins = new ArrayList();

        /// <summary>
        /// Both names are added as columns of the report table: the row kind ("Detail" or the
        /// trigger's status) and a running line number.
        /// </summary>
        public const string sAggregateFlagField = "BeaconStatus";
        public const string sLineNumberField = "BeaconLineNumber";

        /// <summary>
        /// The connection and transaction are shared by every step of one report. bTransaction is
        /// true from BeginTransaction until the commit or the first rollback, and later steps check
        /// it so they skip work once the transaction has been rolled back.
        /// </summary>
        OleDbConnection con;
        OleDbTransaction trans;
        bool bTransaction = false;

        /// <summary>
        /// Reset for each report and raised before every detail or subtotal row is built, so rows
        /// are numbered 1, 2, 3 in the order they are written.
        /// </summary>
        int nLineNumber = 0;

        clsSummaryCountSpecificationList summarycountspecificationlist = new clsSummaryCountSpecificationList();

        /// <summary>
        /// Pairs the first column of each schema row, which in an ADO.NET schema table is the
        /// column name, lower-cased, with the reader's field type at the same ordinal. This assumes
        /// both readers describe the same columns in the same order.
        /// </summary>
        ArrayList FieldsAndTypes(OleDbDataReader schema, OleDbDataReader data)
        {
            ArrayList fieldsandtypes = new ArrayList();
            DataTable table = schema.GetSchemaTable();
            int x = 0;
            foreach (DataRow row in table.Rows)
            {
                clsField field = new clsField();
                field.sName = row[0].ToString().ToLower();
                field.typeData = data.GetFieldType(x);
                x++;

                fieldsandtypes.Add(field);
            }
            return fieldsandtypes;
        }

        /// <summary>
        /// The order of steps matters. The drop runs first so that SELECT INTO can create the table
        /// again. The connection opens before the table is created. The aggregate structure is
        /// built before any row is read, and the line counter is reset before the body is written.
        /// The commit happens only if no step has rolled back, and exceptions end here rather than
        /// reaching the caller.
        /// </summary>
        public void ReportGenerate(clsReport s)
        {
            sError = "";

            try
            {
                clsAggregate aggregator = new clsAggregate();

                // Uses its own connection and transaction, finished before the shared connection
                // opens, so a report table that does not exist yet does not stop the report.
                DropTable(s.ReportTable, s);

                OpenReportSourceTable(s);
                CreateReportOutputTable(s);

                CreateAggregateStructure(s, aggregator);

                OleDbDataReader datareader = SortReportSourceTable(s);

                nLineNumber = 0;
                GenerateReportBody(s, aggregator, datareader);

                if (bTransaction)
                {
                    trans.Commit();
                }
                con.Close();
            }
            catch (Exception e)
            {
                sError = "clsRunReports::ReportGenerate - Error: " + e.Message;
            }
        }

        /// <summary>
        /// Compares case-insensitively against every trigger's field. Fields that match are copied
        /// into subtotal rows instead of being counted.
        /// </summary>
        bool TriggerFieldName(clsReport s, string field)
        {
            foreach (clsTrigger trigger in s.Trigger)
            {
                if (field.ToLower() == trigger.TriggerField.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        void OpenReportSourceTable(clsReport s)
        {
            try
            {
                // The connection string is the Access prefix followed by the database file inside
                // the output folder. DropTable builds the same path.
                con =
                    new OleDbConnection(clsAuditQueries.sConnectionStringAccess +
                                        clsGlobal.PrependFolder(clsUtility.getFileOutputLocation(), s.Database));
                con.Open();
                trans = con.BeginTransaction();
                bTransaction = true;
            }
            catch (Exception exception)
            {
                bTransaction = false;
                trans.Rollback();
                throw exception;
            }
        }

        void CreateReportOutputTable(clsReport s)
        {
            string sql;
            OleDbCommand com;

            if (bTransaction)
            {
                try
                {
                    // "where 0 = 1" selects no rows, so SELECT INTO creates the report table with
                    // the source table's columns and no data.
                    sql = "select * into [" + s.ReportTable + "] from [" + s.SourceTable + "] where 0 = 1";
                    com = new OleDbCommand(sql, con, trans);
                    com.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    bTransaction = false;
                    trans.Rollback();
                    throw exception;
                }
            }

            if (bTransaction)
            {
                try
                {
                    sql = "alter table [" + s.ReportTable + "] add column [" + sAggregateFlagField + "] text(255)";
                    com = new OleDbCommand(sql, con, trans);
                    com.ExecuteNonQuery();

                    sql = "alter table [" + s.ReportTable + "] add column [" + sLineNumberField + "] integer";
                    com = new OleDbCommand(sql, con, trans);
                    com.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    bTransaction = false;
                    trans.Rollback();
                    throw exception;
                }
            }
        }

        void DropTable(string table, clsReport s)
        {
            try
            {
                GC.Collect();

                OleDbConnection con2 =
                    new OleDbConnection(clsAuditQueries.sConnectionStringAccess +
                                        clsGlobal.PrependFolder(clsUtility.getFileOutputLocation(), s.Database));
                con2.Open();
                OleDbTransaction trans2 = con2.BeginTransaction();

                try
                {
                    // If the drop fails, for example because the table does not exist, it is
                    // rolled back and ignored. Only errors from opening the connection or starting
                    // its transaction reach the outer catch.
                    string sql = "drop table [" + table + "]";
                    var com = new OleDbCommand(sql, con2, trans2);
                    com.ExecuteNonQuery();
                    trans2.Commit();
                }
                catch
                {
                    trans2.Rollback();
                }
                finally
                {
                    con2.Close();
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Detects a leading "where" case-insensitively after trimming and hands the trimmed text
        /// to clsGlobal.Mid. Any other condition is returned unchanged and untrimmed. The condition
        /// must not be null.
        /// </summary>
        string RemoveWhere(string condition)
        {
            if (String.Compare(clsGlobal.Left(condition.Trim().ToLower(), 5), "where") == 0)
            {
                return clsGlobal.Mid(condition.Trim(), 6);
            }
            return condition;
        }

        // This function selects a merged data table as a function of the user-selected join conditions.
        OleDbDataReader SortReportSourceTable(clsReport s)
        {
            try
            {
                // The filter is appended after "where 1 = 1" with " and ", so an empty filter
                // leaves only "where 1 = 1". A Filter of "x > 2" gives "... where 1 = 1 and x >
                // 2".
                string filter = RemoveWhere(s.Filter).Trim();

                if (!String.IsNullOrEmpty(filter))
                {
                    filter = " and " + filter;
                }

                string sql = "select * from [" + s.SourceTable + "] where 1 = 1" + filter;
                string sort = "";
                string comma = "";

                foreach (clsSpecificationSortField field in s.SortField)
                {
                    // A sort field is used when Enabled is empty or "y" in any case. For fields A
                    // ("Y"), B ("n") and C ("") the result is " order by [A],[C]". The break logic
                    // compares each record only with the one before it, so the sort is what puts
                    // equal trigger values next to each other.
                    if (!String.IsNullOrEmpty(field.Enabled) && field.Enabled.ToLower() != "y")
                    {
                        continue;
                    }

                    sort = sort + comma + "[" + field.Field + "]";
                    if (String.IsNullOrEmpty(comma))
                    {
                        comma = ",";
                    }
                }

                if (!String.IsNullOrEmpty(sort))
                {
                    sort = " order by " + sort;
                }

                sql += sort;
                OleDbCommand com = new OleDbCommand(sql, con, trans);
                var datareader = com.ExecuteReader();

                return datareader;
            }
            catch (Exception exception)
            {
                // Rolls back only if the transaction is still live, then rethrows.
                if (bTransaction)
                {
                    bTransaction = false;
                    trans.Rollback();
                }
                throw exception;
            }
        }

        // Create a ClsAggregator structure for storing report aggregation fields.
        void CreateAggregateStructure(clsReport s, clsAggregate aggregator)
        {
            // Makes one triggered aggregate per trigger, in the report's order, so index x here
            // matches s.Trigger[x]. GenerateReportSubtotalBlock relies on this when it checks
            // Enabled. Each aggregate holds the trigger's fields with counters starting at zero.
            foreach (clsTrigger clstrigger in s.Trigger)
            {
                clsTriggeredAggregate triggeraggregator = new clsTriggeredAggregate();

                triggeraggregator.arraylistAggregateFields = new ArrayList();

                triggeraggregator.sFieldName = clstrigger.TriggerField;
                triggeraggregator.sStatus = clstrigger.Status;
                foreach (clsSpecificationField specificationfield in clstrigger.Field)
                {
                    clsAggregateField aggregatorfield = new clsAggregateField();

                    aggregatorfield.sField = specificationfield.Field;
                    aggregatorfield.nAggregatedValue = 0;
                    triggeraggregator.arraylistAggregateFields.Add(aggregatorfield);
                }
                aggregator.arraylistTriggers.Add(triggeraggregator);
            }
        }

        void GenerateReportBody(clsReport s, clsAggregate aggregator, OleDbDataReader data)
        {
            // Runs once per record and then one more time with a null reader. On that last pass
            // CheckForTriggering fires every trigger, so the final subtotals are written, while
            // the detail and counting steps return early. For each record, the subtotals for the
            // previous group are written first, then the detail row, then the counters take in
            // this record. For trigger values A, A, B: the third record writes the A subtotal
            // covering two records, then B's detail, and the flush writes B's subtotal. An empty
            // source never enters the loop, so it writes no subtotal rows.
            bool more = data.Read();
            bool flushing = false; // Was the last record read before EOF?
            while ((more) || (flushing))
            {
                ArrayList sqlinserts = GenerateReportSubtotal(s, aggregator, data);
                InsertSubtotals(sqlinserts);
                InsertDataRecord(s, aggregator, data);
                UpdateSubtotals(s, aggregator, data);

                if (!flushing)
                {
                    more = data.Read();
                    if (!more)
                    {
                        data.Close();
                        data = null;
                        flushing = true;
                    }
                }
                else
                {
                    flushing = false;
                }
            }
        }

        // Push data values into the triggering deque.
        ArrayList GenerateReportSubtotal(clsReport s, clsAggregate aggregator, OleDbDataReader data)
        {
            PushTriggerValuesToPrevious(
                data, aggregator);

            int nChangedTrigger = CheckForTriggering(data, aggregator);

            aggregator.bFirstRecord = false;

            return GenerateReportSubtotalBlock(s, data, aggregator, nChangedTrigger);
        }

        void PushTriggerValuesToPrevious(OleDbDataReader data, clsAggregate aggregator)
        {
            int n = -1;
            for (int x = 0; x < aggregator.arraylistTriggers.Count; x++)
            {
                var triggeraggregator = (clsTriggeredAggregate) aggregator.arraylistTriggers[x];
                // The shift happens before the new value is read, so the comparison is always
                // between the last record and this one. A DBNull leaves sTrigger as it was, so a
                // null value counts as equal to the previous record's value.
                if (!aggregator.bFirstRecord)
                {
                    triggeraggregator.sPreviousTrigger = triggeraggregator.sTrigger;
                }
                if ((data != null) && (triggeraggregator.sFieldName.ToLower() != sFieldGrandTotal.ToLower()) &&
                    !(data[triggeraggregator.sFieldName] is DBNull))
                {
                    triggeraggregator.sTrigger = data[triggeraggregator.sFieldName].ToString();
                }
            }
        }

        /// <summary>
        /// Returns the index of the first, outermost trigger whose value changed, or -1 if none
        /// changed. With triggers [Region, City], a City change alone gives 1 and a Region change
        /// gives 0. A null reader gives 0, which flushes every trigger.
        /// </summary>
        int CheckForTriggering(OleDbDataReader data, clsAggregate aggregator)
        {
            int nChangedTrigger = -1;
            int xTrigger = 0;
            if (data != null)
            {
                while (xTrigger < aggregator.arraylistTriggers.Count)
                {
                    var triggeraggregator = (clsTriggeredAggregate) aggregator.arraylistTriggers[xTrigger];
                    if ((!aggregator.bFirstRecord) && (triggeraggregator.sPreviousTrigger != triggeraggregator.sTrigger))
                    {
                        nChangedTrigger = xTrigger;
                        break;
                    }
                    xTrigger++;
                }
            }
            else
            {
                nChangedTrigger = 0;
            }

            return nChangedTrigger;
        }

        // This function produces subtotals for the report. The accompanying SQL is returned in an ArrayList for batch execution later.
        ArrayList GenerateReportSubtotalBlock(clsReport s, OleDbDataReader data, clsAggregate aggregator,
                                              int nChangedTrigger)
        {
            ArrayList sqlinserts = null;

            if (nChangedTrigger >= 0)
            {
                sqlinserts = new ArrayList();
                for (int x = aggregator.arraylistTriggers.Count - 1; x >= nChangedTrigger; x--)
                {
                    var triggeraggregator = (clsTriggeredAggregate) aggregator.arraylistTriggers[x];

                    string sql = "insert into [" + s.ReportTable + "] (";
                    string comma = "";
                    for (int y = 0; y < triggeraggregator.arraylistAggregateFields.Count; y++)
                    {
                        sql = sql + comma + "[" +
                              ((clsAggregateField) triggeraggregator.arraylistAggregateFields[y]).sField + "]";
                        if (String.IsNullOrEmpty(comma))
                        {
                            comma = ",";
                        }
                    }
                    sql = sql + comma + sAggregateFlagField;
                    sql += ",[" + sLineNumberField + "]";
                    sql += ") values (";

                    comma = "";
                    for (int y = 0; y < triggeraggregator.arraylistAggregateFields.Count; y++)
                    {
                        clsAggregateField field = ((clsAggregateField) triggeraggregator.arraylistAggregateFields[y]);
                        bool trip = false;
                        // A field that is the trigger field of a later, inner trigger is written
                        // as an empty string. For example, a Region subtotal leaves the City
                        // column blank when City is an inner trigger.
                        for (int z = x + 1; z < aggregator.arraylistTriggers.Count; z++)
                        {
                            var triggeraggregator2 = (clsTriggeredAggregate) aggregator.arraylistTriggers[z];
                            if (field.sField.ToLower() == triggeraggregator2.sFieldName.ToLower())
                            {
                                trip = true;
                                break;
                            }
                        }

                        if (!trip)
                        {
                            sql = sql + comma + "'" + clsGlobal.Quote(field.sAggregatedValue) + "'";
                        }
                        else
                        {
                            sql = sql + comma + "''";
                        }
                        // Counters are reset for every trigger written here, so the next group
                        // starts from zero. The reset happens even when the trigger is disabled
                        // and its insert is dropped.
                        field.nAggregatedValue = 0;
                        field.sAggregatedValue = "0";
                        if (String.IsNullOrEmpty(comma))
                        {
                            comma = ",";
                        }
                    }

                    sql = sql + comma + "'" + clsGlobal.Quote(triggeraggregator.sStatus) + "'";

                    // The counter also advances for disabled triggers and for grand totals that
                    // use a fixed number, so the numbering can skip values.
                    nLineNumber++;
                    // For a trigger whose status is "grandtotal" (any case), a non-empty
                    // GrandTotalLineNumber is placed into the SQL as written in place of the
                    // running number.
                    if (triggeraggregator.sStatus.ToLower() == "grandtotal" &&
                        !String.IsNullOrEmpty(s.GrandTotalLineNumber))
                    {
                        sql = sql + "," + s.GrandTotalLineNumber;
                    }
                    else
                    {
                        sql = sql + "," + nLineNumber.ToString();
                    }

                    sql += ")";

                    // An empty Enabled or "y" keeps the insert. Otherwise the SQL is built but not
                    // queued.
                    if (String.IsNullOrEmpty(s.Trigger[x].Enabled) || s.Trigger[x].Enabled.ToLower() == "y")
                    {
                        sqlinserts.Add(sql);
                    }
                }
            }

            return sqlinserts;
        }

        /// <summary>
        /// A null list, meaning no break, does nothing. The first insert that fails rolls back and
        /// rethrows, and the inserts after it are not run.
        /// </summary>
        void InsertSubtotals(ArrayList sqlinserts)
        {
            int n = 0;
            while ((sqlinserts != null) && (n < sqlinserts.Count))
            {
                try
                {
                    OleDbCommand com = new OleDbCommand((string) sqlinserts[n], con, trans);
                    com.ExecuteNonQuery();
                }
                catch
                {
                    trans.Rollback();
                    bTransaction = false;
                    throw;
                }
                n++;
            }
        }

        void InsertDataRecord(clsReport s, clsAggregate aggregator, OleDbDataReader data)
        {
            if (data == null)
            {
                return;
            }

            // Detail rows are written only when DetailedReport is "TRUE" in any case. The column
            // list comes from the first trigger's aggregated fields, so there must be at least one
            // trigger and only those columns are filled.
            if ((bTransaction) && (s.DetailedReport.ToUpper() == "TRUE"))
            {
                string sql = "insert into [" + s.ReportTable + "] (";
                string comma = "";

                string values = "(";
                //append the data reader 
                for (int y = 0; y < ((clsTriggeredAggregate) aggregator.arraylistTriggers[0]).arraylistAggregateFields.Count; y++)
                {
                    string sField = ((clsAggregateField) ((clsTriggeredAggregate) aggregator.arraylistTriggers[0]).arraylistAggregateFields[y]).sField;
                    try
                    {
                        sql = sql + comma + "[" + sField + "]";
                        string sValue = clsGlobal.Quote(data[sField].ToString());
                        values = values + comma + "'" + clsGlobal.Quote(data[sField].ToString()) + "'";
                        if (String.IsNullOrEmpty(comma))
                        {
                            comma = ",";
                        }
                    }
                    catch (IndexOutOfRangeException)
                    {
                        var exception = new Exception("Column " + sField + " is not present in the data table.");
                        throw exception;
                    }
                }

                sql = sql + comma + "[" + sAggregateFlagField + "]";
                values = values + comma + "'" + clsGlobal.Quote(sSummaryDetail) + "'";
                comma = ",";

                sql = sql + comma + "[" + sLineNumberField + "]";
                nLineNumber++;
                values = values + comma + nLineNumber.ToString();
                values += ")";
                sql = sql + ") values " + values;

                if (values != "()")
                {
                    try
                    {
                        OleDbCommand com = new OleDbCommand(sql, con, trans);
                        com.ExecuteNonQuery();
                    }
                    catch
                    {
                        trans.Rollback();
                        bTransaction = false;
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the current record into every field of every trigger, using the same count handling
        /// for all of them. Returns early on the flush pass.
        /// </summary>
        void UpdateSubtotals(clsReport s, clsAggregate aggregator, OleDbDataReader data)
        {
            if (data == null)
            {
                return;
            }
            string sAggregationFunction = "Count";
            for (int x = 0; x < aggregator.arraylistTriggers.Count; x++)
            {
                var triggeraggregator = (clsTriggeredAggregate) aggregator.arraylistTriggers[x];
                for (int y = 0; y < triggeraggregator.arraylistAggregateFields.Count; y++)
                {
                    var field = (clsAggregateField) triggeraggregator.arraylistAggregateFields[y];
                    AggregateFunctionHandler(s, data, sAggregationFunction, ref field);
                }
            }
        }

        /// <summary>
        /// Trigger fields store the current record's text. Subtotals are written before the next
        /// record is added, so a subtotal row shows the last key of its group. All other fields
        /// accumulate through AggregateCount.
        /// </summary>
        void AggregateFunctionHandler(clsReport s, OleDbDataReader data, string function, ref clsAggregateField aggregatefield)
        {
            if (TriggerFieldName(s, aggregatefield.sField))
            {
                string str = AggregateCopyField(data, aggregatefield.sField);
                aggregatefield.sAggregatedValue = str;
            }
            else
            {
                decimal count = AggregateCount(data, aggregatefield.sField, "Y", aggregatefield.nAggregatedValue);
                aggregatefield.nAggregatedValue = count;
                aggregatefield.sAggregatedValue = count.ToString();
            }
        }

        /// <summary>
        /// "Y" in any case adds 1, numeric text (current culture) adds its value, and anything else
        /// adds nothing. Starting from 0, the values "y", "2.5" and "abc" give 1, then 3.5, then
        /// 3.5.
        /// </summary>
        decimal AggregateCount(OleDbDataReader data, string field, string compare, decimal previouscount)
        {
            string sValue = data[field].ToString();
            if (sValue.ToUpper() == compare.ToUpper())
            {
                return previouscount + 1;
            }

            decimal decTry = 0;
            if (decimal.TryParse(sValue, out decTry))
            {
                return previouscount + decTry;
            }

            return previouscount;
        }

        string AggregateCopyField(OleDbDataReader data, string field)
        {
            return data[field].ToString();
        }

        /// <summary>
        /// Passes the unknown node's name and text to Status handlers.
        /// </summary>
        void XmlSerializer_UnknownNode(object sender, System.Xml.Serialization.XmlNodeEventArgs e)
        {
            OnStatus("Serializer sees unknown node" + e.Name + "," + e.Text);
        }

        void XmlSerializer_UnknownAttribute(object sender, System.Xml.Serialization.XmlAttributeEventArgs e)
        {
            System.Xml.XmlAttribute attr = e.Attr;
            OnStatus("Serializer sees unknown attribute" + attr.Name + "," + attr.Value);
        }
    }
}
