namespace TagCheckerTool.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SPID")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string RCM_SID {
            get {
                return ((string)(this["RCM_SID"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1521")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string RCM_Port {
            get {
                return ((string)(this["RCM_Port"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("melradex_user")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MELRADEX_UserName {
            get {
                return ((string)(this["MELRADEX_UserName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("203.0.113.10")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MELRADEX_Host {
            get {
                return ((string)(this["MELRADEX_Host"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1521")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MELRADEX_Port {
            get {
                return ((string)(this["MELRADEX_Port"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SPID")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MELRADEX_SID {
            get {
                return ((string)(this["MELRADEX_SID"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("app_user")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string RCM_UserName {
            get {
                return ((string)(this["RCM_UserName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("RCM_PASSWORD_PLACEHOLDER")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string RCM_Password {
            get {
                return ((string)(this["RCM_Password"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("203.0.113.10")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string RCM_Host {
            get {
                return ((string)(this["RCM_Host"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MELRADEX_PASSWORD_PLACEHOLDER")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MELRADEX_Password {
            get {
                return ((string)(this["MELRADEX_Password"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ArchiveFilePath {
            get {
                return ((string)(this["ArchiveFilePath"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\test2\\")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MCAOutputFilePath {
            get {
                return ((string)(this["MCAOutputFilePath"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\test\\")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ArchiveOutputFilePath {
            get {
                return ((string)(this["ArchiveOutputFilePath"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\test2\\")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string TemplateOutputFilePath {
            get {
                return ((string)(this["TemplateOutputFilePath"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TRG-")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MELRADEX_Project_Prefix {
            get {
                return ((string)(this["MELRADEX_Project_Prefix"]));
            }
        }
    }
}
