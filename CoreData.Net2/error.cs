using System;
using System.Collections;

namespace CoreData.Net2
{
	public class Error
	{
		/// <summary>
		/// Unassigned and Zero share 0, High and Max share 100, so ToString and comparisons cannot
		/// tell those pairs apart.
		/// </summary>
		public enum errorLevelEnum
		{
			LevelUnassigned = 0,
			LevelZero = 0,
			LevelLow = 1,
			LevelMediumLow = 25,
			LevelMedium = 50,
			LevelMediumHigh = 75,
			LevelHigh = 100,
			LevelMax = 100
		};

		//local variables
		private string _strClass;
		private int	_nErrorNumber;
		private string _strErrorText;
		private string _strErrorType;
		private errorLevelEnum _errorLevel;
		private ArrayList _arrErrorParameter = new ArrayList();

		//constructors and destructors
		public Error(string strClass,int nErrorNumber,string strErrorText,string strErrorType)
		{
			_strClass = strClass;
			_nErrorNumber = nErrorNumber;
			_strErrorText = strErrorText;
			_strErrorType = strErrorType;
			_errorLevel = errorLevelEnum.LevelUnassigned;
		}

		public Error(string strClass,int nErrorNumber,string strErrorText)
		{
			_strClass = strClass;
			_nErrorNumber = nErrorNumber;
			_strErrorText = strErrorText;
			_errorLevel = errorLevelEnum.LevelUnassigned;
		}

		public Error(ErrorSupport support,string strErrorText,string strErrorType)
		{
			_strErrorText = strErrorText;
			_strErrorType = strErrorType;
			_errorLevel = errorLevelEnum.LevelUnassigned;
			// Registering sets Class and errorNumber, so these constructors take both from the
			// support object.
			support.addError(this);
		}

		public Error(ErrorSupport support,string strErrorText)
		{
			_strErrorText = strErrorText;
			_errorLevel = errorLevelEnum.LevelUnassigned;
			support.addError(this);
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

		public int errorNumber
		{
			get
			{
				return _nErrorNumber;
			}
			set
			{
				_nErrorNumber = value;
			}
		}

		public string errorText
		{
			get
			{
				return _strErrorText;
			}
			set
			{
				_strErrorText = value;
			}
		}

		public string errorTextFormat
		{
			get
			{
				//perform a simple format on the string, returning a filled in 
				//string
				string strError = _strErrorText;
				String strPattern;
				int nIndex;
				int i;
				String strParameterMissing= "";
				// Only placeholders with a parameter are replaced; {n} beyond Count stay literal
				// in the text.
				for(i=0; i < _arrErrorParameter.Count; i++)
				{
					strPattern = "{" + i.ToString() + "}";
					nIndex = strError.IndexOf(strPattern);

					//if the pattern is found, replace it with the parameter
					if(nIndex >= 0)
					{
						// Replace swaps every occurrence of the same placeholder; a null parameter
						// removes the placeholder.
						strError = strError.Replace(strPattern,
							(string)_arrErrorParameter[i]);
					}
					//if the pattern is not found, then add it 
					//to the parameters that are missed
					else
					{
						// Parameters with no matching placeholder are listed, e.g. "(missed
						// parameters: junk)" for a third value against {0} and {1}.
						if(strParameterMissing.Length != 0)
						{
							strParameterMissing += ", ";
						}

						strParameterMissing += (string)_arrErrorParameter[i];
					}
				}

				//if there are any parameters that have not been used, print them out
				if(strParameterMissing.Length != 0)
				{
					//add the missing parameters to the string
					strError = strError + " (missed parameters: " + strParameterMissing + ")";
				}

				return strError;
			}
		}

		public string errorType
		{
			get
			{
				return _strErrorType;
			}
			set
			{
				_strErrorType = value;
			}
		}

		public errorLevelEnum errorLevel
		{
			get
			{
				return _errorLevel;
			}
			set
			{
				_errorLevel = value;
			}
		}

		public string this[int nErrorParameterIndex]
		{
			get
			{
				return((string)_arrErrorParameter[nErrorParameterIndex]);
			}
			set
			{
				//must fill in missing items before we assign item
				if(nErrorParameterIndex >= _arrErrorParameter.Count)
				{
					// Setting index 3 on an empty list adds null at 0, 1 and 2, then appends the
					// value at 3.
					while(nErrorParameterIndex > _arrErrorParameter.Count)
					{
						_arrErrorParameter.Add(null);
					}

					_arrErrorParameter.Add(value);
				}
				//for existing items, just substitute
				else
				{
					_arrErrorParameter[nErrorParameterIndex] = value;
				}
			}
		}

		public void setErrorParameters(string[] arrErrorParameters)
		{
			// Replaces all parameters, so earlier values beyond the new array's length are
			// dropped.
			_arrErrorParameter.Clear();

			for(int i=0; i < arrErrorParameters.GetLength(0); i ++)
			{
				this[i] = arrErrorParameters[i];
			}
		}
	}
}
