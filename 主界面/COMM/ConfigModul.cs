namespace 主界面.COMM
{
    /// <summary>
    /// 配置: the company name, contact and phone that the reports print.
    /// </summary>
    public class ConfigModul
    {
        /// <summary>
        /// The user settings 公司名称, 联系人 and 联系电话; never null.
        /// </summary>
        public static string GetUserConfiguration(string key)
        {
            return (Properties.Settings.Default[key] ?? "").ToString();
        }

        /// <summary>
        /// The registered company, contact and phone, or the defaults when the copy is not
        /// registered, as ClassRegisterItems.Load gives them; never null.
        /// </summary>
        public static string GetConfiguration(string key)
        {
            ClassRegisterItems items = new ClassRegisterItems("租赁管理");
            string mode;
            items.Load(out mode);
            string value = key == "公司名称" ? items.company : key == "联系人" ? items.who : key == "联系电话" ? items.tel : "";
            return value ?? "";
        }
    }
}
