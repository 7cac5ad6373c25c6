/*
 * Checks that GetLanguageCulture maps the Korean and English constants to ko-KR and en-US and
 * throws InvalidOperationException for any other string, including null.
 */
using System;
using SCLToPWSConvert;
using Xunit;

namespace SCLToPWSConvert.Tests
{
    public class LanguagesTests
    {
        [Fact]
        public void GetLanguageCultureMapsTheTwoLanguagesAndRefusesAnythingElse()
        {
            Assert.Equal("ko-KR", Languages.GetLanguageCulture(Languages.KOREAN).Name);
            Assert.Equal("en-US", Languages.GetLanguageCulture(Languages.ENGLISH).Name);
            Assert.Throws<InvalidOperationException>(() => Languages.GetLanguageCulture("korean"));
            Assert.Throws<InvalidOperationException>(() => Languages.GetLanguageCulture(null));
        }
    }
}
