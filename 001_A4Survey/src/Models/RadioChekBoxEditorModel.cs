/*
 * Combines the row colours for radio and checkbox lists with a nested radio button model and a
 * nested checkbox model. All of them are built from the same theme and language.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;
using static A4Survey.Helpers.LookAndFeelHelpers;

namespace A4Survey.Models
{
    public class RadioChekBoxEditorModel
    {
        public RadioChekBoxEditorModel(ITheme theme, string language)
        {
            ThemeManager manager = new ThemeManager(theme);
            ThemeProperties rowsProperties = manager.GetThemeProperties(ThemeElementType.RadioCheckboxRow);
            RowColor = rowsProperties.GetPropertyValue("background-color", "inherit");
            // The rows variable is reused here, so RowColor must be read before this reassignment.
            // If that line moved below, both colours would come from the alternate row element.
            rowsProperties = manager.GetThemeProperties(ThemeElementType.RadioCheckboxAlternateRow);
            AlternateRowColor = rowsProperties.GetPropertyValue("background-color", "inherit");
            CustomInput = theme.CustomInput;
            // Image display here follows the theme's CustomInput flag rather than a button type.
            ImageDisplay = CustomInput ? "block" : "none";
            // The object initializer runs after the nested constructor, so the
            // DefaultImageSelector it assigns is the value that is kept.
            RadioButtonModel = new RadioButtonEditorModel(theme, language)
            {
                DefaultImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.RadioButtonImage, language),
            };
            CheckboxModel = new CheckboxEditorModel(theme, language)
            {
                DefaultImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.CheckBoxImage, language),
            };

        }
        public bool CustomInput { get; set; }
        public string ImageDisplay { get; set; }
        public string RowColor { get; set; }
        public string AlternateRowColor { get; set; }
        public RadioButtonEditorModel RadioButtonModel { get; set; }
        public CheckboxEditorModel CheckboxModel { get; set; }
    }
}
