/*
 * Declares the callback signature for object events: a sender and an ObjectEventArgs.
 */
namespace CoreData.Net2
{
	public delegate void ObjectEventHandler (object sender, ObjectEventArgs e);
}
