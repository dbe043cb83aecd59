/*
 * Copies a question's stored settings into flat view models, one class per question family, with
 * settable properties. Each constructor reads plain values with GetSetting and language-specific
 * text with GetTranslatableSetting for the language it is given, and most also copy the context's
 * UseS2 flag. Elimination and randomization rules are handed to shared EliminateIfModel and
 * QuestionRandomizationModel objects, which are passed the setting keys they bind to, so one
 * sub-model type can serve choices, rows, statements or columns. A few constructors derive values
 * rather than copy them: the slider's variable type, the ranking width and height without units,
 * the file-upload size ceiling from license and configuration, and grid column keys chosen by the
 * question's type name. All reading happens eagerly in the constructors, so a model reflects the
 * settings at the moment it was built.
 */
using System.Linq;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Data.Licensing;
using Evsano.Framework.Configuration;
using A4Survey.Areas.Panel.Models;
using A4Survey.Models;
using MelviVio.Web.Controls;
using System;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// Slider settings; besides plain copies it derives Type from the first variable and adjusts
    /// the no-value cursor position through GetCursorPositionWhenNoValue.
    /// </summary>
    public class SliderQuestionAdvanceModel
    {
        /// <summary>
        /// The context is used only for UseS2; every other value comes from the question, with
        /// translatable texts resolved for the given language.
        /// </summary>
        public SliderQuestionAdvanceModel(IQuestionnaireContext context, IQuestion question, string language)
        {
            ShortText = question.GetShortText(language);
            CustomErrorMessage = question.GetTranslatableSetting<string>(language, "CustomErrorMessage");
            // ShowCurrentValue is read as a string, not a bool like the other display switches, so
            // the view receives the stored text unchanged.
            ShowCurrentValue = question.GetSetting<string>("ShowCurrentValue");
            DisplayNoAnswer = question.GetSetting<bool>("DisplayNoAnswer");
            ResetButtonText = question.GetTranslatableSetting<string>(language, "ResetButtonText");
            DisplayResetButton = question.GetSetting<bool>("DisplayResetButton");
            NoAnswerLabel = question.GetTranslatableSetting<string>(language, "NoAnswerLabel");
            NoAnswerValue = question.GetSetting<string>("NoAnswerValue");
            SelectValueLabel = question.GetTranslatableSetting<string>(language, "SelectValueLabel");
            // The setting key is "CursorPosition" while the property is CursorPositionWhenNoValue;
            // callers should read it through GetCursorPositionWhenNoValue to get the UseS2
            // adjustment.
            CursorPositionWhenNoValue = question.GetSetting<string>("CursorPosition");
            HideCursor = question.GetSetting<bool>("HideCursor");
            HideBackButton = question.GetSetting<bool>("HideBackButton");
            DisplayTicks = question.GetSetting<bool>("DisplayTicks");
            TicksInterval = question.GetSetting<string>("TicksInterval");
            UseS2 = context.UseS2;
            // FirstOrDefault yields null for a question with no variables, which the check below
            // relies on to skip setting Type.
            var firstVariable = question.Variables.FirstOrDefault();
            if (firstVariable != null)
            {
                // Only the first variable decides the type: VariableType value 1 maps to Continuous
                // (decimal values) and anything else to Discrete (whole values). With no variables,
                // Type keeps the enum's default value.
                Type = firstVariable.VariableType == 1 ? VariableType.Continuous : VariableType.Discrete;
            }
        }

        /// <summary>
        /// Returns the stored position unchanged except in one case: with UseS2 on, "Hidden"
        /// becomes "Middle". Examples: UseS2 true and "Hidden" gives "Middle"; UseS2 false and
        /// "Hidden" gives "Hidden"; "Left" or null pass through either way. The comparison uses ==,
        /// so it is ordinal and case-sensitive, and "hidden" is not replaced.
        /// </summary>
        public string GetCursorPositionWhenNoValue()
        {
            if (UseS2 && CursorPositionWhenNoValue == "Hidden")
            {
                return "Middle";
            }
            return CursorPositionWhenNoValue;
        }

        public VariableType Type { get; set; }
        public string ShortText { get; set; }
        public string CustomErrorMessage { get; set; }

        public string ShowCurrentValue { get; set; }
        public bool DisplayNoAnswer { get; set; }
        public bool DisplayResetButton { get; set; }
        public string ResetButtonText { get; set; }
        public string NoAnswerLabel { get; set; }
        public string NoAnswerValue { get; set; }
        public string SelectValueLabel { get; set; }
        /// <summary>
        /// Raw stored value; use GetCursorPositionWhenNoValue when the UseS2 substitution must
        /// apply.
        /// </summary>
        public string CursorPositionWhenNoValue { get; set; }

        public bool HideCursor { get; set; }

        public bool HideBackButton { get; set; }

        public bool DisplayTicks { get; set; }

        public string TicksInterval { get; set; }
        public bool UseS2 { get; set; }
    }

    /// <summary>
    /// Card sort settings: sizes and colors as raw strings, plus choice randomization and choice
    /// elimination sub-models.
    /// </summary>
    public class CardSortQuestionAdvanceModel
    {
        public CardSortQuestionAdvanceModel(IQuestionnaireContext context, IQuestion question, string language)
        {
            ShortText = question.GetShortText(language);
            CustomErrorMessage = question.GetTranslatableSetting<string>(language, "CustomErrorMessage");

            Width = question.GetSetting<string>("Width");
            Height = question.GetSetting<string>("Height");
            ChoiceWidth = question.GetSetting<string>("ChoiceWidth");
            ChoiceHeight = question.GetSetting<string>("ChoiceHeight");
            CardColor = question.GetSetting<string>("CardColor");
            ChoiceColor = question.GetSetting<string>("ChoiceColor");
            StackCards = question.GetSetting<bool>("StackCards");
            DisplayOrder = question.GetSetting<string>("DisplayOrder");

            // This overload receives an explicit label,
            // Resources.Labels.ChoiceRandomizationOptions, and passes true, where the ranking and
            // auto-complete models use the shorter overload with false.
            Randomization = new QuestionRandomizationModel(question, Resources.Labels.ChoiceRandomizationOptions, true);
            // Three-argument form: the stored values for answered, not-answered and excluded
            // fields, read from the choice elimination keys; the longer form used elsewhere also
            // supplies labels and key names.
            EliminateIf = new EliminateIfModel(question.GetSetting<string>("EliminateChoicesIfVariablesAnswered"),
                question.GetSetting<string>("EliminateChoicesIfVariablesNotAnswered"), question.GetSetting<string>("EliminationExcludedFields"));
            HideBackButton = question.GetSetting<bool>("HideBackButton");
            UseS2 = context.UseS2;
        }

        public string ShortText { get; set; }
        public string CustomErrorMessage { get; set; }
        public string Width { get; set; }
        public string Height { get; set; }
        public string ChoiceWidth { get; set; }
        public string ChoiceHeight { get; set; }
        public string CardColor { get; set; }
        public string ChoiceColor { get; set; }
        public bool StackCards { get; set; }
        public string DisplayOrder { get; set; }
        public QuestionRandomizationModel Randomization { get; set; }
        public EliminateIfModel EliminateIf { get; set; }
        public bool HideBackButton { get; set; }
        public bool UseS2 { get; set; }
    }

    /// <summary>
    /// Carousel settings: separate elimination rules for choices and for statements, plus
    /// navigation options; the context parameter is not read, and no back-button or UseS2 value is
    /// kept.
    /// </summary>
    public class CarrouselQuestionAdvanceModel
    {
        public CarrouselQuestionAdvanceModel(IQuestionnaireContext context, IQuestion question, string language)
        {
            ShortText = question.GetShortText(language);

            CustomErrorMessage = question.GetTranslatableSetting<string>(language, "CustomErrorMessage");
            ChoicesEliminateIf = new EliminateIfModel(question.GetSetting<string>("EliminateChoicesIfVariablesAnswered"),
                question.GetSetting<string>("EliminateChoicesIfVariablesNotAnswered"), question.GetSetting<string>("EliminationExcludedFields"));

            // The last three arguments repeat the keys read in the first three; if a row
            // elimination key is renamed, both places must change together or the model will bind
            // to a different key than it was loaded from.
            StatementEliminateIf = new EliminateIfModel(question.GetSetting<string>("EliminateRowsIfVariablesAnswered"),
                question.GetSetting<string>("EliminateRowsIfVariablesNotAnswered"), question.GetSetting<string>("RowEliminationExcludedFields"),
                Resources.Labels.StatementEliminationIfVariablesAnswered, Resources.Labels.StatementEliminationIfVariablesNotAnswered,
                Resources.Labels.ExcludeStatementsFromElimination, "EliminateRowsIfVariablesAnswered", "EliminateRowsIfVariablesNotAnswered",
                "RowEliminationExcludedFields");

            // The three booleans and three labels pair by position: loop, hide back arrow, advance
            // automatically; swapping an argument mislabels an option.
            Navigation = new NavigationModel(question.GetSetting<bool>("LoopVariable"), question.GetSetting<bool>("HideVariableBackArrow"),
                question.GetSetting<bool>("AutoAdvanceVariable"), Resources.Labels.Loop, Resources.Labels.HideBackArrow,
                Resources.Labels.AdvanceAutomatically);
        }

        public string ShortText { get; set; }
        public string CustomErrorMessage { get; set; }
        public EliminateIfModel ChoicesEliminateIf { get; set; }
        public EliminateIfModel StatementEliminateIf { get; set; }
        public NavigationModel Navigation { get; set; }
    }

    /// <summary>
    /// Ranking settings for two ranking types; the exact type name decides which extra settings are
    /// loaded.
    /// </summary>
    public class RankingAdvanceEditor
    {
        public RankingAdvanceEditor(IQuestionnaireContext context, IQuestion question, string language)
        {
            // Both flags come from exact, case-sensitive name matches; any other ranking type
            // leaves both false and skips both type-specific branches below.
            IsDragAndDrop = question.Type.Name == "DragDropRanking";
            IsNumeric = question.Type.Name == "NumericRanking";

            ShortText = question.GetShortText(language);
            CustomErrorMessage = question.GetTranslatableSetting<string>(language, "CustomErrorMessage");

            // WidthProperty and HeightProperty are fixed names, not settings read from the
            // question.
            WidthProperty = "ImageWidth";
            // A missing setting becomes an empty string so the Contains and Substring calls below
            // get a non-null value; the setting is read twice.
            WidthValue = question.GetSetting<string>("Width") == null ? "" : question.GetSetting<string>("Width").ToString();
            // Unit stripping: '%' removes one character, "px" removes two, anything else none,
            // with '%' tested first. Examples: "50%" gives "50", "120px" gives "120", "300" gives
            // "300", "" gives "". The test is Contains, so the count is chosen if the unit appears
            // anywhere, and that many characters are always cut from the end.
            var removeFromEnd = WidthValue.Contains('%') ? 1 : WidthValue.Contains("px") ? 2 : 0;
            WidthValueNoUnit = WidthValue.Substring(0, WidthValue.Length - removeFromEnd);

            HeightProperty = "ImageHeight";
            HeightValue = question.GetSetting<string>("Height") == null ? "" : question.GetSetting<string>("Height").ToString();
            // Same stripping for height, reusing removeFromEnd, so it must be reassigned here
            // before the Substring call.
            removeFromEnd = HeightValue.Contains('%') ? 1 : HeightValue.Contains("px") ? 2 : 0;
            HeightValueNoUnit = HeightValue.Substring(0, HeightValue.Length - removeFromEnd);

            // List colors are loaded only for drag-and-drop, and the headers and label position
            // only for numeric ranking; for the other type these properties stay null.
            if (IsDragAndDrop)
            {
                ChoiceListColor = question.GetSetting<string>("ChoiceListColor");
                AnswerListColor = question.GetSetting<string>("AnswerListColor");
            }
            else if (IsNumeric)
            {
                AnswersHeader = question.GetTranslatableSetting<string>(language, "AnswersHeader");
                LabelsHeader = question.GetTranslatableSetting<string>(language, "LabelsHeader");
                LabelsPosition = question.GetSetting<string>("LabelsPosition");
            }

            // Shorter overload with false and no explicit label.
            Randomization = new QuestionRandomizationModel(question, false);
            EliminateIf = new EliminateIfModel(question.GetSetting<string>("EliminateChoicesIfVariablesAnswered"),
                question.GetSetting<string>("EliminateChoicesIfVariablesNotAnswered"), question.GetSetting<string>("EliminationExcludedFields"));
            HideBackButton = question.GetSetting<bool>("HideBackButton");

            UseS2 = context.UseS2;
        }

        public string ShortText { get; set; }
        public string CustomErrorMessage { get; set; }
        public string WidthProperty { get; set; }
        public string WidthValue { get; set; }
        public string WidthValueNoUnit { get; set; }
        public string HeightProperty { get; set; }
        public string HeightValue { get; set; }
        public string HeightValueNoUnit { get; set; }
        public string ChoiceListColor { get; set; }
        public string AnswerListColor { get; set; }
        public string LabelsHeader { get; set; }
        public string AnswersHeader { get; set; }
        public string LabelsPosition { get; set; }
        public QuestionRandomizationModel Randomization { get; set; }
        public EliminateIfModel EliminateIf { get; set; }
        public bool HideBackButton { get; set; }
        public bool IsDragAndDrop { get; set; }
        public bool IsNumeric { get; set; }
        public string AnswersColumnWidth { get; set; }
        public bool UseS2 { get; set; }
    }

    /// <summary>
    /// Drill-down settings; Size is kept as the raw stored string.
    /// </summary>
    public class DrillDownQuestionAdvanceModel
    {
        public DrillDownQuestionAdvanceModel(IQuestionnaireContext context, IQuestion question, string language)
        {
            ShortText = question.GetShortText(language);
            CustomErrorMessage = question.GetTranslatableSetting<string>(language, "CustomErrorMessage");
            HideBackButton = question.GetSetting<bool>("HideBackButton");
            UseS2 = context.UseS2;
            Size = question.GetSetting<string>("Size");
        }

        public string ShortText { get; set; }
        public string CustomErrorMessage { get; set; }
        public bool HideBackButton { get; set; }
        public bool UseS2 { get; set; }
        public string Size { get; set; }
    }

    /// <summary>
    /// Custom question settings; unlike the other models it takes no context, so it carries no
    /// UseS2 flag and no short text.
    /// </summary>
    public class CustomQuestionAdvanceModel
    {
        public CustomQuestionAdvanceModel(IQuestion question, string language)
        {
            CustomErrorMessage = question.GetTranslatableSetting<string>(language, "CustomErrorMessage");
            HideBackButton = question.GetSetting<bool>("HideBackButton");
        }

        public string CustomErrorMessage { get; set; }
        public bool HideBackButton { get; set; }
    }

    /// <summary>
    /// File upload settings, including MaxFileSizeMaxValue, the largest size the question's own
    /// MaxFileSize may be set to.
    /// </summary>
    public class FileUploadQuestionAdvanceModel
    {
        public FileUploadQuestionAdvanceModel(IQuestionnaireContext context, IQuestion question, string language)
        {
            CustomErrorMessage = question.GetTranslatableSetting<string>(language, "CustomErrorMessage");
            MaxFileSize = question.GetSetting<int>("MaxFileSize");
            AcceptedFileTypes = question.GetSetting<string>("AcceptedFileTypes");

            // The license counter may be null or unlimited; either case falls back to the
            // configured size alone.
            CounterValue maxFileSizeLicensedValue = DataContext.Current.License.GetMaxValue(LicenseCounterType.MaxUploadFileSize);
            // Application setting "FileUploadMaxSize", with 51200 used when it is not configured.
            int maxFileSizeConfigureValue = ((IConfiguration)ConfigManager.ApplicationConfig).GetInt("FileUploadMaxSize", 51200);
            // The licensed value is multiplied by 1024 before the comparison, so it is counted in
            // a unit 1024 times the configured one. Examples with config 51200: license 20 gives
            // min(51200, 20480) = 20480; license 100 gives min(51200, 102400) = 51200; null or
            // unlimited gives 51200.
            MaxFileSizeMaxValue = (maxFileSizeLicensedValue == null || maxFileSizeLicensedValue.IsUnlimited) ? maxFileSizeConfigureValue : Math.Min(maxFileSizeConfigureValue, maxFileSizeLicensedValue.Value * 1024);
            HideBackButton = question.GetSetting<bool>("HideBackButton");
            UseS2 = context.UseS2;
        }

        public string CustomErrorMessage { get; set; }
        public int MaxFileSize { get; set; }
        public string AcceptedFileTypes { get; set; }
        public int MaxFileSizeMaxValue { get; set; }
        public bool HideBackButton { get; set; }
        public bool UseS2 { get; set; }
    }

    /// <summary>
    /// Settings shared by several grid types; the question's type name decides which column keys
    /// are read and which optional groups are filled.
    /// </summary>
    public class GridQuestionAdvanceModel
    {
        public GridQuestionAdvanceModel(IQuestionnaireContext context, IQuestion question, string language)
        {
            CustomErrorMessage = question.GetTranslatableSetting<string>(language, "CustomErrorMessage");
            EnableAxisHighlighting = question.GetSetting<bool>("EnableAxisHighlighting");
            EnableAxisSelection = question.GetSetting<bool>("EnableAxisSelection");
            // The key is "RepeatHeader" (singular) while the property is RepeatHeaders.
            RepeatHeaders = question.GetSetting<int?>("RepeatHeader");
            RowEliminateIf = new EliminateIfModel(question.GetSetting<string>("RowEliminationIfVariablesAnswered"),
                question.GetSetting<string>("RowEliminationIfVariablesNotAnswered"), question.GetSetting<string>("RowEliminationExcluded"),
                Resources.Labels.RowEliminationIfVariablesAnswered, Resources.Labels.RowEliminationIfVariablesNotAnswered, Resources.Labels.ExcludeRowsFromElimination,
                "RowEliminationIfVariablesAnswered", "RowEliminationIfVariablesNotAnswered", "RowEliminationExcluded");
            // Row randomization is given its own key names for pattern, synchronized question id,
            // group count and group pattern, keeping it apart from column randomization.
            RowRandomization = new QuestionRandomizationModel(question, Resources.Labels.RowRandomization, "RowRandomizationPattern", "RowRandomizationSyncQuestionId",
                "RowRandomizationGroupCount", "RowRandomizationGroupPattern", false);

            // Exact type-name checks; "RunningTotal" maps to IsTotalGrid, and a name matching none
            // of these leaves all four false and takes the column-key branch below.
            IsChoiceGrid = question.Type.Name == "ChoiceGrid";
            IsImageChoiceGrid = question.Type.Name == "ImageChoiceGrid";
            IsNetPromoter = question.Type.Name == "NetPromoter";
            IsTotalGrid = question.Type.Name == "RunningTotal";

            // Choice, image choice and net promoter grids keep their column randomization and
            // elimination under the choice keys (RandomizationPattern, EliminateChoices...); other
            // grids use keys prefixed with Column. InverseRendering is read only on this path and
            // stays false otherwise.
            if (IsChoiceGrid || IsImageChoiceGrid || IsNetPromoter)
            {
                InverseRendering = question.GetSetting<bool>("InverseRendering");
                ColumnRandomization = new QuestionRandomizationModel(question, Resources.Labels.ColumnRandomization, "RandomizationPattern", "RandomizationSynchronizedQuestionId",
                    "RandomizationGroupCount", "RandomizationGroupPattern", false);
                ColumnEliminateIf = new EliminateIfModel(question.GetSetting<string>("EliminateChoicesIfVariablesAnswered"),
                    question.GetSetting<string>("EliminateChoicesIfVariablesNotAnswered"), question.GetSetting<string>("EliminationExcludedFields"),
                    Resources.Labels.ColumnEliminationIfVariablesAnswered, Resources.Labels.ColumnEliminationIfVariablesNotAnswered,
                    Resources.Labels.ExcludeColumnsFromElimination, "EliminateChoicesIfVariablesAnswered", "EliminateChoicesIfVariablesNotAnswered",
                    "EliminationExcludedFields");
            }
            else
            {
                ColumnRandomization = new QuestionRandomizationModel(question, Resources.Labels.ColumnRandomization, "ColumnRandomizationPattern",
                    "ColumnRandomizationSyncQuestionId", "ColumnRandomizationGroupCount", "ColumnRandomizationGroupPattern", false);
                ColumnEliminateIf = new EliminateIfModel(question.GetSetting<string>("ColumnEliminationIfVariablesAnswered"),
                    question.GetSetting<string>("ColumnEliminationIfVariablesNotAnswered"), question.GetSetting<string>("ColumnEliminationExcluded"),
                    Resources.Labels.ColumnEliminationIfVariablesAnswered, Resources.Labels.ColumnEliminationIfVariablesNotAnswered,
                    Resources.Labels.ExcludeColumnsFromElimination, "ColumnEliminationIfVariablesAnswered",
                    "ColumnEliminationIfVariablesNotAnswered", "ColumnEliminationExcluded");
            }

            // Reset options are loaded only for running-total grids, and ShowResetOptions is set
            // true only here.
            if (IsTotalGrid)
            {
                DisplayResetButton = question.GetSetting<bool>("DisplayResetButton");
                ResetButtonText = question.GetTranslatableSetting<string>(language, "ResetButtonText");
                ShowResetOptions = true;
            }

            // Image size properties are filled only for image choice grids and stay null for the
            // rest.
            if (IsImageChoiceGrid)
            {
                WidthProperty = "ImageWidth";
                WidthValue = question.GetSetting<string>("ImageWidth");
                HeightProperty = "ImageHeight";
                HeightValue = question.GetSetting<string>("ImageHeight");
                // A null int? turns into an empty string through ToString, so ZoomHover is ""
                // rather than null when no zoom is stored.
                ZoomHover = question.GetSetting<int?>("OnHoverZoom").ToString();
            }

            // These widths and switches are read for every grid type, after the type-specific
            // branches.
            DefaultColumnsWidth = question.GetSetting<string>("DefaultColumnsWidth");
            FirstColumnWidth = question.GetSetting<string>("FirstColumnWidth");
            HideBackButton = question.GetSetting<bool>("HideBackButton");
            DisableAutoCollapse = question.GetSetting<bool>("DisableAutoCollapse");
            UseS2 = context.UseS2;
        }

        public string CustomErrorMessage { get; set; }
        public bool EnableAxisHighlighting { get; set; }
        public bool EnableAxisSelection { get; set; }
        public int? RepeatHeaders { get; set; }
        public EliminateIfModel RowEliminateIf { get; set; }
        public EliminateIfModel ColumnEliminateIf { get; set; }
        public bool InverseRendering { get; set; }
        public QuestionRandomizationModel ColumnRandomization { get; set; }
        public QuestionRandomizationModel RowRandomization { get; set; }
        public string DefaultColumnsWidth { get; set; }
        public string FirstColumnWidth { get; set; }
        public string WidthProperty { get; set; }
        public string WidthValue { get; set; }
        public string HeightProperty { get; set; }
        public string HeightValue { get; set; }
        public string ZoomHover { get; set; }
        public bool IsChoiceGrid { get; set; }
        public bool IsImageChoiceGrid { get; set; }
        public bool IsNetPromoter { get; set; }
        public bool IsTotalGrid { get; set; }
        public bool HideBackButton { get; set; }
        public bool ShowResetOptions { get; set; }
        public bool DisplayResetButton { get; set; }
        public string ResetButtonText { get; set; }
        public bool DisableAutoCollapse { get; set; }
        public bool UseS2 { get; set; }
    }

    /// <summary>
    /// Star rating settings built on a GridWrapper: width, image URLs and error message come from
    /// the grid's first column, the remaining values from the question itself.
    /// </summary>
    public class StarRatingQuestionAdvanceModel
    {
        public StarRatingQuestionAdvanceModel(IQuestionnaireContext context, IQuestion question, string language)
        {
            var grid = new GridWrapper(context, question, language);
            var column = grid.Columns.FirstOrDefault();

            WidthProperty = "Width";
            WidthValue = column.GetColumnSettingValue<string>("Width");
            // Each image URL is HTML-encoded once, with numeric rather than named entities
            // (false), before being stored; encoding it again in a view would double-encode it.
            ImageUrl = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(column.GetColumnTranslatableSettingValue<string>("ImageUrl"), false);
            SelectedImageUrl = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(column.GetColumnTranslatableSettingValue<string>("SelectedImageUrl"), false);
            HighlightedImageUrl = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(column.GetColumnTranslatableSettingValue<string>("HighlightedImageUrl"), false);
            ClearRatingUrl = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(column.GetColumnTranslatableSettingValue<string>("ClearRatingUrl"), false);
            ClearRatingHoverImageUrl = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(column.GetColumnTranslatableSettingValue<string>("ClearRatingHoverImageUrl"), false);
            // The error message comes from the column rather than the question and, unlike the
            // URLs, is not encoded here.
            CustomErrorMessage = column.GetColumnTranslatableSettingValue<string>("CustomErrorMessage");

            EnableAxisHighlighting = question.GetSetting<bool>("EnableAxisHighlighting");
            EnableAxisSelection = question.GetSetting<bool>("EnableAxisSelection");
            RepeatHeaders = question.GetSetting<int?>("RepeatHeader");
            // Uses the same row elimination keys and labels as GridQuestionAdvanceModel, so both
            // models read the same stored values.
            RowEliminateIf = new EliminateIfModel(question.GetSetting<string>("RowEliminationIfVariablesAnswered"),
                question.GetSetting<string>("RowEliminationIfVariablesNotAnswered"), question.GetSetting<string>("RowEliminationExcluded"),
                Resources.Labels.RowEliminationIfVariablesAnswered, Resources.Labels.RowEliminationIfVariablesNotAnswered, Resources.Labels.ExcludeRowsFromElimination,
                "RowEliminationIfVariablesAnswered", "RowEliminationIfVariablesNotAnswered", "RowEliminationExcluded");

            HideBackButton = question.GetSetting<bool>("HideBackButton");
            UseS2 = context.UseS2;
        }

        public string WidthProperty { get; set; }
        public string WidthValue { get; set; }

        public string ImageUrl { get; set; }

        public string SelectedImageUrl { get; set; }

        public string HighlightedImageUrl { get; set; }
        public string ClearRatingUrl { get; set; }
        public string ClearRatingHoverImageUrl { get; set; }
        public string CustomErrorMessage { get; set; }
        public bool EnableAxisHighlighting { get; set; }
        public bool EnableAxisSelection { get; set; }
        public int? RepeatHeaders { get; set; }
        public EliminateIfModel RowEliminateIf { get; set; }
        public bool HideBackButton { get; set; }
        public bool UseS2 { get; set; }
    }

    /// <summary>
    /// Auto-complete settings, with choice elimination and choice randomization sub-models like the
    /// ranking model.
    /// </summary>
    public class AutoCompleteQuestionAdvanceModel
    {
        public AutoCompleteQuestionAdvanceModel(IQuestionnaireContext context, IQuestion question, string language)
        {
            ShortText = question.GetShortText(language);
            Width = question.GetSetting<string>("Width");
            Size = question.GetSetting<string>("Size");
            InvalidAsOpenEnd = question.GetSetting<bool>("InvalidAsOpenEnd");
            OpenEndAnswerCode = question.GetSetting<string>("OpenEndAnswerCode");
            // Read directly as the AutoCompleteSearchOption enum rather than as a string.
            SearchOption = question.GetSetting<AutoCompleteSearchOption>("SearchOption");
            ShowDropDown = question.GetSetting<bool>("ShowDropDown");
            // MinSearchLength and MaxResults are kept as raw strings; no parsing or range check
            // happens here.
            MinSearchLength = question.GetSetting<string>("MinSearchLength");
            MaxResults = question.GetSetting<string>("MaxResults");
            CustomErrorMessage = question.GetTranslatableSetting<string>(language, "CustomErrorMessage");
            EliminateIf = new EliminateIfModel(question.GetSetting<string>("EliminateChoicesIfVariablesAnswered"),
                question.GetSetting<string>("EliminateChoicesIfVariablesNotAnswered"), question.GetSetting<string>("EliminationExcludedFields"));
            Randomization = new QuestionRandomizationModel(question, false);
            HideBackButton = question.GetSetting<bool>("HideBackButton");
            UseS2 = context.UseS2;
        }

        public string ShortText { get; set; }
        public string Width { get; set; }
        public string Size { get; set; }
        public bool InvalidAsOpenEnd { get; set; }
        public string OpenEndAnswerCode { get; set; }
        public AutoCompleteSearchOption SearchOption { get; set; }
        public bool ShowDropDown { get; set; }
        public string MinSearchLength { get; set; }
        public string MaxResults { get; set; }
        public string CustomErrorMessage { get; set; }
        public EliminateIfModel EliminateIf { get; set; }
        public QuestionRandomizationModel Randomization { get; set; }
        public bool HideBackButton { get; set; }
        public bool UseS2 { get; set; }
    }
}
