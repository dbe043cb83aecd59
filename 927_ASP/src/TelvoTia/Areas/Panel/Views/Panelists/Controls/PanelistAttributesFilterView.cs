/*
 * Renders the panelist-attribute filter editor as raw HTML by writing literal markup and model
 * values in document order from a single Execute method. The model's PanelistAttributeFilter
 * drives three parts: a condition-type selector with a custom-sequence box, one table row per
 * existing condition, and a hidden template row with no values after the add button. IsPopupEditor
 * picks one of two row layouts, and both the existing rows and the template follow the same layout
 * choice so their cell structures match. Values from the model go through Write, while the
 * pre-built value attribute is written unencoded through MvcHtmlString.
 */
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using A4Survey.Areas.Panel.Models;

namespace TelvoTia.Areas.Panel.Views.Panelists.Controls
{
    /// <summary>
    /// Strongly typed view page whose Execute output is the entire editor fragment; nothing is
    /// written outside Execute.
    /// </summary>
    public class PanelistAttributesFilterView : WebViewPage<PanelistsAttributeFilterModel>
    {
        public override void Execute()
        {
            // The outer div is opened here and closed only by the final literal at the end of
            // Execute, so every branch below must stay balanced inside it.
            WriteLiteral("<div class=\"filter-data-editor filterDataEditor\" data-section=\"PanelistAttributes\">\r\n    <h4>");
            Write(Resources.Labels.PanelistAttributesFilter);
            WriteLiteral("</h4>\r\n\r\n");

            // Holds the CSS display value that both the selector wrapper and ConditionTypePanel
            // use, so they are shown or hidden together.
            var showRemoveItem = "none";
            // Model itself is dereferenced without a check, so the page requires a non-null model,
            // while the filter inside it may be null.
            if (Model.PanelistAttributeFilter != null)
            {
                if (Model.PanelistAttributeFilter.Conditions != null)
                {
                    // The condition-type selector only makes sense when conditions can be
                    // combined: three conditions give "block", while one or zero give "none", and
                    // a null Conditions list leaves it at "none".
                    showRemoveItem = Model.PanelistAttributeFilter.Conditions.Count() > 1 ? "block" : "none";
                }
            }
            else
            {
                showRemoveItem = "none";
            }

            // These two values depend only on ConditionType, not on the number of conditions, so
            // the custom panel can be set visible even while its enclosing wrapper is hidden by
            // showRemoveItem.
            string displayConditionTypeControl = "none";
            string showCustomTextBox = string.Empty;
            // Only the Custom condition type reveals the custom sequence panel and adds the
            // showCustomOption class to ConditionTypePanel; every other type, or a null filter,
            // leaves the panel hidden and the class empty.
            if (Model.PanelistAttributeFilter != null && Model.PanelistAttributeFilter.ConditionType == Evsano.API.Enums.ConditionType.Custom)
            {
                displayConditionTypeControl = "block";
                showCustomTextBox = "showCustomOption";
            }

            WriteLiteral("\r\n    <div class=\"conditionTypeSelection\" style=\"display: ");
            Write(showRemoveItem);
            WriteLiteral(";\">\r\n        <div id=\"ConditionTypePanel\" class=\"");
            Write(showCustomTextBox);
            WriteLiteral(" labelInTextboxBorder conditionTypePanel ui-control-container\" style=\"display: ");
            Write(showRemoveItem);
            WriteLiteral(";\">\r\n            <label>Conditions</label>\r\n            ");
            // The drop-down's selected entry comes from whatever the ConditionTypes list items
            // mark as selected; this view sets no selection itself.
            Write(Html.DropDownList("ConditionsDropDownList", Model.ConditionTypes, new { @class = "conditionType width-95" }));
            WriteLiteral("\r\n        </div>\r\n        <div id=\"CustomValueSequencePanel\" class=\"labelInTextboxBorder customValueSequencePanel ui-control-container\" style=\"display: ");
            Write(displayConditionTypeControl);
            WriteLiteral(";\">\r\n");

            // Falls back to an empty string when there is no filter so the input's value attribute
            // is still well formed.
            string customCondition = Model.PanelistAttributeFilter != null ? Model.PanelistAttributeFilter.CustomCondition : string.Empty;

            WriteLiteral("\r\n            <label name=\"CustomConditionText\">");
            Write(Resources.Labels.CustomConditioningGroup);
            WriteLiteral("</label>\r\n            <input id=\"CustomConditionText\" type=\"text\" class=\"customValueSequence width-95\" value=\"");
            // Write HTML-encodes the string, so quotes in the stored custom condition cannot break
            // out of the value attribute.
            Write(customCondition);
            WriteLiteral("\" />&nbsp;\r\n            <span class=\"editorComments\">");
            Write(Resources.InlineTexts.CustomConditionExample);
            WriteLiteral("</span>\r\n        </div>\r\n    </div>\r\n    <table class=\"conditionsTable panelistAttributesTable\">\r\n        <tbody class=\"itemsContainer\">\r\n");

            // With no filter or no conditions the tbody is written empty, and the table contains
            // only the rows added later from the template.
            if (Model.PanelistAttributeFilter != null && Model.PanelistAttributeFilter.Conditions != null)
            {
                // Condition numbers shown to the user start at 1 and advance once per condition
                // after either layout is written, so the two layouts number rows the same way.
                int index = 1;
                foreach (var item in Model.PanelistAttributeFilter.Conditions)
                {
                    // Exists and NotExists take no value, so these operators hide the value input
                    // and add the alignment classes used for value-less rows.
                    var showMidAlignItem = item.Operator == Evsano.API.Enums.OperatorType.Exists
                                            || item.Operator == Evsano.API.Enums.OperatorType.NotExists;
                    // True only when the condition's attribute is a Date attribute; it chooses
                    // which attribute carries the stored value below.
                    var isDateAttributeType = item.AttributeType == Evsano.API.Panel.AttributeType.Date
                                                || item.AttributeType == Evsano.API.Panel.AttributeType.Date ? true : false;
                    var valueAttribute = isDateAttributeType ? "data-value" : "value";
                    // Builds a raw attribute fragment: a non-date value abc gives value='abc', the
                    // same value on a date attribute gives data-value='abc', and an empty or
                    // whitespace value gives the bare name value or data-value with no assignment.
                    // The value is HTML-encoded here because it is later written through
                    // MvcHtmlString.Create, which skips Write's encoding.
                    var value = string.IsNullOrWhiteSpace(item.Value) ? valueAttribute : string.Format("{0}='{1}'", valueAttribute, HttpUtility.HtmlEncode(item.Value));

                    // The inline layout puts the remove cell between operator and value with a
                    // break spacer, while the popup layout further down puts the remove icon last
                    // and tags cells with attribute and operator classes instead.
                    if (!Model.IsPopupEditor)
                    {
                        WriteLiteral("                        <tr class=\"conditionRow\">\r\n                            <td class=\"panelist-attribute-index-1 ");
                        Write(showMidAlignItem ? "midAlignItem" : string.Empty);
                        WriteLiteral("\"><span class=\"conditionIndex optionFilterSection\" data-section=\"Index\">");
                        Write(index);
                        WriteLiteral("</span></td>\r\n                            <td class=\"content\">\r\n                                <span>");
                        Write(Resources.Labels.Attribute);
                        // The text box shows the localized attribute name, while data-value keeps
                        // the underlying attribute key and data-type the attribute type, so the
                        // display text and the key are stored separately.
                        WriteLiteral("</span>\r\n                                <input type=\"text\" class=\"conditionAttribute optionFilterSection v-conditionAttribute\" data-section=\"Attribute\" value=\"");
                        Write(item.LocalizedAttribute);
                        WriteLiteral("\" data-value=\"");
                        Write(item.Attribute);
                        WriteLiteral("\" data-type=\"");
                        // The type is written as the lower-cased enum name, so a Date attribute
                        // gives data-type="date".
                        Write(item.AttributeType.ToString().ToLower());
                        WriteLiteral("\" />\r\n                            </td>\r\n                            <td class=\"content\">\r\n                                <span>");
                        Write(Resources.Labels.Operator);
                        WriteLiteral("</span>\r\n                                <select class=\"conditionOperator optionFilterSection\" data-section=\"Operator\">\r\n");
                        // Operator options are written by hand rather than with a helper so each
                        // option can be marked selected against this row's own operator.
                        foreach (var operatorItem in Model.OperatorsItems)
                        {
                            WriteLiteral("                                        <option value=\"");
                            Write(operatorItem.Value);
                            WriteLiteral("\" ");
                            // Selection matches an option's Value string against the operator
                            // enum's name, so option values in OperatorsItems must equal the enum
                            // member names for a row to show its operator.
                            Write(operatorItem.Value == item.Operator.ToString() ? "selected=\"selected\"" : string.Empty);
                            WriteLiteral(">");
                            Write(operatorItem.Text);
                            WriteLiteral("</option>\r\n");
                        }
                        WriteLiteral("                                </select>\r\n                            </td>\r\n                            <td class=\"removeRow panelist-attribute-removeitem-1 midAlignItem\">\r\n                                <div>\r\n                                    <span class=\"fa fa-times deleteRow v-deleteRow\" title=\"");
                        Write(Resources.Labels.RemoveItem);
                        WriteLiteral("\"></span>\r\n                                </div>\r\n                            </td>\r\n                            <td class=\"break width-10\"></td>\r\n                            <td class=\"content date-attribute-option ");
                        // The date-mode cell is hidden only when all three hold: the value is an
                        // absolute date (not elapsed days), the attribute is a date, and the
                        // operator is Exists or NotExists. In every other case, including any
                        // non-date attribute, the cell is left visible.
                        Write(!item.DateAsElapsedDays && isDateAttributeType != false && showMidAlignItem != false ? "hideItem" : string.Empty);
                        WriteLiteral("\">\r\n                                <span>");
                        Write(Resources.Labels.Value);
                        WriteLiteral("</span>\r\n                                <select class=\"dateAttributeOptions width-94\">\r\n                                    <option value=\"date\" ");
                        // Exactly one of the two options gets selected, driven by
                        // DateAsElapsedDays, so the drop-down always reflects the stored date
                        // mode.
                        Write(!item.DateAsElapsedDays ? "selected" : string.Empty);
                        WriteLiteral(">");
                        Write(Resources.Labels.AbsoluteDate);
                        WriteLiteral("</option>\r\n                                    <option value=\"days\" ");
                        Write(item.DateAsElapsedDays ? "selected" : string.Empty);
                        WriteLiteral("> ");
                        Write(Resources.Labels.ElapsedDays);
                        WriteLiteral(" </option>\r\n                                </select>\r\n                            </td>\r\n                            <td class=\"content panelist-condition-value\">\r\n                                <span id=\"value\" class=\"");
                        // The label spans switch with the date mode: elapsed days shows the
                        // number-of-days label and hides the value label, otherwise the reverse;
                        // the date label starts hidden in both cases.
                        Write(item.DateAsElapsedDays ? "hideItem" : string.Empty);
                        WriteLiteral("\">");
                        Write(Resources.Labels.Value);
                        WriteLiteral("</span>\r\n                                <span id=\"numberOfDays\" class=\"");
                        Write(item.DateAsElapsedDays ? string.Empty : "hideItem");
                        WriteLiteral("\">");
                        Write(Resources.Labels.NumberofDays);
                        WriteLiteral("</span>\r\n                                <span id=\"date\" class=\"hideItem\">");
                        Write(Resources.Labels.Date);
                        WriteLiteral("</span>\r\n                                    <input type=\"text\" \r\n                                           class=\"conditionValue optionFilterSection\" \r\n                                           style=\"display:");
                        // For value-less operators the input is hidden; otherwise this layout
                        // forces display block.
                        Write(showMidAlignItem ? "none" : "block");
                        WriteLiteral("\" \r\n                                           data-section=\"Value\" \r\n                                           ");
                        // Written as an HTML string so the prepared fragment, such as value='abc',
                        // appears as an attribute rather than as escaped text.
                        Write(MvcHtmlString.Create(value));
                        WriteLiteral("\r\n                                     />\r\n                            </td>\r\n                            <td class=\"width-10\">\r\n                            </td>\r\n                        </tr>\r\n");
                    }
                    else
                    {
                        // Uses the same three-part test as the inline layout's hidden date cell,
                        // but in the popup layout it also marks the whole row with
                        // isEmptyRowAdded.
                        var isEmptyRowAdded = !item.DateAsElapsedDays && isDateAttributeType != false && showMidAlignItem != false ? "isEmptyRowAdded" : string.Empty;
                        WriteLiteral("                        <tr class=\"conditionRow ");
                        Write(isEmptyRowAdded);
                        WriteLiteral("\">\r\n                            <td><span class=\"conditionIndex optionFilterSection\" data-section=\"Index\">");
                        Write(index);
                        WriteLiteral("</span></td>\r\n                            <td class=\"content attribute ");
                        // Value-less operators (Exists, NotExists) give the attribute and operator
                        // cells an extra type-2 class in the popup layout instead of the
                        // midAlignItem class used inline.
                        Write(showMidAlignItem ? "attribute-type-2" : string.Empty);
                        WriteLiteral("\">\r\n                                <span>");
                        Write(Resources.Labels.Attribute);
                        WriteLiteral("</span>\r\n                                <input type=\"text\" class=\"conditionAttribute optionFilterSection v-conditionAttribute\" data-section=\"Attribute\" value=\"");
                        Write(item.LocalizedAttribute);
                        WriteLiteral("\" data-value=\"");
                        Write(item.Attribute);
                        WriteLiteral("\" data-type=\"");
                        Write(item.AttributeType.ToString().ToLower());
                        WriteLiteral("\" />\r\n                            </td>\r\n                            <td class=\"content operator ");
                        Write(showMidAlignItem ? "operator-type-2" : string.Empty);
                        WriteLiteral("\">\r\n                                <span>");
                        Write(Resources.Labels.Operator);
                        WriteLiteral("</span>\r\n                                <select class=\"conditionOperator optionFilterSection\" data-section=\"Operator\">\r\n");
                        foreach (var operatorItem in Model.OperatorsItems)
                        {
                            WriteLiteral("                                        <option value=\"");
                            Write(operatorItem.Value);
                            WriteLiteral("\" ");
                            // Same name-based selection rule as the inline layout: the option's
                            // Value must equal the operator enum name.
                            Write(operatorItem.Value == item.Operator.ToString() ? "selected=\"selected\"" : string.Empty);
                            WriteLiteral(">");
                            Write(operatorItem.Text);
                            WriteLiteral("</option>\r\n");
                        }
                        WriteLiteral("                                </select>\r\n                            </td>\r\n                            <td class=\"content date-attribute-option ");
                        // Same visibility rule as the inline date cell: hidden only for an
                        // absolute-date Date attribute with an Exists or NotExists operator.
                        Write(!item.DateAsElapsedDays && isDateAttributeType != false && showMidAlignItem != false ? "hideItem" : string.Empty);
                        WriteLiteral("\">\r\n                                <span>");
                        Write(Resources.Labels.Value);
                        WriteLiteral("</span>\r\n                                <select class=\"dateAttributeOptions width-97\">\r\n                                    <option value=\"date\" ");
                        Write(!item.DateAsElapsedDays ? "selected" : string.Empty);
                        WriteLiteral(">\r\n                                        ");
                        Write(Resources.Labels.AbsoluteDate);
                        WriteLiteral("\r\n                                    </option>\r\n                                    <option value=\"days\" ");
                        Write(item.DateAsElapsedDays ? "selected" : string.Empty);
                        WriteLiteral(">\r\n                                        ");
                        Write(Resources.Labels.ElapsedDays);
                        WriteLiteral("\r\n                                    </option>\r\n                                </select>\r\n                            </td>\r\n                            <td class=\"content value\">\r\n                                <span id=\"value\" class=\"");
                        Write(item.DateAsElapsedDays ? "hideItem" : string.Empty);
                        WriteLiteral("\">");
                        Write(Resources.Labels.Value);
                        WriteLiteral("</span>\r\n                                <span id=\"numberOfDays\" class=\"");
                        Write(item.DateAsElapsedDays ? string.Empty : "hideItem");
                        WriteLiteral("\">");
                        Write(Resources.Labels.NumberofDays);
                        WriteLiteral("</span>\r\n                                <span id=\"date\" class=\"hideItem\">");
                        Write(Resources.Labels.Date);
                        WriteLiteral("</span>\r\n                                <input type=\"text\"\r\n                                       class=\"conditionValue optionFilterSection\"\r\n                                       style=\"display:");
                        // Unlike the inline layout, a visible input gets an empty display value
                        // here, leaving its display to the stylesheet.
                        Write(showMidAlignItem ? "none" : string.Empty);
                        WriteLiteral("\"\r\n                                       data-section=\"Value\"\r\n                                       ");
                        // Inserts the same pre-encoded attribute fragment as the inline layout,
                        // unencoded again.
                        Write(MvcHtmlString.Create(value));
                        WriteLiteral("\r\n                                />\r\n                            </td>\r\n                            <td>\r\n                                <span class=\"fa fa-times deleteRow v-deleteRow\" title=\"");
                        Write(Resources.Labels.RemoveItem);
                        WriteLiteral("\"></span>\r\n                            </td>\r\n                        </tr>\r\n");
                    }
                    // Advances after the row is written, so the next condition gets the next
                    // number whichever layout was used.
                    index++;
                }
            }

            // The add button sits after the table, and the template that follows is wrapped in a
            // div styled display:none, so its row never shows where it is written.
            WriteLiteral("        </tbody>\r\n    </table>\r\n    <div class=\"addItemPanel\">\r\n        <a title=\"");
            Write(Resources.Labels.AddCondition);
            WriteLiteral("\" class=\"addConditionRow button-add\">\r\n            <span class=\"fa fa-plus lockOnReadOnly\"></span>\r\n            <span class=\"text\">");
            Write(Resources.Labels.Add);
            WriteLiteral("</span>\r\n        </a>\r\n    </div>\r\n    <div class=\"newCondition\" style=\"display:none;\">\r\n        <table>\r\n            <tbody class=\"newItemBody\">\r\n");

            // The template row uses the same layout choice as the existing rows, so a row built
            // from it has the same cells and classes as the rows written above.
            if (!Model.IsPopupEditor)
            {
                // The template carries the literal token [ConditionIndex] where a number would be
                // and no attribute, operator or value data.
                WriteLiteral("                <tr class=\"conditionRow\">\r\n                    <td class=\"midAlignItem panelist-attribute-index-1\"><span class=\"conditionIndex optionFilterSection\" data-section=\"Index\">[ConditionIndex]</span></td>\r\n                    <td class=\"content\">\r\n                        <span>");
                Write(Resources.Labels.Attribute);
                WriteLiteral("</span>\r\n                        <input type=\"text\" class=\"conditionAttribute optionFilterSection v-conditionAttribute\" data-section=\"Attribute\" />\r\n                    </td>\r\n                    <td class=\"content\">\r\n                        <span>");
                Write(Resources.Labels.Operator);
                WriteLiteral("</span>\r\n                        ");
                // Unlike existing rows, the template's operator list comes from the DropDownList
                // helper; the data_section property becomes a data-section attribute because MVC
                // turns underscores in anonymous-object attribute names into hyphens, matching the
                // hand-written selects.
                Write(Html.DropDownList("OperatorsDropDownList", Model.OperatorsItems.AsEnumerable(), new { @class = "conditionOperator optionFilterSection", @data_section = "Operator" }));
                WriteLiteral("\r\n                    </td>\r\n                    <td class=\"removeRow panelist-attribute-removeitem-1 midAlignItem\">\r\n                        <div>\r\n                            <span class=\"fa fa-times deleteRow v-deleteRow\" title=\"");
                Write(Resources.Labels.RemoveItem);
                // In the template the date-mode cell always starts hidden, and absolute date is
                // pre-selected.
                WriteLiteral("\"></span>\r\n                        </div>\r\n                    </td>\r\n                    <td class=\"break width-10\"></td>\r\n                    <td class=\"content date-attribute-option hideItem\">\r\n                        <span>");
                Write(Resources.Labels.Value);
                WriteLiteral("</span>\r\n                        <select class=\"dateAttributeOptions width-94\">\r\n                            <option value=\"date\" selected>");
                Write(Resources.Labels.AbsoluteDate);
                WriteLiteral("</option>\r\n                            <option value=\"days\"> ");
                Write(Resources.Labels.ElapsedDays);
                // The value label starts visible and the number-of-days and date labels hidden,
                // matching an absolute-date condition with no value yet.
                WriteLiteral(" </option>\r\n                        </select>\r\n                    </td>\r\n                    <td class=\"content panelist-condition-value\">\r\n                        <span id=\"value\">");
                Write(Resources.Labels.Value);
                WriteLiteral("</span>\r\n                        <span id=\"numberOfDays\" class=\"hideItem\">");
                Write(Resources.Labels.NumberofDays);
                WriteLiteral("</span>\r\n                        <span id=\"date\" class=\"hideItem\">");
                Write(Resources.Labels.Date);
                // The inline template input has a width-94 class and no display style, where
                // existing inline rows set display inline.
                WriteLiteral("</span>\r\n                        <input type=\"text\" class=\"width-94 conditionValue optionFilterSection\" data-section=\"Value\" />\r\n                    </td>\r\n                    <td class=\"width-10\">\r\n                    </td>\r\n                </tr>\r\n");
            }
            else
            {
                // Popup version of the empty template, keeping the popup cell order with the
                // remove icon in the last cell.
                WriteLiteral("                    <tr class=\"conditionRow\">\r\n                        <td><span class=\"conditionIndex optionFilterSection\" data-section=\"Index\">[ConditionIndex]</span></td>\r\n                        <td class=\"content attribute\">\r\n                            <span>");
                Write(Resources.Labels.Attribute);
                WriteLiteral("</span>\r\n                            <input type=\"text\" class=\"conditionAttribute optionFilterSection v-conditionAttribute\" data-section=\"Attribute\" />\r\n                        </td>\r\n                        <td class=\"content operator\">\r\n                            <span>");
                Write(Resources.Labels.Operator);
                WriteLiteral("</span>\r\n                            ");
                // Built with the same helper call as the inline template, so both templates
                // produce the same operator list markup.
                Write(Html.DropDownList("OperatorsDropDownList", Model.OperatorsItems.AsEnumerable(), new { @class = "conditionOperator optionFilterSection", @data_section = "Operator" }));
                WriteLiteral("\r\n                        </td>\r\n                        <td class=\"content date-attribute-option hideItem\">\r\n                            <span>");
                Write(Resources.Labels.Value);
                // The popup template's date drop-down uses width-97, matching the existing popup
                // rows rather than the inline width-94.
                WriteLiteral("</span>\r\n                            <select class=\"dateAttributeOptions width-97\">\r\n                                <option value=\"date\" selected>");
                Write(Resources.Labels.AbsoluteDate);
                WriteLiteral("</option>\r\n                                <option value=\"days\"> ");
                Write(Resources.Labels.ElapsedDays);
                // This value cell carries both the popup value class and the inline
                // panelist-condition-value class.
                WriteLiteral(" </option>\r\n                            </select>\r\n                        </td>\r\n                        <td class=\"content value panelist-condition-value\">\r\n                            <span id=\"value\">");
                Write(Resources.Labels.Value);
                WriteLiteral("</span>\r\n                            <span id=\"numberOfDays\" class=\"hideItem\">");
                Write(Resources.Labels.NumberofDays);
                WriteLiteral("</span>\r\n                            <span id=\"date\" class=\"hideItem\">");
                Write(Resources.Labels.Date);
                WriteLiteral("</span>\r\n                            <input type=\"text\" class=\"conditionValue optionFilterSection\" data-section=\"Value\" />\r\n                        </td>\r\n                        <td>\r\n                            <span class=\"fa fa-times deleteRow v-deleteRow\" title=\"");
                Write(Resources.Labels.RemoveItem);
                WriteLiteral("\"></span>\r\n                        </td>\r\n                    </tr>\r\n");
            }

            // Closes the template table, its wrapper div and the outer editor div opened at the
            // start of Execute.
            WriteLiteral("            </tbody>\r\n        </table>\r\n    </div>\r\n</div>");
        }
    }
}
