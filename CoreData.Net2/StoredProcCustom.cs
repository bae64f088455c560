#region

using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

#endregion

namespace CoreData.Net2
{
    /// <summary>
    /// Class to handle a specific instance of a stored procedure.  Parent class StoredProc
    /// is used to handle calling procedures, in general.  This StoredProcCustom class allows
    /// for instances of specific calls.
    /// </summary>
    public class StoredProcCustom : StoredProc
    {
        /// <summary>Field is used to store the property ProcName</summary>
        private string _procName;

        /// <summary>Field is used to store the property Parameters</summary>
        private Hashtable _parameters;

        /// <summary>Field is used to store the property Results</summary>
        private ArrayList _result;

        /// <summary>Column names of the last result set, in result set order</summary>
        private ArrayList _columns = new ArrayList();


        /// <summary>
        /// Default Constructor.  Initializes Parameters and Results to empty collections.
        /// </summary>
        public StoredProcCustom()
        {
            // Parameter names are hashed case-insensitively, so "Id" and "ID" resolve to the same
            // entry and the second assignment replaces the first.
            Parameters = new Hashtable(new StoredProcCustomCaseInsensitiveComparer());
            // Result starts empty rather than null, so NumRows returns 0 on a new instance and the
            // -1 branch there is reached only if _result is later cleared to null.
            _result = new ArrayList();
        }


        /// <summary>
        /// Default Constructor.  Initializes Parameters and Results to empty collections.
        /// Stored proc name is specified.
        /// </summary>
        public StoredProcCustom(string newProcName)
        {
            // ProcName is used both as the key into the stored definitions and as the command text
            // of the procedure call.
            ProcName = newProcName;
            Parameters = new Hashtable(new StoredProcCustomCaseInsensitiveComparer());
            _result = new ArrayList();
        }


        /// <summary>
        /// Class creates and executes SQL Command object from the dynamically built
        /// stored procedure.
        /// </summary>
        private void CreateAndExecute(Context context)
        {
            // Runs only after the first call failed with error 2812. It sends the stored
            // definition to the server to create the procedure, then repeats the call on the same
            // command.
            SqlCommand lcCommand = null;
            SqlDataReader lcReader = null;
            SqlConnection lcConnection = context.ContextTypeLibrary.TypeLibraryDatabaseConnection;

            // Any rows collected by the failed first attempt are discarded so the retry does not
            // append to them.
            _result = new ArrayList();

            // An empty string from GetProcedure means no definition is held for this name. That
            // case is turned into an exception here rather than sending an empty batch to the
            // server.
            lcCommand = new SqlCommand(context.ContextTypeLibrary.GetProcedure(ProcName), lcConnection);
            if (lcCommand.CommandText.Length == 0)
            {
                throw new Exception("StoredProcCustom Error: could not find the stored procedure named " +
                                    ProcName + ".");
            }

            //needs to execute this, creates the procedure in the database
            lcCommand.ExecuteNonQuery();

            // The same SqlCommand is reused, so changing CommandText and CommandType here turns
            // the creation batch into the procedure call. This call uses ProcName without the
            // owner prefix used in Execute.
            lcCommand.CommandText = ProcName;
            lcCommand.CommandType = CommandType.StoredProcedure;

            // Each key becomes "@" + key. For example, the key "CustomerId" binds to
            // "@CustomerId", so keys must match the procedure's parameter names without the "@".
            foreach (DictionaryEntry _sqlParm in Parameters)
            {
                Parameter lcParm = (Parameter) _sqlParm.Value;
                SqlParameter lcSqlParm = lcCommand.Parameters.Add("@" + _sqlParm.Key, lcParm.objType);
                lcSqlParm.Value = lcParm.objValue;
                lcSqlParm.Direction = lcParm.direction;

                // NText values are sent as NVarChar with size 1073741823, which is 2^30 - 1
                // characters. That is the largest nvarchar(max) length.
                if (lcParm.objType == SqlDbType.NText)
                {
                    lcSqlParm.SqlDbType = SqlDbType.NVarChar;
                    lcSqlParm.Size = 1073741823; // constant for infinite
                }
            }

            //IMPORTANT!!! We need to use ExecuteReader here, because ExecuteScalar was throwing error
            //4014, stating that too many records were being returned...which really couldn't happen,
            //we were only sending back the top 1.  By doing ExecuteReader, we can handle this problem
            //identified above.
            lcReader = lcCommand.ExecuteReader();

            _columns = new ArrayList();
            for (int i = 0; i < lcReader.FieldCount; i++)
            {
                _columns.Add(lcReader.GetName(i));
            }

            // Each row becomes its own case-insensitive map of column name to value. If a column
            // name appears twice, the later column's value overwrites the earlier one.
            while (lcReader.Read())
            {
                Hashtable newRow = new Hashtable(new StoredProcCustomCaseInsensitiveComparer());

                for (int i = 0; i < lcReader.FieldCount; i++)
                {
                    newRow[lcReader.GetName(i)] = lcReader.GetValue(i);
                }
                Result.Add(newRow);
            }

            // Output values are read only after every row has been read. Output parameters are
            // filled in once the result set has been consumed.
            foreach (DictionaryEntry _sqlParm in Parameters)
            {
                Parameter lcParm = (Parameter) _sqlParm.Value;
                if (lcParm.direction == ParameterDirection.Output ||
                    lcParm.direction == ParameterDirection.InputOutput)
                {
                    // The value is written back into the caller's Parameter object. The caller
                    // therefore reads outputs from the Hashtable it passed in.
                    lcParm.objValue = lcCommand.Parameters["@" + (string) _sqlParm.Key].Value;
                }
            }

            //Clean up
            if (lcReader != null)
            {
                (lcReader).Close();
            }

            // The shared connection is closed after the retry. The finally block in the caller
            // closes it again afterwards.
            if (lcConnection != null)
            {
                lcConnection.Close();
            }

            //End of clean up
        }


