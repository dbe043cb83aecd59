/*
 * This test checks the preview of a CSV import through InterviewerRespondentImporter, inside the
 * questionnaire domain of project 7: the preview DataSet's first table is flattened to one
 * "|"-joined string per row.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Torrira.DTS.Adaptor;
using Torrira.DTS.Importation;
using Xunit;

namespace DTS.Tests
{
    /// <summary>
    /// 955: the interviewer importer that the remote import task (956) hands each import to.
    /// </summary>
    public class InterviewerImportTests
    {
        private static string[] CsvPreview(string _folder)
        {
            DTSTaskFactory.WorkingDir = Path.GetDirectoryName(typeof(InterviewerImportTests).Assembly.Location);
            string source = Path.Combine(_folder, "sample.csv");
            var content = new StringBuilder();
            // The loop writes twelve identical records apart from the first field, which is also
            // mapped to $Q.
            for (int i = 1; i <= 12; i++)
            {
                content.Append(i).Append(";2;0103\n");
            }
            File.WriteAllText(source, content.ToString());
            var config = new DTSBaseImportTaskConfiguration { ProjectId = QuestionnaireDatabase.ProjectId };
            config.SetParameter("FieldDelimitor", ";");
            config.ImportationDataMap.Add(new DTSImportationDataMap("$Q", 0));
            config.ImportationDataMap.Add(new DTSImportationDataMap("Q1", 1));
            config.ImportationDataMap.Add(new DTSImportationDataMap("Q2", 2));
            // The preview returns a DataSet instead of importing; each row's ItemArray is joined
            // with "|".
            DataSet preview = DTSTaskFactory.CreateImportTask("Torrira.DTS.Adaptor.CSV").ExecutePreview(source, new InterviewerRespondentImporter(), config);
            return preview.Tables[0].Rows.Cast<DataRow>().Select(row => string.Join("|", row.ItemArray)).ToArray();
        }

        [Fact]
        public void CsvPreviewShowsTenRecordsCutToTheQuestionWidth()
        {
            string[] rows = QuestionnaireDatabase.Run(CsvPreview);

            // Twelve records are written, but the preview holds only ten rows.
            Assert.Equal(10, rows.Length);
            // Q2's content "0103" is shown as "01", the first code of Q2's width of 2.
            Assert.Equal("1|2|01", rows[0]);
        }
    }
}
