using System.Collections;

namespace CoreData.Net2
{
	/// <summary>
	/// Each area starts at its own base; numbers handed out are base + 1, base + 2, and so on, so
	/// an area must stay below the next base to avoid overlap.
	/// </summary>
	public enum ErrorBase
	{
		BaseUndefined = 1000,
		BaseTesting = 1150,
		BaseException = 2000,
		BaseXml = 3000,
		BaseObject = 4000
	}

	///<summary>
	///This error support interface is used to offset error numbers
	///so that there are no duplicates.
	///</summary>
	public class ErrorSupport
	{
		//local variables
		private string _strClass;
		private ArrayList _arrError = new ArrayList(); 
		private ErrorBase _nErrorBase = ErrorBase.BaseUndefined;
		private int _nErrorOffset = 0;

		//constructors and destructors
		public ErrorSupport(string strClass,ErrorBase nErrorBase)
		{
			_strClass = strClass;
			_nErrorBase = nErrorBase;
		}

		//parameter access functions
		public string Class
		{
			get
			{
				return _strClass;
			}
			set
			{
				_strClass = value;
			}
		}

		public int errorBase
		{
			get
			{
				return (int)_nErrorBase;
			}
		}

		//update functions
		public int nextErrorNumber()
		{
			// Incremented before use, so the first number from base 1150 is 1151, never the base
			// itself.
			_nErrorOffset ++;

			return ((int)_nErrorBase) + _nErrorOffset;
		}

		public void addError(Error error)
		{
			// Overwrites any class and number the error already had, and each call consumes the
			// next number.
			error.Class = Class;
			error.errorNumber = nextErrorNumber();

			_arrError.Add(error);
		}

		//support errors
		public ArrayList listError
		{
			get
			{
				return _arrError;
			}
		}
	}
}
