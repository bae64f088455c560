/*
 * Declares an enum whose two values distinguish kinds of configuration file.
 */
using System.Windows.Forms;
using ValteRen;

namespace ValteRen
{
    public enum ConfigFileType
    {
        WebConfig,
        AppConfig    
    }
}
