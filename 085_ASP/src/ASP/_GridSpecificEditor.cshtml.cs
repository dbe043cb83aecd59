namespace ASP
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using A4Survey;
    using A4Survey.Controllers;
    using A4Survey.Models;
    using Evsano.API;
    using Evsano.Resources;
    
    #line 4 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_GridSpecificEditor.cshtml"
    using Resources;
    
    #line default
    #line hidden
    using System.Web.WebPages.Instrumentation;
    using A4API = Evsano.API;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.CodeDom", "4.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_GridSpecificEditor.cshtml")]
    public class _Page_Areas_Home_Views_Shared_ThemeEditor_EditorControls__GridSpecificEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.GridEditorModel>
    {
        public _Page_Areas_Home_Views_Shared_ThemeEditor_EditorControls__GridSpecificEditor_cshtml()
        {
        }
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            WriteLiteral("<div");
            
            #line 3 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_GridSpecificEditor.cshtml"
this.WriteLiteral(" class=\"column flex-section left v-mobileExcluded\"");

this.WriteLiteral(">\r\n    <h3>");

Write(Resources.Labels.EditGrid);

WriteLiteral("</h3>\r\n    <div");

WriteLiteral(" class=\"wrapper\"");

WriteLiteral(">\r\n\r\n        ");

#line 6 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_GridSpecificEditor.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ColorPickerControl.cshtml", new ColorPickerControlModel(Model.RowColor, "rowColor", Resources.Labels.RowColor)));

#line default
#line hidden
WriteLiteral("\r\n\r\n        ");

#line 8 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_GridSpecificEditor.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ColorPickerControl.cshtml", new ColorPickerControlModel(Model.AlternateRowColor, "alternateRowColor", Resources.Labels.AlternateRowColor)));

#line default
#line hidden
WriteLiteral("\r\n\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"column flex-section\"");

WriteLiteral(">\r\n    <h3>");

Write(Resources.Labels.Border);

WriteLiteral("</h3>\r\n    <div");

WriteLiteral(" class=\"wrapper\"");

WriteLiteral(">\r\n        ");

#line 15 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_GridSpecificEditor.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_BorderSpecificControl.cshtml", new BorderControlModel(Model.Properties)));

#line default
#line hidden
WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"column flex-section\"");

WriteLiteral(">\r\n    <h3>");

Write(Resources.Labels.ColumnHeaderSettings);

WriteLiteral("</h3>\r\n    <div");

WriteLiteral(" class=\"wrapper v-gridColumnSettings\"");

WriteLiteral(">\r\n        ");

#line 20 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_GridSpecificEditor.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ColorPickerControl.cshtml", new ColorPickerControlModel(Model.ColumnHeaderBackgroundColor, "backgroundColor", Resources.Labels.BackgroundColor)));

#line default
#line hidden
WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"column flex-section\"");

WriteLiteral(">\r\n    <h3>");

Write(Resources.Labels.RowHeaderSettings);

WriteLiteral("</h3>\r\n    <div");

WriteLiteral(" class=\"wrapper v-gridRowSettings\"");

WriteLiteral(">\r\n\r\n        ");

#line 25 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_GridSpecificEditor.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ColorPickerControl.cshtml", new ColorPickerControlModel(Model.RowHeaderBackgroundColor, "backgroundColor", Resources.Labels.BackgroundColor)));

#line default
#line hidden
WriteLiteral("\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"left label\"");

WriteLiteral(">\r\n                ");

#line 28 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_GridSpecificEditor.cshtml"
           Write(Resources.Labels.Width);

#line default
#line hidden
WriteLiteral(" (px)\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"inline v-dimensionControl v-inputText\"");

WriteLiteral(" data-property=\"width\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1882), Tuple.Create("\"", 1913)
            
            #line 30 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_GridSpecificEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1890), Tuple.Create<System.Object, System.Int32>(Model.FirstColumnWidth, 1890), false)
);

WriteLiteral(" size=\"3\"");

WriteLiteral(" />\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
