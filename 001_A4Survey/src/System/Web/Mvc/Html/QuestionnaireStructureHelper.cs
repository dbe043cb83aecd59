/*
 * Renders two-cell HTML table rows that pair a setting name with its value, HTML-encoding both
 * cells. The static overloads build the markup, and the HtmlHelper extensions forward to them
 * unchanged.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.Data;
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;

namespace System.Web.Mvc.Html
{
    public static class QuestionnaireStructureHelper
    {
        public static MvcHtmlString RenderSetValueRow(string name, string value)
        {
            // A null or empty value returns null instead of a row, so unset settings add no row.
            if (value != null && !value.Equals(string.Empty))
                return MvcHtmlString.Create("<tr><td>" + HttpUtility.HtmlEncode(name) + "</td><td>" + HttpUtility.HtmlEncode(value) + "</td></tr>");
            return null;
        }

        public static MvcHtmlString RenderSetValueRow(string name, bool value)
        {
            // A bool always gives a row, showing the localized Yes or No label.
            return MvcHtmlString.Create("<tr><td>" + HttpUtility.HtmlEncode(name) + "</td><td>" + HttpUtility.HtmlEncode(value ? global::Resources.Labels.Yes : global::Resources.Labels.No) + "</td></tr>");
        }

        // The same rows as HtmlHelper extensions, as the advanced editors of the question types call them
        // (Html.RenderSetValueRow).
        public static MvcHtmlString RenderSetValueRow(this HtmlHelper helper, string name, string value)
        {
            return RenderSetValueRow(name, value);
        }

        public static MvcHtmlString RenderSetValueRow(this HtmlHelper helper, string name, bool value)
        {
            return RenderSetValueRow(name, value);
        }
    }
}
