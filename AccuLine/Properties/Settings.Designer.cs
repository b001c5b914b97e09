namespace AccuLine.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsUpgrade { get { return ((bool)(this["IsUpgrade"])); } set { this["IsUpgrade"] = value; } }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int ChessboardWidth { get { return ((int)(this["ChessboardWidth"])); } set { this["ChessboardWidth"] = value; } }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7")]
        public int ChessboardHeight { get { return ((int)(this["ChessboardHeight"])); } set { this["ChessboardHeight"] = value; } }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CurrentCameraDevice { get { return ((string)(this["CurrentCameraDevice"])); } set { this["CurrentCameraDevice"] = value; } }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoLayoutMode { get { return ((bool)(this["AutoLayoutMode"])); } set { this["AutoLayoutMode"] = value; } }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CurrentPrinter { get { return ((string)(this["CurrentPrinter"])); } set { this["CurrentPrinter"] = value; } }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public global::SelvaLix.Types.PrinterType CurrentPrinterType { get { return ((global::SelvaLix.Types.PrinterType)(this["CurrentPrinterType"])); } set { this["CurrentPrinterType"] = value; } }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CameraExposureAuto { get { return ((bool)(this["CameraExposureAuto"])); } set { this["CameraExposureAuto"] = value; } }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-6")]
        public int CameraExposureLevel { get { return ((int)(this["CameraExposureLevel"])); } set { this["CameraExposureLevel"] = value; } }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CameraFocusAuto { get { return ((bool)(this["CameraFocusAuto"])); } set { this["CameraFocusAuto"] = value; } }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public int CameraFocusLevel { get { return ((int)(this["CameraFocusLevel"])); } set { this["CameraFocusLevel"] = value; } }
    }
}
