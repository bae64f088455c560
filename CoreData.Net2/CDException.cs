using System;
using System.Collections;

namespace CoreData.Net2
{
		public class CDException:  Exception
		{
			//local variables
			private static ArrayList _arrError = new ArrayList();
			/// <summary>
			/// _arrError is static, so every CDException shares one error list; errors stay until
			/// clearException is called.
			/// </summary>
			public static ErrorSupport _errorSupport = new ErrorSupport(typeof(CDException).FullName,
				ErrorBase.BaseException);
			/// <summary>
			/// These two errors register with _errorSupport at type load, taking numbers 2001 and
			/// 2002 in declaration order.
			/// </summary>
			private static Error ErrorNotFound = new Error(_errorSupport,
				"could not find the error type {0} in the list of errors");
			private static Error ErrorNoAppropriate = new Error(_errorSupport,
				"list of errors is empty");
			//exception constructors and destructors
			public CDException() : base()
			{
			
			}

			public CDException(Error error)
			{
				addError(error);
			}
		
			public CDException(Error error,string strErrorParameter0)
			{
				// Sets parameter 0 on the shared Error object itself, so the value stays on it for
				// later throws.
				error[0] = strErrorParameter0;

				addError(error);
			}

			public CDException(Error error,string[] arrErrorParameter)
			{
				error.setErrorParameters(arrErrorParameter);

				addError(error);
			}

			//exception parameter functions
			public override string Message
			{
				get
				{
					// Returns the text of the first shared error with its parameters filled in, or
					// the base message when the shared list is empty.
					return(_arrError.Count == 0 ? base.Message : error.errorTextFormat);
				}
			}

			public Error error
			{
				get
				{
					return(this[0]);
				}
				set
				{
					this[0] = value;
				}
			}

			public Error lastError
			{
				get
				{
					//the first error is usually the summary, so return the
					//last in the list, if more than one error has been added
					if(_arrError.Count > 1)
					{
						// With a shared static list this is the most recently added error from any
						// CDException.
						return(this[_arrError.Count-1]);
					}
					//for 1 or less elements, return the first
					else
					{
						return(this[0]);
					}
				}
			}

			//exception update functions
			public void addError(Error error)
			{
				_arrError.Add(error);
			}

			public Error this[int nIndex]
			{
				get
				{
					return((Error)_arrError[nIndex]);
				}
				set
				{
					//must fill in missing items before we assign item
					if(nIndex >= _arrError.Count)
					{
						// Pads with nulls so that index nIndex can be appended; findError and
						// findMostAppropriate then read these nulls as entries.
						while(nIndex > _arrError.Count)
						{
							_arrError.Add(null);
						}

						_arrError.Add(value);
					}
					//for existing items, just substitute
					else
					{
						_arrError[nIndex] = value;
					}
				}
			}

			
			public  Error findError(String strErrorType)
			{
				String strErrorType2 = strErrorType.ToLower();
				foreach(Error error in _arrError)
				{
					// Comparison ignores case; an entry with a null errorType or a null entry
					// throws NullReferenceException.
					if(error.errorType.ToLower().CompareTo(strErrorType2) == 0)
					{
						return(error);
					}
				}

				//if not found, throw exception
				throw new CDException(ErrorNotFound,strErrorType);
			}

			public Error findMostAppropriate()
			{
				Error.errorLevelEnum  errorLevel = Error.errorLevelEnum.LevelUnassigned;
				Error error = null;
				foreach(Error error2 in _arrError)
				{
					// Strict greater-than keeps the first error at the top level; errors at
					// LevelUnassigned (0) are never picked.
					if(error2.errorLevel > errorLevel)
					{
						errorLevel = error2.errorLevel;
						error = error2;
					}
				}

				if(error == null)
				{
					// Thrown both when the list is empty and when every error is still
					// LevelUnassigned.
					throw new CDException(ErrorNoAppropriate);
				}

				return(error);
			}

			//support functions
			protected ArrayList errorList
			{
				get
				{
					return(_arrError);
				}
			}

			public void clearException()
			{
				_arrError.Clear();
			}
		}
}
