/*
 * Holds a numeric ID, string ID and name, starting unset.
 */
namespace TagCheckerTool
{
	class clsUnit
	{
		public int nID;
		public string sID;
		public string sName;
		public clsUnit()
		{
			// Both ID forms start at -1 to mark no unit chosen.
			nID = -1;
			sID = "-1";
			sName = "";
		}
	}
}
