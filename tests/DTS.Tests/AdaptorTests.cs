/*
 * These tests check that the task factory builds import and export adaptors by name, and that a
 * task reports its outcome through its observer. CollectingImporter takes the place of a real
 * importer: it runs the base Execute, then reads every record into a list so that a test can
 * inspect what the import task produced. The static constructor gives the factory the test
 * assembly's folder as its working directory before any test in AdaptorTests creates a task.
 * XmlImportTests checks that system attributes and mapped questions become respondent values, and
 * that a missing file throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
        /// <summary>
        /// This list is filled in the order the reader returns records, and tests read it after
        /// Execute returns.
        /// </summary>
        public readonly List<DTSRespondent> Respondents = new List<DTSRespondent>();

        /// <summary>
        /// The base Execute runs first with the same arguments. After that, records are read one at
        /// a time until Read returns false, and the reader is closed once the last record has been
        /// read.
        /// </summary>
        public override void Execute(int _projectId, DTSRespondentReader _respondentReader, DTSImportationDataMapCollection _dataMapping,
            DTSBaseImportTaskConfiguration _options, DTSTaskObserver _observer)
        {
            base.Execute(_projectId, _respondentReader, _dataMapping, _options, _observer);
            while (_respondentReader.Read())
            {
                // Current is read only after Read has returned true, so each entry is the record
                // that Read just moved to.
                Respondents.Add(_respondentReader.Current);
            }
            _respondentReader.Close();
        }
    }

    public class AdaptorTests
    {
        static AdaptorTests()
        {
            // A static constructor runs once, before the first test of this class, so every test
            // here creates tasks after WorkingDir is set.
            DTSTaskFactory.WorkingDir = Path.GetDirectoryName(typeof(AdaptorTests).Assembly.Location);
        }

        [Fact]
        public void RespondentGeneratorImportGivesTheRequestedNumberOfRespondents()
        {
            // The generator reads no file, so the test passes null as the source at the Execute
            // call.
            IDTSImportTask task = DTSTaskFactory.CreateImportTask("Torrira.DTS.Adaptor.RespondentGenerator");
            // NumberOfRecordsToImport decides how many respondents are generated; with 3, the
            // importer collects exactly 3.
            var config = new DTSBaseImportTaskConfiguration { ProjectId = 7, UserId = 1, NumberOfRecordsToImport = 3 };
            var observer = new DTSTaskObserver("generate", 1, 7);
            var importer = new CollectingImporter();

            task.Execute(null, importer, config, observer);

            // The format name differs from the adaptor name; it is the same "CaseGenerator" key
            // that the factory's format list maps back to this adaptor.
            Assert.Equal("CaseGenerator", task.SupportedFormat);
            Assert.True(observer.Success);
            Assert.Equal(100, observer.ProgressPercentage);
            Assert.Equal(3, importer.Respondents.Count);
        }

        [Fact]
        public void CsvExportWithoutQuestionnaireDatabaseFailsOnTheObserver()
        {
            // This export does not run inside QuestionnaireDatabase.Run, so project 7 has no
            // questionnaire for it to read.
            IDTSExportTask task = DTSTaskFactory.CreateExportTask("Torrira.DTS.Adaptor.CSV");
            string source = Path.GetTempFileName();
            File.WriteAllText(source, "<Respondents><Respondent resRespondent=\"1\"/></Respondents>");
            var config = new DTSBaseExportTaskConfiguration { ProjectId = 7 };
            var observer = new DTSTaskObserver("export", 1, 7);
            var output = new MemoryStream();

            // The failure is reported, not thrown: Execute returns normally, and the observer
            // holds both the failed state and the error.
            task.Execute(source, output, config, observer);

            Assert.False(observer.Success);
            Assert.NotNull(observer.Error);
            // A MemoryStream reports CanWrite as false once it is closed, so the task closed the
            // output even though the export failed.
            Assert.False(output.CanWrite);
            File.Delete(source);
        }

        [Fact]
        public void FactoryListsAdaptorsByFormatAndRefusesUnknownOnes()
        {
            // The map is keyed by format name, and each value is the adaptor name that
            // CreateImportTask takes.
            var formats = DTSTaskFactory.GetSupportedImportationFormats();
            Assert.Equal("Torrira.DTS.Adaptor.CSV", formats["CSV"]);
            Assert.Equal("Torrira.DTS.Adaptor.RespondentGenerator", formats["CaseGenerator"]);
            // The export list is non-generic, so its values are cast to string before Contains can
            // be used.
            Assert.Contains("Torrira.DTS.Adaptor.SEQ", DTSTaskFactory.GetSupportedExportationFormats().GetValueList().Cast<string>());
            Assert.Throws<DTSTaskException>(() => DTSTaskFactory.CreateImportTask("Torrira.DTS.Adaptor.Missing"));
            // "CSVeX" is an export adaptor (DelimitedExportTests exports with it), so asking for
            // it as an import task throws just as an unknown name does.
            Assert.Throws<DTSTaskException>(() => DTSTaskFactory.CreateImportTask("Torrira.DTS.Adaptor.CSVeX"));
        }
    }
}

namespace DTS.Tests
{
    public class XmlImportTests
    {
        [Fact]
        public void XmlImportMapsSystemFieldsAndMappedQuestionsOnly()
        {
            // This test sets WorkingDir itself instead of relying on AdaptorTests' static
            // constructor.
            DTSTaskFactory.WorkingDir = Path.GetDirectoryName(typeof(XmlImportTests).Assembly.Location);
            IDTSImportTask task = DTSTaskFactory.CreateImportTask("Torrira.DTS.Adaptor.XML");
            string source = Path.GetTempFileName();
            // The project attribute gives the time zone. Respondent 21 has a mapped Q1 cell at
            // matrix 10002, mention 2, and an unmapped Q9 response. Respondent 22 has attributes
            // only.
            File.WriteAllText(source, "<Project extractionUserTimeZone=\"3\">"
                + "<Respondent resRespondent=\"21\" ResPhone=\"5550001\" ResPriority=\"4\">"
                + "<Response rpsquestion=\"Q1\" rpsmatrix=\"10002\" rpsmention=\"2\" rpscontent=\"07\"/>"
                + "<Response rpsquestion=\"Q9\" rpscontent=\"x\"/></Respondent>"
                + "<Respondent resRespondent=\"22\" ResPhone=\"5550002\"/></Project>");
            var config = new DTSBaseImportTaskConfiguration { ProjectId = 7 };
            // The second argument of the "$Q" and "$N" entries is not what fills them: the asserts
            // at the end show $Q taking resRespondent and $N taking ResPhone.
            config.ImportationDataMap.Add(new DTSImportationDataMap("$Q", "ignored"));
            config.ImportationDataMap.Add(new DTSImportationDataMap("$N", "ignored"));
            config.ImportationDataMap.Add(new DTSImportationDataMap("Q1", "Q1"));
            var observer = new DTSTaskObserver("import", 1, 7);
            var importer = new CollectingImporter();

            task.Execute(source, importer, config, observer);

            // The observer's error text becomes the failure message, so a failed import shows its
            // cause.
            Assert.True(observer.Success, observer.Error?.ToString());
            // The extractionUserTimeZone attribute of the project element is written back into the
            // configuration during Execute.
            Assert.Equal(3, config.UserTimeZone);
            Assert.Equal(2, importer.Respondents.Count);
            DTSRespondent first = importer.Respondents[0];
            Assert.Equal("21", first.GetValue("$Q"));
            Assert.Equal("5550001", first.GetValue("$N"));
            // resPriority is read although no map entry names it.
            Assert.Equal("4", first.GetValue("resPriority"));
            // The content keeps its leading zero ("07"), and the cell is looked up with the file's
            // matrix and mention numbers unchanged.
            Assert.Equal("07", first.GetValue("Q1", 10002, 2));
            // Q9 is not mapped, so its value reads as an empty string rather than null.
            Assert.Equal("", first.GetValue("Q9"));
            Assert.Equal("22", importer.Respondents[1].GetValue("$Q"));
            File.Delete(source);
        }

        [Fact]
        public void XmlImportOfAMissingFileThrows()
        {
            IDTSImportTask task = DTSTaskFactory.CreateImportTask("Torrira.DTS.Adaptor.XML");
            // FileServerPath points to an existing folder, while the source is an absolute path
            // that does not exist.
            var config = new DTSBaseImportTaskConfiguration { FileServerPath = Path.GetTempPath() };

            // Unlike the CSV export failure, the missing file escapes Execute as a
            // FileNotFoundException instead of being reported on the observer.
            Assert.Throws<FileNotFoundException>(() => task.Execute("/nowhere/missing.xml", new CollectingImporter(), config, new DTSTaskObserver("import", 1, 7)));
        }
    }
}
