/*
 * Names the two kinds of configuration file: web or application.
 */
namespace BeaconRCM
{
	public enum ConfigFileType
	{
		WebConfig = 0,
		AppConfig = 1
	};
}
