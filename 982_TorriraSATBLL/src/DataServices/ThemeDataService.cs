/*
 * Turns a questionnaire's themes into a flat four-column DataTable of theme name, element, field
 * and value, and reads such a table back into theme objects. On export, the default theme is
 * written under the name "Default" and each block with its own theme under "Block_{name}". The
 * per-theme tables are merged on their three-column primary key, and the questionnaire's language
 * picks which theme texts are written. On import, rows are grouped by that theme name, or all sent
 * to one theme, and the target theme is reset first. Each row then goes to a scalar-property,
 * element-property or theme-text handler, and the one-count ThemeDataServiceResult values are
 * combined into one total. Both directions share the context given at construction, and export
 * also reads the Excel flag that decides whether long values are cut.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.Utilities;
using Resources;

namespace Torrira.SAT.BLL.DataServices
{
    /// <summary>
    /// Stateless apart from the context and Excel flag set in the constructor, so one instance can
    /// run several exports or imports against the same questionnaire context.
    /// </summary>
    public class ThemeDataService
    {
        #region Fields
        /// <summary>
        /// Name of the first export column; the theme-name filtering in Import(DataTable) writes
        /// the column name "Theme" as a literal rather than reading this field.
        /// </summary>
        public static string ThemeColumnName = "Theme";
        /// <summary>
        /// An empty string in this column marks a theme-level property, the value "ThemeText" marks
        /// a theme text, and any other value is parsed as a ThemeElementType name.
        /// </summary>
        public static string ThemeElementColumnName = "ThemeElement";
        public static string FieldColumnName = "Field";
        public static string ValueColumnName = "Value";
        /// <summary>
        /// Import compares against this trimmed and ignoring case, so "themetext" or " ThemeText "
        /// also select the theme-text path; export writes the literal "ThemeText".
        /// </summary>
        public static string ThemeTextElementType = "ThemeText";
        /// <summary>
        /// Supplies the questionnaire version, theme repository, default-text list and user id; it
        /// may be null, which only the parameterless Export and Import(DataTable) handle.
        /// </summary>
        private IQuestionnaireContext context;

        ///<summary>The maximum number of characters that can be stored in a single cell of Microsoft Excel</summary>
        public const Int32 MAX_CELL_CONTENT = 32000;

        /// <summary>
        /// When true, AddRow cuts every exported value to MAX_CELL_CONTENT characters; import
        /// ignores it.
        /// </summary>
        private Boolean forExcel;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// A null context is accepted here; Export() then returns an empty table, while the private
        /// Import throws InvalidOperationException.
        /// </summary>
        public ThemeDataService(IQuestionnaireContext context, Boolean forExcel = false)
        {
            this.context = context;
            this.forExcel = forExcel;
        }
        #endregion Constructors

        /// <summary>
        /// Retrieves a questionnaire's default language
        /// </summary>
        /// <param name="theme">Theme instance used for getting translated texts</param>
        /// <returns>The default language if it exists, otherwise the questionnaire's first language</returns>
        private string GetQuestionnaireLanguage(ITheme theme = null)
        {
            // Null until a survey option supplies a default; it stays null if there is neither a
            // survey option nor any questionnaire language.
            string language = null;

            if (context.QuestionnaireVersion.SurveyOption != null)
            {
                language = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
            }

            // Falls back when there is no default, or when a theme is given that has no text in
            // the default language. Example: default "fr", theme texts only in "en", languages
            // [de, fr] gives "de", the first language, whether or not the theme has texts in it.
            if (language == null || (theme != null && theme.ThemeTexts.FirstOrDefault(x => x.Language == language) == null))
            {
                // With no questionnaire languages the earlier value is kept, so the result can be
                // null, or the default language even when the theme has no text in it.
                if (context.QuestionnaireVersion.Languages.Count() > 0)
                {
                    language = context.QuestionnaireVersion.Languages.First().Language;
                }
            }

            return language;
        }

        #region Export
        #region Theme
        public DataTable Export()
        {
            // A null context or version goes to the overload's else branch, which returns the
            // empty four-column table.
            IQuestionnaireVersion questionnaireVersion = this.context == null ? null : this.context.QuestionnaireVersion;
            
            return this.Export(questionnaireVersion);
        }

        public DataTable Export(IQuestionnaireVersion questionnaireVersion)
        {
            DataTable result = null;

            if (questionnaireVersion != null)
            {
                // A null default theme still gives a table with the columns and primary key, so
                // the block merges below have a schema to merge into.
                result = this.Export(questionnaireVersion.Theme, "Default");

                // Blocks that use the default theme are skipped, since their settings are already
                // covered by the "Default" rows.
                IEnumerable<IBlock> blocks = questionnaireVersion.Blocks.Where(b => !b.UseDefaultTheme && b.Theme != null);

                foreach(IBlock block in blocks)
                {
                    // Merge matches rows on the three-column primary key. Two blocks with the same
                    // Name both produce "Block_{Name}", so their matching rows are updated in
                    // place rather than added twice.
                    result.Merge(this.Export(block.Theme, string.Format("Block_{0}", block.Name)));
                }
            }
            else
            {
                // With no questionnaire version there is nothing to export, and the caller still
                // gets the column layout with zero rows.
                result = this.Export(null, string.Empty);
            }

            return result;
        }

        /// <summary>
        /// Builds one theme's rows. Non-S2 questionnaires get one row per scalar setting plus
        /// element properties, S2 questionnaires get only SettingsJSON, and both get theme texts in
        /// the questionnaire language.
        /// </summary>
        public DataTable Export(ITheme theme, string themeName = "Default")
        {
            DataTable result = new DataTable();
            result.Columns.Add(ThemeColumnName, typeof(String));
            result.Columns.Add(ThemeElementColumnName, typeof(String));
            result.Columns.Add(FieldColumnName, typeof(String));
            result.Columns.Add(ValueColumnName, typeof(String));

            // The key (Theme, ThemeElement, Field) means adding the same triple twice in one table
            // throws ConstraintException, for example two element properties with the same element
            // type and name.
            result.PrimaryKey = new DataColumn[] { result.Columns[0], result.Columns[1], result.Columns[2] };

            if (theme != null)
            {
                // The S2 flag is read from the context, so a non-null theme needs a non-null
                // context even though this overload takes the theme directly.
                if (!this.context.Questionnaire.UseS2)
                {
                    // The position row is written only when the stored type is set; the value
                    // written is the companion BackButtonDisplayPosition property, turned to text
                    // by AddRow.
                    if (theme.BackButtonDisplayPositionType != null)
                    {
                        this.AddRow(result, themeName, string.Empty, "BackButtonDisplayPositionType", theme.BackButtonDisplayPosition);
                    }

                    // Button types always produce a row: a null type is exported as
                    // ThemeButtonType.Standard, whose name ExtractButtonTypeValue parses back on
                    // import.
                    if (theme.BackButtonType != null)
                    {
                        this.AddRow(result, themeName, string.Empty, "BackButtonType", theme.BackButton);
                    }
                    else
                    {
                        this.AddRow(result, themeName, string.Empty, "BackButtonType", ThemeButtonType.Standard);
                    }

                    // Boolean values go through ToString as "True" or "False", which Boolean.Parse
                    // accepts on import; a null value produces no row because AddRow skips it.
                    this.AddRow(result, themeName, string.Empty, "BackButtonVisible", theme.BackButtonVisible);

                    if (theme.CheckBoxButtonType != null)
                    {
                        this.AddRow(result, themeName, string.Empty, "CheckBoxButtonType", theme.CheckBoxButton);
                    }
                    else
                    {
                        this.AddRow(result, themeName, string.Empty, "CheckBoxButtonType", ThemeButtonType.Standard);
                    }

                    // Free-text fields such as CSS, scripts and HEAD are the ones most likely to
                    // exceed the Excel cell limit checked in AddRow.
                    this.AddRow(result, themeName, string.Empty, "CustomCSS", theme.CustomCSS);
                    this.AddRow(result, themeName, string.Empty, "CustomJavascript", theme.CustomJavascript);
                    this.AddRow(result, themeName, string.Empty, "EnableBacklink", theme.EnableBacklink);
                    this.AddRow(result, themeName, string.Empty, "HEAD", theme.HEAD);

                    // Location and selector types follow the display-position pattern: no row when
                    // the stored type is null, and no fallback value.
                    if (theme.LanguageSelectorLocationType != null)
                    {
                        this.AddRow(result, themeName, string.Empty, "LanguageSelectorLocationType", theme.LanguageSelectorLocation);
                    }

                    this.AddRow(result, themeName, string.Empty, "LanguageSelectorShowLabel", theme.LanguageSelectorShowLabel);
                    this.AddRow(result, themeName, string.Empty, "LanguageSelectorVisible", theme.LanguageSelectorVisible);

                    if (theme.LanguageSelectorType != null)
                    {
                        this.AddRow(result, themeName, string.Empty, "LanguageSelectorType", theme.LanguageSelector);
                    }

                    this.AddRow(result, themeName, string.Empty, "Name", theme.Name);

                    if (theme.NextButtonDisplayPositionType != null)
                    {
                        this.AddRow(result, themeName, string.Empty, "NextButtonDisplayPositionType", theme.NextButtonDisplayPosition);
                    }

                    if (theme.NextButtonType != null)
                    {
                        this.AddRow(result, themeName, string.Empty, "NextButtonType", theme.NextButton);
                    }
                    else
                    {
                        this.AddRow(result, themeName, string.Empty, "NextButtonType", ThemeButtonType.Standard);
                    }

                    this.AddRow(result, themeName, string.Empty, "NextButtonVisible", theme.NextButtonVisible);
                    this.AddRow(result, themeName, string.Empty, "PageFooterVisible", theme.PageFooterVisible);
                    this.AddRow(result, themeName, string.Empty, "PageHeaderVisible", theme.PageHeaderVisible);
                    this.AddRow(result, themeName, string.Empty, "PageTitleVisible", theme.PageTitleVisible);

                    if (theme.ProgressBarLocationType != null)
                    {
                        this.AddRow(result, themeName, string.Empty, "ProgressBarLocationType", theme.ProgressBarLocation);
                    }

                    this.AddRow(result, themeName, string.Empty, "ProgressBarShowLabel", theme.ProgressBarShowLabel);
                    this.AddRow(result, themeName, string.Empty, "ProgressBarShowPercentage", theme.ProgressBarShowPercentage);
                    this.AddRow(result, themeName, string.Empty, "ProgressBarVisible", theme.ProgressBarVisible);
                    this.AddRow(result, themeName, string.Empty, "QuestionBgSameAsBlock", theme.QuestionBgSameAsBlock);
                    this.AddRow(result, themeName, string.Empty, "QuestionBlockBgSameAsPage", theme.QuestionBlockBgSameAsPage);
                    this.AddRow(result, themeName, string.Empty, "QuestionLabelVisible", theme.QuestionLabelVisible);
                    this.AddRow(result, themeName, string.Empty, "QuestionNameVisible", theme.QuestionNameVisible);

                    if (theme.QuitButtonDisplayPositionType != null)
                    {
                        this.AddRow(result, themeName, string.Empty, "QuitButtonDisplayPositionType", theme.QuitButtonDisplayPosition);
                    }

                    if (theme.QuitButtonType != null)
                    {
                        this.AddRow(result, themeName, string.Empty, "QuitButtonType", theme.QuitButton);
                    }
                    else
                    {
                        this.AddRow(result, themeName, string.Empty, "QuitButtonType", ThemeButtonType.Standard);
                    }

                    this.AddRow(result, themeName, string.Empty, "QuitButtonVisible", theme.QuitButtonVisible);

                    if (theme.RadioButtonType != null)
                    {
                        this.AddRow(result, themeName, string.Empty, "RadioButtonType", theme.RadioButton);
                    }
                    else
                    {
                        this.AddRow(result, themeName, string.Empty, "RadioButtonType", ThemeButtonType.Standard);
                    }

                    // SurveyShorcutsLocation is the companion property whose text is exported; on
                    // import this field is parsed as a ThemeElementLocation.
                    if (theme.SurveyShortcutLocationType != null)
                    {
                        this.AddRow(result, themeName, string.Empty, "SurveyShortcutLocationType", theme.SurveyShorcutsLocation);
                    }

                    this.AddRow(result, themeName, string.Empty, "SurveyShortcutVisible", theme.SurveyShortcutVisible);
                    this.AddRow(result, themeName, string.Empty, "MobileUseStandardButtons", theme.MobileUseStandardButtons);
                    this.AddRow(result, themeName, string.Empty, "CenterQuestions", theme.CenterQuestions);
                    this.AddRow(result, themeName, string.Empty, "TooltipsVisible", theme.TooltipsVisible);
                    this.AddRow(result, themeName, string.Empty, "UsePageHeaderMobile", theme.UsePageHeaderMobile);
                    this.AddRow(result, themeName, string.Empty, "UsePageFooterMobile", theme.UsePageFooterMobile);

                    if (theme.PrintResponsesButtonLocationType != null)
                    {
                        this.AddRow(result, themeName, string.Empty, "PrintResponsesButtonLocationType", theme.PrintResponsesButtonLocation);
                    }

                    this.AddRow(result, themeName, string.Empty, "PrintResponsesButtonVisible", theme.PrintResponsesButtonVisible);

                    // Element rows are sorted by the enum name that goes in the ThemeElement
                    // column; ImportRow turns that name back into ThemeElementType with
                    // Enum.TryParse.
                    foreach (IThemeElementProperty property in theme.ThemeElementProperties.OrderBy(x => ((ThemeElementType)x.ThemeElementType).ToString()))
                    {
                        this.AddRow(result, themeName, ((ThemeElementType)property.ThemeElementType).ToString(), property.Name, property.Value);
                    }
                }
                else
                {
                    // S2 themes keep their settings in one JSON string, so only that row is
                    // written before the shared theme-text step.
                    this.AddRow(result, themeName, string.Empty, "SettingsJSON", theme.SettingsJSON);
                }

                // Passing the theme lets the language fall back to the first questionnaire
                // language when the theme has no text in the default one.
                string language = this.GetQuestionnaireLanguage(theme);

                IEnumerable<IThemeDefaultText> themeDefaultTexts = this.context.ThemeDefaultTexts.GetAll();

                // The resource set is loaded for the chosen culture, with parent cultures tried; a
                // null language or unknown culture name makes the CultureInfo constructor throw.
                var resource = global::Resources.Types.ResourceManager.GetResourceSet(new CultureInfo(language, false), true, true);

                foreach (var themeDefaultText in themeDefaultTexts)
                {
                    // A stored text must match both the chosen language and the default text's id;
                    // texts in other languages are not exported.
                    IThemeText themeText = theme.ThemeTexts.FirstOrDefault(t => t.Language == language && t.ThemeDefaultTextId == themeDefaultText.Id);

                    string text = null;

                    if (themeText != null)
                    {
                        text = themeText.Text;
                    }
                    else if (themeDefaultText.TypeEnum != ThemeDefaultTextType.Image)
                    {
                        text = resource.GetString("TranslateTheme_" + themeDefaultText.Name + "Text");
                    }

                    if (text != null)
                    {
                        this.AddRow(result, themeName, "ThemeText", themeDefaultText.Name, text);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Adds one row, or nothing when the element is null, the property name is null or empty,
        /// or the value is null. An empty element string is allowed and marks a theme-level
        /// property.
        /// </summary>
        private void AddRow(DataTable table, string themeName, string themeElement, string property, object value)
        {
            string sValue = value == null ? null : value.ToString();

            if (themeElement != null && !string.IsNullOrEmpty(property) && sValue != null)
            {
                if (this.forExcel && sValue.Length > MAX_CELL_CONTENT)
                {
                    // Only in Excel mode: a 40000-character CSS value keeps its first 32000
                    // characters and the rest is dropped from the export.
                    sValue = sValue.Substring(0, Math.Min(sValue.Length, MAX_CELL_CONTENT));
                }

                // A null theme name is stored as an empty string so the primary-key column never
                // holds null.
                table.Rows.Add(new object[] { themeName ?? string.Empty, themeElement, property, sValue });
            }
        }
        #endregion Theme
        #endregion Export

        #region Import
        /// <summary>
        /// Initializes the given <see cref="Evsano.API.Entities.ITheme"/> object with default
        /// values.
        /// </summary>
        /// <param name="theme">The given <see cref="Evsano.API.Entities.ITheme"/> object.</param>
        /// <param name="language">Language</param>
        private void InitializeThemeWithDefaultValues(ITheme theme, string language)
        {
            // A freshly created theme named like the target serves as the source of default
            // settings; each scalar setting below is copied from it into the existing theme.
            ITheme defaultTheme = this.context.Themes.CreateTheme(theme.Name, this.context.UserId);

            theme.BackButtonDisplayPositionType = defaultTheme.BackButtonDisplayPositionType;
            theme.BackButtonType = defaultTheme.BackButtonType;
            theme.BackButtonVisible = defaultTheme.BackButtonVisible;
            theme.CheckBoxButtonType = defaultTheme.CheckBoxButtonType;
            theme.CustomCSS = defaultTheme.CustomCSS;
            theme.CustomJavascript = defaultTheme.CustomJavascript;
            theme.HEAD = defaultTheme.HEAD;
            theme.LanguageSelectorLocationType = defaultTheme.LanguageSelectorLocationType;
            theme.LanguageSelectorShowLabel = defaultTheme.LanguageSelectorShowLabel;
            theme.LanguageSelectorVisible = defaultTheme.LanguageSelectorVisible;
            theme.LanguageSelectorType = defaultTheme.LanguageSelectorType;
            theme.Name = defaultTheme.Name;
            theme.NextButtonDisplayPositionType = defaultTheme.NextButtonDisplayPositionType;
            theme.NextButtonType = defaultTheme.NextButtonType;
            theme.NextButtonVisible = defaultTheme.NextButtonVisible;
            theme.PageFooterVisible = defaultTheme.PageFooterVisible;
            theme.PageHeaderVisible = defaultTheme.PageHeaderVisible;
            theme.PageTitleVisible = defaultTheme.PageTitleVisible;
            theme.ProgressBarLocationType = defaultTheme.ProgressBarLocationType;
            theme.ProgressBarShowLabel = defaultTheme.ProgressBarShowLabel;
            theme.ProgressBarShowPercentage = defaultTheme.ProgressBarShowPercentage;
            theme.ProgressBarVisible = defaultTheme.ProgressBarVisible;
            theme.QuestionBgSameAsBlock = defaultTheme.QuestionBgSameAsBlock;
            theme.QuestionBlockBgSameAsPage = defaultTheme.QuestionBlockBgSameAsPage;
            theme.QuestionLabelVisible = defaultTheme.QuestionLabelVisible;
            theme.QuestionNameVisible = defaultTheme.QuestionNameVisible;
            theme.QuitButtonDisplayPositionType = defaultTheme.QuitButtonDisplayPositionType;
            theme.QuitButtonType = defaultTheme.QuitButtonType;
            theme.QuitButtonVisible = defaultTheme.QuitButtonVisible;
            theme.RadioButtonType = defaultTheme.RadioButtonType;
            theme.SurveyShortcutLocationType = defaultTheme.SurveyShortcutLocationType;
            theme.SurveyShortcutVisible = defaultTheme.SurveyShortcutVisible;
            theme.MobileUseStandardButtons = defaultTheme.MobileUseStandardButtons;
            theme.CenterQuestions = defaultTheme.CenterQuestions;
            theme.TooltipsVisible = defaultTheme.TooltipsVisible;
            theme.UsePageHeaderMobile = defaultTheme.UsePageHeaderMobile;
            theme.UsePageFooterMobile = defaultTheme.UsePageFooterMobile;
            theme.PrintResponsesButtonVisible = defaultTheme.PrintResponsesButtonVisible;
            theme.PrintResponsesButtonLocationType = defaultTheme.PrintResponsesButtonLocationType;
            theme.SettingsJSON = defaultTheme.SettingsJSON;


            // Existing element properties and texts are removed before the defaults are copied in,
            // so the target ends up with only the default texts and no element properties.
            this.DeleteThemePropertiesAndTexts(theme, language);

            // ToArray takes a copy first. Only texts linked to a default text are copied, and all
            // are stored under the given language whatever language they had on the default theme.
            foreach (IThemeText themeText in defaultTheme.ThemeTexts.Where(x => x.ThemeDefaultText != null).ToArray())
            {
                theme.SetThemeText(themeText.ThemeDefaultText, language, themeText.Text);
            }
        }

        /// <summary>
        /// Removes a theme's element properties and its texts before an import writes new ones.
        /// </summary>
        private void DeleteThemePropertiesAndTexts(ITheme theme, string language)
        {
            // The loop runs over a copy so that it does not enumerate the collection it deletes
            // from.
            foreach (IThemeElementProperty property in theme.ThemeElementProperties.ToArray())
            {
                this.context.Themes.DeleteElementProperty(property);
            }

            // A theme with no questionnaire has only the given language's texts cleared; a
            // questionnaire theme has texts cleared for each of its questionnaire languages.
            if (theme.Questionnaire == null)
            {
                this.context.Themes.ClearThemeTexts(theme, language);
            }
            else
            {
                foreach (IQuestionnaireLanguage questionnaireLanguage in theme.Questionnaire.Languages)
                {
                    this.context.Themes.ClearThemeTexts(theme, questionnaireLanguage.Language);
                }
            }
        }

        #region Theme
        /// <summary>
        /// Imports without resetting scalar settings to defaults (withInitialization false), so
        /// settings missing from the table keep their current values. A null context or version
        /// returns an empty result without reading the data.
        /// </summary>
        public ThemeDataServiceResult Import(DataTable data)
        {
            ThemeDataServiceResult result = new ThemeDataServiceResult();

            IQuestionnaireVersion questionnaireVersion = this.context == null ? null : this.context.QuestionnaireVersion;
            ITheme theme = null;

            if (questionnaireVersion != null)
            {
                theme = questionnaireVersion.Theme;

                // A table without a Theme column is imported as a whole into the default theme,
                // and the three-column check in the public overload applies.
                if (!data.Columns.Contains("Theme"))
                {
                    result = this.Import(data, theme, false);
                }
                else
                {
                    //import defautl theme
                    DataRow[] rows = data.Select("Theme = 'Default'");

                    // The default theme is imported first; if its Version is not 0, the private
                    // Import throws before any block theme is reached.
                    if (rows != null && rows.Count() > 0)
                    {
                        result += this.Import(rows, theme, false);
                    }

                    // import blocks theme
                    IEnumerable<IBlock> blocks = questionnaireVersion.Blocks.Where(b => b.Version == 0 && !b.UseDefaultTheme && b.Theme != null && b.Theme.Version == 0);

                    foreach (IBlock block in blocks)
                    {
                        // Single quotes are doubled for the filter literal, so block O'Brien
                        // selects rows with Theme = 'Block_O''Brien'; rows whose theme name
                        // matches no block are never read.
                        rows = data.Select(string.Format("Theme = 'Block_{0}'", (block.Name ?? string.Empty).Replace("'", "''")));

                        if (rows != null && rows.Count() > 0)
                        {
                            result += this.Import(rows, block.Theme, false);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Imports every row into one theme, ignoring any Theme column. With the default
        /// withInitialization, the theme is first reset to a new theme's defaults.
        /// </summary>
        public ThemeDataServiceResult Import(DataTable data, ITheme theme, Boolean withInitialization = true)
        {
            // The Theme column is not required, but ThemeElement, Field and Value must all be
            // present.
            if (data == null || !data.Columns.Contains(ThemeElementColumnName) || !data.Columns.Contains(FieldColumnName) || !data.Columns.Contains(ValueColumnName))
            {
                throw new InvalidOperationException(string.Format("Data must have at least the following three columns: {0}, {1}, {2}.", ThemeElementColumnName, FieldColumnName, ValueColumnName));
            }

            return this.Import(data.Select(), theme, withInitialization);
        }

        /// <summary>
        /// Checks context, theme and editability in that order, resets the theme, then imports each
        /// row and combines the per-row results with the result type's + operator.
        /// </summary>
        private ThemeDataServiceResult Import(IEnumerable<DataRow> rows, ITheme theme, Boolean withInitialization)
        {
            if (this.context == null)
            {
                throw new InvalidOperationException("context cannot be null");
            }

            if (theme == null)
            {
                throw new InvalidOperationException("theme cannot be null");
            }

            if (theme.Version != 0)
            {
                throw new InvalidOperationException("Theme is read-only");
            }

            ThemeDataServiceResult result = new ThemeDataServiceResult();

            // The language is chosen without the theme, so imported texts go to the default
            // language whenever one is set.
            string language = this.GetQuestionnaireLanguage();

            // true resets scalar settings and texts to a new theme's defaults; false keeps scalar
            // settings and only clears element properties and texts before the rows are applied.
            if (withInitialization)
            {
                this.InitializeThemeWithDefaultValues(theme, language);
            }
            else
            {
                this.DeleteThemePropertiesAndTexts(theme, language);
            }

            // Read once and shared by all rows for the name lookups in ImportRow.
            IEnumerable<IThemeDefaultText> themeDefaultTexts = this.context.ThemeDefaultTexts.GetAll();

            foreach (DataRow row in rows)
            {
                result += this.ImportRow(theme, themeDefaultTexts, row, language);
            }

            return result;
        }

        /// <summary>
        /// Routes one row. A blank Field is ignored, a blank element is a theme property,
        /// "ThemeText" is a theme text, and a parsable ThemeElementType is an element property. For
        /// example ("", "BackButtonVisible", "True") sets a scalar, while ("Unknown", "x", "y")
        /// counts as one ignored row.
        /// </summary>
        private ThemeDataServiceResult ImportRow(ITheme theme, IEnumerable<IThemeDefaultText> themeDefaultTexts, DataRow row, string language)
        {
            String themeElement = row.Field<String>(ThemeElementColumnName);
            String field = row.Field<String>(FieldColumnName);
            String value = row.Field<String>(ValueColumnName);

            if (!string.IsNullOrWhiteSpace(field))
            {
                if (string.IsNullOrWhiteSpace(themeElement))
                {
                    return this.ImportThemeProperty(theme, field.Trim(), value);
                }
                else
                {
                    if (string.Equals(themeElement.Trim(), ThemeTextElementType, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Default texts are matched by trimmed name, ignoring case under the
                        // current culture; with no match the null reaches ImportThemeText and the
                        // row counts as ignored.
                        IThemeDefaultText themeDefaultText = themeDefaultTexts.FirstOrDefault(t => t.Name.Equals(field.Trim(), StringComparison.CurrentCultureIgnoreCase));

                        return this.ImportThemeText(theme, themeDefaultText, field.Trim(), value, language);
                    }
                    else
                    {
                        ThemeElementType elementType;

                        // Enum.TryParse ignores case and also accepts numeric strings, so an
                        // element value like "3" parses even when no member has that number.
                        if (Enum.TryParse(themeElement, true, out elementType))
                        {
                            return this.ImportElementProperty(theme, elementType, field.Trim(), value);
                        }
                    }
                }
            }

            return new ThemeDataServiceResult() { IgnoredRows = 1 };
        }

        /// <summary>
        /// Boolean.Parse accepts "true"/"false" in any case; other text throws FormatException,
        /// counted as invalid, while null throws ArgumentNullException, which ImportThemeProperty
        /// does not catch.
        /// </summary>
        private bool ExtractBooleanValue(string value)
        {
            return Boolean.Parse(value);
        }

        /// <summary>
        /// Accepts a ThemeButtonType name or number. Names and numbers that fit a byte pass
        /// TryParse; text that fails goes to byte.Parse, where "abc" throws FormatException and
        /// "300" throws OverflowException, and both are counted as invalid.
        /// </summary>
        private byte ExtractButtonTypeValue(string value)
        {
            byte result;
            ThemeButtonType buttonType;

            if (Enum.TryParse(value, true, out buttonType))
            {
                result = (byte)buttonType;
            }
            else
            {
                result = byte.Parse(value);
            }

            // A number that parsed but is not a declared member, for example "7" with no member 7,
            // is rejected here; the Cast<byte> relies on the enum values unboxing to byte.
            if (!Enum.GetValues(typeof(ThemeButtonType)).Cast<byte>().Contains(result))
            {
                throw new InvalidCastException(string.Format("{0} cannot be converted into a ButtonType value", value));
            }

            return result;
        }

        /// <summary>
        /// Same name-or-number parsing and membership check as for button types, against
        /// ThemeLanguageSelectorType.
        /// </summary>
        private byte ExtractLanguageSelectorTypeValue(string value)
        {
            byte result;
            ThemeLanguageSelectorType languageSelectorType;

            if (Enum.TryParse(value, true, out languageSelectorType))
            {
                result = (byte)languageSelectorType;
            }
            else
            {
                result = byte.Parse(value);
            }

            if (!Enum.GetValues(typeof(ThemeLanguageSelectorType)).Cast<byte>().Contains(result))
            {
                throw new InvalidCastException(string.Format("{0} cannot be converted into a LanguageSelectorType value", value));
            }

            return result;
        }

        /// <summary>
        /// Used for the three button position types and also for the language-selector and
        /// progress-bar location types.
        /// </summary>
        private byte ExtractDisplayPositionValue(string value)
        {
            byte result;
            ThemeElementDisplayPosition displayPosition;

            if (Enum.TryParse(value, true, out displayPosition))
            {
                result = (byte)displayPosition;
            }
            else
            {
                result = byte.Parse(value);
            }

            if (!Enum.GetValues(typeof(ThemeElementDisplayPosition)).Cast<byte>().Contains(result))
            {
                throw new InvalidCastException(string.Format("{0} cannot be converted into a ThemeElementDisplayPosition value", value));
            }

            return result;
        }

        /// <summary>
        /// Used for the survey-shortcut and print-responses location types; values outside
        /// ThemeElementLocation throw InvalidCastException, counted as invalid.
        /// </summary>
        private byte ExtractThemeElementLocationValue(string value)
        {
            byte result;
            ThemeElementLocation themeElementLocation;

            if (Enum.TryParse(value, true, out themeElementLocation))
            {
                result = (byte)themeElementLocation;
            }
            else
            {
                result = byte.Parse(value);
            }

            if (!Enum.GetValues(typeof(ThemeElementLocation)).Cast<byte>().Contains(result))
            {
                throw new InvalidCastException(string.Format("{0} cannot be converted into a ThemeElementLocation value", value));
            }

            return result;
        }

        /// <summary>
        /// Sets one scalar setting by name and returns a one-count result: imported, ignored for an
        /// unknown name, or invalid when parsing throws one of the caught exceptions.
        /// </summary>
        private ThemeDataServiceResult ImportThemeProperty(ITheme theme, string property, string value)
        {
            try
            {
                // Names are matched after lower-casing, so "BackButtonVisible" and
                // "backbuttonvisible" hit the same case; the caller has already trimmed them.
                switch (property.ToLowerInvariant())
                {
                    case "backbuttondisplaypositiontype": theme.BackButtonDisplayPositionType = this.ExtractDisplayPositionValue(value); break;
                    case "backbuttontype": theme.BackButtonType = this.ExtractButtonTypeValue(value); break;
                    case "backbuttonvisible": theme.BackButtonVisible = this.ExtractBooleanValue(value); break;
                    case "centerquestions": theme.CenterQuestions = this.ExtractBooleanValue(value); break;
                    case "checkboxbuttontype": theme.CheckBoxButtonType = this.ExtractButtonTypeValue(value); break;
                    // Free-text settings are stored as given, including null from an empty cell.
                    case "customcss": theme.CustomCSS = value; break;
                    case "customjavascript": theme.CustomJavascript = value; break;
                    case "enablebacklink": theme.EnableBacklink = this.ExtractBooleanValue(value); break;
                    case "head": theme.HEAD = value; break;
                    case "languageselectorlocationtype": theme.LanguageSelectorLocationType = this.ExtractDisplayPositionValue(value); break;
                    case "languageselectorshowlabel": theme.LanguageSelectorShowLabel = this.ExtractBooleanValue(value); break;
                    case "languageselectorvisible": theme.LanguageSelectorVisible = this.ExtractBooleanValue(value); break;
                    case "languageselectortype": theme.LanguageSelectorType = this.ExtractLanguageSelectorTypeValue(value); break;
                    case "mobileusestandardbuttons": theme.MobileUseStandardButtons = this.ExtractBooleanValue(value); break;
                    // Only the name is trimmed; other string settings keep surrounding whitespace.
                    case "name": theme.Name = value == null ? null : value.Trim(); break;
                    case "nextbuttondisplaypositiontype": theme.NextButtonDisplayPositionType = this.ExtractDisplayPositionValue(value); break;
                    case "nextbuttontype": theme.NextButtonType = this.ExtractButtonTypeValue(value); break;
                    case "nextbuttonvisible": theme.NextButtonVisible = this.ExtractBooleanValue(value); break;
                    case "pagefootervisible": theme.PageFooterVisible = this.ExtractBooleanValue(value); break;
                    case "pageheadervisible": theme.PageHeaderVisible = this.ExtractBooleanValue(value); break;
                    case "pagetitlevisible": theme.PageTitleVisible = this.ExtractBooleanValue(value); break;
                    case "usepageheadermobile": theme.UsePageHeaderMobile = this.ExtractBooleanValue(value); break;
                    case "usepagefootermobile": theme.UsePageFooterMobile = this.ExtractBooleanValue(value); break;
                    case "progressbarlocationtype": theme.ProgressBarLocationType = this.ExtractDisplayPositionValue(value); break;
                    case "progressbarshowlabel": theme.ProgressBarShowLabel = this.ExtractBooleanValue(value); break;
                    case "progressbarshowpercentage": theme.ProgressBarShowPercentage = this.ExtractBooleanValue(value); break;
                    case "progressbarvisible": theme.ProgressBarVisible = this.ExtractBooleanValue(value); break;
                    case "questionbgsameasblock": theme.QuestionBgSameAsBlock = this.ExtractBooleanValue(value); break;
                    case "questionblockbgsameaspage": theme.QuestionBlockBgSameAsPage = this.ExtractBooleanValue(value); break;
                    case "questionlabelvisible": theme.QuestionLabelVisible = this.ExtractBooleanValue(value); break;
                    case "questionnamevisible": theme.QuestionNameVisible = this.ExtractBooleanValue(value); break;
                    case "quitbuttondisplaypositiontype": theme.QuitButtonDisplayPositionType = this.ExtractDisplayPositionValue(value); break;
                    case "quitbuttontype": theme.QuitButtonType = this.ExtractButtonTypeValue(value); break;
                    case "quitbuttonvisible": theme.QuitButtonVisible = this.ExtractBooleanValue(value); break;
                    case "radiobuttontype": theme.RadioButtonType = this.ExtractButtonTypeValue(value); break;
                    case "surveyshortcutlocationtype": theme.SurveyShortcutLocationType = this.ExtractThemeElementLocationValue(value); break;
                    case "surveyshortcutvisible": theme.SurveyShortcutVisible = this.ExtractBooleanValue(value); break;
                    case "tooltipsvisible": theme.TooltipsVisible = this.ExtractBooleanValue(value); break;
                    case "printresponsesbuttonlocationtype": theme.PrintResponsesButtonLocationType = this.ExtractThemeElementLocationValue(value); break;
                    case "printresponsesbuttonvisible": theme.PrintResponsesButtonVisible = this.ExtractBooleanValue(value); break;
                    case "settingsjson": theme.SettingsJSON = value; break;
                    // Names with no case here, including EnableBacklink-style spellings that
                    // differ, count as ignored rather than invalid.
                    default:
                        return new ThemeDataServiceResult() { IgnoredRows = 1 };
                }

                return new ThemeDataServiceResult() { ImportedThemeProperties = 1 };
            }
            catch (OverflowException)
            {
                return new ThemeDataServiceResult() { InvalidThemeProperties = 1 };
            }
            catch (FormatException)
            {
                return new ThemeDataServiceResult() { InvalidThemeProperties = 1 };
            }
            catch (InvalidCastException)
            {
                return new ThemeDataServiceResult() { InvalidThemeProperties = 1 };
            }
        }

        /// <summary>
        /// No check on the field name: any name is stored for the element type, and a null value is
        /// stored as an empty string.
        /// </summary>
        private ThemeDataServiceResult ImportElementProperty(ITheme theme, ThemeElementType elementType, string field, string value)
        {
            theme.SetElementProperty(elementType, field, value ?? string.Empty);

            return new ThemeDataServiceResult() { ImportedThemeElementProperties = 1 };
        }

        /// <summary>
        /// Stores one theme text in the import language. An unmatched default text counts as
        /// ignored, and a Text-type value that fails HTML validation counts as invalid.
        /// </summary>
        private ThemeDataServiceResult ImportThemeText(ITheme theme, IThemeDefaultText themeDefaultText, string field, string value, string language)
        {
            if (themeDefaultText != null)
            {
                Boolean isValid = true;

                if (themeDefaultText.TypeEnum == ThemeDefaultTextType.Text)
                {
                    // value is passed by ref, so what is stored below is whatever the validator
                    // leaves in it; other text types skip validation.
                    isValid = Validator.IsHtmlFragmentValid(ref value);
                }

                if(isValid)
                {
                    // A null cell is stored as an empty string, which still replaces the text for
                    // that language.
                    theme.SetThemeText(themeDefaultText, language, value ?? string.Empty);

                    return new ThemeDataServiceResult() { ImportedThemeText = 1 };
                }
                else
                {
                    return new ThemeDataServiceResult() { InvalidThemeText = 1 };
                }
            }

            return new ThemeDataServiceResult() { IgnoredRows = 1 };
        }
        #endregion Theme
        #endregion Import
    }
}
