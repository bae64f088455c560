// Stand-in for System.Data.SqlClient.SqlException (SQL Server's client): the error a SqlCommand of the
// SqlClient stand-in raises when the database refuses a statement or a procedure is missing.
using System;

namespace SqlClient
{
    public class SqlException : Exception
    {
        public SqlException(string message)
            : base(message)
        {
        }

        public SqlException(string message, int number)
            : base(message)
        {
            Number = number;
        }

        /// <summary>
        /// From a SQLite error, with SQL Server's number for the cases that have one here.
        /// </summary>
        public SqlException(string message, Exception inner)
            : base(message, inner)
        {
            if (message.IndexOf("no such table", StringComparison.OrdinalIgnoreCase) >= 0)
                Number = 208;
            else if (message.IndexOf("no such column", StringComparison.OrdinalIgnoreCase) >= 0 || message.IndexOf("has no column named", StringComparison.OrdinalIgnoreCase) >= 0)
                Number = 207;
            else if (message.IndexOf("already exists", StringComparison.OrdinalIgnoreCase) >= 0)
                Number = 2714;
            else if (message.IndexOf("duplicate column", StringComparison.OrdinalIgnoreCase) >= 0)
                Number = 2705;
            else if (message.IndexOf("constraint", StringComparison.OrdinalIgnoreCase) >= 0)
                Number = 2627;
        }

        /// <summary>
        /// SQL Server's error number (2812: no such stored procedure, 8145: not a parameter of the
        /// procedure, 201: parameter not supplied, 2714: object exists, 3701: cannot drop, 208:
        /// invalid object name, 207: invalid column name).
        /// </summary>
        public int Number { get; private set; }
    }
}
