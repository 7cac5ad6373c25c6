/*
 * Switches the UI language and checks that the validation panel's caption and its listOutput
 * column headers follow, while the XML panel keeps the caption XML. Each switch sets the language,
 * has the validation panel pick up the UI culture, then reloads both panels' texts. Switching back
 * to English in finally leaves English selected even when an assertion fails.
 */
using System.Linq;
using System.Windows.Forms;
using SCLToPWSConvert;
using Xunit;

namespace SCLToPWSConvert.Tests
{
    public class LanguageSwitchTests
    {
        /// <summary>
        /// Puts the panel caption first, then the column header texts in column order, matching the
        /// expected arrays; Single throws unless exactly one ListView is named listOutput.
        /// </summary>
        private static string[] Captions(DummySCLValidation validation)
        {
            ListView list = validation.Controls.OfType<ListView>().Single(c => c.Name == "listOutput");
            return new[] { validation.Text }.Concat(list.Columns.Cast<ColumnHeader>().Select(c => c.Text)).ToArray();
        }

        /// <summary>
        /// Captions are compared only after all four steps have run, with the language set before
        /// either panel reloads its texts.
        /// </summary>
        private static void Switch(string language, DummyXML xml, DummySCLValidation validation)
        {
            LanguageManager.SetLanguage(Languages.GetLanguageCulture(language));
            validation.setCurrentUICulture();
            validation.setLangsTexts();
            xml.setLangsTexts();
        }

        [Fact]
        public void SwitchingToKoreanAndBackChangesThePanelCaptionsAndColumnHeaders()
        {
            using (DummyXML xml = new DummyXML())
            using (DummySCLValidation validation = new DummySCLValidation(xml))
            {
                try
                {
                    Switch(Languages.KOREAN, xml, validation);
                    Assert.Equal(new[] { "SCL 검증", "번호", "설명", "줄", "위치" }, Captions(validation));
                    Assert.Equal("XML", xml.Text);

                    Switch(Languages.ENGLISH, xml, validation);
                    Assert.Equal(new[] { "SCL Validation", "No", "Description", "Line", "Position" }, Captions(validation));
                    Assert.Equal("XML", xml.Text);
                }
                finally
                {
                    // Runs even after a failed assertion, so the Korean captions are not left in
                    // place.
                    Switch(Languages.ENGLISH, xml, validation);
                }
            }
        }
    }
}
