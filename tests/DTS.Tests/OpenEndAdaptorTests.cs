/*
 * PreviewImporter reads what an import's preview hands to the importer, writing one line per
 * respondent as "alias[matrix,mention]=content/openend". OpenEndAdaptorTests previews an open-end
 * codes file through it and checks the section markers the adaptor requires.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Torrira.DTS.Adaptor;
using Xunit;

namespace DTS.Tests
{
    /// <summary>
    /// Reads what the preview of an import hands to the importer.
    /// </summary>
    internal class PreviewImporter : DTSRespondentImporter
    {
        public readonly List<string> Respondents = new List<string>();

        /// <summary>
        /// The override does not call the base method. It drains and closes the reader and returns
        /// an empty DataSet, since the test reads the list instead.
        /// </summary>
        public override DataSet ExecutePreview(DTSRespondentReader _respondentReader, DTSBaseImportTaskConfiguration _options)
        {
            while (_respondentReader.Read())
            {
                Respondents.Add(string.Join("|", _respondentReader.Current.GetResponses().Values
                    .Select(r => r.QuestionAlias + "[" + r.MatrixIndex + "," + r.MentionIndex + "]=" + r.Content + "/" + r.Openend)));
            }
            _respondentReader.Close();
            return new DataSet();
        }
    }

    /// <summary>
    /// 351: the open-end codes file (sections, then question, respondent, open end, matrix, mention, code per line).
    /// </summary>
    public class OpenEndAdaptorTests
    {
        private static string[] OpenEndPreview(string _folder)
        {
            DTSTaskFactory.WorkingDir = Path.GetDirectoryName(typeof(OpenEndAdaptorTests).Assembly.Location);
            string source = Path.Combine(_folder, "codes.csv");
            // A header line follows the data section marker. The second data line has "x" as its
            // mention.
            File.WriteAllText(source, "[QUESTION_SECTION]\nQ2\n[DATA_SECTION]\nQuestion,Respondent,OpenEnd,Matrix,Mention,Code\n"
                + "Q2,10,\"too, slow\",1,2,05\nQ3,11,late,2,x,1\n");
            var config = new DTSBaseImportTaskConfiguration { ProjectId = QuestionnaireDatabase.ProjectId };
            var importer = new PreviewImporter();
            DTSTaskFactory.CreateImportTask("Torrira.DTS.Adaptor.OpenEnd").ExecutePreview(source, importer, config);
            return importer.Respondents.ToArray();
        }

        [Fact]
        public void OpenEndFileGivesOneCodedResponsePerLine()
        {
            string[] respondents = QuestionnaireDatabase.Run(OpenEndPreview);

            // Each line becomes one respondent with $Q set to its respondent number and an empty
            // open end, plus one coded response. The quoted open end keeps its comma, and the
            // mention "x" becomes 1.
            Assert.Equal(new[] { "$Q[1,1]=10/|Q2[1,2]=05/too, slow", "$Q[1,1]=11/|Q3[2,1]=1/late" }, respondents);
        }

        [Fact]
        public void OpenEndFileWithoutDataSectionIsRejected()
        {
            string source = Path.GetTempFileName();
            // The file has a data line but no section markers.
            File.WriteAllText(source, "Q2,10,x,1,1,05\n");
            DTSTaskFactory.WorkingDir = Path.GetDirectoryName(typeof(OpenEndAdaptorTests).Assembly.Location);

            // This error is thrown by ExecutePreview itself, not reported on an observer.
            var error = Assert.Throws<DTSTaskException>(() => DTSTaskFactory.CreateImportTask("Torrira.DTS.Adaptor.OpenEnd")
                .ExecutePreview(source, new PreviewImporter(), new DTSBaseImportTaskConfiguration()));

            Assert.Contains("There is no [DATA_SECTION] token", error.Message);
        }
    }
}
