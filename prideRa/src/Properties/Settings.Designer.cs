namespace prideRa.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("psCatalogName")]
        public string sCatalogName {
            get {
                return ((string)(this["sCatalogName"]));
            }
            set {
                this["sCatalogName"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("psDescription")]
        public string sDescription {
            get {
                return ((string)(this["sDescription"]));
            }
            set {
                this["sDescription"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("psQuantities")]
        public string sQuantities {
            get {
                return ((string)(this["sQuantities"]));
            }
            set {
                this["sQuantities"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("psEnterprise")]
        public string sEnterprise {
            get {
                return ((string)(this["sEnterprise"]));
            }
            set {
                this["sEnterprise"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Enter a description for the new typical here (not Required)")]
        public string sMakeDescription {
            get {
                return ((string)(this["sMakeDescription"]));
            }
            set {
                this["sMakeDescription"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Click this button to select a block insert in the current drawing to replace and" +
            " then start the rest of the process.")]
        public string sReplacBlockStep1 {
            get {
                return ((string)(this["sReplacBlockStep1"]));
            }
            set {
                this["sReplacBlockStep1"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Click this button to select a block insert in the current drawing with which to r" +
            "eplace the previously selected block.  Or select a block from the list below.  O" +
            "r switch tabs and select a block from another drawing file.")]
        public string sReplaceBockStep2 {
            get {
                return ((string)(this["sReplaceBockStep2"]));
            }
            set {
                this["sReplaceBockStep2"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Select block inserts to replace:")]
        public string pSelectToReplace {
            get {
                return ((string)(this["pSelectToReplace"]));
            }
            set {
                this["pSelectToReplace"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("syneTra")]
        public string sPsZip {
            get {
                return ((string)(this["sPsZip"]));
            }
            set {
                this["sPsZip"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("psManufacturer")]
        public string sManufacturer {
            get {
                return ((string)(this["sManufacturer"]));
            }
            set {
                this["sManufacturer"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("psProductLine")]
        public string sProductLine {
            get {
                return ((string)(this["sProductLine"]));
            }
            set {
                this["sProductLine"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Yes")]
        public string sYes {
            get {
                return ((string)(this["sYes"]));
            }
            set {
                this["sYes"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("No")]
        public string sNo {
            get {
                return ((string)(this["sNo"]));
            }
            set {
                this["sNo"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(" not")]
        public string sNot {
            get {
                return ((string)(this["sNot"]));
            }
            set {
                this["sNot"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(" the line selected is")]
        public string sLineSelected {
            get {
                return ((string)(this["sLineSelected"]));
            }
            set {
                this["sLineSelected"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ar")]
        public string sAr {
            get {
                return ((string)(this["sAr"]));
            }
            set {
                this["sAr"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Wall")]
        public string sWall {
            get {
                return ((string)(this["sWall"]));
            }
            set {
                this["sWall"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Door")]
        public string sDoor {
            get {
                return ((string)(this["sDoor"]));
            }
            set {
                this["sDoor"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Jambs")]
        public string sJambs {
            get {
                return ((string)(this["sJambs"]));
            }
            set {
                this["sJambs"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Window")]
        public string sWindow {
            get {
                return ((string)(this["sWindow"]));
            }
            set {
                this["sWindow"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Lines")]
        public string sLines {
            get {
                return ((string)(this["sLines"]));
            }
            set {
                this["sLines"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Glass")]
        public string sGlass {
            get {
                return ((string)(this["sGlass"]));
            }
            set {
                this["sGlass"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Sill")]
        public string sSill {
            get {
                return ((string)(this["sSill"]));
            }
            set {
                this["sSill"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("dordeLinLayers.ini")]
        public string psLayerIO {
            get {
                return ((string)(this["psLayerIO"]));
            }
            set {
                this["psLayerIO"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Select wall line:")]
        public string pWallLine {
            get {
                return ((string)(this["pWallLine"]));
            }
            set {
                this["pWallLine"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Select wall lines:")]
        public string pWallLines {
            get {
                return ((string)(this["pWallLines"]));
            }
            set {
                this["pWallLines"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Dev Comment")]
        public string sDevComment {
            get {
                return ((string)(this["sDevComment"]));
            }
            set {
                this["sDevComment"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Settings")]
        public string sSettings {
            get {
                return ((string)(this["sSettings"]));
            }
            set {
                this["sSettings"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Justification")]
        public string sJustification {
            get {
                return ((string)(this["sJustification"]));
            }
            set {
                this["sJustification"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Enter new group name here.")]
        public string sNewGroup {
            get {
                return ((string)(this["sNewGroup"]));
            }
            set {
                this["sNewGroup"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("psFilePathOrigins.txt")]
        public string sOriginsFilePath {
            get {
                return ((string)(this["sOriginsFilePath"]));
            }
            set {
                this["sOriginsFilePath"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SIF Files")]
        public string sSifFiles {
            get {
                return ((string)(this["sSifFiles"]));
            }
            set {
                this["sSifFiles"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CIF Files")]
        public string sCifFiles {
            get {
                return ((string)(this["sCifFiles"]));
            }
            set {
                this["sCifFiles"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PRJ Folders")]
        public string sPrjFolders {
            get {
                return ((string)(this["sPrjFolders"]));
            }
            set {
                this["sPrjFolders"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SOT Files")]
        public string sSotFiles {
            get {
                return ((string)(this["sSotFiles"]));
            }
            set {
                this["sSotFiles"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DIS Files")]
        public string sDisFiles {
            get {
                return ((string)(this["sDisFiles"]));
            }
            set {
                this["sDisFiles"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DWG File")]
        public string sDwgFile {
            get {
                return ((string)(this["sDwgFile"]));
            }
            set {
                this["sDwgFile"] = value;
            }
        }
    }
}
