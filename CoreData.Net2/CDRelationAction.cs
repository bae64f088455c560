namespace CoreData.Net2
{
	/// <summary>
	/// Each value is a character code, as used in procedure prefixes such as "xr", "xc" and "xd".
	/// </summary>
	public enum CDRelationAction
	{
      ActionRead = 'r',      /* read */
      ActionInsert = 'i',    /* insert */
      ActionDelete = 'd',    /* delete */
      ActionClean = 'c',     /* clean */
      ActionMatch = 'm',     /* match */
      ActionDeleteAll = 'x',  /* delete all*/
      ActionOriginal = 'o',    /* fetch original object */
      ActionOriginalCombo = 'p', /* fetch original combo box object*/
	}
}
