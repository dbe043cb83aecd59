/*
 * Checks that text from Method_1 differs from its input and comes back through Method_2 with the
 * same flag. It also checks that Method_2 with true reads back USMUSER_DESEncrypt output,
 * non-ASCII letters included, and that text Method_2 cannot read comes back unchanged.
 */
using Xunit;

namespace Library.Tests
{
    public class VxNetStringTests
    {
        [Fact]
        public void EncryptedStringsComeBackThroughTheMatchingDecryption()
        {
            string encrypted = VxNetString.Util.Method_1("ConnectionSecret", false);
            Assert.NotEqual("ConnectionSecret", encrypted);
            Assert.Equal("ConnectionSecret", VxNetString.Util.Method_2(encrypted, false));
            Assert.Equal("pässwörd", VxNetString.Util.Method_2(VxNetString.Util.USMUSER_DESEncrypt("pässwörd"), true));
        }

        [Fact]
        public void TextThatIsNotCipherIsReturnedUnchanged()
        {
            Assert.Equal("plain text!", VxNetString.Util.Method_2("plain text!", false));
        }
    }
}
