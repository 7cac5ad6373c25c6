/*
 * Sets the culture used when reading localized resource strings such as panel captions.
 */
namespace SCLToPWSConvert
{
    using System.Globalization;
    using System.Windows.Forms;

    public class LanguageManager
    {
        public static void SetLanguage(CultureInfo culture)
        {
            Properties.Resources.Culture = culture;
        }
    }
}
