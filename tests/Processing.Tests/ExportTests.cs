using System;
using System.IO;
using Torrira.Business.DataProcessing;
using Torrira.Business.DataProcessing.Adaptor;
using Xunit;

namespace Processing.Tests
{
    /// <summary>
    /// Exports, created by name by DTSTaskFactory as the task server's remote export creates them.
    /// Every export reads the questionnaire of the project from SQL Server, which these machines
    /// lack: what is tested is how a failed export is reported to the task server.
    /// </summary>
    public class ExportTests
    {
        [Fact]
        public void AFailedExportIsRecordedOnItsObserverAndRethrown()
        {
            string source = Path.GetTempFileName();
            File.WriteAllText(source, "<Project><Respondent resrespondent=\"1\"/></Project>");
            var config = new DTSBaseExportTaskConfiguration { DataFormat = "CSV", UserId = 1 };
            var observer = new DTSTaskObserver("export", 1, 42);

            try
            {
                Assert.ThrowsAny<Exception>(() => DTSTaskFactory.CreateExportTask("CSV").Execute(7, 42, source, new MemoryStream(), config, observer));
            }
            finally
            {
                File.Delete(source);
            }

            Assert.False(observer.Success);
            Assert.NotNull(observer.Error);
            Assert.Equal(100, observer.ProgressPercentage);
            Assert.NotEqual(DateTime.MinValue, observer.TerminatedOn);
        }

        [Fact]
        public void TheFactoryRefusesAFormatWithNoAdaptor()
        {
            Assert.ThrowsAny<Exception>(() => DTSTaskFactory.CreateExportTask("NoSuchFormat"));
            Assert.ThrowsAny<Exception>(() => DTSTaskFactory.CreateImportTask("CSVeX"));
        }
    }
}