        /// <summary>
        /// Class creates and executes SQL Command object from the dynamically built
        /// stored procedure.
        /// </summary>
        private void CreateAndExecuteNoResult(Context context)
        {
            // This is the no-rows version of CreateAndExecute. It follows the same
            // create-then-call order but uses ExecuteNonQuery for the call.
            SqlCommand lcCommand = null;
            SqlConnection lcConnection = context.ContextTypeLibrary.TypeLibraryDatabaseConnection;

            _result = new ArrayList();

            lcCommand = new SqlCommand(context.ContextTypeLibrary.GetProcedure(ProcName), lcConnection);
            if (lcCommand.CommandText.Length == 0)
            {
                throw new
                    Exception("StoredProcCustom Error: could not find the stored procedure named " + ProcName + ".");
            }

            //needs to execute this, creates the procedure in the database
            lcCommand.ExecuteNonQuery();

            lcCommand.CommandText = ProcName;
            lcCommand.CommandType = CommandType.StoredProcedure;

            foreach (DictionaryEntry _sqlParm in Parameters)
            {
                Parameter lcParm = (Parameter) _sqlParm.Value;
                SqlParameter lcSqlParm = lcCommand.Parameters.Add("@" + _sqlParm.Key, lcParm.objType);
                lcSqlParm.Value = lcParm.objValue;
                lcSqlParm.Direction = lcParm.direction;

                if (lcParm.objType == SqlDbType.NText)
                {
                    lcSqlParm.SqlDbType = SqlDbType.NVarChar;
                    lcSqlParm.Size = 1073741823;
                }
            }

            // No reader is opened here, so output parameters are available as soon as this call
            // returns.
            lcCommand.ExecuteNonQuery();


            foreach (DictionaryEntry _sqlParm in Parameters)
            {
                Parameter lcParm = (Parameter) _sqlParm.Value;
                if (lcParm.direction == ParameterDirection.Output ||
                    lcParm.direction == ParameterDirection.InputOutput)
                {
                    lcParm.objValue = lcCommand.Parameters["@" + (string) _sqlParm.Key].Value;
                }
            }

            //Clean up
            if (lcConnection != null)
            {
                lcConnection.Close();
            }

            //End of clean up
        }


