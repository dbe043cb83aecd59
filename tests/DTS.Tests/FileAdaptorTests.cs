/*
 * Export and Import write a source file into the run folder, execute an adaptor that the factory
 * creates by name, and return the result as text for a single equality check. Both are called
 * inside QuestionnaireDatabase.Run so that the adaptor reads project 7's questionnaire. Export
 * always writes the same two respondents with the same four export variables; only the adaptor and
 * its parameters change. DelimitedExportTests reuses Export for the tab-delimited and SEQ formats.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torrira.DTS.Adaptor;
using Xunit;

namespace DTS.Tests
{
    /// <summary>
    /// Imports and exports of the file adaptors, created by name by the task factory, on files made
    /// here and the questionnaire of <see cref="QuestionnaireDatabase"/>.
    /// </summary>
    public class FileAdaptorTests
    {
        /// <summary>
        /// Respondent 1 has Q1=2, Q2 mentions 01 and 03 with an open end containing a comma on
        /// mention 2, and Q3 row 2 = 1. Respondent 2 answers only Q1=3.
        /// </summary>
        internal const string RespondentXml = "<Project>"
            + "<Respondent resRespondent=\"1\" ResPhone=\"5551000\">"
            + "<Response rpsquestion=\"Q1\" rpsmatrix=\"1\" rpsmention=\"1\" rpscontent=\"2\"/>"
            + "<Response rpsquestion=\"Q2\" rpsmatrix=\"1\" rpsmention=\"1\" rpscontent=\"01\"/>"
            + "<Response rpsquestion=\"Q2\" rpsmatrix=\"1\" rpsmention=\"2\" rpscontent=\"03\" rpsopened=\"too, slow\"/>"
            + "<Response rpsquestion=\"Q3\" rpsmatrix=\"2\" rpsmention=\"1\" rpscontent=\"1\"/>"
            + "</Respondent>"
            + "<Respondent resRespondent=\"2\" ResPhone=\"5552000\">"
            + "<Response rpsquestion=\"Q1\" rpsmatrix=\"1\" rpsmention=\"1\" rpscontent=\"3\"/>"
            + "</Respondent></Project>";

        /// <summary>
        /// The result is "FAILED " plus the error when the observer reports a failure, followed by
        /// the output decoded as UTF-8, so a failure shows in the compared string.
        /// </summary>
        internal static string Export(string _adaptor, DTSBaseExportTaskConfiguration _config, string _folder)
        {
            DTSTaskFactory.WorkingDir = Path.GetDirectoryName(typeof(FileAdaptorTests).Assembly.Location);
            // SeqExport reads the definition from "respondents.txt" in the same folder, so this
            // file name matters to that test.
            string source = Path.Combine(_folder, "respondents.xml");
            File.WriteAllText(source, RespondentXml);
            _config.ProjectId = QuestionnaireDatabase.ProjectId;
            // Record 1 holds the record number in columns 1-10, Q1 in 11, Q2 in 12-17 and Q3 in 18-19.
            string[] names = { "resRespondent", "Q1", "Q2", "Q3" };
            int[] columns = { 1, 11, 12, 18 };
            for (int i = 0; i < names.Length; i++)
            {
                // Index 0 becomes a record-number variable; the other names become question
                // variables whose alias and name are the same.
                DTSExportVariable variable = _config.ExportVariables.AddVariable(i == 0 ? new DTSExportVariableRecordNo() : new DTSExportVariable(names[i], names[i]));
                variable.PositionRank = i + 1;
                variable.PositionRecord = 1;
                variable.PositionColumn = columns[i];
            }
            var observer = new DTSTaskObserver("export", 1, QuestionnaireDatabase.ProjectId);
            var output = new MemoryStream();
            // MemoryStream.ToArray still works after the stream has been closed, so the output can
            // be read whether or not the task closed it.
            DTSTaskFactory.CreateExportTask(_adaptor).Execute(source, output, _config, observer);
            return (observer.Success ? "" : "FAILED " + observer.Error) + System.Text.Encoding.UTF8.GetString(output.ToArray());
        }

        /// <summary>
        /// Each respondent becomes one line, "alias[matrix,mention]=content" joined by "|" in the
        /// order of GetResponses().Values. A "FAILED" line comes first when the observer reports an
        /// error.
        /// </summary>
        internal static string[] Import(string _adaptor, string _content, DTSBaseImportTaskConfiguration _config, string _folder)
        {
            DTSTaskFactory.WorkingDir = Path.GetDirectoryName(typeof(FileAdaptorTests).Assembly.Location);
            string source = Path.Combine(_folder, "source.dat");
            File.WriteAllText(source, _content);
            _config.ProjectId = QuestionnaireDatabase.ProjectId;
            var observer = new DTSTaskObserver("import", 1, QuestionnaireDatabase.ProjectId);
            var importer = new CollectingImporter();
            DTSTaskFactory.CreateImportTask(_adaptor).Execute(source, importer, _config, observer);
            var lines = new List<string>();
            if (!observer.Success)
            {
                lines.Add("FAILED " + observer.Error);
            }
            foreach (DTSRespondent respondent in importer.Respondents)
            {
                lines.Add(string.Join("|", respondent.GetResponses().Values
                    .Select(r => r.QuestionAlias + "[" + r.MatrixIndex + "," + r.MentionIndex + "]=" + r.Content)));
            }
            return lines.ToArray();
        }

        private static string CsvExport(string _folder)
        {
            var config = new DTSBaseExportTaskConfiguration();
            config.SetParameter("Encoding", "utf-8");
            config.SetParameter("EOLDelimitor", "\n");
            // With open ends included, Q2 gets one O_Q2M column for each of its three possible
            // mentions.
            config.SetBoolParameter("IncludeOpenEnds", true);
            return Export("Torrira.DTS.Adaptor.CSV", config, _folder);
        }

        [Fact]
        public void CsvExportWritesOneColumnPerCellAndOpenEnd()
        {
            string csv = QuestionnaireDatabase.Run(CsvExport);

            // Q2's mentions 01 and 03 are joined as "0103" in one column, and the open end goes
            // under O_Q2M2 in quotes because it contains the delimiter. Q3's two rows get Q3R1 and
            // Q3R2, and respondent 1's answer lands in Q3R2.
            Assert.Equal("\uFEFFresRespondent,Q1,Q2,O_Q2M1,O_Q2M2,O_Q2M3,Q3R1,Q3R2\n"
                + "1,2,0103,,\"too, slow\",,,1\n"
                + "2,3,,,,,,\n", csv);
        }

        private static string[] CsvImport(string _folder)
        {
            var config = new DTSBaseImportTaskConfiguration();
            config.SetParameter("FieldDelimitor", ";");
            // Map entries name source columns by zero-based index. Q9 points at column 5, which
            // lines of three fields do not have.
            config.ImportationDataMap.Add(new DTSImportationDataMap("$Q", 0));
            config.ImportationDataMap.Add(new DTSImportationDataMap("Q1", 1));
            config.ImportationDataMap.Add(new DTSImportationDataMap("Q2", 2));
            config.ImportationDataMap.Add(new DTSImportationDataMap("Q9", 5));
            // The second line quotes its Q1 value, and the quotes are removed on import.
            return Import("Torrira.DTS.Adaptor.CSV", "10;2;0103\n11;\"1\";02\n", config, _folder);
        }

        [Fact]
        public void CsvImportMapsColumnsAndSplitsMultipleAnswersByCodeWidth()
        {
            string[] respondents = QuestionnaireDatabase.Run(CsvImport);

            // "0103" is split by Q2's code width of 2 into mentions 01 and 03. Q9 still appears,
            // with empty content, although its column is missing.
            Assert.Equal(new[]
            {
                "$Q[1,1]=10|Q1[1,1]=2|Q2[1,1]=01|Q2[1,2]=03|Q9[1,1]=",
                "$Q[1,1]=11|Q1[1,1]=1|Q2[1,1]=02|Q9[1,1]="
            }, respondents);
        }
    }
}

namespace DTS.Tests
{
    public class DelimitedExportTests
    {
        private static string CsvExExport(string _folder)
        {
            // UseCodeLabels is set and IncludeOpenEnds is not, so no O_ columns appear.
            var config = new DTSBaseExportTaskConfiguration();
            config.SetParameter("Encoding", "utf-8");
            config.SetParameter("FieldDelimitor", "\t");
            config.SetParameter("EOLDelimitor", "\n");
            config.SetBoolParameter("UseCodeLabels", true);
            return FileAdaptorTests.Export("Torrira.DTS.Adaptor.CSVeX", config, _folder);
        }

        [Fact]
        public void CsvExExportWritesChoiceLabels()
        {
            string text = QuestionnaireDatabase.Run(CsvExExport);

            // Each cell gets its own column named with row R and mention M. Q1 codes become their
            // labels (2 is "No", 3 is "Maybe"), while Q2 and Q3 codes have no label and are
            // written as codes.
            Assert.Equal("\uFEFFresRespondent\tQ1R1M1\tQ2R1M1\tQ2R1M2\tQ2R1M3\tQ3R1M1\tQ3R2M1\n"
                + "1\tNo\t01\t03\t\t\t1\n"
                + "2\tMaybe\t\t\t\t\t\n", text);
        }

        private static string SeqExport(string _folder)
        {
            var config = new DTSBaseExportTaskConfiguration { ProjectName = "Poll" };
            config.SetParameter("Encoding", "utf-8");
            // SEQ writes the data to the output and a definition file named after the source into
            // its folder; the two are joined with a marker so that both can be checked.
            string data = FileAdaptorTests.Export("Torrira.DTS.Adaptor.SEQ", config, _folder);
            return data + "#DEFINITION#" + File.ReadAllText(Path.Combine(_folder, "respondents.txt"));
        }

        [Fact]
        public void SeqExportWritesNumberedQuestions()
        {
            string text = QuestionnaireDatabase.Run(SeqExport);

            // Each respondent starts with a "+" line holding its record number, followed by one
            // line per answered question. Q2's mentions are separated by commas, with the quoted
            // open end after them. Lines end with \r\n although EOLDelimitor is not set.
            Assert.StartsWith("1,11,21\r\n+1\r\n2\r\n01,03\"too, slow\"\r\n", text);
            Assert.Contains("+2\r\n3\r\n", text);
            string definition = text.Substring(text.IndexOf("#DEFINITION#"));
            // Each question's definition begins with "* alias", then a fixed-width field followed
            // by "alias - label", then one "C" line per code with its label.
            Assert.Contains("* Q1\r\nQ1C                       Q1 - Satisfied?\r\nC1                        Yes\r\nC2                        No\r\n", definition);
            Assert.Contains("* Q2\r\nQ11MC                     Q2 - Why?\r\n", definition);
        }
    }
}
