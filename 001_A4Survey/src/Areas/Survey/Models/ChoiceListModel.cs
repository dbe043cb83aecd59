/*
 * Builds the view models for editing a question's choice list. ChoiceListModel is the entry point:
 * from the variable's choice list and the question type, it decides whether the list is small
 * enough to edit inline. It builds a ChoiceListChoiceDisplay that picks which grid columns show
 * for that type. Only for inline editing does it also build a ChoiceListContentModel holding the
 * ordered choices. ChoiceListRowModel uses a choice, its row index and the same display object to
 * decide whether the row renders as a header, while UseSameAsModel and ContinuousVariableModel
 * carry the shared-list link and the numeric slider settings read from the question.
 */
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.SAT;
using System.Web.Mvc.Html;
using Evsano.Framework.Configuration;
using Evsano.Resources;
using Torrira.SAT.DAL.Entities;
using MelviVio.Web.Controls.Grids;
using Evsano.Model.SAT.Enums;

namespace A4Survey.Areas.Survey.Models
{
    public class ChoiceListModel
    {
        /// <summary>
        /// Every flag is derived from the question type name and its group name, so questionType
        /// and its QuestionTypeGroup must be non-null. variable and question may be null, which
        /// gives zero choices, an empty DataVariable and a shared list id of 0.
        /// </summary>
        public ChoiceListModel(IQuestionnaireContext context, IVariable variable, IQuestionType questionType, string language, bool useLargeListEditor = false, IQuestion question = null)
        {
            var choices = variable?.ChoiceList;

            var subTypeName = questionType.Name;
            var qTypeGroupName = questionType.QuestionTypeGroup.Name;

            // The inline-edit row limit comes from application config and defaults to 200.
            var maxRow = (int)ConfigManager.ApplicationConfig.GetInt("ChoiceListMaxRowCountForInlineEdit", 200);
            ChoiceCount = choices?.Choices.Count() ?? 0;
            // Example: 250 choices with the default limit of 200 gives UseLargeListDisplay true,
            // so no inline content is built and only ChoiceCount reaches the view; passing
            // useLargeListEditor forces the same result at any count.
            UseLargeListDisplay = useLargeListEditor || ChoiceCount > maxRow;
            // Respondent language and respondent time zone lists are the only types excluded from
            // choice logic.
            SupportChoiceLogic = !(subTypeName == QuestionTypes.RespondentLanguage.ToString() || subTypeName == QuestionTypes.RespondentTimeZone.ToString());

            ChoiceDisplay = new ChoiceListChoiceDisplay(context, questionType, qTypeGroupName);
            // Content is null under large-list display, and the default-choice cleanup below
            // depends on that null check.
            ChoiceListContent = UseLargeListDisplay ? null : new ChoiceListContentModel(choices, language, SupportChoiceLogic, ChoiceDisplay);

            // When the type should not render a default choice, the Default flag is cleared on the
            // loaded choices so the inline editor shows none marked.
            if (ChoiceListContent != null && !SurveyHelper.ShouldRenderDefaultChoice(context, questionType))
            {
                // Select is lazy; the trailing ToList is what makes the lambda run and clear each
                // flag.
                ChoiceListContent.Choices.Where(c => c.Default).Select(c =>
                {
                    c.Default = false;
                    return c;
                }).ToList();
            }

            DataVariable = variable != null ? variable.Id.ToString() : string.Empty;
            DisplayHeader = true;
            DisplayImportLink = true;
            SharedChoicesEnabled = subTypeName != QuestionTypes.CardSort.ToString() || subTypeName != QuestionTypes.Carrousel.ToString();
            // Multiple selection is turned off only for these five single-answer types; any other
            // type name allows it.
            AllowMultipleSelection = !(subTypeName == QuestionTypes.RadioButton.ToString()
                || subTypeName == QuestionTypes.DropDownList.ToString()
                || subTypeName == QuestionTypes.ImageAreaEvaluator.ToString()
                || subTypeName == QuestionTypes.TextHighlighter.ToString()
                || subTypeName == QuestionTypes.HeatMap.ToString());
            string questionName = string.Empty;
            if (choices != null)
            {
                // variable is non-null here because choices came from it. The first variable
                // sharing this list that belongs to a different question supplies the name shown
                // as the shared source; with none, the name stays empty.
                var variablequestion = choices.Variables.FirstOrDefault(v => v.QuestionId != variable.QuestionId);
                if (variablequestion != null)
                {
                    questionName = variablequestion.Name;
                }
            }
            UseSameAs = new UseSameAsModel(choices?.Id ?? 0, questionName);
            // ChoiceListAnswerType is set only for carrousels; every other type keeps the enum's
            // default value.
            if (subTypeName == QuestionTypes.Carrousel.ToString())
            {
                // An unset carrousel answer type (Unknown) becomes CheckBox: the survey engine renders any
                // carrousel answer type but a radio button as check boxes.
                ChoiceListAnswerType = question?.GetSetting<ColumnType>("CarrouselChoiceListAnswerType") is ColumnType cType && cType != ColumnType.Unknown
                    ? cType
                    : ColumnType.CheckBox;
            }
            QuestionType = subTypeName;
        }

