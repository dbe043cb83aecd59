/*
 * Checks that both resource namespaces return their labels, and how TypeTranslator turns enum
 * values and numbers into text.
 */
using Evsano.API.Enums;
using Xunit;

namespace Evsano.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void ResourceClassesReturnTheirEntries()
        {
            Assert.Equal("Yes", global::Resources.Labels.Yes);
            Assert.Equal("Yes", Evsano.Resources.Labels.Yes);
            Assert.Equal("February", global::Resources.Types.February);
            Assert.Equal("Accept", global::Resources.Resource.Accept);
            Assert.Equal("SqlServer", global::Resources.Labels_fr.SqlServer);
        }

        [Fact]
        public void EnumsTranslateThroughTheirTypeAndMemberName()
        {
            // The result for Email is its enum type name joined to its member name.
            Assert.Equal("DistributionTypeEmail", Evsano.Resources.TypeTranslator.TranslateEnum(DistributionType.Email));
            // The global translator gives an empty string for a bare number and null for Weblink.
            Assert.Equal(string.Empty, global::Resources.TypeTranslator.Translate(12));
            Assert.Null(global::Resources.TypeTranslator.TranslateEnum(DistributionType.Weblink));
        }
    }
}
