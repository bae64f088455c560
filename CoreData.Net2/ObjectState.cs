namespace CoreData.Net2
{
	/// <summary>
	/// Elements within a Context will have a state 
	/// that can be New, Clean, Dirty, Temporary, or Invalid.
	/// </summary>
	public enum ObjectState 
	{
		/// <summary>
		/// Values start at 1, so 0 is never a valid state.
		/// </summary>
		StateNew = 1,
		StateClean = 2,
		StateDirty = 3,
		StateTemporary = 4,
		StateInvalid = 5,
		/// <summary>
		/// Transaction states; the number travels in a transaction's TxnState attribute.
		/// </summary>
		Empty = 6,
		Unkown = 7,
		Valid = 8,
		Error = 9
	}
}
