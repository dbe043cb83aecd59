/*
 * Renders Font Awesome icons as HTML for MVC views. An icon name is looked up in a fixed table of
 * CSS class strings, placed on an i element, and wrapped in a span. Optional style flags add
 * fixed-width and large classes. Names missing from the table fall back to the fa-{name}
 * convention. The same table can also be emitted as JSON, so page scripts can resolve names the
 * same way.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Web.Mvc;

namespace A4Survey.Helpers
{
    public static class IconsHelpers
    {
        /// <summary>
        /// Maps icon names to CSS class lists. Some entries already carry size or spin modifiers.
        /// Several map to an empty string, so those names never reach the fa-{name} fallback.
        /// </summary>
        private static IDictionary<string, string> icons = new Dictionary<string, string>
        {
            { "activate", "fa fa-play" },
            { "analyze", "fa fa-line-chart" },
            { "calculator", "fa fa-calculator" },
            { "calendar", "fa fa-calendar" },
            { "caret-down", "fa fa-caret-down" },
            { "caret-right", "fa fa-caret-right" },
            { "caret-up", "fa fa-caret-up" },
            { "check", "fa fa-check" },
            { "checkbox-checked", "fa fa-check-square" },
            { "checkbox-partial", "fa fa-square" },
            { "checkbox-unchecked", "fa fa-square-o" },
            { "circle", "fa fa-circle" },
            { "close", "fa fa-times" },
            { "collapse", "fa fa-minus-circle" },
            { "columns", "fa fa-lg fa-columns" },
            { "copy", "fa fa-copy" },
            { "deactivate", "fa fa-stop" },
            { "delete", "fa fa-trash" },
            { "distribute", "fa fa-share-alt" },
            { "edit", "fa fa-pencil" },
            { "error", "" },
            { "expand", "fa fa-plus-circle" },
            { "filter", "fa fa-filter" },
            { "first", "fa fa-lg fa-angle-double-left" },
            { "folder", "fa fa-folder" },
            { "folder-open", "fa fa-folder-open" },
            { "gear", "fa fa-cog" },
            { "gears", "fa fa-cogs" },
            { "group", "fa fa-users" },
            { "help", "fa fa-question-circle" },
            { "home", "fa fa-home" },
            { "image", "fa fa-image" },
            { "last", "fa fa-lg fa-angle-double-right" },
            { "loading", "fa fa-circle-o-notch fa-spin fa-fw" },
            { "lock", "fa fa-lock" },
            { "unlock", "fa fa-unlock" },
            { "log-out", "fa fa-sign-out" },
            { "menu", "fa fa-bars" },
            { "message", "fa fa-envelope" },
            { "mobile", "" },
            { "move-to", "fa fa-share" },
            { "next", "fa fa-lg fa-angle-right" },
            { "phone", "fa fa-phone" },
            { "preview", "" },
            { "previous", "fa fa-lg fa-angle-left" },
            { "print", "fa fa-print" },
            { "refresh", "fa fa-refresh" },
            { "remove", "fa fa-times" },
            { "save", "fa fa-save" },
            { "search", "fa fa-search" },
            { "select", "fa fa-minus-square" },
            { "settings", "" },
            { "star", "fa fa-star" },
            { "table", "fa fa-table" },
            { "take", "" },
            { "test", "" },
            { "text-and-sentiment-analysis", "fa fa-pie-chart" },
            { "translate", "fa fa-globe" },
            { "undo", "fa fa-undo" },
            { "user", "fa fa-user" },
            { "warning", "fa fa-warning" },
            { "workstation", "fa fa-desktop" }
        };

        /// <summary>
        /// Style-only overload that passes empty classes and title, so the span gets just the icon
        /// class and no title attribute.
        /// </summary>
        public static MvcHtmlString RenderIcon(this HtmlHelper helper, string iconName, IconStyle style)
        {
            return helper.RenderIcon(iconName, string.Empty, string.Empty, style);
        }

        public static MvcHtmlString RenderIcon(this HtmlHelper helper, string iconName, string classes = "", string title = "", IconStyle style = IconStyle.None)
        {
            var tagBuilder = new TagBuilder("span");

            // The span always has the icon class and any extra classes are appended after it. Trim
            // drops the trailing space when classes is empty: "icon " becomes "icon".
            tagBuilder.MergeAttribute("class", string.Format("icon {0}", classes).Trim());

            // A blank or whitespace title adds no attribute at all.
            if (!string.IsNullOrWhiteSpace(title))
            {
                tagBuilder.MergeAttribute("title", title);
            }

            var iconTag = new TagBuilder("i");
            // A null or blank name leaves the i element without a name-based class, but the style
            // flags below still apply.
            if (!string.IsNullOrWhiteSpace(iconName))
            {
                if (icons.ContainsKey(iconName))
                {
                    iconTag.AddCssClass(icons[iconName]);
                }
                else
                {
                    // Unknown names follow the library's own naming, so "bell" becomes "fa
                    // fa-bell".
                    iconTag.AddCssClass(string.Format("fa fa-{0}", iconName));
                }
            }
            // Each flag is tested on its own with HasFlag, so FixedWidth and Large can be combined
            // and each adds its class.
            if (style.HasFlag(IconStyle.FixedWidth))
            {
                iconTag.AddCssClass("fa-fw");
            }
            if (style.HasFlag(IconStyle.Large))
            {
                iconTag.AddCssClass("fa-lg");
            }

            // The rendered i element is assigned as raw inner HTML, which nests it inside the span
            // without encoding.
            tagBuilder.InnerHtml = iconTag.ToString();
            return new MvcHtmlString(tagBuilder.ToString());
        }

        /// <summary>
        /// Serializes the whole name-to-class table as JSON. It is wrapped in MvcHtmlString so
        /// Razor outputs it without HTML-encoding.
        /// </summary>
        public static MvcHtmlString RenderIconsCollection(this HtmlHelper helper)
        {
            return new MvcHtmlString(JsonConvert.SerializeObject(icons));
        }
    }
}