        public ChoiceListContentModel ChoiceListContent { get; set; }
        public UseSameAsModel UseSameAs { get; set; }
        public ChoiceListChoiceDisplay ChoiceDisplay { get; set; }
        public bool DisplayHeader { get; set; }
        public bool DisplayImportLink { get; set; }
        public bool SharedChoicesEnabled { get; set; }
        public bool AllowMultipleSelection { get; set; }
        public string DataVariable { get; set; }
        public bool UseLargeListDisplay { get; set; }
        public int ChoiceCount { get; set; }
        public bool SupportChoiceLogic { get; set; }
        public ColumnType ChoiceListAnswerType { get; set; }
        public string QuestionType { get; set; }
    }

    /// <summary>
    /// Holds column visibility flags for the choice grid. The one-argument constructor sets only
    /// UseS2 and leaves every column flag false, while the three-argument one derives each flag
    /// from the type name and group name.
    /// </summary>
    public class ChoiceListChoiceDisplay
    {
        public ChoiceListChoiceDisplay(IQuestionnaireContext context)
        {
            UseS2 = context?.UseS2 ?? false;
        }


        public ChoiceListChoiceDisplay(IQuestionnaireContext context, IQuestionType qType, string qTypeGroup)
        {
            var subTypeName = qType.Name;
            DisplayIndexColumn = subTypeName == QuestionTypes.ImageAreaSelector.ToString();
            // The available-choice column shows only for the SystemTypes group.
            DisplayAvailableChoiceColumn = qTypeGroup == "SystemTypes";
            // The default column is hidden for text types, the ranking and sorting types and text
            // highlighter and heat map. It is also hidden whenever SurveyHelper says the type
            // renders no default choice.
            DisplayDefaultColumn = qTypeGroup != "TextTypes"
                && subTypeName != QuestionTypes.CardSort.ToString()
                && subTypeName != QuestionTypes.Carrousel.ToString()
                && subTypeName != QuestionTypes.DragDropRanking.ToString()
                && subTypeName != QuestionTypes.NumericRanking.ToString()
                && SurveyHelper.ShouldRenderDefaultChoice(context, qType)
                && subTypeName != QuestionTypes.TextHighlighter.ToString()
                && subTypeName != QuestionTypes.HeatMap.ToString();
            DisplayExclusiveColumn = subTypeName == QuestionTypes.CheckBox.ToString()
                || subTypeName == QuestionTypes.OpenEndAnswer.ToString()
                || subTypeName == QuestionTypes.ImageAreaSelector.ToString()
                || subTypeName == QuestionTypes.ImageSelector.ToString();
            DisplayFixedColumn = qTypeGroup != "TextTypes"
                && subTypeName != QuestionTypes.ImageAreaEvaluator.ToString()
                && subTypeName != QuestionTypes.ImageAreaSelector.ToString()
                && subTypeName != QuestionTypes.Slider.ToString()
                && subTypeName != QuestionTypes.TextHighlighter.ToString()
                && subTypeName != QuestionTypes.HeatMap.ToString();
            DisplayHeaderColumn = qTypeGroup != "TextTypes"
                && subTypeName != QuestionTypes.ImageAreaEvaluator.ToString()
                && subTypeName != QuestionTypes.ImageAreaSelector.ToString()
                && subTypeName != QuestionTypes.CardSort.ToString()
                && subTypeName != QuestionTypes.DragDropRanking.ToString()
                && subTypeName != QuestionTypes.DrillDown.ToString()
                && subTypeName != QuestionTypes.ImageSelector.ToString()
                && subTypeName != QuestionTypes.DropDownList.ToString()
                && subTypeName != QuestionTypes.Carrousel.ToString()
                && subTypeName != QuestionTypes.AutoComplete.ToString()
                && subTypeName != QuestionTypes.Slider.ToString()
                && subTypeName != QuestionTypes.TextHighlighter.ToString()
                && subTypeName != QuestionTypes.HeatMap.ToString();
            DisplayImageColumn = subTypeName == QuestionTypes.ImageSelector.ToString()
                || subTypeName == QuestionTypes.DragDropRanking.ToString()
                || subTypeName == QuestionTypes.Slider.ToString();
            DisplayColorColumn = subTypeName == QuestionTypes.CardSort.ToString()
                || subTypeName == QuestionTypes.Carrousel.ToString()
                || subTypeName == QuestionTypes.ImageAreaSelector.ToString()
                || subTypeName == QuestionTypes.ImageAreaEvaluator.ToString()
                || subTypeName == QuestionTypes.TextHighlighter.ToString()
                || subTypeName == QuestionTypes.HeatMap.ToString();
            // Because && binds tighter than ||, DrillDown shows the open-end column whatever its
            // group. Other types need the ChoiceTypes group and must not be one of the three
            // excluded types.
            DisplayOpenEndColumn = qTypeGroup == "ChoiceTypes"
                && subTypeName != QuestionTypes.ImageAreaSelector.ToString()
                && subTypeName != QuestionTypes.Slider.ToString()
                && subTypeName != QuestionTypes.AutoComplete.ToString()
                || subTypeName == QuestionTypes.DrillDown.ToString();
            // The display-when column requires the open-end column and is then dropped for
            // DrillDown and DropDownList.
            DisplayOpenEndDisplayWhenColumn = DisplayOpenEndColumn && subTypeName != QuestionTypes.DrillDown.ToString() && subTypeName != QuestionTypes.DropDownList.ToString();
            DispalyChoiceGridAnswerTypeOption = subTypeName == QuestionTypes.Carrousel.ToString();
            QuestionType = subTypeName;
            // A null context gives UseS2 false, as in the other constructor.
            UseS2 = context?.UseS2 ?? false;
        }

