/*
 * Gathers TestResult objects under a suite name and reports whether all of them passed, holding
 * them untyped in an ArrayList and casting each back on read.
 */
using System.Collections;

namespace CoreData.Net2
{
	public class TestSupport
	{
		#region constructors

		public TestSupport(string strName)
		{
			_strName = strName;
		} // constructor

		#endregion

		#region properties

		public string name
		{
			get
			{
				return _strName;
			}
		} // name

		public int count
		{
			get
			{
				return _arrResult.Count;
			}
		} // count

		/// <summary>
		/// indexer to TestResults
		/// </summary>
		public TestResult this[int nResultIndex]
		{
			get
			{
				// An index below zero or at or beyond count makes ArrayList throw
				// ArgumentOutOfRangeException.
				return (TestResult)_arrResult[nResultIndex];
			}
		} // indexer

		#endregion


		#region methods

		public void addResult(TestResult result)
		{
			_arrResult.Add(result);
		} // addResult

		public bool allPass()
		{
			// Starts true, so a suite with no results counts as passing.
			bool bRetVal = true;

			for(int i = 0; i < _arrResult.Count; i++)
				if(!((TestResult)_arrResult[i]).result)
				{
					bRetVal = false;
					// Stops at the first failing result, since one failure settles the answer.
					break;
				} // if

			return bRetVal;
		} // allPass
		#endregion



		#region private members

		private string _strName;

		private ArrayList _arrResult = new ArrayList();

		#endregion
	} // class TestSupport
} // namespace CoreData.Net2
