/*
 * Attribute for a field, holding an element type and a weak-reference flag; ObjectUser's setup
 * copies both onto ObjectList fields that carry it.
 */
using System;

namespace CoreData.Net2
{
	[AttributeUsage(AttributeTargets.Field)]
	public class ObjectListTypeAttribute : Attribute
	{
		private Type _type;
		private bool _isWeakReference = false;

	    public ObjectListTypeAttribute (Type type)
	    {
			_type = type;
	    }

		public virtual Type type { get { return _type; } }
		public virtual Boolean isWeakReference { get { return _isWeakReference; } set { _isWeakReference = value; } }
    }
}