        /// <summary>
        /// Executes a stored procedure based on the input parameters using the specified context.
        /// </summary>
        /// <param name="context">Input - the context to use for database communication</param>
        public void Execute(Context context)
        {
            // This is the first attempt. It calls the procedure directly and falls back to
            // creating it only when the server reports error 2812, an unknown stored procedure.
            SqlCommand lcCommand = null;
            SqlDataReader lcReader = null;
            SqlConnection lcConnection = context.ContextTypeLibrary.TypeLibraryDatabaseConnection;

            // Result is reset on every call, so rows from an earlier Execute are never mixed with
            // new ones.
            _result = new ArrayList();

            try
            {
                // The owner and name are wrapped in brackets so names containing spaces or
                // reserved words still resolve as a single identifier.
                lcCommand = new SqlCommand("[" + DatabaseOwner + "].[" + ProcName + "]", lcConnection);
                lcCommand.CommandType = CommandType.StoredProcedure;

                foreach (DictionaryEntry _sqlParm in Parameters)
                {
                    Parameter lcParm = (Parameter) _sqlParm.Value;
                    SqlParameter lcSqlParm = lcCommand.Parameters.Add("@" + _sqlParm.Key, lcParm.objType);
                    lcSqlParm.Value = lcParm.objValue;
                    lcSqlParm.Direction = lcParm.direction;

                    if (lcParm.objType == SqlDbType.NText)
                    {
                        lcSqlParm.SqlDbType = SqlDbType.NVarChar;
                        lcSqlParm.Size = 1073741823; // constant for infinite
                    }
                }

                //IMPORTANT!!! We need to use ExecuteReader here, because ExecuteScalar was throwing error
                //4014, stating that too many records were being returned...which really couldn't happen,
                //we were only sending back the top 1.  By doing ExecuteReader, we can handle this problem
                //identified above.
                lcReader = lcCommand.ExecuteReader();

                _columns = new ArrayList();
                for (int i = 0; i < lcReader.FieldCount; i++)
                {
                    _columns.Add(lcReader.GetName(i));
                }

                while (lcReader.Read())
                {
                    Hashtable newRow = new Hashtable(new StoredProcCustomCaseInsensitiveComparer());

                    for (int i = 0; i < lcReader.FieldCount; i++)
                    {
                        newRow[lcReader.GetName(i)] = lcReader.GetValue(i);
                    }
                    Result.Add(newRow);
                }

                foreach (DictionaryEntry _sqlParm in Parameters)
                {
                    Parameter lcParm = (Parameter) _sqlParm.Value;
                    if (lcParm.direction == ParameterDirection.Output ||
                        lcParm.direction == ParameterDirection.InputOutput)
                    {
                        lcParm.objValue = lcCommand.Parameters["@" + (string) _sqlParm.Key].Value;
                    }
                }

                // The reader is closed only on success. On the 2812 path it is left to the
                // connection close in finally.
                lcReader.Close();
            }
            catch (SqlException lcSqlException)
            {
                // Error 2812 (procedure not found) is the only error the class recovers from. The
                // procedure is created, and the whole call runs again from scratch.
                if (lcSqlException.Number == 2812)
                {
                    CreateAndExecute(context);
                }
                else
                {
                    //Class currently does not recover from any other exception, just throws it
                    throw lcSqlException;
                }
            }
            finally
            {
                //Clean up
                if (lcConnection != null)
                {
                    // This runs after the catch as well, including after a retry has already
                    // closed the connection.
                    lcConnection.Close();
                }

                //End of clean up
            }
        }

        /// <summary>
        /// Executes a stored procedure based on the input parameters using the specified context.
        /// </summary>
        /// <param name="context">Input - the context to use for database communication</param>
        public void ExecuteNoResult(Context context)
        {
            // This is the same flow as Execute, for procedures whose rows are not wanted. Result
            // is still reset, so it is empty afterwards.
            SqlCommand lcCommand = null;
            SqlConnection lcConnection = context.ContextTypeLibrary.TypeLibraryDatabaseConnection;

            _result = new ArrayList();

            try
            {
                lcCommand = new SqlCommand("[" + DatabaseOwner + "].[" + ProcName + "]", lcConnection);
                lcCommand.CommandType = CommandType.StoredProcedure;

                foreach (DictionaryEntry _sqlParm in Parameters)
                {
                    Parameter lcParm = (Parameter) _sqlParm.Value;
                    SqlParameter lcSqlParm = lcCommand.Parameters.Add("@" + _sqlParm.Key, lcParm.objType);
                    lcSqlParm.Value = lcParm.objValue;
                    lcSqlParm.Direction = lcParm.direction;

                    if (lcParm.objType == SqlDbType.NText)
                    {
                        lcSqlParm.SqlDbType = SqlDbType.NVarChar;
                        lcSqlParm.Size = 1073741823; // constant for infinite
                    }
                }

                lcCommand.ExecuteNonQuery();


                foreach (DictionaryEntry _sqlParm in Parameters)
                {
                    Parameter lcParm = (Parameter) _sqlParm.Value;
                    if (lcParm.direction == ParameterDirection.Output ||
                        lcParm.direction == ParameterDirection.InputOutput)
                    {
                        lcParm.objValue = lcCommand.Parameters["@" + (string) _sqlParm.Key].Value;
                    }
                }
            }
            catch (SqlException lcSqlException)
            {
                // Only error 2812 triggers creating the procedure and retrying. Any other
                // SqlException is rethrown.
                if (lcSqlException.Number == 2812)
                {
                    CreateAndExecuteNoResult(context);
                }
                else
                {
                    //Class currently does not recover from any other exception, just throws it
                    throw lcSqlException;
                }
            }
            finally
            {
                //Clean up
                if (lcConnection != null)
                {
                    lcConnection.Close();
                }

                //End of clean up
            }
        }


