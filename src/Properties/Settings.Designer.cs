namespace CustomBrushesMini.Properties {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Configuration;
    using System.Diagnostics;

    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(SettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [DefaultSettingValue("1990-01-01"), UserScopedSetting, DebuggerNonUserCode]
        public DateTime LastUpdateCheck {
            get {
                return ((DateTime) this["LastUpdateCheck"]);
            }
            set {
                this["LastUpdateCheck"] = value;
            }
        }

        private void SettingChangingEventHandler(object sender, SettingChangingEventArgs e) {
        }

        private void SettingsSavingEventHandler(object sender, CancelEventArgs e) {
        }
    }
}
