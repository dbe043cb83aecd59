/*
 *  NOTE!
 *  This file contains all the models used by the various translator editor partial views!
 *  These models are not used by Json exchanges with the controller or a librairy. They are 
 *  only used as replacement for the ViewData in the partial views.
 * 
 */
using System;
using System.Collections.Generic;
using System.Linq;
using A4Survey.Models;
using Evsano.API.Entities;
using Evsano.API.SAT;

namespace A4Survey.Areas.Survey.Translate.Models
{
    /// <summary>
    /// Holds the message codes and their current and default texts for the messages editor partial
    /// view.
    /// </summary>
    public class MessagesTranslatorEditorModel
    {
        public BaseTranslateModel BaseTranslateModel { get; set; }
        public List<IMessageCode> ErrorMessages { get; set; }
        public IEnumerable<IMessageText> ErrorMessagesTexts { get; set; }
        public IEnumerable<IMessageText> DefaultMessageTexts { get; set; }
        public String MessagesType { get; set; }

        public MessagesTranslatorEditorModel(IEnumerable<IMessageCode> errorMessages, IEnumerable<IMessageText> errorMessagesTexts, IEnumerable<IMessageText> defaultMessageTexts, BaseTranslateModel baseTranslateModel, Evsano.API.Enums.TranslationMessageType messageType)
        {
            BaseTranslateModel = baseTranslateModel;
            // The codes are copied into a list up front, while both text sequences are kept as
            // given and enumerated only when the view reads them.
            ErrorMessages = errorMessages.ToList();
            ErrorMessagesTexts = errorMessagesTexts;
            DefaultMessageTexts = defaultMessageTexts;
            // The message type is stored as its enum member name, not as the enum value.
            MessagesType = messageType.ToString();
        }
    }


    /// <summary>
    /// Holds the language choices and, when any block has its own theme, a theme selector for the
    /// look-and-feel page.
    /// </summary>
    public class LookAndFeelTranslateModel
    {
        public BaseTranslateModel Base { get; set; }
        public IEnumerable<System.Web.Mvc.SelectListItem> SupportedLanguagesListItems { get; set; }
        public IEnumerable<System.Web.Mvc.SelectListItem> BlockThemes { get; set; }

        public LookAndFeelTranslateModel(IQuestionnaireContext context, string referenceLanguageCode, string translateLanguageCode, bool canModifyTranslations)
        {
            Base = new BaseTranslateModel { QuestionnaireId = context.QuestionnaireId, ReferenceLanguageCode = referenceLanguageCode, TranslateLanguageCode = translateLanguageCode, CanModifyTranslations = canModifyTranslations };
            SupportedLanguagesListItems = context.QuestionnaireVersion.Languages.Select(l => new System.Web.Mvc.SelectListItem { Text = A4Survey.Helpers.LanguageHelpers.GetLanguageLabel(l.Language), Value = l.Language }).ToList();
            // Only blocks with a theme are offered, each captioned with the block label and name
            // and valued by the block id.
            var blocks = context.Blocks.GetAllBlocks().Where(block => block.Theme != null).Select(block => new System.Web.Mvc.SelectListItem { Text = Resources.Labels.Block + ": " + block.Name, Value = block.Id.ToString() }).ToList();
            // When no block has a theme, BlockThemes stays null and no survey entry is added. With
            // two themed blocks, the list has three items: the preselected survey entry with value
            // "0", then the two blocks.
            if (blocks.Count != 0)
            {
                blocks.Insert(0, new System.Web.Mvc.SelectListItem { Text = Resources.Labels.Survey, Value = "0", Selected = true });
                BlockThemes = blocks;
            }
        }
    }

    /// <summary>
    /// Gathers the theme texts, sorted default texts and shortcuts for the look-and-feel editor,
    /// either for the survey theme or for one block's theme.
    /// </summary>
    public class LookAndFeelTranslatorEditorModel
    {
        public BaseTranslateModel BaseTranslateModel { get; set; }

        public ILocalizableTextEnumerable<IThemeText> CurrentThemeTexts { get; set; }
        public IOrderedEnumerable<IThemeDefaultText> LookAndFeelDefaultTexts { get; set; }
        public IEnumerable<IShortcut> Shortcuts { get; set; }

        public IQuestionnaireContext Context { get; set; }

        public LookAndFeelTranslatorEditorModel(IQuestionnaireContext context, BaseTranslateModel baseTranslateModel)
        {
            // Loads the look-and-feel texts before the properties below read them from the
            // context.
            context.EagerLoadQuestionnaireLookAndFeelTexts();
            BaseTranslateModel = baseTranslateModel;

            CurrentThemeTexts = context.QuestionnaireVersion.Theme.ThemeTexts;
            // OrderBy is deferred, so sorting by name happens each time the view enumerates the
            // default texts.
            LookAndFeelDefaultTexts = context.ThemeDefaultTexts.GetAll().OrderBy(x => x.Name);
            Shortcuts = context.QuestionnaireVersion.SurveyOption.Shortcuts;

            Context = context;
        }

        /// <summary>
        /// Takes its texts from the given block theme instead of the survey theme. Shortcuts is set
        /// to null here, so views must handle a missing shortcut list.
        /// </summary>
        public LookAndFeelTranslatorEditorModel(IQuestionnaireContext context, ITheme blockTheme, BaseTranslateModel baseTranslateModel)
        {
            context.EagerLoadQuestionnaireLookAndFeelTexts();
            BaseTranslateModel = baseTranslateModel;

            CurrentThemeTexts = blockTheme.ThemeTexts;
            LookAndFeelDefaultTexts = context.ThemeDefaultTexts.GetAll().OrderBy(x => x.Name);
            Shortcuts = null;

            Context = context;
        }
    }

