using System.Data.SqlClient;

using CoreData.Net2;
namespace CoreData.Net2
{
	/// <summary>
	/// ObjectList that only takes ONE object - ObjectItem.
	/// </summary>
	public class ObjectItem : ObjectList
	{
		/// <summary>
		/// ObjectItem Constructor
		/// </summary>
		/// <param name="strName"></param>
		public ObjectItem (string strName) : base (strName)
		{
			
		}
		/// <summary>
		/// ObjectItem Constructor
		/// </summary>
		/// <param name="strName"></param>
		/// <param name="context"></param>
		public ObjectItem (string strName, Context context) : base (strName, context)
		{
			
		}
		/// <summary>
		/// CDObject allowed to be accessed
		/// </summary>
		public CDObject Item 
		{
			get 
			{
			// Index 0 is the only slot used; reading an empty item throws from the indexer.
			return this[0]; 
			}
			set 
			{
			this[0] = value;
			}
	}

	}
}
