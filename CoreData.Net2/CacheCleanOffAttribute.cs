/*
 * Declares an empty marker attribute that can be placed only on classes.
 */
using System;

namespace CoreData.Net2
{
	[AttributeUsage( AttributeTargets.Class )]
	public class CacheCleanOffAttribute : System.Attribute
	{
		public CacheCleanOffAttribute()
		{
		}
	}
}