    /// <summary>
    /// Pairs one question with the shared translation settings for the basic question editor view.
    /// </summary>
    public class BasicQuestionTranslatorEditorModel
    {
        public IQuestion Question { get; set; }
        public BaseTranslateModel BaseTranslateModel { get; set; }

        public BasicQuestionTranslatorEditorModel(IQuestion question, BaseTranslateModel baseTranslateModel)
        {
            BaseTranslateModel = baseTranslateModel;
            Question = question;
        }
    }

    /// <summary>
    /// Adds a row translator for the question's grid and names two row-label header settings that
    /// the editor leaves out.
    /// </summary>
    public class ChoiceGridQuestionTranslatorEditorModel
    {
        public IQuestion Question { get; set; }
        public BaseTranslateModel BaseTranslateModel { get; set; }

        public GridRowsTranslatorModel GridRowsTranslatorModel { get; set; }

        public string[] ExcludedSettings { get; set; }

        public ChoiceGridQuestionTranslatorEditorModel(IQuestionnaireContext context, IQuestion question, BaseTranslateModel baseTranslateModel)
        {
            Question = question;
            BaseTranslateModel = baseTranslateModel;
            GridRowsTranslatorModel = new GridRowsTranslatorModel(context, question, baseTranslateModel);
            ExcludedSettings = new string[] { "ChoiceRowLeftLabelsHeader", "RowLeftLabelsHeader" };
        }
    }

    /// <summary>
    /// Like the choice grid model, but with translators for both rows and columns.
    /// </summary>
    public class HybridGridQuestionTranslatorEditorModel
    {
        public IQuestion Question { get; set; }
        public BaseTranslateModel BaseTranslateModel { get; set; }

        public GridRowsTranslatorModel GridRowsTranslatorModel { get; set; }
        public GridColumnsTranslatorModel GridColumnsTranslatorModel { get; set; }

        public string[] ExcludedSettings { get; set; }

        public HybridGridQuestionTranslatorEditorModel(IQuestionnaireContext context, IQuestion question, BaseTranslateModel baseTranslateModel)
        {
            Question = question;
            BaseTranslateModel = baseTranslateModel;
            GridRowsTranslatorModel = new GridRowsTranslatorModel(context, question, baseTranslateModel);
            GridColumnsTranslatorModel = new GridColumnsTranslatorModel(context, question, baseTranslateModel);
            ExcludedSettings = new string[] { "ChoiceRowLeftLabelsHeader", "RowLeftLabelsHeader" };
        }
    }

    /// <summary>
    /// Adds the star-rating image, clear-rating and error-message setting names that the editor
    /// must show, and excludes Position.
    /// </summary>
    public class StarRatingGridQuestionTranslatorEditorModel
    {
        public IQuestion Question { get; set; }
        public BaseTranslateModel BaseTranslateModel { get; set; }

        public GridRowsTranslatorModel GridRowsTranslatorModel { get; set; }

        public string[] ExcludedSettings { get; set; }
        public string[] MandatorySettings { get; set; }

        public int QuestionnaireId { get; set; }
        public StarRatingGridQuestionTranslatorEditorModel(IQuestionnaireContext context, IQuestion question, BaseTranslateModel baseTranslateModel)
        {
            Question = question;
            BaseTranslateModel = baseTranslateModel;
            GridRowsTranslatorModel = new GridRowsTranslatorModel(context, question, baseTranslateModel);
            MandatorySettings = new string[] { "ImageUrl", "SelectedImageUrl", "HighlightedImageUrl", "ClearRatingUrl", "ClearRatingHoverImageUrl", "CustomErrorMessage" };
            ExcludedSettings = new string[] { "Position" };
            // Taken from the question's own block, not from the context.
            QuestionnaireId = question.Block.QuestionnaireId;
        }
    }

    /// <summary>
    /// Lists choices for translation, with a flag telling the view whether to write the table
    /// header.
    /// </summary>
    public class ChoicesTranslatorModel
    {
        public bool OutputTableHeader { get; set; }
        public IEnumerable<IChoice> Choices { get; set; }
        public BaseTranslateModel BaseTranslateModel { get; set; }

        /// <summary>
        /// Uses all of the question's choices and always outputs the header.
        /// </summary>
        public ChoicesTranslatorModel(IQuestion question, BaseTranslateModel baseTranslateModel)
        {
            Choices = question.GetAllChoices();
            BaseTranslateModel = baseTranslateModel;
            OutputTableHeader = true;
        }

        public ChoicesTranslatorModel(List<IChoice> choices, BaseTranslateModel baseTranslateModel, bool outputTableHeaders)
        {
            OutputTableHeader = outputTableHeaders;
            Choices = choices;
            BaseTranslateModel = baseTranslateModel;
        }

        /// <summary>
        /// Returns the names of the choice's translatable settings stored in the given language,
        /// compared case-insensitively under the invariant culture. A null choice gives an empty
        /// sequence. For example, settings Text in "EN" and Text in "fr" with "en" requested give
        /// just Text. The result is deferred and filtered when enumerated.
        /// </summary>
        public IEnumerable<string> GetChoiceTranslatableSettingNames(IChoice choice, string defaultLangugage)
        {
            if (choice != null)
            {
                return choice.TranslatableChoiceSettings.Where(setting => setting.Language.Equals(defaultLangugage, System.StringComparison.InvariantCultureIgnoreCase))
                    .Select(setting => setting.Name);
            }
            return Enumerable.Empty<string>();
        }
    }
}
