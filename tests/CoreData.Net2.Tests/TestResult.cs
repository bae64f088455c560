using System;

namespace CoreData.Net2
{
	public class TestResult
	{
		#region constructors

		/// <summary>
		/// Boolean tests keep expected and actual as empty strings.
		/// </summary>
		public TestResult(string strName, bool bResult)
		{
			_type = TestResult.testType.Boolean;
			_strName = strName;
			_bResult = bResult;
			_timestamp = DateTime.Now;
		} // constructor

		public TestResult(string strName, string strExpected, string strActual)
		{
			_type = TestResult.testType.String;
			_strName = strName;
			_strExpected = strExpected;
			_strActual = strActual;
			// Throws NullReferenceException when strExpected is null; a null strActual just fails.
			// Comparison is ordinal and case-sensitive.
			_bResult = strExpected.Equals(strActual);
			_timestamp = DateTime.Now;
		} // constructor

		#endregion

		#region propeties

		/// <summary>
		/// Time stamp
		/// </summary>
		public DateTime timestamp
		{
			get
			{
				return _timestamp;
			}
		} // timestamp

		/// <summary>
		/// Name of the Test
		/// </summary>
		public string name
		{
			get
			{
				return _strName;
			}
		} // name

		/// <summary>
		/// Test Result - pass or fail
		/// </summary>
		public bool result
		{
			get
			{
				return _bResult;
			}
		} // result

		/// <summary>
		/// Expected value
		/// </summary>
		public string expected
		{
			get
			{
				return _strExpected;
			}
		} // expected

		/// <summary>
		/// Actual value
		/// </summary>
		public string actual
		{
			get
			{
				return _strActual;
			}
		} // actual

		public testType type
		{
			get
			{
				return _type;
			}
		} // type

		#endregion

		#region private members

		/// <summary>
		/// Undefined is never assigned by a constructor, so type is always Boolean or String.
		/// </summary>
		public enum testType
		{
			Undefined = 1,

			Boolean = 2,

			String = 3,
		} // testType

		/// <summary>
		/// Stays at tick zero only until a constructor runs; both constructors set local time at
		/// creation.
		/// </summary>
		private DateTime _timestamp = new DateTime(0);

		private string _strName = "";

		private bool _bResult = false;

		private string _strExpected = "";

		private string _strActual = "";

		private testType _type = testType.Undefined;

		#endregion

	} // class TestResult
} // namespace CoreData.Net2
