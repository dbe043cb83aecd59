using System;
using System.Collections.Generic;
using System.IO;
using Torrira.DTS.Adaptor;
using Xunit;

namespace DTS.Tests
{
    /// <summary>
    /// Collects what an import task hands to the importer, as the interviewer importer of 955
    /// does before writing to the project database.
    /// </summary>
    internal class CollectingImporter : DTSRespondentImporter
    {
        public readonly List<DTSRespondent> Respondents = new List<DTSRespondent>();

        public override void Execute(int _projectId, DTSRespondentReader _respondentReader, DTSImportationDataMapCollection _dataMapping,
            DTSBaseImportTaskConfiguration _options, DTSTaskObserver _observer)
        {
            base.Execute(_projectId, _respondentReader, _dataMapping, _options, _observer);
            while (_respondentReader.Read())
            {
                Respondents.Add(_respondentReader.Current);
            }
            _respondentReader.Close();
        }
    }

    public class AdaptorTests
    {
        static AdaptorTests()
        {
            DTSTaskFactory.WorkingDir = Path.GetDirectoryName(typeof(AdaptorTests).Assembly.Location);
        }

        [Fact]
        public void RespondentGeneratorImportGivesTheRequestedNumberOfRespondents()
        {
            IDTSImportTask task = DTSTaskFactory.CreateImportTask("Torrira.DTS.Adaptor.RespondentGenerator");
            var config = new DTSBaseImportTaskConfiguration { ProjectId = 7, UserId = 1, NumberOfRecordsToImport = 3 };
            var observer = new DTSTaskObserver("generate", 1, 7);
            var importer = new CollectingImporter();

            task.Execute(null, importer, config, observer);

            Assert.Equal("CaseGenerator", task.SupportedFormat);
            Assert.True(observer.Success);
            Assert.Equal(100, observer.ProgressPercentage);
            Assert.Equal(3, importer.Respondents.Count);
        }

        [Fact]
        public void CsvExportWithoutQuestionnaireDatabaseFailsOnTheObserver()
        {
            IDTSExportTask task = DTSTaskFactory.CreateExportTask("Torrira.DTS.Adaptor.CSV");
            string source = Path.GetTempFileName();
            File.WriteAllText(source, "<Respondents><Respondent resRespondent=\"1\"/></Respondents>");
            var config = new DTSBaseExportTaskConfiguration { ProjectId = 7 };
            var observer = new DTSTaskObserver("export", 1, 7);
            var output = new MemoryStream();

            task.Execute(source, output, config, observer);

            Assert.False(observer.Success);
            Assert.NotNull(observer.Error);
            Assert.False(output.CanWrite);
            File.Delete(source);
        }

        [Fact]
        public void FactoryListsAdaptorsByFormatAndRefusesUnknownOnes()
        {
            var formats = DTSTaskFactory.GetSupportedImportationFormats();
            Assert.Equal("Torrira.DTS.Adaptor.CSV", formats["CSV"]);
            Assert.Equal("Torrira.DTS.Adaptor.RespondentGenerator", formats["CaseGenerator"]);
            Assert.Equal("Torrira.DTS.Adaptor.SEQ", DTSTaskFactory.GetSupportedExportationFormats().GetByIndex(
                DTSTaskFactory.GetSupportedExportationFormats().IndexOfValue("Torrira.DTS.Adaptor.SEQ")));
            Assert.Throws<DTSTaskException>(() => DTSTaskFactory.CreateImportTask("Torrira.DTS.Adaptor.Missing"));
            Assert.Throws<DTSTaskException>(() => DTSTaskFactory.CreateImportTask("Torrira.DTS.Adaptor.CSVeX"));
        }
    }
}
