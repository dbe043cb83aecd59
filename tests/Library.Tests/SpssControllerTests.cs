/*
 * Writes one case to a temporary file with SpssController in SpssV16 mode, in the order the file
 * needs. Variables are declared and the header committed, then values are set through handles, and
 * the case is committed before the file is closed.
 */
using System.IO;
using Torrira.DTS.SPSS;
using Xunit;

namespace Library.Tests
{
    public class SpssControllerTests
    {
        [Fact]
        public void V16FileTakesDictionaryThenCasesWithTextCutToTheDeclaredBytes()
        {
            string file = Path.GetTempFileName();
            var spss = new SpssController(SpssController.SPSS_VERSION.SpssV16);
            Assert.Equal(ReturnCode.SPSS_OK, spss.OpenWrite(file));
            Assert.Equal(ReturnCode.SPSS_OK, spss.SetVarName("NAME", 2));
            Assert.Equal(ReturnCode.SPSS_OK, spss.SetVarName("AGE", 0));
            Assert.Equal(ReturnCode.SPSS_OK, spss.CommitHeader());

            double name, age;
            Assert.Equal(ReturnCode.SPSS_OK, spss.GetVarHandle("NAME", out name));
            Assert.Equal(ReturnCode.SPSS_OK, spss.GetVarHandle("AGE", out age));
            // NAME was declared with 2 and reports a length of 12, the limit the text value below
            // must fit in.
            Assert.Equal(12, spss.GetVarLenght(name));
            Assert.Equal(ReturnCode.SPSS_OK, spss.SetValueChar(name, "ééééééééé"));
            Assert.Equal(ReturnCode.SPSS_OK, spss.SetValueNumeric(age, 42));
            string back;
            spss.GetValueChar(name, out back);
            // The text is cut to the 12 bytes asserted above: nine é characters come back as six,
            // two bytes each.
            Assert.Equal("éééééé", back);
            Assert.Equal(ReturnCode.SPSS_OK, spss.CommitCaseRecord());
            Assert.Equal(ReturnCode.SPSS_OK, spss.CloseWrite());
        }
    }
}
