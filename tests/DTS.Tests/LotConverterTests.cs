/*
 * These tests check that ExtractionLotConverter turns a lot command file into an export task. The
 * first command word sets the adaptor, and the others set the output name, filter, result codes,
 * extra definition flags and export variables in the configuration; the task name comes from the
 * file name. A result-code range is expanded with the project's interruption codes, which is why
 * that test runs inside QuestionnaireDatabase.Run.
 */
using System;
using System.IO;
using System.Linq;
using Torrira.DTS.Adaptor;
using Torrira.Lot.DTS;
using Torrira.Parser;
using Xunit;

namespace DTS.Tests
{
    /// <summary>
    /// 972: a *.lot command file converted into a DTS export task.
    /// </summary>
    public class LotConverterTests
    {
        private static string WriteLot(params string[] _lines)
        {
            // A Guid gives each file a unique name, which then becomes the task name.
            string file = Path.Combine(Path.GetTempPath(), "extract" + Guid.NewGuid().ToString("N") + ".lot");
            File.WriteAllLines(file, _lines);
            return file;
        }

        [Fact]
        public void LotFileBecomesAnExportTaskWithItsAdaptorFilterAndVariables()
        {
            // "*FI 2AGE>30" holds a leading digit, 2, that selects completed cases, followed by
            // the equation. "*DF sps sas" sets the SPS and SAS flags. "*QU AGE 1 5" places AGE at
            // column 5.
            string file = WriteLot("*TY TXT", "*TX out.txt", "*FI 2AGE>30", "*DA 20240105 20240131", "*DF sps sas",
                "*QU AGE 1 5", "*SY 2 1 1", "*SY 99 1 9", "*RE 01 02");

            // The project id is passed here and stored in the configuration.
            var task = new ExtractionLotConverter().ConvertToTask(file, 12);
            var config = (DTSBaseExportTaskConfiguration)task.Config;

            Assert.Equal("Torrira.DTS.Adaptor.TXT", task.AdaptorName);
            Assert.Equal(Path.GetFileNameWithoutExtension(file), task.Name);
            Assert.Equal(12, config.ProjectId);
            Assert.Equal("out.txt", config.OutputFileName);
            Assert.Equal(RespondentFilterParameters.CaseEnumeration.completed, config.DataFilter.RespondentCase);
            Assert.Equal("AGE>30", config.DataFilter.Equation);
            Assert.True(config.GetBoolParameter("SPS", false));
            Assert.True(config.GetBoolParameter("SAS", false));
            // The list holds only AGE and one record-number variable, so only one of the two *SY
            // lines added a variable.
            Assert.Equal(2, config.ExportVariables.Count);
            Assert.Equal("AGE", config.ExportVariables[0].Name);
            Assert.Equal(5, config.ExportVariables[0].PositionColumn);
            Assert.IsType<DTSExportVariableRecordNo>(config.ExportVariables[1]);
            Assert.Equal(2, config.DataFilter.ResultCodes.Count());
        }

        private static string[] ResultCodeRange(string _folder)
        {
            string file = Path.Combine(_folder, "codes.lot");
            // "02-10" is expanded along the order of the project's interruption codes (01, 02, 03,
            // 10), giving 02, 03 and 10. "05" is kept as written even though the project has no
            // such code.
            File.WriteAllLines(file, new[] { "*TY TXT", "*RE 02-10 05" });
            var config = (DTSBaseExportTaskConfiguration)new ExtractionLotConverter().ConvertToTask(file, QuestionnaireDatabase.ProjectId).Config;
            return config.DataFilter.ResultCodes.ToArray();
        }

        [Fact]
        public void ResultCodeRangeTakesTheProjectCodesFromFirstToLast()
        {
            Assert.Equal(new[] { "02", "03", "10", "05" }, QuestionnaireDatabase.Run(ResultCodeRange));
        }

        [Fact]
        public void LotFileWithoutAnOutputTypeIsRejected()
        {
            string file = WriteLot("*TY DBF", "*TX out.txt");

            // Assert.Throws needs the exact type, so the converter throws a plain Exception whose
            // message is the resource key.
            var error = Assert.Throws<Exception>(() => new ExtractionLotConverter().ConvertToTask(file, 1));

            Assert.Equal("##Global_InvalidLotFile##", error.Message);
        }

        [Fact]
        public void FilterWithoutACaseDigitSelectsAllCases()
        {
            // The file has "*XML" instead of a *TY line and is not rejected. "X" has no leading
            // digit, so all cases are selected.
            string file = WriteLot("*XML", "*FI X");

            var config = (DTSBaseExportTaskConfiguration)new ExtractionLotConverter().ConvertToTask(file, 1).Config;

            Assert.Equal(RespondentFilterParameters.CaseEnumeration.all, config.DataFilter.RespondentCase);
        }
    }
}
