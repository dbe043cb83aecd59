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
    
    #line 4 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_QuestionBlockEditor.cshtml"
    using Resources;
    
    #line default
    #line hidden
    using System.Web.WebPages.Instrumentation;
    using A4API = Evsano.API;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.CodeDom", "4.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_QuestionBlockEditor.cshtml")]
    public class _Page_Areas_Home_Views_Shared_ThemeEditor_EditorControls__QuestionBlockEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.QuestionBlockBackgroundEditorModel>
    {
        public _Page_Areas_Home_Views_Shared_ThemeEditor_EditorControls__QuestionBlockEditor_cshtml()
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
            
            #line 3 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_QuestionBlockEditor.cshtml"
this.WriteLiteral(" class=\"column flex-section left\"");

this.WriteLiteral(">\r\n    <h3>");

Write(Resources.Labels.EditQuestionBlockBackground);

WriteLiteral("</h3>\r\n    <div");

WriteLiteral(" class=\"wrapper\"");

WriteLiteral("> \r\n        <div");

WriteLiteral(" class=\"ui-control-container propertycontrol\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"left label\"");

WriteLiteral(">\r\n                ");

#line 7 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_QuestionBlockEditor.cshtml"
           Write(Resources.Labels.SameAsPage);

#line default
#line hidden
WriteLiteral("\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"field v-sameAsPageBackground\"");

WriteLiteral(">\r\n                <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" class=\"v-fontBold\"");

WriteLiteral(" ");

#line 9 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_QuestionBlockEditor.cshtml"
                                              Write(Model.SameAsPageBackground ? "checked=\"checked\"" : string.Empty);

#line default
#line hidden
WriteLiteral(">\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"v-mobileExcluded\"");

WriteLiteral(">\r\n            ");

#line 14 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_QuestionBlockEditor.cshtml"
       Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_DimensionControl.cshtml", new DimensionControlModel(Model.BackgroundWidth, "width", Resources.Labels.Width, "px")));

#line default
#line hidden
WriteLiteral("\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"v-backgroundSettingsContainer\"");

WriteAttribute("style", Tuple.Create(" style=\"", 880), Tuple.Create("\"", 929)
, Tuple.Create(Tuple.Create("", 888), Tuple.Create("display:", 888), true)
, Tuple.Create(Tuple.Create("", 896), Tuple.Create<System.Object, System.Int32>(Model.BackgroundSettingsDisplay, 896), false)
, Tuple.Create(Tuple.Create("", 928), Tuple.Create(";", 928), true)
);

WriteLiteral(">\r\n            ");

#line 17 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_QuestionBlockEditor.cshtml"
       Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ColorPickerControl.cshtml", new ColorPickerControlModel(Model.BackgroundColor, "backgroundColor", Resources.Labels.BackgroundColor)));

#line default
#line hidden
WriteLiteral("\r\n\r\n            ");

#line 19 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_QuestionBlockEditor.cshtml"
       Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_BackgroundImageControl.cshtml", new BackgroundImageControlModel(Model.Properties, Model.BackgroundImage, true)));

#line default
#line hidden
WriteLiteral("\r\n        </div>\r\n    </div> \r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"column flex-section-double\"");

WriteLiteral(">\r\n    <h3>");

Write(Resources.Labels.Border);

WriteLiteral("</h3>\r\n    <div");

WriteLiteral(" class=\"wrapper\"");

WriteLiteral("> \r\n        ");

#line 24 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_QuestionBlockEditor.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_BorderControl.cshtml", new BorderControlModel(Model.Properties)));

#line default
#line hidden
WriteLiteral("\r\n    </div> \r\n</div>");

        }
    }
}
#pragma warning restore 1591
