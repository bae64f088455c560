/*
 * Pairs a name with a procedure string. Both are set only by the constructor and exposed through
 * get-only properties.
 */
using System;
using System.Data.SqlTypes;
using System.Data.SqlClient;

namespace CoreData.Net2
{
	public class DatabaseProc
	{
		string _name   = String.Empty;
		string _procedure = String.Empty;

		public DatabaseProc(string name, string procedure)
		{
			_name = name;
			_procedure   = procedure;
		}			

		public string name
		{
			get{ return _name; }
		}
		
		public string procedure
		{
			get{ return _procedure; }
		}
	}
}