        public bool DisplayIndexColumn { get; set; }
        public bool DisplayAvailableChoiceColumn { get; set; }
        public bool DisplayDefaultColumn { get; set; }
        public bool DisplayExclusiveColumn { get; set; }
        public bool DisplayFixedColumn { get; set; }
        public bool DisplayHeaderColumn { get; set; }
        public bool DisplayImageColumn { get; set; }
        public bool DisplayColorColumn { get; set; }
        public bool DisplayOpenEndColumn { get; set; }
        public bool DisplayOpenEndDisplayWhenColumn { get; set; }
        public bool DispalyChoiceGridAnswerTypeOption { get; set; }
        public string QuestionType { get; set; }
        public bool UseS2 { get; set; }
    }

    public class ChoiceListContentModel
    {
        public ChoiceListContentModel(IChoiceList choiceList, string language, bool supportChoiceLogic, ChoiceListChoiceDisplay choiceDisplay)
        {
            // Only items whose runtime type is Choice are kept, ordered by Position, and a null
            // list gives an empty sequence. The query is deferred, so it runs again each time a
            // view enumerates Choices.
            Choices = choiceList == null ?
                Enumerable.Empty<IChoice>() : choiceList.Choices.OfType<Choice>().OrderBy(x => x.Position);
            Language = language;
            SupportChoiceLogic = supportChoiceLogic;
            ChoiceDisplay = choiceDisplay;
        }
        public System.Collections.Generic.IEnumerable<IChoice> Choices { get; set; }
        public string Language { get; set; }
        public bool SupportChoiceLogic { get; set; }
        public ChoiceListChoiceDisplay ChoiceDisplay { get; set; }
        /// <summary>
        /// The constructor does not set this; it stays null unless a caller assigns it.
        /// </summary>
        public string ChoiceListType { get; set; }
    }

    public class ChoiceListRowModel
    {
        public ChoiceListRowModel(IChoice choice, int rowIndex, string language, bool supportChoiceLogic, ChoiceListChoiceDisplay choiceDisplay)
        {
            Choice = choice;
            RowIndex = rowIndex;
            Language = language;
            SupportChoiceLogic = supportChoiceLogic;
            // A row is a header when its value is empty, it is not the first row and the display
            // allows a header column, with a null display counting as allowing it. Example:
            // rowIndex 2 with Value "" and DisplayHeaderColumn true gives a header, while rowIndex
            // 0 never does.
            Header = string.IsNullOrEmpty(Choice.Value) && rowIndex > 0 && (choiceDisplay?.DisplayHeaderColumn ?? true);
            UseS2 = choiceDisplay?.UseS2 ?? false;
        }
        public IChoice Choice { get; set; }
        public int RowIndex { get; set; }
        public string Language { get; set; }
        public bool Header { get; }
        public bool SupportChoiceLogic { get; private set; }
        public bool UseS2 { get; set; }
    }

    public class UseSameAsModel
    {
        public UseSameAsModel(int choiceListId, string sharedQuestion)
        {
            ChoiceListId = choiceListId;
            SharedChoiceListQuestion = sharedQuestion;
        }
        public int ChoiceListId { get; set; }
        public string SharedChoiceListQuestion { get; set; }
    }

    public class ContinuousVariableModel
    {
        /// <summary>
        /// Copies the default, max, min and step settings as raw strings without parsing; unlike
        /// the other models here, context and question must be non-null.
        /// </summary>
        public ContinuousVariableModel(IQuestionnaireContext context, IQuestion question)
        {
            DefaultValue = question.GetSetting<string>("DefaultValue");
            MaxValue = question.GetSetting<string>("MaxValue");
            MinValue = question.GetSetting<string>("MinValue");
            StepValue = question.GetSetting<string>("StepValue");
            UseS2 = context.UseS2;
        }

        public string DefaultValue { get; set; }
        public string MaxValue { get; set; }
        public string MinValue { get; set; }
        public string StepValue { get; set; }
        public bool UseS2 { get; set; }
    }
}
