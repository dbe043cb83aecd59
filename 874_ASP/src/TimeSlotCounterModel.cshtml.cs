namespace ASP {
#line 1 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
using A4Survey.Areas.Project.Models;

#line default
#line hidden
    
    #line 2 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
using A4Survey.Helpers;

#line default
#line hidden
    
    #line 3 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
using Evsano.API.Enums;

#line default
#line hidden
    
    #line 4 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
using Evsano.Resources;

#line default
#line hidden

    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using A4Survey;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/CallBacks/EditorTemplates/TimeSlotCounterModel.cshtml")]
    public class _Page_Areas_Project_Views_CallBacks_EditorTemplates_TimeSlotCounterModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TimeSlotCounterModel> {
        
        #line hidden
        public _Page_Areas_Project_Views_CallBacks_EditorTemplates_TimeSlotCounterModel_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
WriteLiteral("\r\n");
            
            #line 6 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
  
    if (Model != null)
    {

#line default
#line hidden
            WriteLiteral("    <tr");
            WriteAttribute("id", Tuple.Create(" id=\"", 120), Tuple.Create("\"", 142)
            
            #line 12 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
, Tuple.Create(Tuple.Create("", 125), Tuple.Create("Row", 125), true)
            
            #line 12 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
                    , Tuple.Create(Tuple.Create("", 128), Tuple.Create<System.Object, System.Int32>(Model.RowId
            
            #line default
            #line hidden
            , 128), false)
);
            WriteAttribute("class", Tuple.Create(" class=\"", 143), Tuple.Create("\"", 247)
, Tuple.Create(Tuple.Create("", 151), Tuple.Create("v-editableItem", 151), true)
            
            #line 12 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
                                             , Tuple.Create(Tuple.Create(" ", 165), Tuple.Create("row0", 166), true)
, Tuple.Create(Tuple.Create("\r\n        ", 170), Tuple.Create<System.Object, System.Int32>(new System.Web.WebPages.HelperResult(__razor_attribute_value_writer => {
            
            #line 13 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
                         if (Model.ObjectState == ObjectState.Deleted) {
            
            #line default
            #line hidden
WriteLiteralTo(__razor_attribute_value_writer, "deleted");
            
            #line 14 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
                                                                     }
            
            #line default
            #line hidden
}), 180), false)
);
            WriteLiteral(" ");
            
            #line 15 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
        
            
            #line default
            #line hidden
            
            #line 15 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
         if (Model.ObjectState == ObjectState.Deleted)
        {
        
            
            #line default
            #line hidden
WriteLiteral(" ");
WriteLiteral(" style=\"display:none;\" ");
WriteLiteral("  ");
            
            #line 17 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
        }
        
            
            #line default
            #line hidden
WriteLiteral(">\r\n        <td>\r\n            <span");
WriteLiteral(" class=\"v-itemIndex\"");
WriteLiteral(">");
            
            #line 19 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
          Write(Model.Position);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");
WriteLiteral("            ");

            
            #line 20 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
       Write(Html.HiddenFor(m => m.RowId, new { id = "id" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");
WriteLiteral("            ");
            
            #line 21 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
       Write(Html.HiddenFor(m => m.Position, new { @class = "v-rowPosition" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");
WriteLiteral("            ");
            
            #line 22 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
       Write(Html.HiddenFor(m => m.State, new { @class = "v-rowState" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");
WriteLiteral("            ");
            
            #line 23 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
       Write(Html.HiddenFor(m => m.Number));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </td>\r\n        <td>\r\n");
WriteLiteral("            ");
            
            #line 26 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
       Write(Html.NumericTextBoxFor(x => x.RespondentLevel, Html.GetHtmlAttributes("v-rowPosition")));

            
            #line default
            #line hidden
WriteLiteral("\r\n");
WriteLiteral("            ");
            
            #line 27 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
       Write(Html.ValidationMessageFor(x => x.RespondentLevel));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </td>\r\n        <td>\r\n");
WriteLiteral("            ");
            
            #line 30 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
       Write(Html.NumericTextBoxFor(x => x.MaxCounter, Html.GetHtmlAttributes("v-rowMaxCounter")));

            
            #line default
            #line hidden
WriteLiteral("\r\n");
WriteLiteral("            ");
            
            #line 31 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
       Write(Html.ValidationMessageFor(x => x.MaxCounter));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </td>\r\n        <td>\r\n            <span");
WriteLiteral(" class=\"button icon-only h-deleteRow\"");
            WriteAttribute("title", Tuple.Create(" title=\"", 1142), Tuple.Create("\"", 1174)
            
            #line 33 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
, Tuple.Create(Tuple.Create("", 1150), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Delete
            
            #line default
            #line hidden
            , 1150), false)
);
WriteLiteral(">");
            
            #line 33 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
                                                                                                                               Write(IconsHelpers.RenderIcon(Html, "times"));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        </td>\r\n    </tr>\r\n");
            
            #line 36 "..\..\Areas\Project\Views\CallBacks\EditorTemplates\TimeSlotCounterModel.cshtml"
    }

#line default
#line hidden
        }
    }
}
namespace __ASP {
    
    
    /// <summary>
    /// FastObjectFactory_app_web_jqew4n12
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.PageInspector.Loader", "16.0.0.0")]
    internal class FastObjectFactory_app_web_jqew4n12 {
        
        private FastObjectFactory_app_web_jqew4n12() {
        }
        
        /// <summary>
        /// Create Method
        /// </summary>
        /// <returns>Object instance</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.PageInspector.Loader", "16.0.0.0")]
        private static object Create_ASP__Page_Areas_Project_Views_CallBacks_EditorTemplates_TimeSlotCounterModel_cshtml() {
            return new ASP._Page_Areas_Project_Views_CallBacks_EditorTemplates_TimeSlotCounterModel_cshtml();
        }
    }
}
