/*
 * Tests the fixed warning and error table: Info looks up an ident's title and description, and for
 * an unknown ident it returns WARN0000 with a description naming it. The table holds 65 idents,
 * ERR9999 among them.
 */
using System.Linq;
using NormeMex.WarningsAndErrors;
using Xunit;

namespace ScientificComputing.Tests
{
    public class WarningsAndErrorsTests
    {
        [Fact]
        public void Info_GivesTheKnownIdentOrWarningZeroNamingTheUnknownOne()
        {
            Assert.Equal("Best fit linear curve is not achievable", WarnErrsFixed.Info(WarnErrsFixed.ERR0101).Title);
            var unknown = WarnErrsFixed.Info("ERR4242");
            Assert.Equal(WarnErrsFixed.WARN0000, unknown.WarnErrIdent);
            Assert.Equal("Warning ident 'ERR4242' is not known", unknown.Description);
            Assert.Equal(65, WarnErrsFixed.Idents.Count());
            Assert.Contains("ERR9999", WarnErrsFixed.Idents);
        }
    }
}
