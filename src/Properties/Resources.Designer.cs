// Strongly-typed access to Properties/Resources.resx (neutral, English) and its ko-KR satellite,
// hand-written in the shape Visual Studio generates. Keep one property per <data> entry.
namespace SCLToPWSConvert.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SCLToPWSConvert.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Culture used by every lookup below; null means the thread's CurrentUICulture.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Generation_caption
        {
            get { return ResourceManager.GetString("Generation_caption", resourceCulture); }
        }

        internal static string Generation_CompleteGeneration
        {
            get { return ResourceManager.GetString("Generation_CompleteGeneration", resourceCulture); }
        }

        internal static string Generation_GenerationFailed
        {
            get { return ResourceManager.GetString("Generation_GenerationFailed", resourceCulture); }
        }

        internal static string Generation_Message_Caption
        {
            get { return ResourceManager.GetString("Generation_Message_Caption", resourceCulture); }
        }

        /// <summary>
        /// The &lt;Styles&gt; element of the Excel XML Spreadsheet 2003 workbook (ss: prefix).
        /// </summary>
        internal static string Styles
        {
            get { return ResourceManager.GetString("Styles", resourceCulture); }
        }

        internal static string Validate_caption
        {
            get { return ResourceManager.GetString("Validate_caption", resourceCulture); }
        }

        internal static string Validate_description
        {
            get { return ResourceManager.GetString("Validate_description", resourceCulture); }
        }

        internal static string Validate_lineNumber
        {
            get { return ResourceManager.GetString("Validate_lineNumber", resourceCulture); }
        }

        internal static string Validate_linePosition
        {
            get { return ResourceManager.GetString("Validate_linePosition", resourceCulture); }
        }

        internal static string Validate_No
        {
            get { return ResourceManager.GetString("Validate_No", resourceCulture); }
        }

        internal static string XML_caption
        {
            get { return ResourceManager.GetString("XML_caption", resourceCulture); }
        }
    }
}
