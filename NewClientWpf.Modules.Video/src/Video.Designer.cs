namespace NewClientWpf.Modules.Video {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Video : global::System.Configuration.ApplicationSettingsBase {
        
        private static Video defaultInstance = ((Video)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Video())));
        
        public Video() {
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
        
        public static Video Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PlayInfos {
            get {
                return ((string)(this["PlayInfos"]));
            }
            set {
                this["PlayInfos"] = value;
            }
        }
    }
}
