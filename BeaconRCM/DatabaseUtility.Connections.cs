/*
 * Manages shared Oracle and SQL Server connections to the RCM and MELRADEX databases and runs
 * queries on them. A ConnectTo method reuses a static connection, reopening it when it is null,
 * closed or broken, and increments a holder count. Callers pass that connection to ExecuteQuery or
 * ExecuteNonQuery and release it through the matching NormallyClose method, which closes it only
 * when the count is one or less. ConnectNew methods open a private connection instead. The query
 * runners wrap failures with the query text and share one counter that forces periodic garbage
 * collection. Availability checks and a parse dispatcher build on these.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Collections;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace BeaconRCM
{
	public partial class DatabaseUtility
	{
		///<summary>
		/// Determines if the passed Tag's TagName value is available for use
		/// (checks to see if there are any existing tags in the database that 
		/// could conflict with the Tag's TagName).
		/// Throws an exception if an error occurs.
		/// </summary>
		static public bool TagNameIsAvailable(Tag tag)
		{
			// Matches a row only when all 18 columns equal the tag's values. Each column name is
			// the enum member's name via ToString, and DbStringSelect with RCM_Make supplies the
			// comparison text for each value.
			string query = "SELECT * FROM tag WHERE " + 
                DatabaseUtilityConstant.TagTableColumnNameRCM.Area.ToString() + DbStringSelect(tag.AreaName,RCM_Make) + " AND " + 
                DatabaseUtilityConstant.TagTableColumnNameRCM.Cmpnt_Num.ToString() + DbStringSelect(tag.ComponentNumber,RCM_Make) + " AND " + 
                DatabaseUtilityConstant.TagTableColumnNameRCM.Component_Prefix.ToString() + DbStringSelect(tag.ComponentPrefix,RCM_Make) + " AND " + 
                DatabaseUtilityConstant.TagTableColumnNameRCM.Cmpnt_Suff.ToString() + DbStringSelect(tag.ComponentSuffix,RCM_Make) + " AND " + 
                DatabaseUtilityConstant.TagTableColumnNameRCM.Equipment.ToString() + DbStringSelect(tag.Equipment,RCM_Make) + " AND " + 
                DatabaseUtilityConstant.TagTableColumnNameRCM.Free_Segment.ToString() + DbStringSelect(tag.FreeSegment,RCM_Make) + " AND " + 
                DatabaseUtilityConstant.TagTableColumnNameRCM.Inst_Type_Name.ToString() + DbStringSelect(tag.InstrumentType,RCM_Make) + " AND " + 
                DatabaseUtilityConstant.TagTableColumnNameRCM.Line.ToString() + DbStringSelect(tag.Line,RCM_Make) + " AND " + 
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Function.ToString() + DbStringSelect(tag.LoopFunction,RCM_Make) + " AND " + 
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Measured_Var.ToString() + DbStringSelect(tag.LoopMeasuredVar,RCM_Make) + " AND " + 
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Number.ToString() + DbStringSelect(tag.LoopNumber,RCM_Make) + " AND " + 
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Parameter_Area.ToString() + DbStringSelect(tag.LoopParameterArea,RCM_Make) + " AND " + 
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Suffix.ToString() + DbStringSelect(tag.LoopSuffix,RCM_Make) + " AND " + 
                DatabaseUtilityConstant.TagTableColumnNameRCM.PID.ToString() + DbStringSelect(tag.PID,RCM_Make) + " AND " + 
                DatabaseUtilityConstant.TagTableColumnNameRCM.Plant_Name.ToString() + DbStringSelect(tag.PlantName,RCM_Make) + " AND " + 
                DatabaseUtilityConstant.TagTableColumnNameRCM.Tag_Number.ToString() + DbStringSelect(tag.TagNumber,RCM_Make) + " AND " + 
                DatabaseUtilityConstant.TagTableColumnNameRCM.Unit.ToString() + DbStringSelect(tag.UnitNumber,RCM_Make) + " AND " + 
                DatabaseUtilityConstant.TagTableColumnNameRCM.Unit_Name.ToString() + DbStringSelect(tag.UnitName,RCM_Make);

			// ConnectToRCM hands back the shared RCM connection and raises
			// rcmConnectionHolderCount.
			OracleConnection connection = ConnectToRCM();
			OracleDataReader reader = ExecuteQuery(query, connection);

			bool available = true;
            // Any row means an existing tag already has every one of these segments, so the name
            // is taken; an empty result keeps it available.
            if (reader.HasRows)
            {
                available = false;
            }
			reader.Close();

			return available;
		}

		///<summary>
		///	It is valid if the last char is not a number.
		///	If the first char is a not number, the last char should be
		///	a number.
		///</summary>
		static public bool RevisionIsValid(string revisionName)
		{
			bool valid = true;
			int num = 0, let = 0;

			// A null name throws at ToCharArray.
			char[] chars = revisionName.ToCharArray();
			// Counts leading digits only. Scanning stops at the first non-digit, so every
			// character after it counts toward let.
			while (num < chars.Length && char.IsNumber(chars[num]))
			{
				num++;
			}
			let = chars.Length - num;

			// Traces: "12" gives num 2, let 0 and is valid. "12A" gives let 1 with a letter last
			// and is valid, and "A" gives num 0, let 1 and is valid. "" and "AB" fail on num 0.
			// "1A2" gives let 2 and fails. "12-" fails because '-' is not a letter.
			if (num==0 && let!=1)
			{
				valid = false;
			}
			else if (let>1)
			{
				valid = false;
			}
			else if (let==1)
			{
				if (!char.IsLetter(chars[chars.Length-1]))
				{
					valid = false;
				}
			}

			return valid;
		}

		///<summary>
		/// Determines if the passed LoopRevision's revision number value is 
		/// available for use with the loop referenced by its LoopID 
		/// (checks to see if there are any existing loop revisions in the database 
		/// that could conflict with the tagRevision's revision number).
		///</summary>

		//throws Exception
		static public bool LoopRevisionIsAvailable(string revisionNumber, int loopID)
		{
			bool available = true;

			OracleConnection connection = null;
			try
			{
				// ConnectToRCM runs first, so missing RCM connection information raises its
				// exception, which the outer catch then wraps.
				connection = ConnectToRCM();
				ArrayList loopRevisions = GetLoopRevisions(loopID);

				// check revisions in this database
				foreach (LoopRevision loopRevision in loopRevisions)
				{
					// Equals is ordinal and case-sensitive, so "1a" and "1A" count as different
					// revisions. A null RevisionNumber on a stored revision throws into the outer
					// catch.
					if (loopRevision.RevisionNumber.Equals(revisionNumber))
					{
						available = false;
						break;
					}
				}

				connection = null;
				// The MELRADEX interface is queried only when the local check found no clash, so a
				// local duplicate skips the second lookup.
				if (available)
				{
					try
					{
						ArrayList HDBLoopRevisions = MELRADEXDatabaseInterface.GetLoopRevisions(loopID);

						// now check revisions in the HDB database
						foreach (LoopRevision hdbLoopRevision in HDBLoopRevisions)
						{
							if (hdbLoopRevision.RevisionNumber.Equals(revisionNumber))
							{
								available = false;
								break;
							}
						}
					}
					catch (Exception)
					{
						// a failing HDB lookup leaves the revision number available
					}
				}
			}
			catch (Exception e)
			{
                // Any failure outside the inner catch becomes a plain Exception whose message
                // embeds the original message and stack trace. This includes failures from
                // ConnectToRCM or GetLoopRevisions. The original exception is not attached as
                // InnerException.
                throw new Exception("DatabaseUtility::LoopRevisionIsAvailable - Error:  " + e.Message + " trace: " + e.StackTrace);
			}

			return available;
		}

		///<summary>
		/// Determines if the passed TagRevision's revision number value is 
		/// available for use with the tag referenced by its TagID 
		/// (checks to see if there are any existing tag revisions in the database 
		/// that could conflict with the tagRevision's revision number).
		///</summary>
		//throws Exception
		static public bool TagRevisionIsAvailable(string revisionNumber, int tagID)
		{
			bool available = true;

			OracleConnection connection = null;
			try
			{
				// Uses the same two-stage check as LoopRevisionIsAvailable: local tag revisions
				// first, then MELRADEXDatabaseInterface only when no local match was found.
				connection = ConnectToRCM();
				ArrayList tagRevisions = GetTagRevisions(tagID);

				// check revisions in this database
				foreach (TagRevision tagRevision in tagRevisions)
				{
                    // Ordinal, case-sensitive comparison, as in the loop version.
                    if (tagRevision.RevisionNumber.Equals(revisionNumber))
					{
						available = false;
						break;
					}
				}

				connection = null;
				if (available)
				{
					try
					{
						ArrayList HDBTagRevisions = MELRADEXDatabaseInterface.GetTagRevisions(tagID);

						// now check revisions in the HDB database
						foreach (TagRevision hdbTagRevision in HDBTagRevisions)
						{
							if (hdbTagRevision.RevisionNumber.Equals(revisionNumber))
							{
								available = false;
								break;
							}
						}
					}
					catch (Exception)
					{
						// a failing HDB lookup leaves the revision number available
					}
				}
			}
			catch (Exception e)
			{
                // Wraps failures the same way, with this method's name in the message.
                throw new Exception("DatabaseUtility::TagRevisionIsAvailable - Error:  " + e.Message + " trace: " + e.StackTrace);

			}

			return available;
		}

		static public void SetIgnoreLoop(int loopID, int value)
		{
			// Read-modify-write: GetLoop, set IgnoreAudit, then UpdateLoop with the whole object.
			// The two calls are not joined in a transaction here.
			Loop loop = GetLoop(loopID);
			loop.IgnoreAudit = value;
			UpdateLoop(loop);
		}

		static public void SetIgnoreLoopRevision(int loopID, bool value)
		{
            // Every call throws, whatever the arguments; the same holds for
            // SetIgnoreLoopNonMerged.
            throw new Exception("Deprecated");
		}

		static public void SetIgnoreLoopNonMerged(int loopID, bool value)
		{
            throw new Exception("Deprecated");
		}

		static public void SetIgnoreTag(int tagID, int value)
		{
			// Same read-modify-write pattern as SetIgnoreLoop, through GetTag and UpdateTag.
			Tag tag = GetTag(tagID);
			tag.IgnoreAudit = value;
			UpdateTag(tag);
		}

        public static string AugmentSqlServerConnectionStringForMultipleResultsets(string connectionstring)
        {
            // Null or empty input returns an empty string rather than null.
            if(string.IsNullOrEmpty(connectionstring))
            {
                return "";
            }

            string sqlconnectionstring = connectionstring;

            // The search compares the upper-cased input with SQLSERVER_MULTIPLERESULTSETS as
            // written. A match returns the input unchanged, so the setting is not added twice.
            if(!(sqlconnectionstring.ToUpper().Contains(SQLSERVER_MULTIPLERESULTSETS)))
            {
                //Add the segment too the connection string
                if(!sqlconnectionstring.Trim().EndsWith(";"))
                {
                    // Trimming happens only when a separator is needed. "Data Source=x " becomes
                    // "Data Source=x;", while "Data Source=x; " already ends in a semicolon after
                    // trimming and keeps its trailing space.
                    sqlconnectionstring = sqlconnectionstring.Trim() + ";";
                }

                // The constant and " = True" are appended with no trailing semicolon. For example,
                // "User ID=u;Data Source=x" ends up as "User ID=u;Data Source=x;" followed by the
                // constant and " = True".
                sqlconnectionstring += SQLSERVER_MULTIPLERESULTSETS + " = True";
            }

            return sqlconnectionstring;
        }

		///<summary>
		/// This method connects to the database and instantiates the connection 
		/// variable.
		///</summary>
		//throws Exception
		static public OracleConnection Connect(string username, string password, string dataSource)
		{
			// Builds a string such as "User ID=u;Password=p;Data Source=d" and opens it at once.
			// The returned connection is tracked by no holder count, so the caller must close it.
			string connString = "User ID=" + username + ";Password=" + password + ";Data Source=" + dataSource;
			OracleConnection connection;
			connection = new OracleConnection(connString);
			connection.Open();
			return connection;
		}

        //Connect to SQL SERVER
        public static System.Data.SqlClient.SqlConnection Connect_SqlServer(string username, string password, string dataSource)
        {
            string sqlconnectionstring = "User ID=" + username + ";Password=" + password + ";Data Source=" + dataSource;
            // Uses the same string shape as Connect, passed through
            // AugmentSqlServerConnectionStringForMultipleResultsets before opening. The caller
            // owns the open connection.
            sqlconnectionstring = AugmentSqlServerConnectionStringForMultipleResultsets(sqlconnectionstring);
            System.Data.SqlClient.SqlConnection connection;

            connection = new System.Data.SqlClient.SqlConnection(sqlconnectionstring);
            connection.Open();
            return connection;
        }

        //check the project name and project id should match else, update it with the current id
        public static void CheckProjectIDs() {
            TagCheckerTool.BeaconLogger.post("Checking and updating project id");
            // The shared RCM connection serves both the reads and the updates.
            OracleConnection conn = ConnectToRCM();
            string[] tableNames = new string[] { "loop", "loop_revision","strip_revision","tag_revision" };
            foreach(string table in tableNames)
            {
                // The inner join keeps only rows whose eng_proj_id equals some project_name; rows
                // matching no project_name are not touched.
                string query = "SELECT t.*, p.project_information_id FROM " + table + " t " +
                    "INNER JOIN project_information p ON t.eng_proj_id = p.project_name";
                string idfield = string.Empty;
                // Rows in the loop table are keyed by loop_id; rows in the three revision tables
                // are keyed by revision_id.
                if(table.Equals("loop")) {
                    idfield = "loop_id";
                }else{
                    idfield = "revision_id";
                }
                OracleDataReader reader = ExecuteQuery(query, conn);
                while(reader.Read()) {
                    // Each joined row gets its own parameterized UPDATE, run on the same
                    // connection while the reader is still open. It replaces eng_proj_id with
                    // project_information_id converted to text.
                    query = "UPDATE " + table + " SET eng_proj_id = :projectId WHERE " + idfield + " = :id";
                    using (OracleCommand command = new OracleCommand(query, conn))
                    {
                        command.Parameters.AddWithValue("projectId", reader["project_information_id"].ToString());
                        command.Parameters.AddWithValue("id", reader[idfield]);
                        command.ExecuteNonQuery();
                    }
                }
                reader.Close();
            }
        }

		static private bool FieldExists(OracleDataReader reader, string fieldName)
		{
			// Compares column names ignoring case under invariant culture rules; a reader with no
			// columns returns false.
			for (int i = 0; i < reader.FieldCount; i++)
			{
				if (reader.GetName(i).Equals(fieldName, StringComparison.InvariantCultureIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		public static OracleConnection ConnectToRCM()
		{
			return ConnectToRCM(false);
		}

		///<summary>
		/// Connects to the RCM database with the current RCM database connection info
		/// </summary>
		public static OracleConnection ConnectToRCM(bool refresh)
		{
			// refresh is only passed through to ConfigurationUtility. A null result throws before
			// any counter changes.
			DatabaseConnectionInformation connectionInfo = ConfigurationUtility.GetRCMDatabaseConnectionInfo(refresh);

			if (connectionInfo == null)
			{
				throw(new Exception("DatabaseUtility::ConnectToRCM() - current RCM database connection information "
					+ "(DatabaseUtility.CurrRCMConnectionInfo) is not set."));
			}

			// RCMConnectionCount counts calls since the last reconnect: a call that opens a new
			// connection leaves it at 0, and each later reuse adds 1. ConnectToRCM_SqlServer
			// shares the same counter.
			RCMConnectionCount++;

			// A connection closed by NormallyCloseRCMConnection stays in _RCMConnection in the
			// Closed state. This test catches that state, so the next call opens a fresh
			// connection.
			if ((_RCMConnection == null) ||
                    (_RCMConnection.State == ConnectionState.Closed) || 
                    (_RCMConnection.State == ConnectionState.Broken))
			{
				RCMConnectionCount = 0;
				_RCMConnection = Connect(connectionInfo.Username, connectionInfo.Password, 
					connectionInfo.DataSourceString);
			}

			// Every call, reused or new, adds one holder, and each holder should later call
			// NormallyCloseRCMConnection once. ConnectToRCM_SqlServer also raises this count, and
			// NormallyCloseRCMConnection_SqlServer lowers it.
			rcmConnectionHolderCount++;

			return _RCMConnection;
		}

		public static OracleConnection ConnectNewToRCM()
		{
			// Calls GetRCMDatabaseConnectionInfo with no argument, unlike ConnectToRCM(refresh).
			DatabaseConnectionInformation connectionInfo = ConfigurationUtility.GetRCMDatabaseConnectionInfo();

			if (connectionInfo == null)
			{
				throw(new Exception("DatabaseUtility::ConnectToRCM() - current RCM database connection information "
					+ "(DatabaseUtility.CurrRCMConnectionInfo) is not set."));
			}

			// Opens a separate connection that sits outside _RCMConnection and both counters; the
			// caller closes it.
			OracleConnection connection = Connect(connectionInfo.Username, connectionInfo.Password, 
				connectionInfo.DataSourceString);

			return connection;
		}

		public static void CloseRCMConnection()
		{
			if (_RCMConnection != null)
			{
				// Clears the pool for this connection before closing, so its pooled connections
				// are discarded rather than reused. rcmConnectionHolderCount is left as it is,
				// unlike in CloseMELRADEXConnection.
				OracleConnection.ClearPool(_RCMConnection);
				_RCMConnection.Close();
				_RCMConnection = null;
			}
		}

		// Normally used call for cleaning up a connection.  Closes connection if this is the last instance
		// of a connection reference that is holding on otherwise it just decrements the reference counter.
		public static void NormallyCloseRCMConnection(ref OracleConnection connection)
		{
			if (connection != null)
			{
				// Example: after three ConnectToRCM calls the count is 3. Two calls here lower it
				// to 1 and leave the connection open; the third closes it, nulls the caller's
				// variable and resets the count to 0.
				if (rcmConnectionHolderCount <= 1)
				{
					OracleConnection.ClearPool(connection);
					connection.Close();
					// Only the caller's variable is set to null; _RCMConnection still refers to
					// the closed object until ConnectToRCM replaces it.
					connection = null;
					rcmConnectionHolderCount = 0;
				}
				else
				{
					rcmConnectionHolderCount--;
				}
			}
			else
			{
				// A null argument resets the count to 0 instead of decrementing it.
				rcmConnectionHolderCount = 0;
			}
		}



        public static System.Data.SqlClient.SqlConnection ConnectToRCM_SqlServer()
        {
            return ConnectToRCM_SqlServer(false);
        }

        ///<summary>
        /// Connects to the RCM database with the current RCM database connection info
        /// </summary>
        public static System.Data.SqlClient.SqlConnection ConnectToRCM_SqlServer(bool refresh)
        {
            DatabaseConnectionInformation connectionInfo = ConfigurationUtility.GetRCMDatabaseConnectionInfo(refresh);

            if (connectionInfo == null)
            {
                throw (new Exception("DatabaseUtility::ConnectToRCM_SqlServer() - current RCM database connection information "
                    + "(DatabaseUtility.CurrRCMConnectionInfo) is not set."));
            }

            // Mirrors ConnectToRCM but keeps its own connection in _RCMConnection_SqlServer. It
            // shares RCMConnectionCount and rcmConnectionHolderCount with the Oracle path.
            RCMConnectionCount++;

            if ((_RCMConnection_SqlServer == null) ||
                    (_RCMConnection_SqlServer.State == ConnectionState.Closed) ||
                    (_RCMConnection_SqlServer.State == ConnectionState.Broken))
            {
                RCMConnectionCount = 0;
                _RCMConnection_SqlServer = Connect_SqlServer(connectionInfo.Username, connectionInfo.Password,
                    connectionInfo.DataSourceString);
            }

            rcmConnectionHolderCount++;

            return _RCMConnection_SqlServer;
        }

        public static System.Data.SqlClient.SqlConnection ConnectNewToRCM_SqlServer()
        {
            // Like ConnectNewToRCM, this returns an untracked connection that the caller must
            // close.
            DatabaseConnectionInformation connectionInfo = ConfigurationUtility.GetRCMDatabaseConnectionInfo();

            if (connectionInfo == null)
            {
                throw (new Exception("DatabaseUtility::ConnectToRCM_SqlServer() - current RCM database connection information "
                    + "(DatabaseUtility.CurrRCMConnectionInfo) is not set."));
            }

            System.Data.SqlClient.SqlConnection connection = Connect_SqlServer(connectionInfo.Username, connectionInfo.Password,
                connectionInfo.DataSourceString);

            return connection;
        }

        public static void CloseRCMConnection_SqlServer()
        {
            // Clears the SqlClient pool for this connection and closes it; the holder count is not
            // changed.
            if (_RCMConnection_SqlServer != null)
            {
                System.Data.SqlClient.SqlConnection.ClearPool(_RCMConnection_SqlServer);
                _RCMConnection_SqlServer.Close();
                _RCMConnection_SqlServer = null;
            }
        }

        // Normally used call for cleaning up a connection.  Closes connection if this is the last instance
        // of a connection reference that is holding on otherwise it just decrements the reference counter.
        public static void NormallyCloseRCMConnection_SqlServer(ref System.Data.SqlClient.SqlConnection connection)
        {
            if (connection != null)
            {
                // Counts the same way as NormallyCloseRCMConnection on the shared
                // rcmConnectionHolderCount, so Oracle and SQL Server holders lower one count.
                if (rcmConnectionHolderCount <= 1)
                {
                    System.Data.SqlClient.SqlConnection.ClearPool(connection);
                    connection.Close();
                    connection = null;
                    rcmConnectionHolderCount = 0;
                }
                else
                {
                    rcmConnectionHolderCount--;
                }
            }
            else
            {
                rcmConnectionHolderCount = 0;
            }
        }

		public static void CloseMELRADEXConnection()
		{
			if (_MELRADEXConnection != null)
			{
				OracleConnection.ClearPool(_MELRADEXConnection);
				_MELRADEXConnection.Close();
				_MELRADEXConnection = null;
				// Unlike CloseRCMConnection, this also resets melradexConnectionHolderCount to 0,
				// but only when a connection existed.
				melradexConnectionHolderCount = 0;
			}
		}

		// Normally used call for cleaning up a connection.  Closes connection if this is the last instance
		// of a connection reference that is holding on otherwise it just decrements the reference counter.
		public static void NormallyCloseMELRADEXConnection(ref OracleConnection connection)
		{
			if (connection != null)
			{
				// Same counting rule as the RCM version, applied to melradexConnectionHolderCount.
				if (melradexConnectionHolderCount <= 1)
				{
					OracleConnection.ClearPool(connection);
					connection.Close();
					connection = null;
					melradexConnectionHolderCount = 0;
				}
				else
				{
					melradexConnectionHolderCount--;
				}
			}
			else
			{
				melradexConnectionHolderCount = 0;
			}
		}

		public static OracleConnection ConnectToMELRADEX()
		{
			return ConnectToMELRADEX(false);
		}

        public static System.Data.SqlClient.SqlConnection ConnectToMELRADEX_SqlServer()
        {
            return ConnectToMELRADEX_SqlServer(false);
        }

		///<summary>
		/// Connects to the MELRADEX database with the current MELRADEX database connection info
		/// </summary>
		public static OracleConnection ConnectToMELRADEX(bool refresh)
		{
			DatabaseConnectionInformation connectionInfo = ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo(refresh);

			if (connectionInfo == null)
			{
				throw(new Exception("DatabaseUtility::ConnectToMELRADEX() - current MELRADEX database connection information "
					+ "(DatabaseUtility.CurrMELRADEXConnectionInfo) is not set."));
			}

			// MELRADEXConnectionCount and melradexConnectionHolderCount follow the same scheme as
			// the RCM counters and are shared with ConnectToMELRADEX_SqlServer.
			MELRADEXConnectionCount++;

            if ((_MELRADEXConnection == null) ||
                    (_MELRADEXConnection.State == ConnectionState.Closed) ||
                    (_MELRADEXConnection.State == ConnectionState.Broken))
            {
				MELRADEXConnectionCount = 0;
				_MELRADEXConnection = Connect(connectionInfo.Username, connectionInfo.Password, 
					connectionInfo.DataSourceString);

			}

			melradexConnectionHolderCount++;

			return _MELRADEXConnection;
		}

        public static System.Data.SqlClient.SqlConnection ConnectToMELRADEX_SqlServer(bool refresh)
        {
            DatabaseConnectionInformation connectionInfo = ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo(refresh);

            if (connectionInfo == null)
            {
                throw (new Exception("DatabaseUtility::ConnectToMELRADEX() - current MELRADEX database connection information "
                    + "(DatabaseUtility.CurrMELRADEXConnectionInfo) is not set."));
            }

            MELRADEXConnectionCount++;

            if ((_MELRADEXConnection_SqlServer == null) ||
                    (_MELRADEXConnection_SqlServer.State == ConnectionState.Closed) ||
                    (_MELRADEXConnection_SqlServer.State == ConnectionState.Broken))
            {
                MELRADEXConnectionCount = 0;
                // Reconnects under the same null, Closed or Broken rule as the Oracle path,
                // storing the result in _MELRADEXConnection_SqlServer.
                _MELRADEXConnection_SqlServer = Connect_SqlServer(connectionInfo.Username, connectionInfo.Password,
                    connectionInfo.DataSourceString);

            }

            melradexConnectionHolderCount++;

            return _MELRADEXConnection_SqlServer;
        }




		static public void ExecuteNonQuery(string queryString, OracleConnection connection)
		{
			try
			{
				// Does not open a closed connection, and runs outside any transaction. Failures
				// come back as an Exception with the query text, message and stack trace joined by
				// CRLF.
				OracleCommand command = new OracleCommand(queryString, connection);
				command.ExecuteNonQuery();
			}
            catch (Exception e)
			{
				throw(new Exception("DatabaseUtility::ExecuteNonQuery(...): An error has occured executing a query:\r\n" +
					queryString + "\r\n" + e.Message + "\r\n" + e.StackTrace));
			}	
		}

        static public void ExecuteNonQuery(string queryString, System.Data.SqlClient.SqlConnection connection, System.Data.SqlClient.SqlTransaction transaction)
        {
            try
            {
                // Runs inside the given transaction, which SqlClient requires to belong to the
                // same connection.
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(queryString, connection, transaction);
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw (new Exception("DatabaseUtility::ExecuteNonQuery(...): An error has occured executing a query:\r\n" +
                    queryString + "\r\n" + e.Message + "\r\n" + e.StackTrace));
            }
        }

		static public object ExecuteScalar(string queryString, OracleConnection connection)
		{
			object value = null;
			try
			{
				OracleCommand command = new OracleCommand(queryString, connection);
				// ExecuteScalar yields the first column of the first row, or null when the query
				// returns no rows.
				value = command.ExecuteScalar();
			}
			catch (Exception e)
			{
				throw(new Exception("DatabaseUtility::ExecuteNonQuery(...): An error has occured executing a query:\r\n" +
					queryString + "\r\n" + e.Message + "\r\n" + e.StackTrace));
			}

			return value;
		}

		//throws Exception
		/// <summary>
		/// Gets the number of rows a given query returns, using a count(*) over it.
		/// </summary>
		static public int GetQueryCount(string queryString, OracleConnection connection)
		{
			// Wraps the query as a subquery, so "select * from tag" becomes "select count(*) as
			// QueryCount from (select * from tag)". The result is read from QueryCount through
			// DbInt.
			queryString = "select count(*) as QueryCount from (" + queryString + ")";
			OracleDataReader reader = ExecuteQuery(queryString, connection);

			// count(*) returns one row even for an empty inner result, so the value normally comes
			// from DbInt; 0 is the fallback for a reader without rows.
			if (reader.HasRows)
			{
				reader.Read();
				return DbInt(reader, "QueryCount");
			}
			else
			{
				return 0;
			}
		}

		static public OracleDataReader ExecuteQuery(string queryString, OracleConnection connection, bool callreadmethod)
		{
			OracleDataReader reader = ExecuteQuery(queryString, connection);

			// Read's result is ignored. On an empty result the reader sits before any row, so
			// callers of this overload should check HasRows before reading columns.
			if (callreadmethod)
			{
				reader.Read();
			}

			return reader;
		}

		static public OracleDataReader ExecuteQuery(string queryString, OracleConnection connection, OracleTransaction transaction, bool callreadmethod)
		{
			// Transactional form of the overload above, with the same first-row behavior.
			OracleDataReader reader = ExecuteQuery(queryString, connection, transaction);

			if (callreadmethod)
			{
				reader.Read();
			}

			return reader;
		}

        //오라클용
		//throws Exception
		static public OracleDataReader ExecuteQuery(string queryString, OracleConnection connection)
		{
			return ExecuteQuery(queryString, connection, (OracleTransaction)null);
		}

		//throws Exception
        //오라클용
		static public OracleDataReader ExecuteQuery(string queryString, OracleConnection connection, OracleTransaction transaction)
		{
			OracleDataReader reader = null;
			// Only the Closed state triggers Open here; any other state is used as it is.
			if (connection.State.Equals(ConnectionState.Closed))
			{
				connection.Open();
			}

			try
			{
				OracleCommand command = null;
				if (transaction != null)
				{
					command = new OracleCommand(queryString, connection, transaction);
				}
				else
				{
					command = new OracleCommand(queryString, connection);
				}
				reader = command.ExecuteReader();
				// The command is disposed right after ExecuteReader while the reader is returned
				// open; nothing here closes the reader, so the caller must.
				command.Dispose();

				// gcCollectCounter is shared by the Oracle, Access and SQL Server runners.
				// Starting from 0 with gcCollectNumber at 2, three calls raise it from 0 to 1,
				// then 1 to 2, then see 2, reset it and call GC.Collect. A collection therefore
				// runs every gcCollectNumber + 1 queries.
				if (gcCollectCounter >= gcCollectNumber)
				{
					gcCollectCounter = 0;
					GC.Collect();
				}
				else
				{
					gcCollectCounter++;
				}
			}
			catch (Exception e)
			{
				throw(new Exception("DatabaseUtility::ExecuteQuery(...): An error has occured executing a query:\r\n" +
					queryString + "\r\n" + e.Message + "\r\n" + e.StackTrace));
			}	

			return reader;
		}

		//throws Exception
        //오라클용
		static public OracleDataReader ExecuteQuery(string queryString, OracleConnection connection, ref ArrayList fields)
		{
			OracleCommand command = new OracleCommand(queryString, connection);
            // Runs the command twice: first with SchemaOnly to read column metadata, then normally
            // for the data. Each schema row's first and second values are taken as the field name
            // and its ordinal. Entries are appended to the caller's list without clearing it. With
            // no try/catch, errors propagate unwrapped and the garbage-collection counter is
            // untouched.
            OracleDataReader reader1 = command.ExecuteReader(CommandBehavior.SchemaOnly);
            DataTable schemaTable = reader1.GetSchemaTable();

            IndexedFieldName fieldName;
            foreach (System.Data.DataRow row in schemaTable.Rows)
            {
                fieldName = new IndexedFieldName();
                fieldName.FieldName = row[0].ToString();
                fieldName.Index = (int)row[1];
                fields.Add(fieldName);
            }
            OracleDataReader reader = command.ExecuteReader();            

			return reader;
		}

        static public SqlDataReader ExecuteQuery_SqlServer(string queryString, SqlConnection connection, bool callreadmethod)
        {
            System.Data.SqlClient.SqlDataReader reader = ExecuteQuery_SqlServer(queryString, connection);

            if (callreadmethod)
            {
                reader.Read();
            }

            return reader;
        }


        static public SqlDataReader ExecuteQuery_SqlServer(string queryString, SqlConnection connection, SqlTransaction transaction, bool callreadmethod)
        {
            System.Data.SqlClient.SqlDataReader reader = ExecuteQuery_SqlServer(queryString, connection, transaction);

            if (callreadmethod)
            {
                reader.Read();
            }

            return reader;
        }

        static public OleDbDataReader ExecuteQuery_Access(string queryString, OleDbConnection connection)
        {
            // Unlike the Oracle runner, this neither opens a closed connection nor takes a
            // transaction. It shares the same garbage-collection counter.
            OleDbDataReader reader = null;


            try
            {
                OleDbCommand command = null;
                command = new OleDbCommand(queryString, connection);
                reader = command.ExecuteReader();
                command.Dispose();

                if (gcCollectCounter >= gcCollectNumber)
                {
                    gcCollectCounter = 0;
                    GC.Collect();
                }
                else
                {
                    gcCollectCounter++;
                }
            }
            catch (Exception e)
            {
                throw (new Exception("DatabaseUtility::ExecuteQuery_Access(...): An error has occured executing a query:\r\n" +
                    queryString + "\r\n" + e.Message + "\r\n" + e.StackTrace));
            }

            return reader;
        }

        //SQL Server Query
        static public SqlDataReader ExecuteQuery_SqlServer(string queryString, SqlConnection connection)
        {
            return ExecuteQuery_SqlServer(queryString, connection, (SqlTransaction)null);
        }

        static public SqlDataReader ExecuteQuery_SqlServer(string queryString, SqlConnection connection, SqlTransaction transaction)
        {
            // Does not open the connection itself, unlike the Oracle ExecuteQuery; SqlClient
            // rejects ExecuteReader on a closed SqlConnection.
            System.Data.SqlClient.SqlDataReader reader = null;

            try
            {
                System.Data.SqlClient.SqlCommand command = null;
                if (transaction != null)
                {
                    command = new System.Data.SqlClient.SqlCommand(queryString, connection, transaction);
                }
                else
                {
                    command = new System.Data.SqlClient.SqlCommand(queryString, connection);
                }

                reader = command.ExecuteReader();
                command.Dispose();

                if (gcCollectCounter >= gcCollectNumber)
                {
                    gcCollectCounter = 0;
                    GC.Collect();
                }

                else
                {
                    gcCollectCounter++;
                }
            }
            catch (Exception e)
            {
                throw (new Exception("DatabaseUtility::ExecuteQuery_SqlServer(...): An error has occured executing a query:\r\n" +
                    queryString + "\r\n" + e.Message + "\r\n" + e.StackTrace));
            }

            return reader;
        }

        static public SqlDataReader ExecuteQuery_SqlServer(string queryString, SqlConnection connection, ref ArrayList fields)
        {
            // Uses the same two-pass schema-then-data approach as the Oracle ref-fields overload,
            // with errors propagating unwrapped and entries appended to the caller's list.
            System.Data.SqlClient.SqlCommand command = new SqlCommand(queryString, connection);

            System.Data.SqlClient.SqlDataReader reader0 = command.ExecuteReader(CommandBehavior.SchemaOnly);
            DataTable schemaTable = reader0.GetSchemaTable();

            IndexedFieldName fieldName;

            foreach (System.Data.DataRow row in schemaTable.Rows)
            {
                fieldName = new IndexedFieldName();
                fieldName.FieldName = row[0].ToString();
                fieldName.Index = (int)row[1];
                fields.Add(fieldName);
            }
            System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader();

            return reader;
        }

        static public System.Data.SqlClient.SqlDataReader ExecuteSQLQuery(string queryString, System.Data.Common.DbConnection connection, System.Data.SqlClient.SqlTransaction transaction)
        {
            System.Data.SqlClient.SqlDataReader reader = null;

            try
            {
                System.Data.SqlClient.SqlCommand command = null;
                if (transaction != null)
                {
                    // The DbConnection is cast to SqlConnection inside the try. Passing another
                    // provider's connection therefore surfaces as the wrapped Exception rather
                    // than a bare InvalidCastException.
                    command = new System.Data.SqlClient.SqlCommand(queryString, (System.Data.SqlClient.SqlConnection)connection, transaction);
                }
                else
                {
                    command = new System.Data.SqlClient.SqlCommand(queryString, (System.Data.SqlClient.SqlConnection)connection);
                }

                reader = command.ExecuteReader();
                command.Dispose();

                if (gcCollectCounter >= gcCollectNumber)
                {
                    gcCollectCounter = 0;
                    GC.Collect();
                }

                else
                {
                    gcCollectCounter++;
                }
            }
            catch (Exception e)
            {
                throw (new Exception("DatabaseUtility::ExecuteQuery(...): An error has occured executing a query:\r\n" +
                    queryString + "\r\n" + e.Message + "\r\n" + e.StackTrace));
            }

            return reader;
        }

		private static Type GetType(string type)
		{
			// Resolves the name within the BeaconRCM namespace using Type.GetType's default
			// search; a name it cannot find yields null.
			return Type.GetType("BeaconRCM." + type);
		}

		static public Object ParseRCMObject(OracleDataReader datarow, string className, Unit unit)
		{
			object returnObject = null;
			// Names are matched case-sensitively, and both "TagRevision" and "Tag_Revision" parse
			// as tag revisions. unit reaches only the Loop and Tag parsers, and any other name
			// leaves the result null.
			switch (className)
			{
				case "Loop":	returnObject = ParseRCMLoop(datarow, unit); break;
				case "Tag":		returnObject = ParseRCMTag(datarow, unit); break;
				case "LoopRevision":	returnObject = ParseRCMLoopRevision(datarow); break;
				case "TagRevision":		returnObject = ParseRCMTagRevision(datarow); break;
				case "Tag_Revision":		returnObject = ParseRCMTagRevision(datarow); break;
                case "PANEL":		returnObject = ParseRCMPanel(datarow); break;
                case "Strip":		returnObject = ParseRCMStrip(datarow); break;
                case "StripRevision":		returnObject = ParseRCMStripRevision(datarow); break;
			}

			return returnObject;
		}

		///<summary>
		/// Parses a loop from the data row and assigns the passed unit when the row holds none.
		///</summary>
		static public Loop ParseRCMLoop(OracleDataReader dataRow, Unit unit)
		{
			Loop loop = ParseRCMLoop(dataRow);

            // The row's own unit wins; the passed unit, which may itself be null, only fills a
            // gap.
            if (loop.Unit == null)
            {
                loop.Unit = unit;
            }

			return loop;
		}
	}
}
