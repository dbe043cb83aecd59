#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.IO;
    using System.Security;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using A4Survey;
    using A4Survey.Areas.Survey.Models;
    using Evsano.API;
    using Evsano.Framework;
    using A4Survey.Models;
    using Evsano.Model;
    using A4Survey.Helpers;
    using Evsano.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.WebPages.Razor", "3.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/Logic/_SetPanelistDataEditor.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_Logic__SetPanelistDataEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.SetPanelistDataActionModel>
    {

#line hidden

        public _Page_Areas_Survey_Views_Questionnaire_Logic__SetPanelistDataEditor_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            WriteLiteral("<input");

            WriteLiteral(" type=\"text\"");

            WriteLiteral(" class=\"phantom-element v-actionProperty v-jsonDefinition\"");

            WriteLiteral("  data-name=\"JSONDefinition\"");

            WriteLiteral(" />\r\n\r\n<div");

            WriteLiteral(" class=\"section v-requiredField\"");

            WriteLiteral(">\r\n    <div");

            WriteLiteral(" class=\"title v-fieldName\"");

            WriteLiteral(">");

            Write(Resources.Labels.PanelName);

            WriteLiteral("</div>\r\n\r\n    <div");

            WriteLiteral(" class=\"field\"");

            WriteLiteral(">\r\n        <input");

            WriteLiteral(" type=\"text\"");

            WriteLiteral(" data-name=\"PanelId\"");

            WriteAttribute("class", Tuple.Create(" class=\"", 359), Tuple.Create("\"", 479)
            
            #line 20 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetPanelistDataEditor.cshtml"
, Tuple.Create(Tuple.Create("", 367), Tuple.Create<System.Object, System.Int32>("v-actionProperty", 367), true)
, Tuple.Create(Tuple.Create(" ", 383), Tuple.Create<System.Object, System.Int32>("v-selectPanel", 384), true)
            
            #line 20 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetPanelistDataEditor.cshtml"
, Tuple.Create(Tuple.Create(" ", 397), Tuple.Create(
#line 20 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetPanelistDataEditor.cshtml"
                                                               Model.EnforceRequiredAttributes ? "v-enforceRequiredAttributes" : string.Empty
    
#line default
#line hidden
    , 398), false)
);

            WriteAttribute("value", Tuple.Create(" value=\"", 480), Tuple.Create("\"", 504)
            
            #line 20 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetPanelistDataEditor.cshtml"
                                                                                                                           , Tuple.Create(Tuple.Create("", 488), Tuple.Create(
#line 20 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetPanelistDataEditor.cshtml"
                                                                                                                                  Model.PanelName
    
#line default
#line hidden
    , 488), false)
);

            WriteLiteral(" data-value=\"");

            Write(
#line 20 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetPanelistDataEditor.cshtml"
                                                                                         Model.PanelId
    
#line default
#line hidden
);

            WriteLiteral("\"");

            WriteLiteral(" />  \r\n    </div>\r\n</div>\r\n\r\n<div");

            WriteLiteral(" class=\"section\"");

            WriteLiteral(">\r\n    <div");

            WriteLiteral(" class=\"title\"");

            WriteLiteral(">");

            Write(Resources.Labels.PanelAttributes);

            WriteLiteral("</div>\r\n\r\n    <div");

            WriteLiteral(" class=\"field\"");

            WriteLiteral(">\r\n        <table");

            WriteLiteral(" style=\"display: none\"");

            WriteLiteral(" class=\"panel-attributes-table v-attributesTable\"");

            WriteLiteral(">\r\n            <thead>\r\n                <tr>\r\n                    <th");

            WriteLiteral(" class=\"v-attributeName\"");

            WriteLiteral(">");

            Write(Resources.Labels.Attribute);

            WriteLiteral("</th>\r\n                    <th");

            WriteLiteral(" class=\"v-attributeConditionType\"");

            WriteLiteral(">");

            Write(Resources.Labels.Formula);

            WriteLiteral("</th>\r\n                    <th");

            WriteLiteral(" class=\"v-attributeValue\"");

            WriteLiteral(">");

            Write(Resources.Labels.Value);

            WriteLiteral("</th>\r\n                    <th");

            WriteLiteral(" class=\"v-attributeOptions\"");

            WriteLiteral(">&nbsp;</th>\r\n                </tr>\r\n            </thead>\r\n            <tbody");

            WriteLiteral(" id=\"AttributesTableBody\"");

            WriteLiteral(" class=\"v-attributesTableBody\"");

            WriteLiteral(">\r\n");

            
            #line 78 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetPanelistDataEditor.cshtml"
                 foreach (var panelDataRow in Model.DataRows)
                {
                    
            
            #line default
            #line hidden
            
            #line 80 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetPanelistDataEditor.cshtml"
               Write(Html.Partial("Logic/_PanelistDataRow", panelDataRow));

            
            #line default
            #line hidden
            
            #line 80 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetPanelistDataEditor.cshtml"
                                                                      
                }
            
            #line default
            #line hidden
            WriteLiteral("            </tbody>\r\n        </table>\r\n\r\n        <div");

            WriteLiteral(" class=\"lockOnReadOnly add-item-panel hidden v-addAttributeButton\"");

            WriteLiteral(">\r\n            <div");

            WriteLiteral(" class=\"ui-img-link-container h-addAttributeRow\"");

            WriteLiteral(">\r\n                <a");

            WriteAttribute("title", Tuple.Create(" title=\"", 1610), Tuple.Create("\"", 1639)
            
            #line 83 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetPanelistDataEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1618), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Add, 1618), false)
);

            WriteLiteral("> \r\n                    <span");

            WriteLiteral(" class=\"fa fa-plus lockOnReadOnly\"");

            WriteLiteral("></span> \r\n                    <span");

            WriteLiteral(" class=\"text\"");

            WriteLiteral(">");

            Write(Resources.Labels.Add);

            WriteLiteral("</span>  \r\n                </a> \r\n            </div>            \r\n   " +
            "     </div>\r\n\r\n        <div");

            WriteLiteral(" id=\"NewAttributeDiv\"");

            WriteLiteral(" style=\"display: none\"");

            WriteLiteral(" class=\"v-newAttribute\"");

            WriteLiteral(">\r\n            <table>\r\n                <tbody");

            WriteLiteral(" class=\"newAttributeBody\"");

            WriteLiteral(">\r\n");

            WriteLiteral("                    ");

            
            #line 97 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetPanelistDataEditor.cshtml"
               Write(Html.Partial("Logic/_PanelistDataRow", PanelistDataRowModel.Empty));

            
            #line default
            #line hidden
            
            #line 97 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetPanelistDataEditor.cshtml"
                                                               
            
            #line default
            #line hidden
            WriteLiteral("\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
