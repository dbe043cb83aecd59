/*
 * Renders the survey translation find-and-replace page as HTML. Execute first registers a
 * "scripts" section, which loads a script bundle and writes a JavaScript object of localized
 * messages, and a "styles" section, which loads a stylesheet bundle. It then writes the page body:
 * find and replace inputs, option checkboxes, a language picker seeded from the model's default
 * language, and an empty results container. Two private helpers write the repeated markup: one
 * entry of the JavaScript object, or one labelled checkbox. Save and cancel buttons appear only
 * when the model allows translation changes.
 */
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using System.Web.WebPages;
using A4Survey.Areas.Survey.Translate.Models;

namespace ASP
{
    public class _Page_Areas_Survey_Views_Translate_FindAndReplace_cshtml : WebViewPage<FindAndReplaceModel>
    {
        public override void Execute()
        {
            // The lambdas passed to DefineSection run later, when the layout renders each section,
            // not at this point in Execute.
            DefineSection("scripts", new SectionWriter(() =>
            {
                WriteLiteral("\r\n    ");
                Write(Scripts.Render("~/bundles/survey/translate/findAndReplace"));
                WriteLiteral("\r\n\r\n    <script type=\"text/javascript\">\r\n        var resources = {\r\n");
                // Entries are written in this order, and only the last one passes true, so the
                // object literal ends without a trailing comma.
                WriteResourceEntry("Item", Resources.Labels.Item, false);
                WriteResourceEntry("Property", Resources.Labels.Property, false);
                WriteResourceEntry("PropertyId", Resources.Labels.PropertyId, false);
                WriteResourceEntry("SuccessMessage", Resources.InlineTexts.SavedChangeSuccess, false);
                WriteResourceEntry("UnsavedChanges", Resources.InlineTexts.UnsavedFindAndReplaceChanges, true);
                WriteLiteral("        };\r\n    </script>\r\n");
            }));
            WriteLiteral("\r\n");
            DefineSection("styles", new SectionWriter(() =>
            {
                WriteLiteral("\r\n    ");
                Write(Styles.Render("~/Content/Style/Survey/Translate/css"));
                WriteLiteral("\r\n");
            }));

            WriteLiteral("\r\n<div id=\"translate\" class=\"v-translate\">\r\n    <div id=\"findAndReplace\" class=\"v-findAndReplace\">\r\n        <div id=\"main-header\">\r\n            ");
            Write(Html.Partial("_MainHeader"));
            WriteLiteral("\r\n            <div class=\"toolbar\">\r\n");
            // When this is false, the toolbar div is still written, but it has no buttons in it.
            if (Model.CanMofifyTranslations)
            {
                WriteLiteral("                    <div class=\"link-button h-cancelChanges button-cancel\">");
                Write(Resources.Labels.Cancel);
                WriteLiteral("</div>\r\n                    <div class=\"button primary h-saveChanges button-save\">");
                Write(Resources.Labels.Save);
                WriteLiteral("</div>\r\n");
            }
            WriteLiteral("            </div>\r\n        </div>\r\n        <div class=\"main-content\">\r\n            <div class=\"section-box\">\r\n                <div class=\"v-findContainer section\">\r\n                    <span class=\"sectionTitle\">");
            Write(Resources.Labels.FindWhat);
            WriteLiteral(":</span>\r\n                    <input type=\"text\" class=\"v-findValue\" />\r\n                    <div class=\"button onGrey h-findAll\">");
            Write(Resources.Labels.FindAll);
            WriteLiteral("</div>\r\n                </div>\r\n                <div class=\"v-replaceContainer section\">\r\n                    <span class=\"sectionTitle\">");
            Write(Resources.Labels.ReplaceWith);
            // The replace input and both replace buttons are marked disabled in the markup, and
            // nothing in this method removes that.
            WriteLiteral(":</span>\r\n                    <input type=\"text\" class=\"v-replaceValue disabled\" disabled />\r\n                    <div class=\"button onGrey important h-replaceInSelection disabled\">");
            Write(Resources.Labels.ReplaceInSelection);
            WriteLiteral("</div>\r\n                    <div class=\"button onGrey important h-replaceAll disabled\">");
            Write(Resources.Labels.ReplaceAll);
            WriteLiteral("</div>\r\n                </div>\r\n                <div class=\"section\">\r\n                    <div class=\"toggleAdvancedOptions h-toggleAdvancedOptions\">\r\n                        <span class=\"fa fa-caret-right\"></span>\r\n                        <span>");
            Write(Resources.Labels.AdvancedOptions);
            WriteLiteral("</span>\r\n                    </div>\r\n                    <div class=\"v-advancedOptions clearfix advancedOptions\" style=\"display: none;\">\r\n                        <div class=\"optionSection\">\r\n");
            // MatchCase is the only option that closes its label on a new line, so its output
            // differs from the others only in whitespace.
            WriteOptionItem("v-caseSensitive", false, Resources.Labels.MatchCase, true);
            WriteOptionItem("v-wholeWord", false, Resources.Labels.MatchWholeWord, false);
            WriteLiteral("                        </div>\r\n                        <div class=\"optionSection\">\r\n                            <div class=\"optionTitle\">");
            Write(Resources.Labels.Search);
            WriteLiteral(":</div>\r\n");
            // The three search-scope checkboxes start checked, while match case and whole word
            // start unchecked.
            WriteOptionItem("v-searchQuestions", true, Resources.Labels.Questions, false);
            WriteOptionItem("v-searchMessages", true, Resources.Labels.Messages, false);
            WriteOptionItem("v-searchThemes", true, Resources.Labels.LookAndFeel, false);
            WriteLiteral("                        </div>\r\n                        <div class=\"optionSection\">\r\n                            <div class=\"optionTitle\">");
            Write(Resources.InlineTexts.SurveyLanguages);
            WriteLiteral(":</div>\r\n                            <div class=\"optionItem\">\r\n                                <input class=\"v-languagesAutocomplete\" type=\"text\" data-value=\"");
            // Write HTML-encodes the default language, so a quote in the value cannot end the
            // data-value attribute early.
            Write(Model.DefaultLanguage);
            WriteLiteral("\" />\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n            <div class=\"h-resultsTable\"></div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");
        }

