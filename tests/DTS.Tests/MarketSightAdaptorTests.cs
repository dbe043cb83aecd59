/*
 * This test checks that the adaptor registered under the "sav" format cannot export without the
 * system database: Execute throws, and no .sav file appears next to the source. It does not run
 * inside QuestionnaireDatabase.Run.
 */
using System;
using System.IO;
using Torrira.DTS.Adaptor;
using Xunit;

namespace DTS.Tests
{
    public class MarketSightAdaptorTests
    {
        [Fact]
        public void MarketSightExportIsTheSavAdaptorAndWritesNoFileWithoutTheSystemDatabase()
        {
            DTSTaskFactory.WorkingDir = Path.GetDirectoryName(typeof(MarketSightAdaptorTests).Assembly.Location);
            IDTSExportTask task = DTSTaskFactory.CreateExportTask("Torrira.DTS.Adaptor.MarketSight");
            // The source gets a unique name so that the check for a .sav file next to it only
            // finds output from this run.
            string source = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(source, "<Respondents><Respondent resRespondent=\"1\"/></Respondents>");
            var config = new DTSBaseExportTaskConfiguration { ProjectId = 7 };
            var observer = new DTSTaskObserver("export", 1, 7);

            // Record.Exception captures the throw so that the asserts below still run and the
            // source file is deleted.
            Exception error = Record.Exception(() => task.Execute(source, new MemoryStream(), config, observer));

            Assert.Equal("sav", task.SupportedFormat);
            Assert.Equal("Torrira.DTS.Adaptor.MarketSight", DTSTaskFactory.GetSupportedExportationFormats()["sav"]);
            Assert.NotNull(error);
            Assert.False(File.Exists(source.Replace(".xml", ".sav")));
            File.Delete(source);
        }
    }
}
