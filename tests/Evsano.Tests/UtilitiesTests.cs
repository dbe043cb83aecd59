/*
 * Covers the string encrypter, salted password hashing, CSV reading and escaping, choice lists
 * parsed from CSV, and Range comparisons. The constructor runs TestConfig's setup so that the
 * encrypter reads this assembly's configuration.
 */
using System.IO;
using System.Text;
using Evsano.Framework.Security;
using Evsano.Framework.Utilities;
using Xunit;

namespace Evsano.Tests
{
    public class UtilitiesTests
    {
        public UtilitiesTests()
        {
            TestConfig.Use();
        }

        [Fact]
        public void EncrypterRoundTripsWithTheConfiguredKey()
        {
            string secret = Torrira.Util.Encrypter.Encrypt("client=3;user=7");
            Assert.NotEqual("client=3;user=7", secret);
            // The cipher text must differ from the input and decrypt back to it exactly.
            Assert.Equal("client=3;user=7", Torrira.Util.Encrypter.Decrypt(secret));
        }

        [Fact]
        public void PasswordHashesMatchOnlyTheSamePassword()
        {
            byte[] salt = SecureHashing.GenerateSalt(16);
            byte[] hash = SecureHashing.HashPasswordWithSalt("S3cret!", salt);
            Assert.True(SecureHashing.PasswordsAreEqual(hash, salt, "S3cret!"));
            // The comparison is case sensitive: with the same salt, changing the case of the first
            // letter does not match.
            Assert.False(SecureHashing.PasswordsAreEqual(hash, salt, "s3cret!"));
        }

        [Fact]
        public void CsvReaderReadsQuotedFields()
        {
            // The first row has a quoted field containing a comma and one containing doubled
            // quotes. Rows end with a newline, and the trailing newline yields no third row.
            var text = "1,\"Smith, John\",\"say \"\"hi\"\"\"\n2,Ann,x\n";
            using (var reader = CsvHelper.GetCsvDataReader(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(text)))))
            {
                Assert.True(reader.Read());
                Assert.Equal(3, reader.FieldCount);
                Assert.Equal("Smith, John", reader.GetString(1));
                Assert.Equal("say \"hi\"", reader.GetString(2));
                Assert.True(reader.Read());
                Assert.Equal("Ann", reader.GetString(1));
                Assert.False(reader.Read());
            }
        }

        [Fact]
        public void CsvFieldsEscapeAndUnescape()
        {
            string escaped = CsvHelper.EscapeCSVField("a\"b,c\nd");
            // Escaping wraps the field in quotes, doubles the inner quote and turns the newline
            // into a space, so unescaping gives back a space rather than the newline. A field with
            // none of these characters stays bare.
            Assert.Equal("\"a\"\"b,c d\"", escaped);
            Assert.Equal("a\"b,c d", CsvHelper.UnescapeCSVField(escaped));
            Assert.Equal("plain", CsvHelper.EscapeCSVField("plain"));
        }

        [Fact]
        public void ChoiceListLinesGiveValueAndLabel()
        {
            var text = "10,Red\nGreen\n";
            var choices = CsvHelper.ParseCSV(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(text))), false, 10);
            Assert.Equal("10", choices[0].Value);
            Assert.Equal("Red", choices[0].Label);
            // The first line gives its own value. Green has no value and receives 11, one above
            // 10.
            Assert.Equal("11", choices[1].Value);
            Assert.Equal("Green", choices[1].Label);
        }

        [Fact]
        public void RangesCompareTheirBounds()
        {
            var outer = new Range<int>(1, 10);
            // Bounds are inclusive, so an equal range counts as contained.
            Assert.True(outer.ContainsRange(new Range<int>(1, 10)));
            Assert.True(new Range<int>(2, 3).IsInsideRange(outer));
            Assert.False(outer.ContainsRange(new Range<int>(5, 11)));
            // A range running past the upper bound is not contained, and neither is a reversed
            // range whose start exceeds its end.
            Assert.False(outer.ContainsRange(new Range<int>(6, 4)));
        }
    }
}
