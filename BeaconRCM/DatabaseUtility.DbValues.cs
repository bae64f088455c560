/*
 * Converts values between ADO.NET data readers and .NET types, and builds SQL literal fragments;
 * the user methods then use these helpers to read, add, update and delete rows of BEACON_RCM_USER
 * over an Oracle connection. The reader helpers come in Oracle, SQL Server and OleDb forms and
 * share one pattern. A database null becomes a fixed default: empty string, 0, int.MinValue,
 * DateTime.MinValue or false. Byte arrays go through hexDecode. Conversion failures are rethrown
 * as a plain Exception carrying the inner-exception messages. The literal builders return text
 * that is concatenated straight into SQL, with DbQuote doubling single quotes. GetUser throws when
 * no row matches, and AddUser and UpdateUser rely on that throw to see whether a username is
 * already stored before they write.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Text.RegularExpressions;
using System.Reflection.Emit;
using System.Text;

namespace BeaconRCM
{
	public partial class DatabaseUtility
	{
		/// <summary>
		/// Builds an Oracle to_date literal from the date part only, as two-digit day, two-digit
		/// month and four-digit year joined by hyphens, so any time of day is dropped. Every other
		/// database make throws, so this cannot produce SQL Server date literals.
		/// </summary>
		public static string DateValue(System.DateTime dateValue, DatabaseUtilityConstant.DatabaseMake database)
		{
			switch(database)
			{
				case DatabaseUtilityConstant.DatabaseMake.Oracle :
					return "to_date('" + dateValue.ToString("dd-MM-yyyy") + "','dd-mm-yyyy')";
				default :
					throw new Exception("DatabaseUtility::DateValue has not been implemented for non-Oracle databases.");
			}
		}

    /// <summary>
    /// Reads a binary column and returns the string hexDecode produces from it, trimmed of trailing
    /// whitespace (TrimEnd with an empty array trims white space). Null is tested by position while
    /// the value is read by name, so index must be the ordinal of field in the current result set.
    /// A null gives "".
    /// </summary>
    public static string DbBlob(OracleDataReader row, string field, int index)
    {
      if (row.IsDBNull(index) || row[field].GetType() == DBNull.Value.GetType())
        return "";
      else
      {
        try
        {
          // The cast requires the column value to be a byte[]; any other type throws and lands in
          // the catch below.
          return hexDecode((byte[])row[field]).TrimEnd(new char[] {});
        }
        catch(Exception e)
        {
          // Walks the inner-exception chain so the new message carries every nested message,
          // separated by CRLF; the caught exception itself is not attached as InnerException.
          String error = e.Message;
          Exception procE = e.InnerException;
          while(procE != null)
          {
            error += "\r\n" + procE.Message;
            procE = procE.InnerException;
          }
          throw new Exception("DatabaseUtility::DbBlob - could not convert database data to string: " + error);
        }
      }
    }

    /// <summary>
    /// Does the same work as the indexed overload, but detects null from the value read by name, so
    /// no ordinal is needed. The name-based Oracle DbString overloads route byte[] values here.
    /// </summary>
    public static string DbBlob(OracleDataReader row, string field)
    {
      if (row[field] is DBNull || row[field].GetType() == DBNull.Value.GetType())
        return "";
      else
      {
        try
        {
          return hexDecode((byte[])row[field]).TrimEnd(new char[] {});
        }
        catch(Exception e)
        {
          String error = e.Message;
          Exception procE = e.InnerException;
          while(procE != null)
          {
            error += "\r\n" + procE.Message;
            procE = procE.InnerException;
          }
          throw new Exception("DatabaseUtility::DbBlob - could not convert database data to string: " + error);
        }
      }
    }

    /// <summary>
    /// SQL Server copy of the name-based DbBlob, reached from SqlDbString for byte[] values; only
    /// the reader type differs.
    /// </summary>
    public static string DbSqlBlob(SqlDataReader row, string field)
    {
      if (row[field] is DBNull || row[field].GetType() == DBNull.Value.GetType())
        return "";
      else
      {
        try
        {
          return hexDecode((byte[])row[field]).TrimEnd(new char[] { });
        }
        catch (Exception e)
        {
          String error = e.Message;
          Exception procE = e.InnerException;
          while (procE != null)
          {
            error += "\r\n" + procE.Message;
            procE = procE.InnerException;
          }
          throw new Exception("DatabaseUtility::DbBlob - could not convert database data to string: " + error);
        }
      }
    }

		/// <summary>
		/// Gets an index from IndexedFieldName.FieldIndex for field and hands it to the indexed
		/// overload, which uses it for the null test.
		/// </summary>
		public static string DbBlob(OracleDataReader row, string field, ArrayList fields)
		{
			int index = IndexedFieldName.FieldIndex(fields, field);
			return DbBlob(row,field,index);
		}

		/// <summary>
		/// Encodes a string as a quoted hex literal for Oracle. Each char is cast to a byte and
		/// appended as two uppercase hex digits, so "Hi" becomes '4869'. Null data gives the SQL
		/// keyword null, but an empty string gives '' because only null is tested in the switch.
		/// Other makes throw.
		/// </summary>
		public static string DbBlob(string data, DatabaseUtilityConstant.DatabaseMake databasemake)
		{
			StringBuilder hex = new StringBuilder();
            // Null and empty input both leave hex empty here; the two cases are told apart only in
            // the switch below.
            if (!String.IsNullOrEmpty(data))
                foreach (char c in data)
                {
                    byte bt = (byte)(c);
                    hex.Append(bt.ToString("X2"));
                }

			switch(databasemake)
			{
				case DatabaseUtilityConstant.DatabaseMake.Oracle :
					string output = "";
					if (data != null)
						output = "'" + hex + "'";
					else
						output = "null";
					
					return output;
				default :
					throw new Exception("DatabaseUtility::DbBlob - functionality not implemented yet!");
			}
		}


        /// <summary>
        /// SQL Server counterpart of the indexed Oracle DbBlob, with the same rule that index must
        /// point at the same column as field.
        /// </summary>
        public static string DbBlob_SqlServer(SqlDataReader row, string field, int index)
		{
            if (row.IsDBNull(index) || row[field].GetType() == DBNull.Value.GetType())
				return "";
			else
			{
				try
				{
					return hexDecode((byte[])row[field]).TrimEnd(new char[] {});
				}
				catch(Exception e)
				{
					String error = e.Message;
					Exception procE = e.InnerException;
					while(procE != null)
					{
						error += "\r\n" + procE.Message;
						procE = procE.InnerException;
					}
					throw new Exception("DatabaseUtility::DbBlob_SqlServer - could not convert database data to string: " + error);
				}
			}
		}

		/// <summary>
		/// OleDb counterpart of the name-based DbBlob, reached from DbString_Access when the value
		/// is a byte[].
		/// </summary>
		public static string DbBlob_Access(OleDbDataReader row, string field)
		{
			if (row[field] is DBNull || row[field].GetType() == DBNull.Value.GetType())
				return "";
			else
			{
				try
				{
					return hexDecode((byte[])row[field]).TrimEnd(new char[] {});
				}
				catch(Exception e)
				{
					String error = e.Message;
					Exception procE = e.InnerException;
					while(procE != null)
					{
						error += "\r\n" + procE.Message;
						procE = procE.InnerException;
					}
					throw new Exception("DatabaseUtility::DbBlob_Access - could not convert database data to string: " + error);
				}
			}
		}

        /// <summary>
        /// Name-based SQL Server blob reader; the two DbString_SqlServer overloads that read by
        /// name delegate here for byte[] values.
        /// </summary>
        public static string DbBlob_SqlServer(SqlDataReader row, string field)
		{
			if (row[field] is DBNull || row[field].GetType() == DBNull.Value.GetType())
				return "";
			else
			{
				try
				{
					return hexDecode((byte[])row[field]).TrimEnd(new char[] {});
				}
				catch(Exception e)
				{
					String error = e.Message;
					Exception procE = e.InnerException;
					while(procE != null)
					{
						error += "\r\n" + procE.Message;
						procE = procE.InnerException;
					}
					throw new Exception("DatabaseUtility::DbBlob_SqlServer - could not convert database data to string: " + error);
				}
			}
		}

        /// <summary>
        /// Runs the same steps as DbBlob_SqlServer(row, field): null gives "", otherwise the byte[]
        /// is passed through hexDecode and trimmed.
        /// </summary>
        public static string DbSqlBlob_SqlServer(SqlDataReader row, string field)
        {
            if (row[field] is DBNull || row[field].GetType() == DBNull.Value.GetType())
                return "";
            else
            {
                try
                {
                    return hexDecode((byte[])row[field]).TrimEnd(new char[] { });
                }
                catch (Exception e)
                {
                    String error = e.Message;
                    Exception procE = e.InnerException;
                    while (procE != null)
                    {
                        error += "\r\n" + procE.Message;
                        procE = procE.InnerException;
                    }
                    throw new Exception("DatabaseUtility::DbBlob_SqlServer - could not convert database data to string: " + error);
                }
            }
        }

        /// <summary>
        /// Gets the index from IndexedFieldName.FieldIndex and passes it to the indexed SQL Server
        /// overload.
        /// </summary>
        public static string DbBlob_SqlServer(SqlDataReader row, string field, ArrayList fields)
		{
			int index = IndexedFieldName.FieldIndex(fields, field);
            return DbBlob_SqlServer(row, field, index);
		}

        /// <summary>
        /// Uses the same hex encoding as the Oracle DbBlob(string, ...) but accepts only
        /// DatabaseMake.SqlServer; Oracle and every other make throw. The result is a quoted hex
        /// string such as '4869', not a 0x binary literal.
        /// </summary>
        public static string DbBlob_SqlServer(string data, DatabaseUtilityConstant.DatabaseMake databasemake)
		{
			StringBuilder hex = new StringBuilder();
            if (!String.IsNullOrEmpty(data))
                foreach (char c in data)
                {
                    byte bt = (byte)(c);
                    hex.Append(bt.ToString("X2"));
                }

			switch(databasemake)
			{
                case DatabaseUtilityConstant.DatabaseMake.SqlServer:
					string output = "";
					if (data != null)
						output = "'" + hex + "'";
					else
						output = "null";
					
					return output;
				default :
					throw new Exception("DatabaseUtility::DbBlob_SqlServer - functionality not implemented yet!");
			}
		}



    /// <summary>
    /// A null at the given ordinal returns DateTime.MinValue as the "no date" marker, which callers
    /// have to test for themselves. Otherwise the value is turned into text and parsed again by
    /// Convert.ToDateTime, so parsing follows the current thread culture.
    /// </summary>
    public static DateTime DbDate(OracleDataReader row, string field, int index)
    {
      if (row.IsDBNull(index))
        return DateTime.MinValue;
      else
      {
        try
        {
          return Convert.ToDateTime(row[field].ToString());
        }
        catch(Exception e)
        {
          String error = e.Message;
          OracleException procE = (OracleException)e.InnerException;
          while(procE != null)
          {
            error += "\r\n" + procE.Message;
            procE = (OracleException)procE.InnerException;
          }
          throw new Exception("DatabaseUtility::DbDate - could not convert database data to date: " + error);
        }
      }
    }

    /// <summary>
    /// Name-based variant that detects null with an is DBNull test on the value itself.
    /// </summary>
    public static DateTime DbDate(OracleDataReader row, string field)
    {
      if (row[field] is DBNull)
        return DateTime.MinValue;
      else
      {
        try
        {
          return Convert.ToDateTime(row[field].ToString());
        }
        catch(Exception e)
        {
          String error = e.Message;
          OracleException procE = (OracleException)e.InnerException;
          while(procE != null)
          {
            error += "\r\n" + procE.Message;
            procE = (OracleException)procE.InnerException;
          }
          throw new Exception("DatabaseUtility::DbDate - could not convert database data to date: " + error);
        }
      }
    }

    /// <summary>
    /// Gets the index from IndexedFieldName.FieldIndex and passes it to the indexed DbDate.
    /// </summary>
    public static DateTime DbDate(OracleDataReader row, string field, ArrayList fields)
    {
      int index = IndexedFieldName.FieldIndex(fields, field);
      return DbDate(row, field, index);
    }

    /// <summary>
    /// Null gives 0.0, so a null and a stored zero look the same to the caller. The value must be
    /// boxed as Decimal; it is converted to double, which keeps only about 15 to 17 significant
    /// digits.
    /// </summary>
    public static double DbFloat(OracleDataReader row, string field, int index)
    {
      if (row.IsDBNull(index))
        return 0.0;
      else
      {
        try
        {
          return (double)(Decimal)row[field];
        }
        catch(OracleException e)
        {
          // Only OracleException is caught and wrapped; an InvalidCastException from a value that
          // is not a Decimal escapes unchanged.
          throw new Exception("DatabaseUtility::DbFloat - could not convert database data to double: " + e.InnerException + " - " + e.Message);
        }
      }
    }

    /// <summary>
    /// Name-based variant with the same Decimal unboxing and 0.0 default.
    /// </summary>
    public static double DbFloat(OracleDataReader row, string field)
    {
      if (row[field] is DBNull)
        return 0.0;
      else
      {
        try
        {
          return (double)(Decimal)row[field];
        }
        catch(OracleException e)
        {
          throw new Exception("DatabaseUtility::DbFloat - could not convert database data to double: " + e.InnerException + " - " + e.Message);
        }
      }
    }

    /// <summary>
    /// Gets the index from IndexedFieldName.FieldIndex and passes it to the indexed DbFloat.
    /// </summary>
    public static double DbFloat(OracleDataReader row, string field, ArrayList fields)
    {
      int index = IndexedFieldName.FieldIndex(fields, field);
      return DbFloat(row, field, index);
    }

    /// <summary>
    /// Null gives 0. A string value is parsed with int.Parse, and any parse failure also gives 0,
    /// so "abc" and null both come back as 0. Other values are unboxed as Decimal and truncated
    /// toward zero, so 7.9 becomes 7. A value outside int range raises OverflowException, which
    /// this method does not catch.
    /// </summary>
    public static int DbInt(OracleDataReader row, string field)
    {
      if (row[field] is DBNull)
        return 0;
      else
      {
        try
        {
          if (row[field] is string)
          {
            try
            {
              return int.Parse((string)row[field]);
            }
            catch
            {
              return 0;
            }
          }

          return (int)(Decimal)row[field];
        }
        catch(OracleException e)
        {
          throw new Exception("DatabaseUtility::DbInt - could not convert database data to int: " + e.InnerException + " - " + e.Message);
        }
      }
    }

    /// <summary>
    /// Unboxes straight to int, so the column must arrive as Int32. A bigint, smallint or decimal
    /// value throws InvalidCastException, which passes through because only SqlException is caught.
    /// </summary>
    public static int DbInt_SqlServer(SqlDataReader row, string field)
    {
        if (row[field] is DBNull)
            return 0;
        else
        {
            try
            {
                if (row[field] is string)
                {
                    try
                    {
                        return int.Parse((string)row[field]);
                    }
                    catch
                    {
                        return 0;
                    }
                }

                return (int)(row[field]);
            }
            catch (SqlException e)
            {
                throw new Exception(
                     "DatabaseUtility::DbInt_SqlServer - could not convert database data to int: " + e.InnerException + " - " + e.Message);
            }
        }
    }

    /// <summary>
    /// Returns int.MinValue for null so callers can tell a missing value from a real 0. An
    /// unparseable string still gives 0, not int.MinValue.
    /// </summary>
    public static int DbIntNoNULL(OracleDataReader row, string field)
    {
      if (row[field] is DBNull)
        return int.MinValue;
      else
      {
        try
        {
          if (row[field] is string)
          {
            try
            {
              return int.Parse((string)row[field]);
            }
            catch
            {
              return 0;
            }
          }

          return (int)(Decimal)row[field];
        }
        catch(OracleException e)
        {
          throw new Exception("DatabaseUtility::DbIntNoNULL - could not convert database data to int: " + e.InnerException + " - " + e.Message);
        }
      }
    }

    /// <summary>
    /// SQL Server variant with the same int.MinValue marker for null and the same direct Int32
    /// unboxing as DbInt_SqlServer.
    /// </summary>
    public static int DbIntNoNULL_SqlServer(SqlDataReader row, string field)
    {
        if (row[field] is DBNull)
            return int.MinValue;
        else
        {
            try
            {
                if (row[field] is string)
                {
                    try
                    {
                        return int.Parse((string)row[field]);
                    }
                    catch
                    {
                        return 0;
                    }
                }

                return (int)(row[field]);
            }
            catch (SqlException e)
            {
                throw new Exception("DatabaseUtility::DbIntNoNULL_SqlServer - could not convert database data to int: " + e.InnerException + " - " + e.Message);
            }
        }
    }

    /// <summary>
    /// Gives true only when the value is exactly the string "Y". "y", "N", "1", values that are not
    /// strings, and null all give false.
    /// </summary>
    public static bool DbBoolean(OracleDataReader row, string field)
    {
      if (row[field] is DBNull)
        return false;
      else
      {
        try
        {
          bool result = false;
          // string.Equals(object) returns false for an argument that is not a string, so no cast
          // is needed before the comparison.
          if ("Y".Equals(row[field]))
            result = true;
          return result;
        }
        catch(OracleException e)
        {
          throw new Exception("DatabaseUtility::DbBoolean - could not convert database data to bool: " + e.InnerException + " - " + e.Message);
        }
      }
    }


    /// <summary>
    /// Null gives "", and byte[] columns go through DbBlob. Any other value uses its ToString()
    /// text, which is trimmed of trailing whitespace only when shouldTrimEnd is true, so padding
    /// survives when it is false.
    /// </summary>
    public static string DbString(OracleDataReader row, string field, bool shouldTrimEnd)
    {
      if (row[field] is DBNull)
        return "";
      else
      {
        if (row[field] is byte[])
          return DbBlob(row, field);

        try
        {
          string result = row[field].ToString();
          if (shouldTrimEnd)
            result = result.TrimEnd(new char[] {});
          return result;
        }
        catch(Exception e)
        {
          String error = e.Message;
          Exception procE = e.InnerException;
          while(procE != null)
          {
            error += "\r\n" + procE.Message;
            procE = procE.InnerException;
          }
          throw new Exception("DatabaseUtility::DbString - could not convert database data to string: " + error);
        }
      }
    }

    /// <summary>
    /// Always trims trailing whitespace; ParseRCMUser reads every text column of a user through
    /// this overload.
    /// </summary>
    public static string DbString(OracleDataReader row, string field)
    {
      if (row[field] is DBNull)
        return "";
      else
      {
        if (row[field] is byte[])
          return DbBlob(row, field);

        try
        {
          return row[field].ToString().TrimEnd(new char[] {});
        }
        catch(Exception e)
        {
          String error = e.Message;
          Exception procE = e.InnerException;
          while(procE != null)
          {
            error += "\r\n" + procE.Message;
            procE = procE.InnerException;
          }
          throw new Exception("DatabaseUtility::DbString - could not convert database data to string: " + error);
        }
      }
    }

    /// <summary>
    /// Indexed variant that tests null by ordinal. Unlike the name-based overloads it has no byte[]
    /// branch, so a binary column yields its ToString() text rather than passing through DbBlob.
    /// </summary>
    public static string DbString(OracleDataReader row, string field, int index)
    {
      if (row.IsDBNull(index))
        return "";
      else
      {
        try
        {
          return row[field].ToString().TrimEnd(new char[] {});
        }
        catch(Exception e)
        {
          String error = e.Message;
          Exception procE = e.InnerException;
          while(procE != null)
          {
            error += "\r\n" + procE.Message;
            procE = procE.InnerException;
          }
          throw new Exception("DatabaseUtility::DbString - could not convert database data to string: " + error);
        }
      }
    }

    /// <summary>
    /// Gets the index from IndexedFieldName.FieldIndex and passes it to the indexed DbString.
    /// </summary>
    public static string DbString(OracleDataReader row, string field, ArrayList fields)
    {
      int index = IndexedFieldName.FieldIndex(fields, field);
      return DbString(row, field, index);
    }

		/// <summary>
		/// OleDb string reader with the same null and byte[] handling as the Oracle version; blobs
		/// go through DbBlob_Access.
		/// </summary>
		public static string DbString_Access(OleDbDataReader row, string field)
		{
			if (row[field] is DBNull)
				return "";
			else
			{
				if (row[field] is byte[])
					return DbBlob_Access(row, field);
				
				try
				{
					return row[field].ToString().TrimEnd(new char[] {});
				}
				catch(Exception e)
				{
					String error = e.Message;
					Exception procE = e.InnerException;
					while(procE != null)
					{
						error += "\r\n" + procE.Message;
						procE = procE.InnerException;
					}
					throw new Exception("DatabaseUtility::DbString_SqlServer - could not convert database data to string: " + error);
				}
			}
		}
    /// <summary>
    /// SQL Server version of the DbString overload whose trailing-whitespace trim is optional;
    /// byte[] values go through DbBlob_SqlServer.
    /// </summary>
    public static string DbString_SqlServer(SqlDataReader row, string field, bool shouldTrimEnd)
    {
        if (row[field] is DBNull)
            return "";
        else
        {
            if (row[field] is byte[])
                return DbBlob_SqlServer(row, field);

            try
            {
                string result = row[field].ToString();
                if (shouldTrimEnd)
                    result = result.TrimEnd(new char[] { });
                return result;
            }
            catch (Exception e)
            {
                String error = e.Message;
                Exception procE = e.InnerException;
                while (procE != null)
                {
                    error += "\r\n" + procE.Message;
                    procE = procE.InnerException;
                }
                throw new Exception("DatabaseUtility::DbString_SqlServer - could not convert database data to string: " + error);
            }
        }
    }
    /// <summary>
    /// SQL Server string reader that always trims trailing whitespace.
    /// </summary>
    public static string DbString_SqlServer(SqlDataReader row, string field)
		{
			if (row[field] is DBNull)
				return "";
			else
			{
				if (row[field] is byte[])
					return DbBlob_SqlServer(row, field);

				try
				{
					return row[field].ToString().TrimEnd(new char[] {});
				}
				catch(Exception e)
				{
					String error = e.Message;
					Exception procE = e.InnerException;
					while(procE != null)
					{
						error += "\r\n" + procE.Message;
						procE = procE.InnerException;
					}
					throw new Exception("DatabaseUtility::DbString_SqlServer - could not convert database data to string: " + error);
				}
			}
		}

        /// <summary>
        /// Indexed SQL Server string reader; like the indexed Oracle overload it has no byte[]
        /// branch.
        /// </summary>
        public static string DbString_SqlServer(SqlDataReader row, string field, int index)
		{
            if (row.IsDBNull(index))
				return "";
			else
			{
				try
				{
					return row[field].ToString().TrimEnd(new char[] {});
				}
				catch(Exception e)
				{
					String error = e.Message;
					Exception procE = e.InnerException;
					while(procE != null)
					{
						error += "\r\n" + procE.Message;
						procE = procE.InnerException;
					}
					throw new Exception("DatabaseUtility::DbString_SqlServer - could not convert database data to string: " + error);
				}
			}
		}

        /// <summary>
        /// Gets the index from IndexedFieldName.FieldIndex and passes it to the indexed
        /// DbString_SqlServer.
        /// </summary>
        public static string DbString_SqlServer(SqlDataReader row, string field, ArrayList fields)
		{
			int index = IndexedFieldName.FieldIndex(fields, field);
            return DbString_SqlServer(row, field, index);
		}

        /// <summary>
        /// Matches DbString_SqlServer(row, field), except that blobs are handled by DbSqlBlob.
        /// </summary>
        public static string SqlDbString(SqlDataReader row, string field)
        {
            if (row[field] is DBNull)
                return "";
            else
            {
                if (row[field] is byte[])
                    return DbSqlBlob(row, field);

                try
                {
                    return row[field].ToString().TrimEnd(new char[] { });
                }
                catch (Exception e)
                {
                    String error = e.Message;
                    Exception procE = e.InnerException;
                    while (procE != null)
                    {
                        error += "\r\n" + procE.Message;
                        procE = procE.InnerException;
                    }
                    throw new Exception("DatabaseUtility::DbString - could not convert database data to string: " + error);
                }
            }
        }


        /// <summary>
        /// Sets allowEmptyString to true, so "" becomes '' and only null becomes the keyword null.
        /// </summary>
        public static string DbStringModify(string data)
    {
      return DbStringModify(data, true);
    }

    /// <summary>
    /// Builds a quoted SQL string literal for insert and update text, with single quotes doubled,
    /// so it's becomes 'it''s'. When allowEmptyString is false, an empty string is also written as
    /// null.
    /// </summary>
    public static string DbStringModify(string data, bool allowEmptyString)
    {
        if (allowEmptyString)
        {
            if (data != null)
                return "'" + DbQuote(data) + "'";

            return "null";
        }
        else
        {
            if (!String.IsNullOrEmpty(data))
                return "'" + DbQuote(data) + "'";

            return "null";
        }
    }

    /// <summary>
    /// Builds the comparison tail of a WHERE clause. Null or empty data gives " is null"; anything
    /// else gives " = 'value'" quoted through DbQuote, so a'b becomes " = 'a''b'". Both makes treat
    /// an empty string as null, as Oracle itself does for ''.
    /// </summary>
    public static string DbStringSelect(string data, DatabaseUtilityConstant.DatabaseMake databasemake)
    {
      switch(databasemake)
      {
        case DatabaseUtilityConstant.DatabaseMake.Oracle:
            return string.IsNullOrEmpty(data)
                ? " is null"
                : " = '" + DbQuote(data) + "'";
        case DatabaseUtilityConstant.DatabaseMake.SqlServer:
            return string.IsNullOrEmpty(data)
                ? " is null"
                : " = '" + DbQuote(data) + "'";
        default :
          throw new Exception("DatabaseUtility::DbStringSelect - functionality not implemented yet!");
      }
    }

    /// <summary>
    /// Doubles every single quote so the value can sit inside a quoted SQL literal. A null argument
    /// throws NullReferenceException, which is why DbStringModify and DbStringSelect test for null
    /// before calling.
    /// </summary>
    public static string DbQuote(string s)
    {
      return s.Replace("'", "''");
    }

    /// <summary>
    /// Maps the current reader row to a new User. Column names come from the enum members'
    /// ToString(), so each member name must match its column. User_ID is unboxed as Decimal, so a
    /// null ID throws. Text columns go through DbString, which turns null into "", and the group
    /// goes through DbInt, which turns null into 0. The MELRADEX fields are not set here.
    /// </summary>
    public static User ParseRCMUser(OracleDataReader dataRow)
    {
      User user = new User();
      user.ID = (int)(Decimal)dataRow[DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.User_ID.ToString()];
      user.Username = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.Username.ToString());
      user.Password = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.Password.ToString());
      user.FirstName = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.First_Name.ToString());
      user.LastName = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.Last_Name.ToString());
      user.Email = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.Email.ToString());
      user.Group = DbInt(dataRow, DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.User_Group_ID.ToString());
      return user;
    }

    /// <summary>
    /// Looks the user up by name to get the ID, then deletes by ID. GetUser(string) throws when no
    /// row matches, so an unknown name raises that exception instead of doing nothing.
    /// </summary>
    public static void DeleteUser(string userName)
    {
      User user = DatabaseUtility.GetUser(userName);
      if (user != null)
      {
          string sql = "delete from \"BEACON_RCM_USER\" where user_id = " + user.ID;
          OracleConnection connection = DatabaseUtility.ConnectToRCM();
          DatabaseUtility.ExecuteNonQuery(sql, connection);
      }
    }

    /// <summary>
    /// Truncates the username to 25 characters, inserts the row inside a transaction, then fills
    /// the MELRADEX fields through AddMELRADEXUser. Changes made to user here are visible to the
    /// caller through the ref parameter.
    /// </summary>
    public static void AddUser(ref User user)
    {
      if (user.Username.Length > 25)
        user.Username = user.Username.Substring(0, 25);

      // check if the user already exists in the RCM database
      User existingUser = null;
      // Both outcomes end in the empty catch. If the user is found, existingUser is assigned
      // before the throw, so the insert below is skipped without any error. If the user is not
      // found, GetUser throws, existingUser stays null and the insert runs.
      try
      {
        existingUser = DatabaseUtility.GetUser(user.Username);
        throw new Exception("DatabaseUtility::AddUser - the user " + user.Username + " already exists in the RCM database.");
      }
        // not found exception
      catch
      { }

      // insert the user into the RCM database
      if (existingUser == null)
      {
          // The insert runs in its own transaction. On any failure it is rolled back and rethrown
          // with the username in the message, and the MELRADEX step is not reached.
          OracleConnection connection = DatabaseUtility.ConnectToRCM();
          OracleTransaction transaction = connection.BeginTransaction();
          try
          {
              // The Password column receives the MD5 hex digest, not the text, and User_Group_ID
              // is written as an unquoted number.
              string sql = "insert into \"BEACON_RCM_USER\" (" +
                 DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.Username.ToString() + "," +
                 DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.Password.ToString() + "," +
                 DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.First_Name.ToString() + "," +
                 DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.Last_Name.ToString() + "," +
                 DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.Email.ToString() + "," +
                 DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.User_Group_ID.ToString() +
                 ") values (" +
                 DbStringModify(user.Username) + "," +
                 DbStringModify(DatabaseUtility.MD5Hash(user.Password)) + "," +
                 DbStringModify(user.FirstName) + "," +
                 DbStringModify(user.LastName) + "," +
                 DbStringModify(user.Email) + "," +
                 user.Group.ToString() +
                 ")";

              OracleCommand command = new OracleCommand(sql, connection, transaction);
              command.ExecuteNonQuery();
              transaction.Commit();
          }
          catch (Exception e)
          {
              transaction.Rollback();
              throw new Exception("DatabaseUtility::AddUser - could not add to RCM database the user with user name " + user.Username + ".  " + e.Message);
          }
      }

      // get back the MELRADEX user name & ID
      if (string.IsNullOrEmpty(user.InUserName))
          user.InUserName = user.Username;

      // InUserName falls back to Username above. This step runs whether or not the insert
      // happened. Any failure from AddMELRADEXUser is swallowed, and the three fields are reset to
      // 0, 0 and "" so AddUser still completes.
      User newUser = null;
      try
      {
          newUser = DatabaseUtility.AddMELRADEXUser(user.Username);
          user.MELRADEXUserName = newUser.MELRADEXUserName;
          user.MELRADEXId = newUser.MELRADEXId;
          user.InUserNote = newUser.InUserNote;
      }
      catch (Exception)
      {
          user.MELRADEXUserName = 0;
          user.MELRADEXId = 0;
          user.InUserNote = "";
      }

    }

    /// <summary>
    /// Returns every row of BEACON_RCM_USER as User objects in an ArrayList, in the order the
    /// reader yields them. No MELRADEX fields are filled, and the reader is closed after the loop.
    /// </summary>
    public static ArrayList GetAllUsers()
    {
      ArrayList inlist = new ArrayList();
      string sql = "select * from \"BEACON_RCM_USER\"";
      OracleConnection connection = DatabaseUtility.ConnectToRCM();
      OracleDataReader dataRow = DatabaseUtility.ExecuteQuery(sql, connection);

      while (dataRow.Read())
      {
          User user = ParseRCMUser(dataRow);
          if (user != null)
              inlist.Add(ParseRCMUser(dataRow));
      }

      dataRow.Close();

      return inlist;
    }

    /// <summary>
    /// Finds a user by name without regard to case by applying Upper to both sides, with the name
    /// escaped by DbQuote. Only the first matching row is read. When nothing matches, it logs
    /// through BeaconLogger and throws, and AddUser, UpdateUser and DeleteUser all depend on that
    /// throw. Unlike the ID overload, it does not load the MELRADEX fields.
    /// </summary>
    public static User GetUser(string userName)
    {
        User user = null;
        String sql = "select * from BEACON_RCM_USER where Upper(Username) = Upper('" + DbQuote(userName) + "')";
        System.Data.OracleClient.OracleConnection connection = DatabaseUtility.ConnectToRCM();
        System.Data.OracleClient.OracleDataReader dataRow = DatabaseUtility.ExecuteQuery(sql, connection);

        if (dataRow.HasRows)
        {
            dataRow.Read();
            user = DatabaseUtility.ParseRCMUser(dataRow);
        }
        else
        {
            TagCheckerTool.BeaconLogger.post("DatabaseUtility::GetUser - unable to locate user with username " + userName + ".");
            // throw no user found exception
            throw new Exception("DatabaseUtility::GetUser - unable to locate user with username " + userName + ".");
        }

        dataRow.Close();
        dataRow = null;
        return user;
    }

    /// <summary>
    /// Loads a user by numeric ID, then fills the MELRADEX name, ID, InUserName and InUserNote from
    /// GetMELRADEXUser. If that lookup fails, they fall back to 0, 0, the RCM username and "". A
    /// missing ID closes the reader and throws.
    /// </summary>
    public static User GetUser(int userID)
    {
      User user = null;
      String sql = "select * from BEACON_RCM_USER where User_ID = " + userID.ToString();
      OracleConnection connection = DatabaseUtility.ConnectToRCM();
      OracleDataReader dataRow = DatabaseUtility.ExecuteQuery(sql, connection);

      if (dataRow.HasRows)
      {
        dataRow.Read();
        user = DatabaseUtility.ParseRCMUser(dataRow);
      }
      else
      {
        dataRow.Close();
        // throw no user found exception
        throw new Exception("DatabaseUtility::GetUser - unable to locate user with user ID " + userID.ToString());
      }

      dataRow.Close();

      // get back the MELRADEX user name & ID
      try
      {
          User user2 = DatabaseUtility.GetMELRADEXUser(user.Username);
          user.MELRADEXUserName = user2.MELRADEXUserName;
          user.MELRADEXId = user2.MELRADEXId;
          user.InUserName = user2.InUserName;
          user.InUserNote = user2.InUserNote;
      }
      catch (Exception)
      {
          user.MELRADEXUserName = 0;
          user.MELRADEXId = 0;
          user.InUserName = user.Username;
          user.InUserNote = "";
      }

      return user;
    }

    /// <summary>
    /// Checks run in a fixed order: the username must not belong to a different ID, the ID must
    /// exist, then the required fields are validated, and only then does the UPDATE run. Username
    /// and Password must be non-empty. FirstName, LastName and Email need only be non-null, so
    /// empty strings are written as ''.
    /// </summary>
    public static void UpdateUser(User user)
    {
      // check if the user already exists in the RCM database
      User existingUser = null;
      try
      {
        // A not-found throw here is expected and swallowed; only a match with a different ID is an
        // error.
        existingUser = DatabaseUtility.GetUser(user.Username);
      }
        // not found exception
      catch
      {}
      // check to see the same user has the same user id
      if (existingUser != null && existingUser.ID != user.ID)
        throw new Exception("DatabaseUtility::UpdateUser - the same user was found in the RCM database with a different user id.");

      // check to make sure the user id is valid
      User currentUser;
      try
      {
        // currentUser supplies the stored password for the comparison below; an unknown ID is
        // rethrown with the original message appended.
        currentUser = DatabaseUtility.GetUser(user.ID);
      }
      catch(Exception e)
      {
        // user id not found exception
        throw new Exception("DatabaseUtility::UpdateUser - the user id could not be found in the RCM database.  " + e.Message);
      }

      if (user.Username == null || user.Username.Length == 0)
        throw new Exception("DatabaseUtility::UpdateUser - the user name has not been specified.");
      if (user.Password == null || user.Password.Length == 0)
        throw new Exception("DatabaseUtility::UpdateUser - the user's password has not been specified.");
      if (user.FirstName == null)
        throw new Exception("DatabaseUtility::UpdateUser - the user's first name has not been specified.");
      if (user.LastName == null)
        throw new Exception("DatabaseUtility::UpdateUser - the user's last name has not been specified.");
      if (user.Email == null)
        throw new Exception("DatabaseUtility::UpdateUser - the user's email has not been specified.");

      // if the password has change from the existing user, we must do an MD5 hash on the
      // new password prior to updating in the RCM database
      string password = "";
      // currentUser.Password holds the stored MD5 digest, so passing that digest back unchanged
      // leaves the column alone. Any other value, including the plain text of the same password,
      // is hashed and written. The clause starts with a comma so it fits right after the Username
      // assignment.
      if (currentUser.Password != user.Password)
        password = "," + DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.Password.ToString() + " = " + DatabaseUtility.DbStringModify(DatabaseUtility.MD5Hash(user.Password));

      string sql = "update \"BEACON_RCM_USER\" set  " +
        DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.Username.ToString() + " = " + DatabaseUtility.DbStringModify(user.Username) + password + "," +
        DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.First_Name.ToString() + " = " + DatabaseUtility.DbStringModify(user.FirstName) + "," +
        DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.Last_Name.ToString() + " = " + DatabaseUtility.DbStringModify(user.LastName) + "," +
        DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.Email.ToString() + " = " + DatabaseUtility.DbStringModify(user.Email) + "," +
        DatabaseUtilityConstant.BeaconRCMUserTableColumnNameRCM.User_Group_ID.ToString() + " = " + user.Group.ToString() +
        " where User_ID = " + user.ID.ToString();

      // The RCM update must succeed before the MELRADEX sync below is attempted; a failure here is
      // wrapped with the username and rethrown, so the sync is skipped.
      OracleConnection connection = DatabaseUtility.ConnectToRCM();
      try
      {
        DatabaseUtility.ExecuteNonQuery(sql, connection);
      }
      catch(Exception e)
      {
        throw new Exception("DatabaseUtility::UpdateUser - could not update the user " + user.Username + " in the RCM database.   " + e.Message);
      }

      // the user is also updated in the MELRADEX database
      try
      {
        UpdateMELRADEXUser(user);
      }
      catch(Exception)
      {
        // nothing happens if we could not update that table
      }
    }

    /// <summary>
    /// Caches the Oracle session ID in mysessionid. It returns without querying when the connection
    /// is null or not open, or when refresh is false and mysessionid is already 0 or more, so pass
    /// a negative value or set refresh to true to force a lookup. The sid is read through DbInt, so
    /// a null sid becomes 0; if no row comes back the value is left unchanged.
    /// </summary>
    public static void GetMySessionID(OracleConnection connection, ref int mysessionid, bool refresh)
    {
      // check the connection
      if (connection == null || connection.State != System.Data.ConnectionState.Open)
        return;

      // return the mysessionid unless a refresh was called for
      if (refresh == false && mysessionid >= 0)
          return;

      // perform the query
      string sql = "select distinct sid from v$mystat";
      OracleDataReader dataRow = DatabaseUtility.ExecuteQuery(sql, connection);

      // process the results (should only be one row)
      if (dataRow.Read())
      {
        mysessionid = DbInt(dataRow, "sid");
      }
    }

    /// <summary>
    /// Returns the MD5 digest of the password as 32 uppercase hex characters, since BitConverter
    /// writes uppercase pairs. The bytes come from Encoding.Default, the system code page on .NET
    /// Framework, so the digest of a non-ASCII password depends on that code page. A null password
    /// throws from GetBytes.
    /// </summary>
    public static string MD5Hash(string password)
    {
        System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] passwordBytes = System.Text.Encoding.Default.GetBytes(password);
        byte[] hash = md5.ComputeHash(passwordBytes);
        return BitConverter.ToString(hash).Replace("-", ""); // removes the "-" that Microsoft puts in the hash
    }
    
    
    }
}
