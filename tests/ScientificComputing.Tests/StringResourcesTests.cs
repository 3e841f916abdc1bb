/*
 * Tests string lookup through gls, called directly or as an extension on the key. A known key
 * gives its table text, and an unknown key gives a message naming its full resource path.
 */
using System.Globalization;
using StringResources;
using WPFLocalizeExtension.Engine;
using Xunit;

namespace ScientificComputing.Tests
{
    public class StringResourcesTests
    {
        [Fact]
        public void Gls_GivesTheTableText_OrTheMissingMessage()
        {
            Assert.Equal("Left", StringUtils.gls("Axis_Left"));
            Assert.Equal("There are no points to plot for this graph in the results file.", "NoPointsInGraph".gls());
            Assert.Equal("MISSING STRING VALUE FOR - 'StringResources:Strings:No_Such_Key'", StringUtils.gls("No_Such_Key"));
        }

        [Fact]
        public void Gls_UnderAnotherCulture_FallsBackToTheNeutralTable()
        {
            CultureInfo before = LocalizeDictionary.Instance.Culture;
            try
            {
                // Under de-DE the lookup still gives the English text of the neutral table;
                // finally restores the previous culture.
                LocalizeDictionary.Instance.Culture = new CultureInfo("de-DE");
                Assert.Equal("Zoom Factor", StringUtils.gls("ZoomFactor"));
            }
            finally
            {
                LocalizeDictionary.Instance.Culture = before;
            }
        }
    }
}
