using System.Windows.Forms;
using ValteRen;
using ValteRen.beaconBQSTableAdapters;

namespace ValteRen
{
    /// <summary>
    /// Selects which configuration file a setting is read from.
    /// </summary>
    public enum ConfigFileType
    {
        WebConfig,
        AppConfig    
    }
}
