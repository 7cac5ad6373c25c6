/*
 * Maps the two supported language names to cultures: KOREAN to ko-KR and ENGLISH to en-US.
 */
namespace SCLToPWSConvert
{
    using System;
    using System.Globalization;

    public struct Languages
    {
        public const string KOREAN = "KOREAN";
        public const string ENGLISH = "ENGLISH";

        public static string[] GetByArray()
        {
            return (new string[] { "KOREAN", "ENGLISH" });
        }

        public static CultureInfo GetLanguageCulture(string lang)
        {
            switch (lang)
            {
                case "KOREAN":
                    return new CultureInfo("ko-KR");

                case "ENGLISH":
                    return new CultureInfo("en-US");
            }
            // Any other name, including null or a different letter case, throws
            // InvalidOperationException.
            throw new InvalidOperationException();
        }
    }
}
