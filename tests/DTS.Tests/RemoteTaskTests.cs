/*
 * Checks the remote export task built on the CSV adaptor name. One test runs Start inside
 * QuestionnaireDatabase.Run and packs the outcome into strings, and the other calls Stop alone and
 * reads Progress.
 */
using Torrira.DTS;
using Torrira.DTS.Adaptor;
using Xunit;

namespace DTS.Tests
{
    /// <summary>
    /// The Task Server task of 956 that wraps an export adaptor, run in the test domain whose base
    /// folder holds the adaptors.
    /// </summary>
    public class RemoteTaskTests
    {
        private static string[] StartExport(string _folder)
        {
            var config = new DTSBaseExportTaskConfiguration { UserId = 1 };
            var task = new DTSRemoteExportTask("Torrira.DTS.Adaptor.CSV", config, "export", false);
            object result = task.Start();
            // result is typed object, so == compares references: "True" means Start handed back
            // the very configuration it was given. The ?. chain puts null in the array when there
            // is no exception or no inner one.
            return new[] { (result == config).ToString(), task.Progress.ToString(), task.LastException?.InnerException?.Message };
        }

        [Fact]
        public void RemoteExportWithoutAnXmlExportAdaptorEndsFailedWithItsReason()
        {
            string[] outcome = QuestionnaireDatabase.Run(StartExport);

            Assert.Equal("True", outcome[0]);
            Assert.Equal("-100", outcome[1]);
            Assert.Equal("The adaptor 'Torrira.DTS.Adaptor.XML' has no ExportTask.", outcome[2]);
        }

        [Fact]
        public void StoppedRemoteTaskReportsAbort()
        {
            var task = new DTSRemoteExportTask("Torrira.DTS.Adaptor.CSV", new DTSBaseExportTaskConfiguration(), "export", false);

            task.Stop();

            Assert.Equal(-99, task.Progress);
        }
    }
}
