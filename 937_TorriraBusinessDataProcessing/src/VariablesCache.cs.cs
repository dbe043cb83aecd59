/*
 * Builds per-variable export metadata for one survey and lays out the columns of a data export
 * from it. VariablesCache loads every questionnaire variable into a dictionary keyed by lowercased
 * name on first lookup. For each one it works out a VariableInfo (numeric flag, loop size, mention
 * count, code width and total column width) from the variable and the task configuration. Names
 * that the preload does not hold are looked up one at a time and cached as well, null results
 * included. GetExportVariables turns the selected export variables into ExportVariableInfo rows,
 * one per loop iteration, then sorts them with ExportVariableInfoComparer, suffixes duplicate
 * names and fills in missing column start positions. The questionnaire context is created on first
 * use and the survey data unit of work in the constructor; Dispose releases both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evsano.API.Enums;
using Evsano.Data;
using Evsano.API.Entities;
using Evsano.Model.SurveyData;
using Evsano.API.SAT;
using Torrira.SAT.BLL;
using Resources;
using System.Globalization;
using Torrira.Business.DataProcessing.Adaptor;
using Torrira.Diagnostic;

namespace Torrira.Business.DataProcessing
{
    /// <summary>
    /// Computed layout facts for one variable, filled in by VariablesCache.CreateVariable.
    /// NumericChoiceCodes, MinNumericCode and MaxNumericCode are set only for dichotomized
    /// variables with all-numeric codes when the AllNumericCodes parameter is on; otherwise they
    /// keep their defaults.
    /// </summary>
    public class VariableInfo
    {
        /// <summary>
        /// Gets the variable
        /// </summary>
        public IVariable Variable { get; set; }
        /// <summary>
        /// Gets whether the variable data type is numeric
        /// </summary>
        public bool IsNumeric { get; set; }
        /// <summary>
        /// Gets whether the variable is dichotomized multiple
        /// </summary>
        public bool IsDichotomizable { get; set; }
        /// <summary>
        /// Gets the loop size of the variable
        /// </summary>
        public int MaxLoopSize { get; set; }
        /// <summary>
        /// Gets the number of mentions
        /// </summary>
        public int MaxMention { get; set; }
        /// <summary>
        /// Gets the code withd
        /// </summary>
        public int CodeWidth { get; set; }
        /// <summary>
        /// Gets the open end max length
        /// </summary>
        public int OpenEndMaxLength { get; set; }
        /// <summary>
        /// Gets the open end min length
        /// </summary>
        public int OpenEndMinLength { get; set; }
        /// <summary>
        /// Gets whether the choice codes are all numeric
        /// </summary>
        public bool AllNumericChoiceCodes { get; set; }
        /// <summary>
        /// Gets the colmun width for the variable
        /// </summary>
        public int ColumnWidth { get; set; }
        /// <summary>
        /// Gets the numeric choice codes if AllNumericChoiceCodes is true
        /// </summary>
        public IEnumerable<int> NumericChoiceCodes { get; set; }
        /// <summary>
        /// Gets the min numeric choice code
        /// </summary>
        public int MinNumericCode { get; set; }
        /// <summary>
        /// Gets the max numeric choice code
        /// </summary>
        public int MaxNumericCode { get; set; }
        /// <summary>
        /// Gets the possible answers count
        /// </summary>
        public int AnswersCount { get; set; }
    }

    /// <summary>
    /// One export row: a variable for one loop iteration, or a system information variable, in
    /// which case VariableInfo stays null.
    /// </summary>
    public class ExportVariableInfo
    {
        public ExportVariableInfo()
        {
        }
        public VariableInfo VariableInfo { get; set; }
        public DTSExportVariable DTSVariable { get; set; }
        /// <summary>
        /// Lets the column position pass use the system variable's FieldLength, because system rows
        /// carry no VariableInfo to take a ColumnWidth from.
        /// </summary>
        public bool IsSystemVariable => DTSVariable is DTSExportSystemInformationVariable;
        public string VariableName { get; set; }

        /// <summary>
        /// Zero means the start column is not set yet; GetExportVariables then derives it from the
        /// preceding row after sorting. Matrix is the 1-based loop iteration, and BlockSort and
        /// QuestionSort are the sort keys used by ExportVariableInfoComparer.
        /// </summary>
        public int ColumnPosition { get; set; }
        public int Matrix { get; set; }
        public int BlockSort { get; set; }
        public int QuestionSort { get; set; }
    }

    public class VariablesCache : IDisposable
    {
        private Evsano.Model.SurveyData.IUnitOfWork unitOfWork;
        private Lazy<IQuestionnaireContext> questionnaireContext;
        /// <summary>
        /// Stays null until the first GetVariableInfo call. Keys are lowercased variable names, and
        /// values may be null for names that were looked up and not found.
        /// </summary>
        private Dictionary<string, VariableInfo> cache;
        private DTSTaskConfiguration config;
        private int clientId;
        private int surveyId;
        private int userId;
        /// <summary>
        /// Appended with the 1-based iteration number to names of looped variables, so Q1 with a
        /// loop size of 3 gives Q1_R1, Q1_R2 and Q1_R3.
        /// </summary>
        private const string SUFFIX_MATRIX = "R";

        public VariablesCache(int clientId, int surveyId, int userId, DTSTaskConfiguration config = null, IQuestionnaireContext questionnaireContext = null)
        {
            this.clientId = clientId;
            this.surveyId = surveyId;
            this.userId = userId;
            this.config = config ?? new DTSTaskConfiguration();
            // The context is resolved only when first needed: the one passed in if there is one,
            // otherwise one from ContextProvider. Either way Dispose disposes it once it has been
            // created.
            this.questionnaireContext = new Lazy<IQuestionnaireContext>(() => questionnaireContext ?? ContextProvider.GetQuestionnaireContext(clientId, surveyId, userId, false));
            // Opened eagerly; it is queried for stored responses when a mention count or an open
            // end length has to be taken from actual data.
            this.unitOfWork = Evsano.Data.EFDataManager.NewSurveyDataModel(clientId, surveyId);
        }

        /// <summary>
        /// Load all variables to cache
        /// </summary>
        private void LoadVariablesCache()
        {
            // Each variable from the questionnaire is converted before the dictionary is built.
            // Two variables whose names differ only by case would make ToDictionary throw on the
            // duplicate key.
            var varibales = questionnaireContext.Value.Variables.GetAllVariables(false, true, false)
                .Select(v => CreateVariable(v))
                .ToArray();
            cache = varibales.ToDictionary(v => v.Variable.Name.ToLower());
        }

        /// <summary>
        /// Choices with blank codes are left out of every count below. IsNumeric is true for
        /// numeric data types, or for normal variables with at least one non-blank choice whose
        /// codes all parse as integers. Code width drops to 1 when the variable is exported
        /// dichotomized.
        /// </summary>
        private VariableInfo CreateVariable(IVariable variable)
        {
            var choices = variable.ChoiceList != null ? variable.ChoiceList.Choices.Where(c => !string.IsNullOrWhiteSpace(c.Value)) : Enumerable.Empty<IChoice>();
            int noOfChoice = choices.Count();
            int maxMention = GetMaxMention(variable);
            // A variable is dichotomizable only when it has more than one mention and is not one
            // of the three ranking or open-answer question types named here.
            bool isDichotomizable = maxMention > 1 && variable.Question.Type.Name != "DragDropRanking" && variable.Question.Type.Name != "NumericRanking" && variable.Question.Type.Name != "OpenEndAnswer";
            bool allNumericchoiceCode = IsAllNumericChoiceCode(variable);
            bool dichtomizedMultiple = config.GetBoolParameter("DichotomizedMultiple", false);
            bool allNumericChoiceCodes = config.GetBoolParameter("AllNumericCodes", false);

            var vi = new VariableInfo
            {
                Variable = variable,
                IsNumeric = variable.DataTypeEnum == VariableDataType.Numeric || (variable.VariableTypeEnum == VariableType.Normal && noOfChoice > 0 && allNumericchoiceCode),
                MaxLoopSize = variable.Question.Block.EnableLooping ? variable.Question.Block.MaxLoopSize : 1,
                MaxMention = maxMention,
                IsDichotomizable = isDichotomizable,
                CodeWidth = dichtomizedMultiple && isDichotomizable ? 1 : questionnaireContext.Value.Variables.GetVariableCodeWidthForExtraction(variable, config.UserLanguage, config.GetIntParameter("DefaultFieldSize", 255)),
                OpenEndMaxLength = GetOpenEndMaxLength(variable),
                OpenEndMinLength = GetOpenEndMinLength(variable),
                AllNumericChoiceCodes = allNumericchoiceCode
            };
            // Dichotomized export gives each answer its own column of CodeWidth (1) characters.
            if (dichtomizedMultiple && isDichotomizable)
            {
                // With numeric codes the column count spans the whole code range, gaps included.
                // For example, codes 1, 2 and 5 give Min 1, Max 5, AnswersCount 5 and ColumnWidth
                // 5. NumericChoiceCodes is a deferred query, so int.Parse runs again each time it
                // is enumerated.
                if (allNumericChoiceCodes && allNumericchoiceCode && choices.Count() > 0)
                {
                    vi.NumericChoiceCodes = choices.Select(c => int.Parse(c.Value));
                    vi.MinNumericCode = vi.NumericChoiceCodes.Min();
                    vi.MaxNumericCode = vi.NumericChoiceCodes.Max();
                    vi.AnswersCount = vi.MaxNumericCode - vi.MinNumericCode + 1;
                    vi.ColumnWidth = vi.CodeWidth * vi.AnswersCount;
                }
                else
                {
                    // Otherwise there is one column per non-blank choice, and at least one even
                    // when there are no choices.
                    vi.AnswersCount = Math.Max(1, noOfChoice); ;
                    vi.ColumnWidth = vi.CodeWidth * Math.Max(1, noOfChoice);
                }
            }
            else
            {
                // A non-dichotomized variable takes one code width per mention, so code width 3
                // with 4 mentions gives a ColumnWidth of 12.
                vi.AnswersCount = vi.MaxMention;
                vi.ColumnWidth = vi.CodeWidth * vi.MaxMention;
            }
            return vi;
        }

        /// <summary>
        /// CardSort questions count as a single mention. A compiled count above 2000 is replaced by
        /// the highest Mention stored among this variable's responses (names matched
        /// case-insensitively), or by 1 when none is found. The result is never below 1.
        /// </summary>
        public int GetMaxMention(IVariable variable)
        {
            var mention = variable.Question.Type.Name == "CardSort" ? 1 : variable.MaxMentionCompiled;
            if (mention > 2000)
            {
                mention = unitOfWork.Responses.Where(r => r.VariableName.Equals(variable.Name, StringComparison.InvariantCultureIgnoreCase))
                    .DefaultIfEmpty()
                    .Max(r => (int?)r.Mention).GetValueOrDefault(1);
            }
            return Math.Max(1, mention);
        }

        /// <summary>
        /// Returns 0 for variables without an open end. Both null and 0 count as "not set" at each
        /// fallback step. For example, if no choice has a limit, the context returns 0 and the
        /// longest stored answer has 40 characters, the result is 40.
        /// </summary>
        private int GetOpenEndMaxLength(IVariable variable)
        {
            if (variable.HasOpenEnd)
            {
                //1. Open choice has the specified max value
                //2. Else variable setting for data collection or from SAT file (OpenEndsLength)
                //3. Else max length of existing responses
                //4. Else default value from settings

                int? maxLength = variable.ChoiceList != null ? variable.ChoiceList.Choices.Max(c => c.OpenEndMaxLength) : 0;
                if (maxLength == null || maxLength == 0)
                {
                    maxLength = questionnaireContext.Value.Variables.GetVariableOpenEndsLength(variable, config.UserLanguage, config.GetIntParameter("DefaultFieldSize", 255));
                    if (maxLength == null || maxLength == 0)
                    {
                        //get max length of existing responses
                        var values = unitOfWork.Responses.Where(r => r.VariableName.Equals(variable.Name, StringComparison.InvariantCultureIgnoreCase) && r.Opened != null)
                            .Select(r => r.Opened).ToArray();

                        if (values.Length > 0)
                        {
                            // Only non-null stored open texts are measured here.
                            maxLength = values.Max(s => s.Length);
                        }

                        if (maxLength == null || maxLength == 0)
                        {
                            //default value from settings
                            maxLength = config.GetIntParameter("SpssOpenEndFieldSize", 255);
                        }
                    }
                }
                return maxLength.Value;
            }
            return 0;
        }

        /// <summary>
        /// Same fallback chain as GetOpenEndMaxLength, but the first step takes the largest
        /// OpenEndMinLength of the choices. The context call passes a fixed 255 rather than the
        /// DefaultFieldSize parameter.
        /// </summary>
        private int GetOpenEndMinLength(IVariable variable)
        {
            if (variable.HasOpenEnd)
            {
                //1. Open choice has the specified min value
                //2. Else variable setting for data collection or from SAT file (OpenEndsLength)
                int? minLength = variable.ChoiceList != null ? variable.ChoiceList.Choices.Max(c => c.OpenEndMinLength) : 0;
                if (minLength == null || minLength == 0)
                {
                    minLength = questionnaireContext.Value.Variables.GetVariableOpenEndsLength(variable, config.UserLanguage, 255);
                    if (minLength == null || minLength == 0)
                    {
                        //get max length of existing responses
                        var values = unitOfWork.Responses.Where(r => r.VariableName.Equals(variable.Name, StringComparison.InvariantCultureIgnoreCase) && r.Opened != null)
                            .Select(r => r.Opened).ToArray();

                        if (values.Length > 0)
                        {
                            minLength = values.Max(s => s.Length);
                        }

                        if (minLength == null || minLength == 0)
                        {
                            //default value from settings
                            minLength = config.GetIntParameter("SpssOpenEndFieldSize", 255);
                        }
                    }
                }
                return minLength.Value;
            }
            return 0;
        }
        /// <summary>
        /// Returns true when there is no choice list, when it has no choices, or when every
        /// non-blank code parses as an int; blank codes are skipped. For that reason CreateVariable
        /// also checks that the choice count is above zero before treating a variable as numeric.
        /// </summary>
        private bool IsAllNumericChoiceCode(IVariable variable)
        {
            if (variable.ChoiceList != null && variable.ChoiceList.Choices.Count() > 0)
            {
                foreach (IChoice choice in variable.ChoiceList.Choices.Where(c => !string.IsNullOrWhiteSpace(c.Value)))
                {
                    int code = 0;
                    if (!int.TryParse(choice.Value, out code))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Retrieve the <see cref="VariableInfo"/> for the specified variable name
        /// </summary>
        /// <param name="variableName">Name of the variable</param>
        public VariableInfo GetVariableInfo(string variableName)
        {
            if (variableName == null) return null;
            string key = variableName.ToLower();

            if (cache == null)
            {
                LoadVariablesCache();
            }

            VariableInfo result;
            if (!cache.TryGetValue(key, out result))
            {
                var variable = questionnaireContext.Value.Variables.GetByName(surveyId, variableName);
                if (variable != null)
                {
                    result = CreateVariable(variable);
                }
                else
                {
                    result = null;
                }
                cache.Add(key, result);
            }
            return result;
        }

        /// <summary>
        /// Builds rows in selection order, sorts them, makes duplicate names unique and then chains
        /// column positions. Selected entries that are neither known variables nor system variables
        /// produce no row.
        /// </summary>
        public IEnumerable<ExportVariableInfo> GetExportVariables(DTSExportVariables variables)
        {
            var exportVariables = new List<ExportVariableInfo>();

            bool dichtomizedMultiple = config.GetBoolParameter("DichotomizedMultiple", false);
            bool loopsInQuestionnaireOrder = config.GetBoolParameter("LoopsInQuestionnaireOrder", false);
            bool removeBracesOfSystemVariables = config.GetBoolParameter("RemoveBracesOfSystemVariables", false);
            string selectedLanguage = config.GetParameter("SelectedLanguage");
            // Open end columns are reserved only when both parameters are on.
            bool includeOpenEnds = config.GetBoolParameter("IncludeOpenEnds", false) && config.GetBoolParameter("OpenEndsInRespondentRecord", false);
            CultureInfo culture = null;
            // Falls back from the selected language to the user language and then to "en"; a null
            // or unknown culture name throws and moves on to the next choice.
            try
            {
                culture = CultureInfo.GetCultureInfo(selectedLanguage);
            }
            catch
            {
                Logger.Warning(string.Format("Task id {0} of client id {1}selected language is invalid: {2}", config.TaskId, clientId, selectedLanguage));
                try
                {
                    culture = CultureInfo.GetCultureInfo(config.UserLanguage);
                }
                catch
                {
                    culture = CultureInfo.GetCultureInfo("en");
                }
            }

            // The counter named previousQuestionId goes up each time the block changes, so it
            // numbers blocks in the order first met and becomes BlockSort. variableSortOrder
            // counts every selected entry and restarts at 1 in each new block. For selections A
            // and B in block 5 and C in block 7, the result is A (1,1), B (1,2) and C (2,1).
            int previousBlockId = 0;
            int previousQuestionId = 0;
            int variableSortOrder = 0;
            foreach (DTSExportVariable selected in variables)
            {
                var variableInfo = GetVariableInfo(selected.Name);
                variableSortOrder++;
                if (variableInfo != null)
                {
                    // A null BlockId never equals previousBlockId, so each such variable starts a
                    // new BlockSort group.
                    if (previousBlockId != variableInfo.Variable.Question.BlockId)
                    {
                        variableSortOrder = 1;
                        previousQuestionId++;
                        previousBlockId = variableInfo.Variable.Question.BlockId.GetValueOrDefault();
                    }
                    // Only the first iteration takes the selected PositionColumn; later iterations
                    // keep 0 and are placed by the position pass below.
                    for (int matrix = 0; matrix < variableInfo.MaxLoopSize; matrix++)
                    {
                        //create export variable

                        var exportVariable = new ExportVariableInfo()
                        {
                            VariableInfo = variableInfo,
                            DTSVariable = selected,
                            VariableName = GetExportVariableName(variableInfo, matrix),
                            Matrix = matrix + 1,
                            BlockSort = previousQuestionId,
                            QuestionSort = variableSortOrder
                        };

                        //update column start position
                        if (matrix == 0)
                        {
                            exportVariable.ColumnPosition = selected.PositionColumn;
                        }

                        exportVariables.Add(exportVariable);
                    }
                }
                else if (selected is DTSExportSystemInformationVariable)
                {
                    // The display name comes from the resource key for the uppercased system
                    // variable name in the chosen culture, with the DisplayName as fallback. It is
                    // either wrapped in braces or has its spaces removed, so "Start Time" becomes
                    // "{Start Time}" or "StartTime".
                    string variableName = Types.ResourceManager.GetString(string.Format("DTSSystemVariable_{0}", selected.Name.ToUpper()), culture);
                    if (string.IsNullOrWhiteSpace(variableName))
                    {
                        variableName = selected.DisplayName;
                    }
                    var exportVariable = new ExportVariableInfo()
                    {
                        DTSVariable = selected,
                        VariableName = removeBracesOfSystemVariables ? variableName.Replace(" ", "") : string.Format("{{{0}}}", variableName),
                        Matrix = 1,
                        BlockSort = previousQuestionId,
                        QuestionSort = variableSortOrder,
                        ColumnPosition = selected.PositionColumn
                    };
                    exportVariables.Add(exportVariable);
                }
            }
            //sort the variable based on question order then matrix order as the export will follow this way
            exportVariables.Sort(new ExportVariableInfoComparer(config));
            // The second and later rows with the same name get _1, _2 and so on, so Q1, Q1 becomes
            // Q1, Q1_1.
            var duplicateQuestionids = exportVariables.GroupBy(s => s.VariableName).Where(g => g.Count() > 1);
            if (duplicateQuestionids.Count() > 0)
            {
                foreach (var v in duplicateQuestionids)
                {
                    int ctr = 0;
                    foreach (var v1 in v)
                    {
                        if (ctr > 0)
                        {
                            v1.VariableName = string.Format("{0}_{1}", v1.VariableName, ctr);
                        }
                        ctr++;
                    }
                }
            }
            // Runs in sorted order, so the previous row's position is already final when the
            // current one is set. A first row without a position stays at 0, and rows that came
            // with a position keep it.
            for (int index = 0; index < exportVariables.Count; index++)
            {
                var current = exportVariables[index];
                if (current.ColumnPosition == 0 && index > 0)
                {
                    var previous = exportVariables[index - 1];
                    if (previous.IsSystemVariable)
                    {
                        current.ColumnPosition = previous.ColumnPosition + previous.DTSVariable.FieldLength;
                    }
                    else
                    {
                        // If open ends are included, the previous variable's open text columns are
                        // also skipped. For example, a previous row at 10 with width 5 and open
                        // choices limited to 100 and unset (255) puts this row at 10+5+100+255 =
                        // 370.
                        current.ColumnPosition = previous.ColumnPosition + previous.VariableInfo.ColumnWidth;
                        // add length for open end column
                        if (includeOpenEnds && previous.VariableInfo.Variable.HasOpenEnd)
                        {
                            //get the max length from open choice
                            int maxOpenEndLength = 0;
                            if (previous.VariableInfo.Variable.ChoiceList != null)
                            {
                                maxOpenEndLength = previous.VariableInfo.Variable.ChoiceList.Choices
                                    .Where(c => c.OpenEnd != OpenEndType.None)
                                    .Sum(c => c.OpenEndMaxLength.GetValueOrDefault(255));
                            }
                            if (maxOpenEndLength == 0)
                            {
                                // Used when the variable has no choice list or no open choices:
                                // the computed OpenEndMaxLength, or 255 when that is 0.
                                maxOpenEndLength = previous.VariableInfo.OpenEndMaxLength > 0 ? previous.VariableInfo.OpenEndMaxLength : 255;
                            }
                            current.ColumnPosition += maxOpenEndLength;
                        }
                    }
                }
            }
            return exportVariables;
        }
        /// <summary>
        /// Looped variables get the matrix suffix with a 1-based iteration; others keep their plain
        /// name.
        /// </summary>
        private string GetExportVariableName(VariableInfo variableInfo, int matrix)
        {
            if (variableInfo.MaxLoopSize > 1)
            {
                return string.Format("{0}_{1}{2}", variableInfo.Variable.Name, SUFFIX_MATRIX, matrix + 1);
            }
            else
            {
                return variableInfo.Variable.Name;
            }
        }

        public void Dispose()
        {
            // The context is disposed only if it was created, so disposing never triggers a
            // context load.
            if (questionnaireContext.IsValueCreated)
            {
                questionnaireContext.Value.Dispose();
            }
            if (unitOfWork != null)
            {
                unitOfWork.Dispose();
            }
        }
    }

    /// <summary>
    /// Orders rows by BlockSort first. With LoopsInQuestionnaireOrder on, it then orders by
    /// iteration and then by question, giving A_R1, B_R1, A_R2, B_R2. With it off, it orders by
    /// question and then by iteration, giving A_R1, A_R2, B_R1, B_R2.
    /// </summary>
    public class ExportVariableInfoComparer : IComparer<ExportVariableInfo>
    {
        private bool loopsInQuestionnaireOrder;
        public ExportVariableInfoComparer(DTSTaskConfiguration config)
        {
            loopsInQuestionnaireOrder = config.GetBoolParameter("LoopsInQuestionnaireOrder", false);
        }

        public int Compare(ExportVariableInfo x, ExportVariableInfo y)
        {
            int result = x.BlockSort.CompareTo(y.BlockSort);
            if (result == 0)
            {
                if (loopsInQuestionnaireOrder)
                {
                    result = x.Matrix.CompareTo(y.Matrix);
                    if (result == 0)
                    {
                        result = x.QuestionSort.CompareTo(y.QuestionSort);
                    }
                }
                else
                {
                    result = x.QuestionSort.CompareTo(y.QuestionSort);
                    if (result == 0)
                    {
                        result = x.Matrix.CompareTo(y.Matrix);
                    }
                }
            }
            return result;
        }
    }
}
