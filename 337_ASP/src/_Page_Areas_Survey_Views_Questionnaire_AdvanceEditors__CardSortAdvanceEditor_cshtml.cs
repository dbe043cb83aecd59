/*
 * Renders the advanced settings panel for a card sort question as HTML, interleaving literal
 * markup with resource labels and model values. The short text field, the custom error message
 * field, the Choices divider and the eliminate-if partial are always written. The card and choice
 * sizing, the colors, the stacking checkbox and the display options appear only when the model's
 * UseS2 flag is false. Each editable field carries the v-setting or v-translatableSetting class,
 * plus a data-name or name attribute that names its setting.
 */
using System.Web.Mvc;
using System.Web.Mvc.Html;
using TelvoTia.Areas.Survey.Models;
using A4Survey.Helpers;

namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__CardSortAdvanceEditor_cshtml : WebViewPage<A4Survey.Areas.Survey.Models.CardSortQuestionAdvanceModel>
    {
        /// <summary>
        /// Output follows call order, so each WriteLiteral fragment closes tags opened by an
        /// earlier one; moving or dropping a call leaves the HTML unbalanced.
        /// </summary>
        public override void Execute()
        {
            WriteLiteral("    <div id=\"QuestionDivision\">\r\n        <div class=\"ui-control-container\">\r\n            <div class=\"label\">");
            Write(Resources.Labels.ShortText);
            WriteLiteral("</div>\r\n            <div data-name=\"shortText\" class=\"editable v-setting v-qeRichEditText\">");
            Write(Model.ShortText);
            WriteLiteral("</div>\r\n        </div>\r\n\r\n        <div class=\"ui-control-container\">\r\n            <div class=\"label\">");
            Write(Resources.Labels.CustomErrorMessage);
            // Unlike the other fields, this one is marked v-translatableSetting rather than
            // v-setting, and it also gets a fixed id.
            WriteLiteral("</div>\r\n            <div id=\"CustomErrorMessage\" data-name=\"customErrorMessage\" class=\"editable v-translatableSetting v-qeRichEditText\">");
            Write(Model.CustomErrorMessage);
            WriteLiteral("</div>\r\n        </div>\r\n\r\n");

            // When UseS2 is true, the whole Cards section, divider included, is skipped, while the
            // Choices divider below is still written.
            if (!Model.UseS2)
            {
                WriteLiteral("            <div class=\"section-divider\">");
                Write(Resources.Labels.Cards);
                WriteLiteral("</div>\r\n");

                WriteLiteral("            <div class=\"ui-control-container v-dimensionSelectorContainer\">\r\n                <div class=\"label\">");
                Write(Resources.Labels.Width);
                WriteLiteral("</div>\r\n                <div class=\"field\">\r\n                    ");
                // The partial gets the current Width value and the setting name "Width". The same
                // pattern repeats for Height, ChoiceWidth and ChoiceHeight, so each selector is
                // paired with the model property it edits.
                Write(Html.Partial("Controls/_DimensionSelector", new DimensionSelectionModel(Model.Width, "Width", true, "v-setting")));
                WriteLiteral("\r\n                </div>\r\n            </div>\r\n");

                WriteLiteral("            <div class=\"ui-control-container v-dimensionSelectorContainer\">\r\n                <div class=\"label\">");
                Write(Resources.Labels.Height);
                WriteLiteral("</div>\r\n                <div class=\"field\">\r\n                    ");
                Write(Html.Partial("Controls/_DimensionSelector", new DimensionSelectionModel(Model.Height, "Height", true, "v-setting")));
                WriteLiteral("\r\n                </div>\r\n            </div>\r\n");

                WriteLiteral("            <div class=\"ui-control-container\">\r\n                <div class=\"label\">");
                Write(Resources.Labels.CardColor);
                WriteLiteral("</div>\r\n                <div class=\"field\">\r\n                    ");
                // The color picker is bound by expression to CardColor, and the anonymous object
                // adds the v-setting class and an explicit name attribute.
                Write(InputHelpers.ColorPickerFor<CardSortQuestionAdvanceModel, string>(Html, x => x.CardColor, new { @class = "v-setting", name = "CardColor" }));
                WriteLiteral("\r\n                </div>\r\n            </div>\r\n");

                WriteLiteral("            <div class=\"ui-control-container\">\r\n                <div class=\"label\">");
                Write(Resources.Labels.StackCards);
                WriteLiteral("</div>\r\n                <input type=\"checkbox\" data-name=\"StackCards\" class=\"v-setting\" ");
                // The checked attribute is written only when StackCards is true; otherwise the
                // empty string leaves the checkbox unchecked.
                Write(Model.StackCards ? "checked=\"checked\"" : string.Empty);
                WriteLiteral(" />\r\n            </div>\r\n");
            }

            WriteLiteral("\r\n        <div class=\"section-divider\">");
            Write(Resources.Labels.Choices);
            WriteLiteral("</div>\r\n\r\n");

            // The UseS2 test is repeated because the Choices divider sits between the two
            // conditional blocks and must be written in either case.
            if (!Model.UseS2)
            {
                WriteLiteral("            <div class=\"ui-control-container v-dimensionSelectorContainer\">\r\n                <div class=\"label\">");
                Write(Resources.Labels.Width);
                WriteLiteral("</div>\r\n                <div class=\"field\">\r\n                    ");
                Write(Html.Partial("Controls/_DimensionSelector", new DimensionSelectionModel(Model.ChoiceWidth, "ChoiceWidth", true, "v-setting")));
                WriteLiteral("\r\n                </div>\r\n            </div>\r\n");

                WriteLiteral("            <div class=\"ui-control-container v-dimensionSelectorContainer\">\r\n                <div class=\"label\">");
                Write(Resources.Labels.Height);
                WriteLiteral("</div>\r\n                <div class=\"field\">\r\n                    ");
                Write(Html.Partial("Controls/_DimensionSelector", new DimensionSelectionModel(Model.ChoiceHeight, "ChoiceHeight", true, "v-setting")));
                WriteLiteral("\r\n                </div>\r\n            </div>\r\n");

                WriteLiteral("            <div class=\"ui-control-container\">\r\n                <div class=\"label\">");
                Write(Resources.Labels.ChoiceColor);
                WriteLiteral("</div>\r\n                <div class=\"field\">\r\n                    ");
                Write(InputHelpers.ColorPickerFor<CardSortQuestionAdvanceModel, string>(Html, x => x.ChoiceColor, new { @class = "v-setting", name = "ChoiceColor" }));
                WriteLiteral("\r\n                </div>\r\n            </div>\r\n");

                WriteLiteral("            <div class=\"ui-option-section\">\r\n                ");
                // This line runs only when UseS2 is false, so ChoiceDisplayModel always receives
                // false here, together with the current DisplayOrder.
                Write(Html.Partial("Controls/_DisplayOptions", new ChoiceDisplayModel(Model.UseS2, Model.DisplayOrder)));
                WriteLiteral("\r\n            </div>\r\n");
            }

            WriteLiteral("\r\n        <div class=\"ui-option-section\">\r\n            ");
            // This partial is written whatever UseS2 is and receives EliminateIf unchanged. The
            // literal after it closes the QuestionDivision container opened at the start.
            Write(Html.Partial("Controls/_EliminateIf", Model.EliminateIf));
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n");
        }
    }
}
