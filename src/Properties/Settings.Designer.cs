namespace bps.Properties
{
    /// <summary>
    /// User-scoped settings of Settings.settings: Shohizei is the tax rate in percent, and
    /// DateKensakuStart is the last start date chosen in the search window.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public string Shohizei
        {
            get { return ((string)(this["Shohizei"])); }
            set { this["Shohizei"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DateKensakuStart
        {
            get { return ((string)(this["DateKensakuStart"])); }
            set { this["DateKensakuStart"] = value; }
        }
    }
}
