/*
 * Renders an editor template for an AttributeDefinitionItemModel as five hidden inputs (Id,
 * AttributeDefinitionId, Position, Label, Value), each followed by a line break, so the item's
 * values are posted back with the form without being shown.
 */
namespace ASP {
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using A4Survey.Areas.Panel.Models;
    
    public class _Page_Areas_Panel_Views_Panelists_EditorTemplates_AttributeDefinitionItemModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Panel.Models.AttributeDefinitionItemModel> {
        public _Page_Areas_Panel_Views_Panelists_EditorTemplates_AttributeDefinitionItemModel_cshtml() {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax; the cast throws if it is
        /// another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
// HiddenFor takes the input's name from the lambda, which lets model binding match these fields on
// post.
Write(Html.HiddenFor(x => x.Id));

WriteLiteral("\r\n");

Write(Html.HiddenFor(x => x.AttributeDefinitionId));

WriteLiteral("\r\n");

Write(Html.HiddenFor(x => x.Position));

WriteLiteral("\r\n");

Write(Html.HiddenFor(x => x.Label));

WriteLiteral("\r\n");

Write(Html.HiddenFor(x => x.Value));

WriteLiteral("\r\n");

        }
    }
}
