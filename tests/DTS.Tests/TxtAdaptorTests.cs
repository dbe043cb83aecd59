/*
 * Runs the TXT adaptor through the FileAdaptorTests helpers in three ways: an export with SPSS
 * syntax, a fixed-column import, and an export that lacks the open-end disposition setting.
 */
using System.IO;
using Torrira.DTS.Adaptor;
using Xunit;

namespace DTS.Tests
{
    public class TxtAdaptorTests
    {
        private static string TxtExport(string _folder)
        {
            var config = new DTSBaseExportTaskConfiguration();
            config.SetParameter("Encoding", "utf-8");
            config.SetBoolParameter("SPSS", true);
            config.SetParameter("OpenEndDisposition", "OnSeparateLine");
            string data = FileAdaptorTests.Export("Torrira.DTS.Adaptor.TXT", config, _folder);
            string sps = Path.Combine(_folder, "respondents.sps");
            // The data and the .sps text come back as one string split by the #SPS# marker; "none"
            // marks a missing .sps file.
            return data + "#SPS#" + (File.Exists(sps) ? File.ReadAllText(sps) : "none");
        }

        [Fact]
        public void TxtExportWritesFixedColumnsAndTheSpssDefinition()
        {
            string text = QuestionnaireDatabase.Run(TxtExport);

            Assert.StartsWith("\uFEFF1         20103   1\r\n2         3        \r\n#SPS#", text);
            Assert.Contains("respondents.txt\"\r\n/resRespondent        1 - 10 \r\nQ1                    11\r\nQ2M1 TO Q2M3          12-17\r\n", text);
            Assert.Contains("VARIABLE LABELS\r\nQ1                    \"Satisfied?\"\r\n", text);
            Assert.Contains("VALUE LABELS\r\nQ1\r\n1      \"Yes\"\r\n2      \"No\"\r\n3      \"Maybe\"\r\n", text);
        }

        private static string[] TxtImport(string _folder)
        {
            var config = new DTSBaseImportTaskConfiguration();
            config.ImportationDataMap.Add(new DTSImportationDataMap("$Q", 0) { SourceLength = 4 });
            config.ImportationDataMap.Add(new DTSImportationDataMap("Q1", 4) { SourceLength = 1 });
            config.ImportationDataMap.Add(new DTSImportationDataMap("Q3", 5) { SourceLength = 3 });
            // Traced: "0012212" gives $Q 0012, Q1 2, and Q3 only 12, the two characters left of
            // three. "0013 " gives Q1 a space and Q3 nothing.
            return FileAdaptorTests.Import("Torrira.DTS.Adaptor.TXT", "0012212\n0013 \n", config, _folder);
        }

        [Fact]
        public void TxtImportCutsFixedColumnsAndShortLinesGiveWhatIsLeft()
        {
            string[] respondents = QuestionnaireDatabase.Run(TxtImport);

            Assert.Equal(new[] { "$Q[1,1]=0012|Q1[1,1]=2|Q3[1,1]=12", "$Q[1,1]=0013|Q1[1,1]= |Q3[1,1]=" }, respondents);
        }

        [Fact]
        public void TxtExportWithoutOpenEndDispositionThrows()
        {
            IDTSExportTask task = DTSTaskFactory.CreateExportTask("Torrira.DTS.Adaptor.TXT");

            // Execute with no OpenEndDisposition parameter set is expected to throw
            // ArgumentNullException.
            Assert.Throws<System.ArgumentNullException>(() => task.Execute("none.xml", new MemoryStream(), new DTSBaseExportTaskConfiguration(), new DTSTaskObserver("export", 1, 7)));
        }
    }
}
