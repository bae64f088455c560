/*
 * Exposes the logger web service address as an application-scoped setting, read by name from
 * configuration, with a built-in default when configuration has none.
 */
namespace CoreData.Net2.Properties {
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        // The one Default instance is declared in Settings.Designer.cs.
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/LoggerService/LoggerService.asmx")]
        public string UtilityNet2Library_LoggerService_LoggerService {
            // There is no setter, so the address changes only through configuration.
            get {
                return ((string)(this["UtilityNet2Library_LoggerService_LoggerService"]));
            }
        }
    }
}
