using System;
using System.Data.SqlClient;

namespace BeaconRCM
{
	/// <summary>
	/// A named user group whose permissions are stored as a 64-bit mask in AccessRights.
	/// </summary>
	public class UserGroup
	{
		/// <summary>
		/// Code that identifies the UserGroup.
		/// </summary>
		private string name;
		
		/// <summary>
		/// Description of the UserGroup.
		/// </summary>
		private string description;
		
		/// <summary>
		/// Bit mask that determines the permissions of the UserGroup.
		/// </summary>
		private Int64 accessRights;
		
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name=value;
			}
		}
		public string Description
		{
			get
			{
				return this.description;
			}
			set
			{
				this.description=value;
			}
		}
		/// <summary>
		/// Each bit is one permission, so at most 64 distinct rights fit in this value.
		/// </summary>
		public Int64 AccessRights
		{
			get
			{
				return this.accessRights;
			}
			set
			{
				this.accessRights=value;
			}
		}
	}
}