        /// <summary>
        /// Writes one line of the resources object as "key": "value", with a comma after it unless
        /// isLast is true. For example, key Item with isLast false gives "Item": "&lt;label
        /// text&gt;", followed by a comma and a line break. Html.Raw keeps the value unencoded, and
        /// the key is joined into the literal string as it stands.
        /// </summary>
        private void WriteResourceEntry(string key, string value, bool isLast)
        {
            WriteLiteral("            \"" + key + "\": \"");
            Write(Html.Raw(value));
            WriteLiteral(isLast ? "\"\r\n" : "\",\r\n");
        }

        /// <summary>
        /// Writes an optionItem div that holds a label wrapping a checkbox whose class is
        /// inputClass. When isChecked is true, checked="checked" is added. The label text goes
        /// through Write and is encoded, but inputClass is joined in unencoded. closeLabelOnNewLine
        /// decides whether &lt;/label&gt; follows the text directly or comes after a line break.
        /// </summary>
        private void WriteOptionItem(string inputClass, bool isChecked, string label, bool closeLabelOnNewLine)
        {
            WriteLiteral("                            <div class=\"optionItem\">\r\n                                <label>\r\n                                    <input type=\"checkbox\" class=\"" + inputClass + "\"" + (isChecked ? " checked=\"checked\"" : "") + " />\r\n                                    ");
            Write(label);
            WriteLiteral(closeLabelOnNewLine ? "\r\n                                </label>\r\n" : "</label>\r\n");
            WriteLiteral("                            </div>\r\n");
        }
    }
}
