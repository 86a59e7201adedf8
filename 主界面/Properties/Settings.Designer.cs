namespace 主界面.Properties {
    
    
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
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\建筑材料租赁.mdb;Persist Security Info=True;Jet OLEDB:Database Password=YOUR_DB_PASSWORD")]
        public string 建筑材料租赁ConnectionString {
            get {
                return ((string)(this["建筑材料租赁ConnectionString"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public int Test_Width {
            get {
                return ((int)(this["Test_Width"]));
            }
            set {
                this["Test_Width"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public int Test_Height {
            get {
                return ((int)(this["Test_Height"]));
            }
            set {
                this["Test_Height"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int Test_Left {
            get {
                return ((int)(this["Test_Left"]));
            }
            set {
                this["Test_Left"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int Test_Top {
            get {
                return ((int)(this["Test_Top"]));
            }
            set {
                this["Test_Top"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("XXXX")]
        public string 使用者姓名 {
            get {
                return ((string)(this["使用者姓名"]));
            }
            set {
                this["使用者姓名"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("YYYY")]
        public string 使用者权限 {
            get {
                return ((string)(this["使用者权限"]));
            }
            set {
                this["使用者权限"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\建筑材料租赁.mdb;Persist Security Info=True;Jet OLEDB:Database Password=YOUR_DB_PASSWORD")]
        public string 建筑材料租赁ConnectionString1 {
            get {
                return ((string)(this["建筑材料租赁ConnectionString1"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("王示例")]
        public string 联系人 {
            get {
                return ((string)(this["联系人"]));
            }
            set {
                this["联系人"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("13800000000")]
        public string 联系电话 {
            get {
                return ((string)(this["联系电话"]));
            }
            set {
                this["联系电话"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("示例数据备份")]
        public string 数据备份路径 {
            get {
                return ((string)(this["数据备份路径"]));
            }
            set {
                this["数据备份路径"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("false")]
        public string 已注册标志 {
            get {
                return ((string)(this["已注册标志"]));
            }
            set {
                this["已注册标志"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("王示例")]
        public string 缺省_联系人 {
            get {
                return ((string)(this["缺省_联系人"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("13800000000")]
        public string 缺省_联系电话 {
            get {
                return ((string)(this["缺省_联系电话"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("示例建筑材料租赁管理系统专业版")]
        public string 软件名称 {
            get {
                return ((string)(this["软件名称"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("示例软件公司")]
        public string 缺省_公司名称 {
            get {
                return ((string)(this["缺省_公司名称"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("示例软件公司")]
        public string 公司名称 {
            get {
                return ((string)(this["公司名称"]));
            }
            set {
                this["公司名称"] = value;
            }
        }
    }
}
