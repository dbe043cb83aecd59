/*
 * Describes one entry of a button dropdown: link markup, visibility, a divider flag and HTML
 * attributes. The constructors cover a divider, a plain label and a prepared link, each with or
 * without an explicit visibility, which otherwise defaults to true.
 */
using System.Runtime.CompilerServices;
using System.Web.Mvc;

namespace A4Survey.Models
{
    public class ButtonDropDownOptionModel
    {
        public ButtonDropDownOptionModel()
        {
            this.Visible = true;
        }

        public ButtonDropDownOptionModel(bool divider, bool visible = true)
        {
            this.Visible = visible;
            this.Divider = divider;

            // A divider gets the divider CSS class and no link.
            this.HtmlAttributes = new { @class = "divider" };
        }

        public ButtonDropDownOptionModel(string label, object htmlAttributes = null)
        {
            // The label is wrapped in an anchor that has no href.
            this.ActionLink = new MvcHtmlString(string.Format("<a>{0}</a>", label));
            this.Visible = true;
            this.HtmlAttributes = htmlAttributes;
        }

        public ButtonDropDownOptionModel(string label, bool visible, object htmlAttributes = null)
        {
            this.ActionLink = new MvcHtmlString(string.Format("<a>{0}</a>", label));
            this.Visible = visible;
            this.HtmlAttributes = htmlAttributes;
        }

        public ButtonDropDownOptionModel(MvcHtmlString actionLink, object htmlAttributes = null)
        {
            this.ActionLink = actionLink;
            this.Visible = true;
            this.HtmlAttributes = htmlAttributes;
        }

        public ButtonDropDownOptionModel(MvcHtmlString actionLink, bool visible, object htmlAttributes = null)
        {
            this.ActionLink = actionLink;
            this.Visible = visible;
            this.HtmlAttributes = htmlAttributes;
        }

        public MvcHtmlString ActionLink { get; set; }
        public bool Visible { get; set; }
        public bool Divider { get; set; }
        public object HtmlAttributes { get; set; }
    }
}
