/*
 * Declares an empty marker attribute that can be placed only on fields.
 */
using System;
using System.Data;

namespace CoreData.Net2
{
	[AttributeUsage( AttributeTargets.Field )]
	public class ObjectDynamicTypeAttribute : System.Attribute
	{
		public ObjectDynamicTypeAttribute()
		{
		}
	}
}
