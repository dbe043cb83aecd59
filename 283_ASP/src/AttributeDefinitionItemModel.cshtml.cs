/*
 * Renders one attribute definition item as five hidden form fields (Id, AttributeDefinitionId,
 * Position, Label, Value), each followed by a line break. This sends the item's values back with
 * the form without showing them or letting the user edit them; Execute writes all five in a fixed
 * order.
 */
namespace ASP
{
    using A4Survey.Areas.Panel.Models;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.WebPages;
    
    public class _Page_Areas_Panel_Views_Panelists_EditorTemplates_AttributeDefinitionItemModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Panel.Models.AttributeDefinitionItemModel>
    {
        public _Page_Areas_Panel_Views_Panelists_EditorTemplates_AttributeDefinitionItemModel_cshtml()
        {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax; the cast throws if the
        /// application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
// HiddenFor names each input after its model expression, so model binding maps the posted value
// back to the same property.
Write(Html.HiddenFor(x => x.Id));

#line default
#line hidden
WriteLiteral("\r\n");

#line 2 "..\..\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
Write(Html.HiddenFor(x => x.AttributeDefinitionId));

#line default
#line hidden
WriteLiteral("\r\n");

#line 3 "..\..\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
Write(Html.HiddenFor(x => x.Position));

#line default
#line hidden
WriteLiteral("\r\n");

#line 4 "..\..\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
Write(Html.HiddenFor(x => x.Label));

#line default
#line hidden
WriteLiteral("\r\n");

#line 5 "..\..\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
Write(Html.HiddenFor(x => x.Value));

#line default
#line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
