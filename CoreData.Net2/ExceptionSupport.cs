using System.Collections;

namespace CoreData.Net2
{
	/// <summary>
	/// Holds state that has to be rebuilt by hand because CDException's static members are not
	/// serialized.
	/// </summary>
	public class ExceptionSupport
	{
		//this is a singleton class, since all the static variables in the CDException class are
		//not serializable - the static variables have to be manually reconstructed 
		private static ExceptionSupport _instance = new ExceptionSupport();
		private static ArrayList _arrList = new ArrayList();

		public static ExceptionSupport instance
		{
			get
			{
				 return(_instance);
			}
		}

		public static ArrayList list
		{
			get
			{
				return(_arrList);
			}

		}

		private ExceptionSupport()
		{

		}
	}
}
