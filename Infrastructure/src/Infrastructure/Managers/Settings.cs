namespace Infrastructure.Managers {
    
    
    /// <summary>
    /// The user's settings, kept for the next start.
    /// </summary>
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// The folder chosen in Options for new covers; empty means the Covers folder beside the
        /// bookshelf.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CoverFolder {
            get {
                return ((string)(this["CoverFolder"]));
            }
            set {
                this["CoverFolder"] = value;
            }
        }
    }
}
