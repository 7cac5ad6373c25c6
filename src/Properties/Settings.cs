// User settings of the program: the column widths of the validation list (DummySCLValidation),
// hand-written in the shape Visual Studio generates from a .settings file. Save() stores them in
// the user's user.config.
namespace SCLToPWSConvert.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// One synchronized instance, made when the type is first used, serves every caller through
        /// Default.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// User-scoped, so Save writes changed values to user.config. Until then the default string
        /// "50" is converted to int on read.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int Header_No
        {
            // The stored object is cast directly to int, so the property type and the default must
            // stay int-compatible.
            get { return ((int)(this["Header_No"])); }
            set { this["Header_No"] = value; }
        }

        /// <summary>
        /// The description column gets the widest default, 400.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public int Header_Desc
        {
            get { return ((int)(this["Header_Desc"])); }
            set { this["Header_Desc"] = value; }
        }

        /// <summary>
        /// The two position columns both default to 80.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("80")]
        public int Header_LineNumber
        {
            get { return ((int)(this["Header_LineNumber"])); }
            set { this["Header_LineNumber"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("80")]
        public int Header_LinePosition
        {
            get { return ((int)(this["Header_LinePosition"])); }
            set { this["Header_LinePosition"] = value; }
        }
    }
}
