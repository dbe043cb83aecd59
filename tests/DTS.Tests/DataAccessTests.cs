using Torrira.Common.DataAccessLayer;
using Xunit;

namespace DTS.Tests
{
    /// <summary>
    /// The saved DTS tasks (021) and the importation (955) name the column type where 939 takes the database kind.
    /// </summary>
    public class DataAccessTests
    {
        [Fact]
        public void ParameterNamedByColumnTypeKeepsItsNameAndValueForSqlServer()
        {
            var parameter = new VxDbParameter(VxDbType.NVARCHAR, "@adaptorName", "Torrira.DTS.Adaptor.CSV");

            Assert.Equal("@adaptorName", parameter.ParameterName);
            Assert.Equal("Torrira.DTS.Adaptor.CSV", parameter.Value);
        }
    }
}
