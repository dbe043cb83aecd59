/*
 * Declares a survey theme: visibility flags, positions and button styles for page elements, HEAD,
 * custom CSS and JavaScript strings, per-element name-value properties, and localized texts. Many
 * elements are described twice: once as an enum property and once as a nullable byte whose name
 * ends in Type, for example BackButtonDisplayPosition with BackButtonDisplayPositionType, or
 * BackButton with BackButtonType. Texts are read per language by default-text id, by item number
 * or by name, and written through SetThemeText. A theme can also be turned into a library theme or
 * filled from another theme.
 */
namespace Evsano.API.Entities
{
    using System.Collections.Generic;
    using Evsano.API.Enums;

    /// <summary>
    /// Also IVersionable, so a theme carries creation and last-modification audit fields.
    /// </summary>
    public interface ITheme : IEntity, IVersionable
    {
        int? ThemeCategoryId { get; set; }
        string Name { get; set; }
        bool PageHeaderVisible { get; set; }
        bool PageFooterVisible { get; set; }
        bool PageTitleVisible { get; set; }
        bool ProgressBarVisible { get; set; }
        ThemeElementDisplayPosition ProgressBarLocation { get; set; }
        /// <summary>
        /// Nullable byte twin of ProgressBarLocation; the same enum-plus-byte pairing repeats for
        /// the buttons, the language selector and the shortcut location below.
        /// </summary>
        byte? ProgressBarLocationType { get; set; }
        bool ProgressBarShowPercentage { get; set; }
        bool ProgressBarShowLabel { get; set; }
        bool QuestionNameVisible { get; set; }
        bool QuestionLabelVisible { get; set; }
        bool BackButtonVisible { get; set; }
        ThemeElementDisplayPosition BackButtonDisplayPosition { get; set; }
        byte? BackButtonDisplayPositionType { get; set; }
        ThemeButtonType BackButton { get; set; }
        byte? BackButtonType { get; set; }
        bool NextButtonVisible { get; set; }
        ThemeElementDisplayPosition NextButtonDisplayPosition { get; set; }
        byte? NextButtonDisplayPositionType { get; set; }
        ThemeButtonType NextButton { get; set; }
        byte? NextButtonType { get; set; }
        bool QuitButtonVisible { get; set; }
        ThemeElementDisplayPosition QuitButtonDisplayPosition { get; set; }
        byte? QuitButtonDisplayPositionType { get; set; }
        ThemeButtonType QuitButton { get; set; }
        byte? QuitButtonType { get; set; }
        /// <summary>
        /// These two bytes pair with the RadioButton and CheckBoxButton enum properties that follow
        /// them, in the same order.
        /// </summary>
        byte? RadioButtonType { get; set; }
        byte? CheckBoxButtonType { get; set; }
        ThemeButtonType RadioButton { get; set; }
        ThemeButtonType CheckBoxButton { get; set; }
        bool SurveyShortcutVisible { get; set; }
        /// <summary>
        /// The name is spelled SurveyShorcutsLocation; its byte twin is SurveyShortcutLocationType.
        /// </summary>
        ThemeElementLocation SurveyShorcutsLocation { get; set; }
        byte? SurveyShortcutLocationType { get; set; }
        bool QuestionBgSameAsBlock { get; set; }
        bool QuestionBlockBgSameAsPage { get; set; }
        string HEAD { get; set; }
        string CustomCSS { get; set; }
        string CustomJavascript { get; set; }
        bool LanguageSelectorVisible { get; set; }
        ThemeElementDisplayPosition LanguageSelectorLocation { get; set; }
        byte? LanguageSelectorLocationType { get; set; }
        bool LanguageSelectorShowLabel { get; set; }
        ThemeLanguageSelectorType LanguageSelector { get; set; }
        byte? LanguageSelectorType { get; set; }
        bool MobileUseStandardButtons { get; set; }
        bool CenterQuestions { get; set; }
        bool ClearButtonVisible { get; set; }
        ThemeElementDisplayPosition ClearButtonDisplayPosition { get; set; }
        byte? ClearButtonDisplayPositionType { get; set; }
        ThemeButtonType ClearButton { get; set; }
        byte? ClearButtonType { get; set; }
        /// <summary>
        /// Unlike ClearButton, QuestionClearButton has no visibility flag, position or byte twin.
        /// </summary>
        ThemeButtonType QuestionClearButton { get; set; }
        bool TerminateButtonVisible { get; set; }
        ThemeElementDisplayPosition TerminateButtonDisplayPosition { get; set; }
        byte? TerminateButtonDisplayPositionType { get; set; }
        ThemeButtonType TerminateButton { get; set; }
        byte? TerminateButtonType { get; set; }
        bool TooltipsVisible { get; set; }
        bool UsePageHeaderMobile { get; set; }
        bool UsePageFooterMobile { get; set; }
        bool PrintResponsesButtonVisible { get; set; }
        ThemeElementLocation PrintResponsesButtonLocation { get; set; }
        byte? PrintResponsesButtonLocationType { get; set; }
        string SettingsJSON { get; set; }
        bool EnableBacklink { get; set; }
        IThemeCategory ThemeCategory { get; set; }
        /// <summary>
        /// Keyed by element type and name; IThemeElementProperty stores the element type as a raw
        /// byte.
        /// </summary>
        IThemeElementProperty SetElementProperty(ThemeElementType _elementType, string _name, string _value);
        IEnumerable<IThemeElementProperty> ThemeElementProperties { get; set; }
        ILocalizableTextEnumerable<IThemeText> ThemeTexts { get; set; }
        IQuestionnaireVersion Questionnaire { get; set; }

        ILocalizableText GetThemeText(int themeDefaultTextId, string language);
        /// <summary>
        /// useS2 defaults to false; IThemeDefaultText carries a UseS2 flag of the same name.
        /// </summary>
        ILocalizableText GetThemeTextByItem(int themeTextItem, string language, bool useS2 = false);
        ILocalizableText GetThemeTextByName(string name, string language, bool useS2 = false);
        /// <summary>
        /// Two overloads: one takes the default-text object, the other only its id.
        /// </summary>
        ILocalizableText SetThemeText(IThemeDefaultText defaultText, string language, string text);
        ILocalizableText SetThemeText(int _themeDefaultTextId, string _language, string _text);
        void DeleteElementProperty(IThemeElementProperty _property);
        ILibraryTheme ToLibraryTheme();
        /// <summary>
        /// Takes the questionnaire's languages as well as a single language.
        /// </summary>
        void CopyFromTheme(ITheme theme, System.Collections.Generic.IEnumerable<IQuestionnaireLanguage> questionnaireLanguages, string language);

        bool IsModule { get; set; }
        ThemeButtonType NavigationBarTopType { get; set; }
        ThemeButtonType NavigationBarBottomType { get; set; }
        bool NavigationBarTopVisible { get; set; }
        bool NavigationBarBottomVisible { get; set; }
        bool CustomInput { get; set; }
        /// <summary>
        /// The only property in this interface without a setter.
        /// </summary>
        bool IsDefault { get; }

    }
}
