/*
 * Each test writes a small source file into its own temporary folder, builds an import
 * configuration that maps target variable names to source column positions, and runs the adaptor
 * picked by DataFormat through Import. CollectingImporter stands in as the importer and drains the
 * respondent reader into a list, so the assertions read the value each respondent got for each
 * mapped variable. xUnit makes a new instance for each test, so the constructor and Dispose give
 * every test a fresh folder and remove it afterwards. The failure tests check that the observer
 * passed to the task ends marked as failed, with an error and progress at 100.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Torrira.Business.DataProcessing;
using Torrira.Business.DataProcessing.Adaptor;
using Xunit;

namespace Processing.Tests
{
    /// <summary>
    /// Imports of the built-in adaptors, created by name by DTSTaskFactory as the task server's
    /// remote import creates them, on files made here. The respondents that the adaptor reads are
    /// collected in place of the interviewer importer, which writes them to SQL Server.
    /// </summary>
    public class ImportTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format is 32 hex digits without dashes, so each instance gets a folder
        /// name no other run shares.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ProcessingTests" + Guid.NewGuid().ToString("N"));

        public ImportTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes whatever files the test left behind, such as the
            // zip archive.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Reads every respondent the adaptor hands on, as the importer would import them.
        /// </summary>
        private class CollectingImporter : DTSRespondentImporter
        {
            public readonly List<DTSRespondent> Respondents = new List<DTSRespondent>();

            /// <summary>
            /// No wave is recorded anywhere; 0 is handed back as its number.
            /// </summary>
            public override int InsertImportationWave(int clientId, int projectId, string sourceName, DTSBaseImportTaskConfiguration options)
            {
                return 0;
            }

            public override void Execute(int _clientId, int _projectId, DTSRespondentReader _respondentReader, DTSImportationDataMapCollection _dataMapping,
                DTSBaseImportTaskConfiguration _options, DTSTaskObserver _observer, bool recomputeQuotas, VariablesCache _variablesCache = null)
            {
                // Read advances the reader and returns false at the end; Current is the respondent
                // just read. The mapping, options and observer are ignored, so only what the
                // adaptor produced is kept.
                while (_respondentReader.Read())
                {
                    Respondents.Add(_respondentReader.Current);
                }
            }
        }

        /// <summary>
        /// Maps are added in the order given. CaseGenerator passes none and a null source file.
        /// </summary>
        private static DTSBaseImportTaskConfiguration Config(string dataFormat, string sourceFileName, params DTSImportationDataMap[] maps)
        {
            var config = new DTSBaseImportTaskConfiguration { DataFormat = dataFormat, SourceFileName = sourceFileName, UserId = 1 };
            foreach (DTSImportationDataMap map in maps)
            {
                config.ImportationDataMap.Add(map);
            }
            return config;
        }

        private static List<DTSRespondent> Import(DTSBaseImportTaskConfiguration config, DTSTaskObserver observer = null)
        {
            var importer = new CollectingImporter();
            // Client 7 and project 42 match the observers made in the tests. When the caller has
            // no observer to inspect, a fresh one is used.
            DTSTaskFactory.CreateImportTask(config.DataFormat).Execute(7, 42, importer, config, observer ?? new DTSTaskObserver("import", 1, 42));
            return importer.Respondents;
        }

        [Fact]
        public void CsvImportReadsTheMappedColumnsOfEachLineInUtf8()
        {
            string file = Path.Combine(folder, "sample.csv");
            // UTF8Encoding(false) writes no byte order mark, so the accented names must still come
            // back intact. The quoted third field holds the delimiter itself.
            File.WriteAllText(file, "1;René;\"Paris; France\"\n2;Zoé\n", new UTF8Encoding(false));
            var config = Config("CSV", file, new DTSImportationDataMap("$Q", 0), new DTSImportationDataMap("NAME", 1), new DTSImportationDataMap("CITY", 2));
            config.SetParameter("FieldDelimitor", ";");
            var observer = new DTSTaskObserver("import", 1, 42);

            var respondents = Import(config, observer);

            Assert.True(observer.Success);
            // The second line has only two fields, so CITY is read as nothing and concatenates as
            // empty, giving "2|Zoé|".
            Assert.Equal(new[] { "1|René|Paris; France", "2|Zoé|" },
                respondents.Select(r => r.GetValue("$Q") + "|" + r.GetValue("NAME") + "|" + r.GetValue("CITY")).ToArray());
        }

        [Fact]
        public void CsvImportReadsTheCsvFileOfAZipSource()
        {
            string csv = Path.Combine(folder, "inner.csv");
            // No FieldDelimitor is set, so the comma in this line is split by the adaptor's
            // default.
            File.WriteAllText(csv, "5,a\n");
            string zip = Path.Combine(folder, "upload.zip");
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                // The entry is renamed data.csv, and the loose file is deleted next, so only the
                // copy inside the archive can be read.
                archive.CreateEntryFromFile(csv, "data.csv");
            }
            File.Delete(csv);

            var respondents = Import(Config("CSV", zip, new DTSImportationDataMap("$Q", 0)));

            Assert.Equal("5", respondents.Single().GetValue("$Q"));
        }

        [Fact]
        public void TxtImportCutsTheMappedFixedColumns()
        {
            string file = Path.Combine(folder, "sample.txt");
            File.WriteAllText(file, "0001AB3\n0002C\n");
            // For "0001AB3": $Q takes characters 0–3 ("0001"), Q1 takes 4–5 ("AB"), Q2 takes 6
            // ("3"). The shorter "0002C" gives Q1 "C", and Q2 falls past the end and is empty.
            var q = new DTSImportationDataMap("$Q", 0) { SourceLength = 4 };
            var q1 = new DTSImportationDataMap("Q1", 4) { SourceLength = 2 };
            var q2 = new DTSImportationDataMap("Q2", 6) { SourceLength = 1 };

            var respondents = Import(Config("TXT", file, q, q1, q2));

            Assert.Equal(new[] { "0001|AB|3", "0002|C|" },
                respondents.Select(r => r.GetValue("$Q") + "|" + r.GetValue("Q1") + "|" + r.GetValue("Q2")).ToArray());
        }

        [Fact]
        public void SavImportSkipsItsHeaderLineWhenAsked()
        {
            string file = Path.Combine(folder, "sample.dat");
            File.WriteAllText(file, "ID\tQ1\n7\t2\n");
            var config = Config("SAV", file, new DTSImportationDataMap("$Q", 0), new DTSImportationDataMap("Q1", 1));
            config.SetParameter("FieldDelimitor", "\t");
            // Without this flag, the header "ID\tQ1" would be read as a respondent of its own.
            config.SetBoolParameter("SkipFirstLine", true);

            Assert.Equal(new[] { "7|2" }, Import(config).Select(r => r.GetValue("$Q") + "|" + r.GetValue("Q1")).ToArray());
        }

        [Fact]
        public void MarketSightImportReadsEveryLineWithoutAHeader()
        {
            string file = Path.Combine(folder, "dataset.csv");
            File.WriteAllText(file, "1,a\n2,b\n");

            // No header flag is set, and both lines come back as respondents.
            Assert.Equal(new[] { "1", "2" }, Import(Config("MarketSight", file, new DTSImportationDataMap("$Q", 0))).Select(r => r.GetValue("$Q")).ToArray());
        }

        [Fact]
        public void AUncSourceWithNoShareIsRefused()
        {
            // The path names only a host with no share after it.
            Assert.Throws<Evsano.Framework.Security.TorriraUncPathException>(() => Import(Config("CSV", @"\\server", new DTSImportationDataMap("$Q", 0))));
        }

        [Fact]
        public void CaseGeneratorMakesTheNumberOfRecordsAsked()
        {
            var config = Config("CaseGenerator", null);
            config.NumberOfRecordsToImport = 3;
            config.SkipFirstRecord = true;

            Assert.Equal(3, Import(config).Count);
            // The task itself resets SkipFirstRecord, even though the test set it.
            Assert.False(config.SkipFirstRecord);
        }

        [Fact]
        public void ImportOfAMissingFileFailsOnTheObserver()
        {
            var observer = new DTSTaskObserver("import", 1, 42);

            // The missing file surfaces as IOException or a type derived from it. The observer is
            // still completed, to 100 with an error, before the exception leaves Execute.
            Assert.ThrowsAny<IOException>(() => Import(Config("CSV", Path.Combine(folder, "none.csv"), new DTSImportationDataMap("$Q", 0)), observer));
            Assert.False(observer.Success);
            Assert.NotNull(observer.Error);
            Assert.Equal(100, observer.ProgressPercentage);
        }
    }
}