        /// <summary>
        /// This function escape input values, specifically characters used
        /// in LIKE and WHERE clauses.  Provides protection against SQL injection
        /// attacks.  Sythesized and migrated from legacy input checking routines.
        /// Example escaping:
        /// [ -> \[
        /// ] -> \]
        /// % -> \%
        /// _ -> \_
        /// </summary>
        /// <param name="input">String value to escape - will be modified by this routine</param>
        /// <returns>Remediated string value to pass to SQL</returns>
        public static string EscapeInputValue(string input)
        {
            // Each character is prefixed with a backslash. For example, "a_b%" becomes "a\_b\%".
            // The backslash takes effect only if the SQL using the value declares ESCAPE '\'.
            return input.Replace("[", @"\[")
                .Replace("]", @"\]")
                .Replace("%", @"\%")
                .Replace("_", @"\_");
        }

        /// <summary>
        /// Getter property for the stored procedure name.
        /// </summary>
        public string ProcName
        {
            get { return _procName; }
            set { _procName = value; }
        }


        /// <summary>
        /// Getter property for the stored procedure parameters.
        /// </summary>
        public Hashtable Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }


        /// <summary>
        /// Getter property for the stored procedure results.
        /// </summary>
        public ArrayList Result
        {
            get { return _result; }
        }


        /// <summary>
        /// Function gets the result in the result array at the loaction specified.
        /// </summary>
        /// <param name="index">Index of the location to get</param>
        /// <returns>Result Hashtable</returns>
        public Hashtable GetResult(int index)
        {
            // Throws ArgumentOutOfRangeException if index is outside 0..NumRows()-1.
            return (Hashtable) _result[index];
        }


        /// <summary>
        /// Function returns the first entry in the result array.
        /// </summary>
        public Hashtable SingleResult()
        {
            // Throws if the procedure returned no rows. Check NumRows() first.
            return (Hashtable) _result[0];
        }


        /// <summary>
        /// Function returns the result value in the row as the given column.
        /// </summary>
        /// <param name="row">Row who's index to find the result</param>
        /// <param name="col">Column who's index to find the result</param>
        /// <returns>Result value</returns>
        public object GetResult(int row, int col)
        {
            // Columns are counted in the column order of the result set, as recorded when the
            // rows were read.
            Hashtable result = GetResult(row);

            if (col >= 0 && col < _columns.Count)
            {
                return result[_columns[col]];
            }

            // Returns null when col is at or beyond the number of columns in the row.
            return null;
        }


        /// <summary>
        /// Function returns the number of rows (Hashtables) in the result arraylist.
        /// </summary>
        public int NumRows()
        {
            //this function may be called before methods like Execute()
            //are called - so we should make suitable provisions for this
            int returnVal = -1;
            // Returns -1 only while Result is null. A call that returned no rows gives 0.
            if (Result != null)
            {
                returnVal = Result.Count;
            }

            return returnVal;
        }

        /// <summary>
        /// Returns the result rows (Hashtables) of the procedure, one at a time.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            // NumRows is re-evaluated on every pass, so rows added to Result during enumeration
            // are also returned.
            for (int i = 0; i < NumRows(); i++)
            {
                yield return Result[i];
            }
        }
    }


    /// <summary>
    /// This class is used as a comparer in the Hashtables used in StoredProc.
    /// Since these keys are the column names, we need case-insensitive lookups.
    /// </summary>
    internal class StoredProcCustomCaseInsensitiveComparer : IEqualityComparer
    {
        /// <summary>Holds instance variable</summary>
        public CaseInsensitiveComparer myComparer;


        /// <summary>
        /// Creates a CaseInsensitiveComparer using default DefaultInvariant
        /// </summary>
        public StoredProcCustomCaseInsensitiveComparer()
        {
            // By default comparison uses the invariant culture, so key matching does not change
            // with the thread culture.
            myComparer = CaseInsensitiveComparer.DefaultInvariant;
        }


        /// <summary>
        /// Creates a CaseInsensitiveComparer using default the supplied culture
        /// </summary>
        public StoredProcCustomCaseInsensitiveComparer(System.Globalization.CultureInfo myCulture)
        {
            myComparer = new CaseInsensitiveComparer(myCulture);
        }


        /// <summary>
        /// Method implements the IEqualityComparer interface.
        /// </summary>
        /// <param name="x">Parameter 1</param>
        /// <param name="y">Parameter 2</param>
        /// <returns>True if equal, False if not equal</returns>
        public bool Equals(object x, object y)
        {
            // Keys are equal when a case-insensitive comparison reports 0. For example, "Name" and
            // "NAME" are equal.
            if (myComparer.Compare(x, y) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Computes a case insensitive hashcode.  That is lower case strings
        /// have the same case insensitive hashcode as strings that are uppercase
        /// or any combination thereof.
        /// </summary>
        /// <param name="obj">Object to compute the hash for</param>
        /// <returns>Value for the hash code</returns>
        public int GetHashCode(object obj)
        {
            // Lower-casing here keeps the hash consistent with Equals, so keys that differ only by
            // case land in the same bucket. It uses the current culture while Equals may use
            // another, and it throws on a null key.
            return obj.ToString().ToLower().GetHashCode();
        }
    }
}
