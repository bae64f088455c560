/*
 * Holds an optional type library and passes on its server-side and imply-all-data flags; while no
 * library is set, both flags read false.
 */
namespace CoreData.Net2
{
	public class Context
	{
		public bool IsContextServerSide
		{
			get
			{
				bool serverSide = false;
				if (ContextTypeLibrary != null)
				{
					serverSide = ContextTypeLibrary.IsTypeServerSide;
				}
				return serverSide;
			}
		}

		public bool IsImplyAllData
		{
			get
			{
				bool implyAll = false;
				if (ContextTypeLibrary != null)
				{
					implyAll = ContextTypeLibrary.IsImplyAllData;
				}
				return implyAll;
			}
		}
		
		public TypeLibrary ContextTypeLibrary = null;		

		public Context()
		{
		}
	}
}
