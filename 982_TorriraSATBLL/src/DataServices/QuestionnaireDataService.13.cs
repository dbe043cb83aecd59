/*
 * Converts questionnaire content to and from a five-column DataTable (Item, Name, Text, Type,
 * Setting Value). Each public export method calls SetQuestionnaireForExport, which saves the
 * current questionnaire id and language and switches to those of the given version; it then builds
 * a new table, initializes questionnaire values, writes rows through AddRowToDataTable, and calls
 * ResetContextSettings to restore the saved id and language. Text or values longer than one cell
 * are spread over extra rows keyed MORE. The import methods reset import state, set the target
 * block or position, run Import in Questions mode and return what that run left in the instance
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torrira.Util;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.API.Survey;
using Evsano.Data;
using Torrira.SurveyEngine.Parser;

namespace Torrira.SAT.BLL.DataServices
{
    public partial class QuestionnaireDataService
    {
        #region Private methods

        #region Export methods
        /// <summary>
        /// Runs only for offline surveys; each respondent column becomes a SETTING row named
        /// CAPI_RESPONDENT_COLUMN with the title in Text and the variable in Setting Value, and a
        /// null column list writes nothing.
        /// </summary>
        private void ExportCAPIRespondentColumns()
        {
            if (DataContext.Current.Survey.IsOfflineSurvey(questionnaireId))
            {
                IEnumerable<OfflineRespondentColumnDTO> respondentColumns = DataContext.Current.Survey.GetOfflineRespondentColumns(questionnaireId);
                if (respondentColumns != null)
                {
                    foreach (OfflineRespondentColumnDTO column in respondentColumns)
                    {
                        AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.CAPI_RESPONDENT_COLUMN, column.Title, string.Empty, column.Variable);
                    }
                }
            }
        }

        /// <summary>
        /// Skipped when there is no current data context or its ClientId is 0; otherwise each
        /// custom survey property becomes a SURVEY_PROPERTY row carrying its name and value.
        /// </summary>
        private void ExportSurveyProperties()
        {
            if (DataContext.Current != null && DataContext.Current.ClientId != 0)
            {
                IEnumerable<SurveyPropertyDTO> surveyCustomProperties = DataContext.Current.Survey.GetSurveyCustomProperties(questionnaireId);
                foreach (SurveyPropertyDTO surveyProperty in surveyCustomProperties)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SURVEY_PROPERTY, surveyProperty.Name, string.Empty, string.Empty, surveyProperty.Value);
                }
            }
        }

        /// <summary>
        /// For each collected slider style id, writes a SLIDER_STYLE row with the id in Setting
        /// Value, followed by one PROPERTY row per style property, so properties always follow
        /// their style; ids that resolve to no style are skipped.
        /// </summary>
        private void ExporSliderStyleSettings()
        {
            if (sliderStyles.Any())
            {
                foreach (var styleId in sliderStyles)
                {
                    IQuestionTypeStyle style = context.QuestionTypeStyles.GetById(styleId);
                    if (style != null)
                    {
                        AddRowToDataTable(QuestionnaireServiceKey.SLIDER_STYLE, style.Name, string.Empty, string.Empty, styleId);
                        foreach (var property in style.QuestionTypeStyleProperties)
                        {
                            AddRowToDataTable(QuestionnaireServiceKey.PROPERTY, property.Name, string.Empty, string.Empty, property.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null or empty text writes a single row unchanged; otherwise the first chunk from
        /// SplitInParts goes on the item's own row and each later chunk on a MORE row with only
        /// Text filled, so text split into three chunks gives the item row plus two MORE rows.
        /// </summary>
        private void ExportRowContentForText(QuestionnaireServiceKey item, string name, string text, string type, string value)
        {
            int counter = 0;
            if (string.IsNullOrEmpty(text))
            {
                AddRowToDataTable(item, name, text, type, value);
                return;
            }
            foreach (string splittedText in StringHelper.SplitInParts(text, MAX_CELL_CONTENT))
            {
                if (counter++ == 0)
                {
                    AddRowToDataTable(item, name, splittedText, type, value);
                }
                else
                {
                    AddRowToDataTable(QuestionnaireServiceKey.MORE, string.Empty, splittedText, string.Empty, string.Empty);
                }
            }
        }

        /// <summary>
        /// Mirrors ExportRowContentForText but splits the value, and its MORE rows keep the name
        /// while clearing Text and Type.
        /// </summary>
        private void ExportRowContentForValue(QuestionnaireServiceKey item, string name, string text, string type, string value)
        {
            int counter = 0;
            if (string.IsNullOrEmpty(value))
            {
                AddRowToDataTable(item, name, text, type, value);
                return;
            }
            foreach (string splittedValue in StringHelper.SplitInParts(value, MAX_CELL_CONTENT))
            {
                if (counter++ == 0)
                {
                    AddRowToDataTable(item, name, text, type, splittedValue);
                }
                else
                {
                    AddRowToDataTable(QuestionnaireServiceKey.MORE, name, string.Empty, string.Empty, splittedValue);
                }
            }
        }

        /// <summary>
        /// ImageAreaEvaluator and HeatMap map to AREA, CardSort and Carrousel to CARD, DrillDown to
        /// DROPDOWN, LookupTable to LOOKUP_COLUMN and TextHighlighter to TOKEN; any other type
        /// name, matched case-sensitively, stays VARIABLE.
        /// </summary>
        private QuestionnaireServiceKey GetVariableKeyByQuestionType(IQuestion question)
        {
            QuestionnaireServiceKey result = QuestionnaireServiceKey.VARIABLE;
            switch (question.Type.Name)
            {
                case "ImageAreaEvaluator":
                    result = QuestionnaireServiceKey.AREA;
                    break;
                case "CardSort":
                case "Carrousel":
                    result = QuestionnaireServiceKey.CARD;
                    break;
                case "DrillDown":
                    result = QuestionnaireServiceKey.DROPDOWN;
                    break;
                case "LookupTable":
                    result = QuestionnaireServiceKey.LOOKUP_COLUMN;
                    break;
                case "TextHighlighter":
                    result = QuestionnaireServiceKey.TOKEN;
                    break;
                case "HeatMap":
                    result = QuestionnaireServiceKey.AREA;
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// True for HtmlInternal settings and for six settings identified by exact name.
        /// </summary>
        private bool IsInternalSetting(IQuestionSettingDefinition setting)
        {
            return (setting.Type == QuestionTypeSettingType.HtmlInternal)
                      || (setting.Name == "ColumnNames")
                      || (setting.Name == "RowLeftLabels")
                      || (setting.Name == "RowRightLabels")
                      || (setting.Name == "CardLabels")
                      || (setting.Name == "CardGroupLabels")
                      || (setting.Name == "LookupTable");
        }

        /// <summary>
        /// These three readers use the current language field, so their result depends on
        /// SetQuestionnaireForExport or ExportSingleQuestion having set it; a missing text becomes
        /// an empty string instead of null.
        /// </summary>
        private string GetQuestionTitle(IQuestion question)
        {
            string title = question.GetTitle(language);
            if (title != null)
        return title;
        return string.Empty;
        }

        /// <summary>
        /// Get the specific question text
        /// </summary>
        private string GetQuestionText(IQuestion question)
        {
            string questionText = question.GetText(language);
            if (questionText != null)
        return questionText;
        return string.Empty;
        }

        private string GetQuestionShortText(IQuestion question)
        {
            string questionShortText = question.GetShortText(language);
            if (questionShortText != null)
        return questionShortText;
        return string.Empty;
        }
        #endregion Export methods
        #endregion //private methods

        #region Public methods

        #region Import methods
        /// <summary>
        /// Import state is reset before the position is set so an earlier import cannot leak in;
        /// the block returned is whatever Import left in currentBlock.
        /// </summary>
        public IBlock ImportSingleBlock(DataTable questionTable, int blockPosition)
        {
            ResetQuestionImportVars();
            currentBlockPosition = blockPosition;
            useExistingBlocks = false;
            
            Import(questionTable, QuestionnaireImportMode.Questions);
            return currentBlock;
        }

        /// <summary>
        /// Owner block and position are set after the reset so the reset does not clear them.
        /// </summary>
        public IEnumerable<IQuestion> ImportQuestions(DataTable questionTable,IBlock ownerBlock, int position)
        {
            ResetQuestionImportVars();
            currentBlock = ownerBlock;
            currentPosition = position;
            Import(questionTable, QuestionnaireImportMode.Questions);

            // If workInMemory is true, only return newly created questions. Otherwise, return all questions.
            return this.questionnaireQuestions.Values.Where(x => !workInMemory || x.Id > this.lastIndexedQuestionId );
        }
        #endregion

        #region Export methods

        /// <summary>
        /// The block row is written first and its items follow in Position order; page breaks
        /// become PAGEBREAK rows with empty fields, and any other item is cast to IQuestion, so an
        /// item of another type throws InvalidCastException.
        /// </summary>
        public DataTable ExportSingleBlock(IQuestionnaireVersion version, IBlock block)
        {
            SetQuestionnaireForExport(version);
            dataTable = new DataTable();
            dataTable.Columns.AddRange(new[] { new DataColumn("Item"), new DataColumn("Name"), new DataColumn("Text"), new DataColumn("Type"), new DataColumn("Setting Value") });

            InitializeQuestionnaireValues(version, false, false);
            ExportBlock(block);

            foreach (IBlockItem item in block.Items.OrderBy(x => x.Position))
            {
                if (item is IPageBreak)
                    AddRowToDataTable(QuestionnaireServiceKey.PAGEBREAK, string.Empty, string.Empty, string.Empty, string.Empty);
                else ExportQuestion((IQuestion)item);
            }

            // Restores the questionnaire id and language saved by SetQuestionnaireForExport before
            // returning.
            ResetContextSettings();
            return dataTable;
        }

        public DataTable ExportSingleQuestion(IQuestionnaireVersion version, IQuestion question, string questionnaireLanguage)
        {
            SetQuestionnaireForExport(version);
            // If the question has texts and one matches the requested language, that language is
            // used; otherwise, if the question has no text in the version's default language, the
            // first text's language is used. For example, default "en", requested "fr" and only a
            // "de" text gives language "de".
            if (question.Texts?.Count() > 0)
            {
                if (question.Texts.Any(x => x.Language == questionnaireLanguage))
                {
                    language = questionnaireLanguage;
                }
                else if(string.IsNullOrEmpty(GetQuestionText(question)))
                {
                    language = question.Texts.Select(x => x.Language).FirstOrDefault();
                }
            }

            dataTable = new DataTable();
            dataTable.Columns.AddRange(new[] { new DataColumn("Item"), new DataColumn("Name"), new DataColumn("Text"), new DataColumn("Type"), new DataColumn("Setting Value") });
            InitializeQuestionnaireValues(version, false, false);
            ExportQuestion(question);

            ResetContextSettings();
            return dataTable;
        }

        /// <summary>
        /// Works like ExportSingleBlock but writes no block row and keeps the items in the order
        /// given, without sorting.
        /// </summary>
        public DataTable ExportBlockItems(IQuestionnaireVersion version, IEnumerable<IBlockItem> blockItems)
        {
            SetQuestionnaireForExport(version);
            dataTable = new DataTable();
            dataTable.Columns.AddRange(new[] { new DataColumn("Item"), new DataColumn("Name"), new DataColumn("Text"), new DataColumn("Type"), new DataColumn("Setting Value") });
            InitializeQuestionnaireValues(version, false, false);

            foreach (IBlockItem item in blockItems)
            {
                if (item is IPageBreak)
                    AddRowToDataTable(QuestionnaireServiceKey.PAGEBREAK, string.Empty, string.Empty, string.Empty, string.Empty);
                else ExportQuestion((IQuestion)item);
            }

            ResetContextSettings();
            return dataTable;
        }

        /// <summary>
        /// The current id and language are saved as defaults before being overwritten, so a second
        /// call without ResetContextSettings in between replaces the saved values with the first
        /// call's; a null version keeps the current id and language.
        /// </summary>
        public void SetQuestionnaireForExport(IQuestionnaireVersion version, bool outputClientLogic = false, bool isCopy = false)
        {
            defaultQuestionnaireId = questionnaireId;
            defaultContextLanguage = language;
            isForCopy = isCopy;
            if (version != null)
            {
                questionnaireId = version.Questionnaire.Id;
                language = version.SurveyOption.DefaultLanguage;
            }

            // Set expression parser only when export require client logic
            if (outputClientLogic)
            {
                // Variables are initialized before the parser is set up, and the parser is wrapped
                // in Lazy so it is built only on first use; UseLegacyExpressionParser defaults to
                // true when the client setting is absent.
                EnsureVariablesDataInitializes();

                bool useLegacyExpressionParser = DataContext.Current.Configuration.GetClientSetting("UseLegacyExpressionParser", true);
                exportLogicLegacyParser = new Lazy<ExpressionParser>(() => 
                new ExpressionParser(new QuestionnaireImportDataProvider(context, questionnaireVariables), useLegacyExpressionParser));
            }
        }

        /// <summary>
        /// Undoes SetQuestionnaireForExport by putting back the saved questionnaire id and
        /// language.
        /// </summary>
        public void ResetContextSettings()
        {
            questionnaireId = defaultQuestionnaireId;
            language = defaultContextLanguage;
        }

        #endregion Export methods
        #endregion //public methods
    }
}
