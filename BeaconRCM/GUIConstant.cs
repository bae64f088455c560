/*
 * Holds three image resource names and a validation flag enum.
 */
namespace BeaconRCM
{
	/// <summary>
	/// Summary description for GUIConstant.
	/// </summary>
	public class GUIConstant
	{
		public const string SOURCE1_ICON = "TagCheckerTool.Images.dot_green_1.gif";
		public const string SOURCE2_ICON = "TagCheckerTool.Images.dot_yellow_1.gif";
		public const string SOURCE3_ICON = "TagCheckerTool.Images.dot_red_1.gif";

		public GUIConstant()
		{
		}

		public enum ValidationFlag
		{
			/// <summary>
			/// Only Default is set, so Valid is 0, Warning 1 and Error 2.
			/// </summary>
			Default = -1,
			Valid,
			Warning,
			Error,
		}
	}
}
