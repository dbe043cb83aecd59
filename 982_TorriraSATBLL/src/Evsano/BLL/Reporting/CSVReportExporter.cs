/*
 * Builds an Aspose.Cells workbook of survey responses: a header row with ten fixed respondent
 * columns, then one column per variable, loop iteration and mention, plus an open-end column where
 * a variable has one. The header pass fills a map from qualified column name to position and a map
 * of loop sizes. The paged data pass then uses both maps to place each answer, so the header must
 * be written first. Users who cannot read PII get PII variables dropped from the header and from
 * extraction, and personal fields replaced by placeholders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Responses;
using Evsano.BLL.Reporting;
using Evsano.Data;
using Evsano.Data.Helpers;
using Evsano.Framework.Configuration;
using Aspose.Cells;
using Torrira.SAT.BLL;

namespace Evsano.BLL.Reporting
{
    public class CSVReportExporter
    {
        private IChartProvider chartProvider;

        private const int FETCH_SIZE = 40000;
        private const string SUFFIXE_MATRICE = "R";
        private const string SUFFIXE_MENTION = "M";
        private const string PREFIXE_OPENENDS = "O_";
        private const string FETCH_DEFAULT_SIZE_ENTRY_KEY = "ExportFileBatchSize";
        /// <summary>
        /// Replaced in the constructor by the ExportFileBatchSize setting, with FETCH_SIZE (40000)
        /// passed as the default, so this initial 10000 is not the page size in use.
        /// </summary>
        private int fetchCount = 10000;
        public CSVReportExporter(IChartProvider chartProvider)
        {
            this.chartProvider = chartProvider;
            fetchCount = ConfigManager.ApplicationConfig.GetInt(FETCH_DEFAULT_SIZE_ENTRY_KEY, FETCH_SIZE);
        }

        /// <summary>
        /// A null paramsDTO is replaced by a new one, but a supplied one is mutated:
        /// ExportResponses below overwrites its PageStart and PageLength.
        /// </summary>
        public Workbook ExportResponses(int userId, int clientId, int surveyId, string language, DataTableParamsDTO paramsDTO, RespondentFilterDTO filter, TimeZoneInfo timeZone, string variableNames)
        {
            var parameters = paramsDTO ?? new DataTableParamsDTO();

            var workbook = new Workbook();
            var sheet = workbook.Worksheets[0];
            sheet.Name = "Responses";
            sheet.Cells.StandardHeight = 15;
            sheet.Cells.StandardWidth = 15;
            sheet.AutoFitColumns();

            IEnumerable<IVariable> variableList = ContextProvider.GetQuestionnaireContext(clientId, surveyId, userId).Variables.GetAllVariables().ToArray();
            IDictionary<string, PositionalVariableDTO> variables = new Dictionary<string, PositionalVariableDTO>();
            IDictionary<string, int> variableLoopings = new Dictionary<string, int>();

            if (!DataContext.Current.Security.CanReadPII(userId))
                variableList = PIIHelper.RemovePIIVariables(surveyId, variableList);

            // Fills variables and variableLoopings, which the data pass needs in order to find
            // columns, so it must run before the call that follows.
            ExportResponsesHeader(sheet, variableList, variables, variableLoopings);
            ExportResponses(sheet, variables, variableLoopings, surveyId, parameters, filter, timeZone, variableNames, userId);

            return workbook;
        }

        private void ExportResponsesHeader(Worksheet sheet, IEnumerable<IVariable> variableList, IDictionary<string, PositionalVariableDTO> variables, IDictionary<string, int> variableLoopings)
        {
            sheet.Cells["A1"].PutValue(Resources.Labels.CaseId);
            sheet.Cells["B1"].PutValue(Resources.Labels.Email);
            sheet.Cells["C1"].PutValue(Resources.Labels.EmailStatus);
            sheet.Cells["D1"].PutValue(Resources.Labels.Phone);
            sheet.Cells["E1"].PutValue(Resources.Labels.PhoneStatus);
            sheet.Cells["F1"].PutValue(Resources.Labels.PIN);
            sheet.Cells["G1"].PutValue(Resources.Labels.Language);
            sheet.Cells["H1"].PutValue(Resources.Labels.Result);
            sheet.Cells["I1"].PutValue(Resources.Labels.LastActivity);
            sheet.Cells["J1"].PutValue(Resources.Labels.AccessExpirationDate);

            // Column 11 is K, the first column after the fixed respondent columns A to J.
            int position = 11;
            foreach (IVariable variable in variableList)
            {
                int loopingCount = variable.Question.Block.EnableLooping ? variable.Question.Block.MaxLoopSize : 1;
                int mentionCount = GetMaxMentionsForQuestion(variable);
                if (loopingCount > 1)
                {
                    // Only looped variables are recorded; the data pass treats an absent name as a
                    // loop size of 1. Add throws if the same variable name appears twice.
                    variableLoopings.Add(variable.Name, loopingCount);
                }

                for (int loopingIndex = 1; loopingIndex <= loopingCount; loopingIndex++)
                {
                    for (int mentionIndex = 1; mentionIndex <= mentionCount; mentionIndex++)
                    {
                        // For a variable Q1 with a loop size of 3 and 2 mentions this yields
                        // Q1_R1M1, Q1_R1M2, Q1_R2M1 and so on; with no looping it yields Q1 and
                        // Q1_M2.
                        string variableQualifiedName = GetVariableColumnName(variable.Name, loopingCount, loopingIndex, mentionIndex);
                        PositionalVariableDTO posVar = new PositionalVariableDTO { Position = position, DataType = variable.DataTypeEnum };
                        // Add throws on a duplicate qualified name, so names must stay unique
                        // across all variables.
                        variables.Add(variableQualifiedName, posVar);
                        sheet.Cells[GetExcelColumnName(position++) + "1"].PutValue(variableQualifiedName);

                        if (variable.HasOpenEnd)
                        {
                            // The open-end column sits directly after its answer column; the data
                            // pass writes open ends at position + 1 on that basis.
                            sheet.Cells[GetExcelColumnName(position++) + "1"].PutValue(PREFIXE_OPENENDS + variableQualifiedName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the fixed columns A to J of one row. Dates are stored as UTC and converted to the
        /// given time zone, and a missing date leaves an empty cell.
        /// </summary>
        private void ExportRespondent(Worksheet sheet, int row, ExtractResponseDTO response, TimeZoneInfo timeZone)
        {
            // Respondent
            sheet.Cells["A" + row.ToString()].PutValue(response.Id);
            sheet.Cells["B" + row.ToString()].PutValue(response.Email);
            sheet.Cells["C" + row.ToString()].PutValue(response.EmailStatus);
            sheet.Cells["D" + row.ToString()].PutValue(response.Phone);
            sheet.Cells["E" + row.ToString()].PutValue(response.PhoneStatus);
            sheet.Cells["F" + row.ToString()].PutValue(response.Pin);
            sheet.Cells["G" + row.ToString()].PutValue(response.Language);
            sheet.Cells["H" + row.ToString()].PutValue(response.Disposition.ToString());
            sheet.Cells["I" + row.ToString()].PutValue(response.LastActivity.HasValue ? TimeZoneInfo.ConvertTimeFromUtc(response.LastActivity.Value, timeZone).ToString() : string.Empty);
            sheet.Cells["J" + row.ToString()].PutValue(response.AccessExpirationDate.HasValue ? TimeZoneInfo.ConvertTimeFromUtc(response.AccessExpirationDate.Value, timeZone).ToString() : string.Empty);
        }

        private void ExportResponses(Worksheet sheet, IDictionary<string, PositionalVariableDTO> variables, IDictionary<string, int> variableLoopings, int surveyId, DataTableParamsDTO parameters, RespondentFilterDTO filter, TimeZoneInfo timeZone, string variableNames, int userId)
        {
            // Paging always restarts at 0, whatever the caller supplied.
            parameters.PageStart = 0;
            parameters.PageLength = fetchCount;
            int respondentId = 0;
            // Row 1 is the header; the pre-increment in ExportRespondent puts the first respondent
            // on row 2.
            int row = 1;
            string variable = string.Empty;
            int resultCount = 0;
            bool canReadPII = DataContext.Current.Security.CanReadPII(userId);
            HashSet<string> piiVars = DataContext.Current.Questionnaire[surveyId].GetPIIVariables();
            do
            {
                if (!canReadPII)
                {
                    variableNames = string.Join(",", PIIHelper.RemovePIIVariables(surveyId, variableNames?.Split(new char[] { ',' })));
                }
                var currentResponses = DataContext.Current.Respondent[surveyId].ExtractResponses(parameters, filter, variableNames);
                foreach (var response in currentResponses)
                {
                    if (!canReadPII)
                    {
                        response.ReplacePersonalDataWithPlaceholder();
                    }

                    // A new row starts only when the respondent id changes, so responses for one
                    // respondent must arrive consecutively. Because respondentId survives across
                    // pages, a respondent split over two pages stays on one row.
                    if (respondentId != response.Id)
                    {
                        ExportRespondent(sheet, ++row, response, timeZone);
                    }
                    respondentId = response.Id;

                    // PII variable names are compared in upper case, so the response variable is
                    // upper-cased before the lookup.
                    if (!string.IsNullOrEmpty(response.Variable) && (canReadPII || !piiVars.Contains(response.Variable.ToUpper())))
                    {
                        // The loop size comes from the header map, or is 1 when the variable is
                        // not looped.
                        int loopingCount = variableLoopings.ContainsKey(response.Variable) ? variableLoopings[response.Variable] : 1;

                        // Matrix is the loop iteration and Mention the mention index, giving the
                        // same qualified name that the header built.
                        variable = GetVariableColumnName(response.Variable.ToUpper(), loopingCount, response.Matrix, response.Mention);

                        // -1 means the response has no header column, for example a removed PII
                        // variable, and its answer is skipped.
                        int columnPosition = variables.ContainsKey(variable) ? variables[variable].Position : -1;
                        // Binary answers are written as a fixed placeholder text instead of their
                        // content.
                        if (variables.TryGetValue(variable, out PositionalVariableDTO result) && result.DataType == VariableDataType.Binary)
                        {
                            response.Answer = "(Binary Data)";
                        }
                        if (columnPosition > -1)
                        {
                            var columnName = GetExcelColumnName(columnPosition);
                            sheet.Cells[columnName + row.ToString()].PutValue(FormatDataForCsv(response.Answer));

                            if (!string.IsNullOrEmpty(response.OpenEnd))
                            {
                                columnName = GetExcelColumnName(columnPosition + 1);
                                sheet.Cells[columnName + row.ToString()].PutValue(FormatDataForCsv(response.OpenEnd));
                            }
                        }
                    }
                }
                // A full page means more may follow; a short page ends the loop. With fetchCount
                // 10000, pages of 10000 and then 3000 give two fetches; when the total is an exact
                // multiple, one further empty fetch ends the loop.
                resultCount = currentResponses.Count();
                parameters.PageStart += fetchCount;
            } while (resultCount >= fetchCount);
        }

        #region Utility
        /// <summary>
        /// The R suffix appears only for looped variables and the M suffix for loops or later
        /// mentions. ("Q1",3,2,1) gives Q1_R2M1, ("Q1",1,1,2) gives Q1_M2 and ("Q1",1,1,1) gives
        /// Q1.
        /// </summary>
        private string GetVariableColumnName(string variableName, int matrixSize, int matrixIndex, int mentionIndex)
        {
            string columnName = variableName;
            if (matrixSize > 1)
            {
                columnName += "_" + SUFFIXE_MATRICE + matrixIndex;
            }

            if (matrixSize > 1 || mentionIndex > 1)
            {
                if (matrixSize == 1)
                {
                    columnName += "_";
                }
                columnName += SUFFIXE_MENTION + mentionIndex;
            }
            return columnName;
        }

        /// <summary>
        /// Null becomes an empty string, and line breaks become spaces so that a value stays on one
        /// line.
        /// </summary>
        private string FormatDataForCsv(string value)
        {
            if (value == null)
            {
                value = string.Empty;
            }
            else
            {
                // transform end of lines in spaces;
                value = value.Replace("\n", " ").Replace("\r", " ");

                if (value.IndexOf(",") != -1)
                {
                    value = string.Format("{0}", value);
                }
            }
            return value;
        }

        /// <summary>
        /// Converts a 1-based column number to letters in base 26 with no zero digit. For 28:
        /// modulo (27 % 26) = 1 gives B and dividend becomes 1; then modulo 0 gives A, so the
        /// result is AB. A value of 0 or less returns an empty string.
        /// </summary>
        private string GetExcelColumnName(int columnNumber)
        {
            int dividend = columnNumber;
            string columnName = string.Empty;
            while (dividend > 0)
            {
                int modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
                dividend = (dividend - modulo) / 26;
            }
            return columnName;
        }

        /// <summary>
        /// A Carrousel question whose answer type is a choice list gets one mention column per
        /// choice; every other variable uses its MaxMention.
        /// </summary>
        private int GetMaxMentionsForQuestion(IVariable variable)
        {
            if (variable.Question.Type.Name == "Carrousel" && variable.Question?.GetSetting<string>("CarrouselChoiceListAnswerType") == MelviVio.Web.Controls.Grids.ColumnType.choicelist.ToString() && variable.ChoiceList != null)
                return variable.ChoiceList.Choices.Count();
            return variable.MaxMention;
        }
        #endregion
    }
}
