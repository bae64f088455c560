/*
 * Carries per-call state between relation procedures: whether a procedure has been created, and
 * any captured SqlException.
 */
using System;

using System.Data.SqlClient;

namespace CoreData.Net2
{
	/// <summary>
	/// Transaction away the DatabaseState
	/// </summary>
	public class DatabaseState
	{
		public DatabaseState ()
		{
		}
		/// <summary>
		/// private member _createdProcedure
		/// </summary>
		private bool _createdProcedure = false;
		/// <summary>
		/// Clears only the procedure flag; a stored Exception is kept.
		/// </summary>
		public void Reset ()
			{
			_createdProcedure = false; 
			}
		public bool createdProcedure 
		{ 
			get 
			{	
				return _createdProcedure;	
			} 
			set 
			{ 
				_createdProcedure = value; 
			} 
		}
		private SqlException _exception = null;
		
		public SqlException Exception 
		{
			get 
			{
				return _exception;
			}
			set 
			{
				_exception = value;
			}
		}
	}
}
