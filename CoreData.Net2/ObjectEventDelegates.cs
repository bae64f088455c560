/*
 * Delegate and event arguments through which statusChange hands the new ObjectState to subscribers
 * such as ObjectList.subStatusChange.
 */
using System;
namespace CoreData.Net2
{

	public delegate void ObjectEventHandler	(object sender, ObjectEventArgs e);

	/// <summary>
	/// Summary description for ObjectEventArgs.
	/// </summary>
	public class ObjectEventArgs : System.EventArgs
	{
		public ObjectEventArgs (ObjectState state)
		{
			_state = state;
		}
		private ObjectState _state;
		public ObjectState state
		{
			get 
				{
					return _state;
				}
		}
	}
}
