/*
 * Holds an object's key: a persistent pk, a temporary pk and an ObjectState, each freely settable
 * through its property.
 */
namespace CoreData.Net2
{
	/// <summary>
	/// Summary description for CDObjectKey.
	/// </summary>
	public class CDObjectKey
	{
		private int _pk;
		private int _tempPk;
		private ObjectState	_state;

		/// <summary>
		/// Starts with both keys at 0 and StateNew, the same as calling the three-argument
		/// constructor with (0, 0, ObjectState.StateNew).
		/// </summary>
		public CDObjectKey()
		{
			_pk = _tempPk = 0;
			_state = ObjectState.StateNew;
		}

		public CDObjectKey( int pk, int tempPk, ObjectState state )
		{
			_pk = pk;
			_tempPk = tempPk;
			_state = state;
		}

		public int pk
		{
			get 
			{	
				return _pk;
			}
			set 
			{	
				_pk = value;
			}
		}

		public int tempPk
		{
			get 
			{	
				return _tempPk;
			}
			set 
			{	
				_tempPk = value;
			}
		}

		public ObjectState state
		{
			get 
			{	
				return _state;
			}
			set 
			{	
				_state = value;
			}
		}
	}
}
