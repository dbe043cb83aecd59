/*
 * Wraps the MVC text box, text area, radio button, check box and enum drop-down helpers so that
 * each takes an extra disabled flag. Every wrapper except the numeric one passes the flag and the
 * caller's attributes to ViewHelpers.GetHtmlAttributesForDisableable. It then hands that result to
 * the wrapped helper as its attribute set, so the tag, name and value still come from the bound
 * expression. The numeric wrapper builds its attributes through SectionHelpers and adds the
 * disabled attribute itself.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace A4Survey.Helpers
{
    [Obsolete()]
    public static class DisableableInputHelpers
    {
        public static MvcHtmlString TextBoxDisableableFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, bool disabled, object htmlAttributes = null)
        {
            return InputExtensions.TextBoxFor(htmlHelper, expression, ViewHelpers.GetHtmlAttributesForDisableable(htmlHelper, disabled, htmlAttributes));
        }

        public static MvcHtmlString TextAreaDisableableFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, bool disabled, object htmlAttributes = null)
        {
            return TextAreaExtensions.TextAreaFor(htmlHelper, expression, ViewHelpers.GetHtmlAttributesForDisableable(htmlHelper, disabled, htmlAttributes));
        }

        /// <summary>
        /// The value argument is what this radio button submits; the bound property's current value
        /// decides whether it renders checked.
        /// </summary>
        public static MvcHtmlString RadioButtonDisableableFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, object value, bool disabled, object htmlAttributes = null)
        {
            return InputExtensions.RadioButtonFor(htmlHelper, expression, value, ViewHelpers.GetHtmlAttributesForDisableable(htmlHelper, disabled, htmlAttributes));
        }

        public static MvcHtmlString CheckBoxDisableableFor<TModel>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, bool>> expression, bool disabled, object htmlAttributes = null)
        {
            return htmlHelper.CheckBoxFor(expression, ViewHelpers.GetHtmlAttributesForDisableable(htmlHelper, disabled, htmlAttributes));
        }

        public static MvcHtmlString EnumDropDownListDisableableFor<TModel, TEnum>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TEnum>> expression, bool disabled, object htmlAttributes = null)
        {
            return EnumHelpers.EnumDropDownListCustomFor<TModel, TEnum>(htmlHelper, expression, ViewHelpers.GetHtmlAttributesForDisableable(htmlHelper, disabled, htmlAttributes));
        }

        /// <summary>
        /// This overload forwards a set of enum values for EnumHelpers to leave out of the list;
        /// the overload above forwards no such set.
        /// </summary>
        public static MvcHtmlString EnumDropDownListDisableableFor<TModel, TEnum>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TEnum>> expression, IEnumerable<TEnum> excludeValues, bool disabled, object htmlAttributes = null)
        {
            return EnumHelpers.EnumDropDownListCustomFor<TModel, TEnum>(htmlHelper, expression, excludeValues, ViewHelpers.GetHtmlAttributesForDisableable(htmlHelper, disabled, htmlAttributes));
        }

        public static MvcHtmlString NumericTextBoxDisabledFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, bool disabled, object htmlAttributes = null)
        {
            // The caller's anonymous attributes are first turned into a dictionary, so the numeric
            // attributes and the disabled key end up in one collection.
            IDictionary<string, object> htmlAttributesForNumeric = SectionHelpers.GetHtmlAttributesForNumeric(htmlHelper, expression, HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));

            // When disabled is false, no disabled key is added and the attributes stay exactly as
            // SectionHelpers returned them.
            if (disabled)
            {
                htmlAttributesForNumeric.Add("disabled", "disabled");
            }

            return InputExtensions.TextBoxFor(htmlHelper, expression, htmlAttributesForNumeric);
        }
    }
}
