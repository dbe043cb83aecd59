using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Evsano.API.DTO;
using Newtonsoft.Json;
using Resources;

namespace A4Survey.Helpers
{
    /// <summary>
    /// Writes enums and option lists into a page as script objects, so that the page scripts read members, values
    /// and labels by name. Each call gives a whole script element, as the views and the models' option texts
    /// (written with Html.Raw) place them.
    /// </summary>
    public static class EnumHelpers
    {
        /// <summary>The enum's members by name: var DtsTypes = {"Access": 1, ...}; with valuesAsStrings, "1".</summary>
        public static MvcHtmlString RenderJavascriptEnum<T>(this HtmlHelper helper, bool valuesAsStrings = true) where T : struct
        {
            var members = Enum.GetNames(typeof(T)).ToDictionary(name => name, name => Value((T)Enum.Parse(typeof(T), name), valuesAsStrings));
            return Script(typeof(T).Name, members);
        }

        /// <summary>
        /// The enum's members with their translated labels, less the excluded ones:
        /// var QuotaStatusDetails = [{"Name": "Open", "Value": "0", "Label": "..."}, ...].
        /// </summary>
        public static MvcHtmlString RenderJavascriptEnumDetails<T>(this HtmlHelper helper, IEnumerable<T> excluded = null, bool valuesAsStrings = true) where T : struct
        {
            var skip = new HashSet<T>(excluded ?? Enumerable.Empty<T>());
            var details = Enum.GetNames(typeof(T)).Select(name => new { name, value = (T)Enum.Parse(typeof(T), name) }).Where(member => !skip.Contains(member.value))
                .Select(member => new NameValueLabelDTO<object>(member.name, Value(member.value, valuesAsStrings), TypeTranslator.TranslateEnum(member.value) ?? member.name));
            return Script(typeof(T).Name + "Details", details);
        }

        /// <summary>An option list under the given name: var Roles = [{"Name": ..., "Value": ..., "Label": ...}, ...].</summary>
        public static MvcHtmlString RenderJavascriptEnumList<TValue>(string name, IEnumerable<NameValueLabelDTO<TValue>> items)
        {
            return Script(name, items);
        }

        /// <summary>
        /// A select element of the enum's members for the model property, each labelled with its translated
        /// text (else its name) and valued with its number, as the built-in enum drop-down lists write them;
        /// with excludeNone, a member named None is left out.
        /// </summary>
        public static MvcHtmlString EnumDropDownListCustomFor<TModel, TEnum>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TEnum>> expression, object htmlAttributes = null, bool exclude_none = false)
        {
            return htmlHelper.DropDownListFor(expression, Options(typeof(TEnum), null, exclude_none, null), Attributes(htmlAttributes));
        }

        /// <summary>The select element of the enum's members for the model property, less the excluded values.</summary>
        public static MvcHtmlString EnumDropDownListCustomFor<TModel, TEnum>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TEnum>> expression, IEnumerable<TEnum> excludeValues, object htmlAttributes = null)
        {
            var excluded = (excludeValues ?? Enumerable.Empty<TEnum>()).Select(value => (object)value);
            return htmlHelper.DropDownListFor(expression, Options(typeof(TEnum), excluded, false, null), Attributes(htmlAttributes));
        }

        /// <summary>A select element of the enum's members under the given name, with the given member selected.</summary>
        public static MvcHtmlString EnumDropDownListCustom<TEnum>(this HtmlHelper htmlHelper, string name, TEnum selectedValue, object htmlAttributes = null) where TEnum : struct
        {
            return htmlHelper.DropDownList(name, Options(typeof(TEnum), null, false, selectedValue), Attributes(htmlAttributes));
        }

        /// <summary>
        /// A check box for each of the enum's members for a model property holding a set of them, those it holds
        /// checked, as the portal's check box lists write them (translated labels, numeric values); with
        /// appendSelectAll a select-all box first, and the excluded values left out.
        /// </summary>
        public static MvcHtmlString EnumCheckBoxListFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, IEnumerable<TProperty>>> expression, IDictionary<string, object> htmlAttributes = null, bool appendSelectAll = false, IEnumerable<TProperty> excludedValues = null)
        {
            var selected = ((IEnumerable<TProperty>)ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData).Model ?? Enumerable.Empty<TProperty>()).Select(value => (object)value).ToList();
            var items = Options(typeof(TProperty), (excludedValues ?? Enumerable.Empty<TProperty>()).Select(value => (object)value), false, null);
            foreach (var item in items)
            {
                item.Selected = selected.Any(value => Convert.ToInt64(value).ToString() == item.Value);
            }
            return htmlHelper.CheckBoxListFor(expression, items, htmlAttributes, appendSelectAll);
        }

        /// <summary>
        /// A radio button for each of the enum's members for the model property, its value checked, as the portal's
        /// radio button lists write them (translated labels, numeric values); with excludeNone, a member named None
        /// is left out.
        /// </summary>
        public static MvcHtmlString EnumRadioButtonListFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, bool excludeNone = false, IDictionary<string, object> htmlAttributes = null, bool addAutoClass = true, string classForWrapper = null, bool appendToDiv = true)
        {
            object value = ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData).Model;
            return htmlHelper.RadioButtonListFor(expression, Options(typeof(TProperty), null, excludeNone, value), htmlAttributes, addAutoClass, classForWrapper, appendToDiv);
        }

        private static IEnumerable<SelectListItem> Options(Type type, IEnumerable<object> excluded, bool excludeNone, object selected)
        {
            Type enumType = Nullable.GetUnderlyingType(type) ?? type;
            var skip = new HashSet<object>(excluded ?? Enumerable.Empty<object>());
            return Enum.GetNames(enumType).Where(name => !(excludeNone && name == "None")).Select(name => Enum.Parse(enumType, name)).Where(value => !skip.Contains(value))
                .Select(value => new SelectListItem { Text = TypeTranslator.TranslateEnum(value) ?? value.ToString(), Value = Convert.ToInt64(value).ToString(), Selected = value.Equals(selected) })
                .ToList();
        }

        private static IDictionary<string, object> Attributes(object htmlAttributes)
        {
            return htmlAttributes as IDictionary<string, object> ?? HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
        }

        private static object Value<T>(T value, bool asString)
        {
            long number = Convert.ToInt64(value);
            return asString ? (object)number.ToString() : number;
        }

        private static MvcHtmlString Script(string name, object value)
        {
            return MvcHtmlString.Create(string.Format("<script type=\"text/javascript\">var {0} = {1};</script>", name, JsonConvert.SerializeObject(value)));
        }
    }
}
