/*
 * Renders a three-column table for translating theme texts. The columns are a label, a
 * translate-language cell that is editable or read-only, and a read-only reference-language cell.
 * Each default text becomes one row whose control depends on its type and on
 * CanModifyTranslations. Shortcut rows follow in the same table body. Cell values come from
 * TranslateHelper, given the row's item, the current theme texts or context, a language code and
 * the default language code.
 */
using System.IO;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using A4Survey.Areas.Survey.Translate.Models;
using A4Survey.Helpers;

namespace ASP
{
    public class _Page_Areas_Survey_Views_Translate_Editors__LookAndFeelEditor_cshtml : WebViewPage<LookAndFeelTranslatorEditorModel>
    {
        public override void Execute()
        {
            // Look & Feel Titles
            WriteLiteral("<table class=\"data-table\">\r\n    <thead>\r\n        <tr class=\"header-row\">\r\n            <th></th>\r\n            <th>");
            Write(Resources.Labels.Translate);
            WriteLiteral(" (");
            // The column headers pair the localized captions with the display labels of the
            // translate and reference language codes.
            Write(A4Survey.Helpers.LanguageHelpers.GetLanguageLabel(Model.BaseTranslateModel.TranslateLanguageCode));
            WriteLiteral(")</th>\r\n            <th>");
            Write(Resources.Labels.Reference);
            WriteLiteral(" (");
            Write(A4Survey.Helpers.LanguageHelpers.GetLanguageLabel(Model.BaseTranslateModel.ReferenceLanguageCode));
            WriteLiteral(")</th>\r\n        </tr>\r\n    </thead>\r\n    <tbody>\r\n");

            foreach (var translatable in Model.LookAndFeelDefaultTexts)
            {
                WriteLiteral("            <tr class=\"\">\r\n                <td>");
                // The row label is looked up by key: a Name of "Logo" gives "TranslateTheme_Logo".
                // A missing resource yields null, and Write then outputs nothing.
                Write(Resources.Types.ResourceManager.GetString(string.Format("TranslateTheme_{0}", translatable.Name)));
                WriteLiteral("</td>\r\n                <td class=\"translate\">\r\n");
                // Without modify rights the translate cell gets no input elements, only the
                // rendered text.
                if (Model.BaseTranslateModel.CanModifyTranslations)
                {
                    if (translatable.TypeEnum == Evsano.API.Enums.ThemeDefaultTextType.String)
                    {
                        WriteLiteral("                            <input type=\"text\" data-key=\"");
                        Write(translatable.Id);
                        WriteLiteral("\" class=\"v-translationTextBox v-themeText\" value=\"");
                        // Write HTML-encodes a string result, so quotes in the value appear as
                        // entities inside the attribute.
                        Write(TranslateHelper.GetLanguageThemeControl(translatable, Model.CurrentThemeTexts, Model.BaseTranslateModel.TranslateLanguageCode, Model.BaseTranslateModel.DefaultLanguageCode));
                        WriteLiteral("\" />\r\n");
                    }
                    else if (translatable.TypeEnum == Evsano.API.Enums.ThemeDefaultTextType.Html)
                    {
                        WriteLiteral("                            <div data-key=\"");
                        Write(translatable.Id);
                        WriteLiteral("\" class=\"editable v-qeRichEditText v-translationTextBox v-themeText\">\r\n                                ");
                        Write(TranslateHelper.GetLanguageThemeControl(translatable, Model.CurrentThemeTexts, Model.BaseTranslateModel.TranslateLanguageCode, Model.BaseTranslateModel.DefaultLanguageCode));
                        WriteLiteral("\r\n                            </div>\r\n");
                    }
                    else
                    {
                        // Any type other than String or Html is handled as an image. The helper
                        // result is wrapped in Html.Raw and turned back into a string only to pass
                        // it to Path.GetFileName.
                        var imageExists = Html.Raw(TranslateHelper.GetLanguageThemeControl(translatable, Model.CurrentThemeTexts, Model.BaseTranslateModel.TranslateLanguageCode, Model.BaseTranslateModel.DefaultLanguageCode));
                        // Only the file name reaches the textbox: a value of "themes/a/logo.png"
                        // gives "logo.png".
                        string fileName = Path.GetFileName(imageExists.ToString());

                        WriteLiteral("                            <div class=\"image-selector-container\">\r\n                                ");
                        // The textbox is named after the text's Name, carries its Id in data-key,
                        // and sits next to an icon button labelled AddImage.
                        Write(Html.TextBox(translatable.Name, fileName, htmlAttributes: new { @class = "image-selector imageSelector v-translationTextBox v-imageSelector v-themeText", data_key = translatable.Id }));
                        WriteLiteral("\r\n                                ");
                        Write(Html.RenderIcon("image", "image-selector-btn h-imageSelector", Resources.Labels.AddImage, A4Survey.Helpers.IconStyle.Solid));
                        WriteLiteral("\r\n                            </div>\r\n");
                    }
                }
                else
                {
                    // Read-only calls pass a trailing true to the helper and write its result
                    // unencoded through Html.Raw.
                    Write(Html.Raw(TranslateHelper.GetLanguageThemeControl(translatable, Model.CurrentThemeTexts, Model.BaseTranslateModel.TranslateLanguageCode, Model.BaseTranslateModel.DefaultLanguageCode, true)));
                }
                WriteLiteral("                </td>\r\n                <td class=\"reference\">\r\n");
                // This check tests for Image explicitly. A type that is neither String, Html nor
                // Image gets an image selector in the translate cell but raw helper output here.
                if (translatable.TypeEnum == Evsano.API.Enums.ThemeDefaultTextType.Image)
                {
                    var themeText = Html.Raw(TranslateHelper.GetLanguageThemeControl(translatable, Model.CurrentThemeTexts, Model.BaseTranslateModel.ReferenceLanguageCode, Model.BaseTranslateModel.DefaultLanguageCode, true));
                    // As in the editable branch, only the file name of the reference value is
                    // shown, written unencoded.
                    string fileName = System.IO.Path.GetFileName(themeText.ToString());

                    Write(Html.Raw(fileName));
                }
                else
                {
                    Write(Html.Raw(TranslateHelper.GetLanguageThemeControl(translatable, Model.CurrentThemeTexts, Model.BaseTranslateModel.ReferenceLanguageCode, Model.BaseTranslateModel.DefaultLanguageCode, true)));
                }
                WriteLiteral("                </td>\r\n            </tr>\r\n");
            }

            WriteLiteral("\r\n");
            // Shortcut rows are skipped when Shortcuts is null. Otherwise they go into the same
            // tbody, after all default text rows.
            if (Model.Shortcuts != null)
            {
                foreach (var translatable in Model.Shortcuts)
                {
                    WriteLiteral("                <tr class=\"\">\r\n                    <td>");
                    // Every shortcut row uses the same ShortcutLabel caption rather than a
                    // per-item resource key.
                    Write(Resources.Types.TranslateTheme_ShortcutLabel);
                    WriteLiteral("</td>\r\n                    <td class=\"translate\">\r\n");
                    if (Model.BaseTranslateModel.CanModifyTranslations)
                    {
                        WriteLiteral("                            <div data-key=\"");
                        Write(translatable.Id);
                        WriteLiteral("\" class=\"editable v-qeRichEditText v-translationTextBox v-shortcutText\">\r\n                                ");
                        // Shortcut texts come from GetCustomOrDefaultButtonText with the model's
                        // Context instead of CurrentThemeTexts. They are written unencoded in both
                        // the editable and read-only forms.
                        Write(Html.Raw(TranslateHelper.GetCustomOrDefaultButtonText(Model.Context, translatable, Model.BaseTranslateModel.TranslateLanguageCode, Model.BaseTranslateModel.DefaultLanguageCode)));
                        WriteLiteral("\r\n                            </div>\r\n");
                    }
                    else
                    {
                        Write(Html.Raw(TranslateHelper.GetCustomOrDefaultButtonText(Model.Context, translatable, Model.BaseTranslateModel.TranslateLanguageCode, Model.BaseTranslateModel.DefaultLanguageCode)));
                    }
                    WriteLiteral("                    </td>\r\n                    <td class=\"reference\">\r\n                        ");
                    Write(Html.Raw(TranslateHelper.GetCustomOrDefaultButtonText(Model.Context, translatable, Model.BaseTranslateModel.ReferenceLanguageCode, Model.BaseTranslateModel.DefaultLanguageCode)));
                    WriteLiteral("\r\n                    </td>\r\n                </tr>\r\n");
                }
            }
            WriteLiteral("    </tbody>\r\n</table>\r\n");
        }
    }
}
