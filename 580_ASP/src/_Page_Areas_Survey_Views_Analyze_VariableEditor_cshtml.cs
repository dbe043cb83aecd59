#pragma warning disable 1591

namespace ASP
{
    #line 5 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Data.SqlClient;
    using System.Net.Http;
    using System.Runtime.CompilerServices;
    using System.Security.Permissions;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
    
    #line default
    #line hidden
    using Evsano.API;
    using Evsano.API.Logging;
    using Evsano.API.Reporting;
    using Evsano.API.Security;
    using Evsano.API.Utilities;
    using Evsano.Data;
    using Evsano.Data.DTO;
    using Evsano.Resources;
    using Newtonsoft.Json;
    using Torrira.Business.DataProcessing;
    
    #line 13 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
    
    #line default
    #line hidden
    
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Analyze/VariableEditor.cshtml")]
    public class _Page_Areas_Survey_Views_Analyze_VariableEditor_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        
        #line hidden

protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
public _Page_Areas_Survey_Views_Analyze_VariableEditor_cshtml()
        {
        }
        public override void Execute()
        {

#line 1 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
  
    ViewBag.Title = "VariableEditor";

#line default
#line hidden

WriteLiteral("\r\n\r\n");


            
            #line 6 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
  
    DefineSection("scripts", () =>
    {

#line default
#line hidden

WriteLiteral("\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

            
            #line 11 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
              Write(Html.Raw(Resources.Labels.Id));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Name\": \"");

            
            #line 12 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                Write(Html.Raw(Resources.Labels.Name));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Text\": \"");

            
            #line 13 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                Write(Html.Raw(Resources.Labels.Text));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Type\": \"");

            
            #line 14 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                Write(Html.Raw(Resources.Labels.Type));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Record\": \"");

            
            #line 15 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                  Write(Html.Raw(Resources.Labels.Record));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Column\": \"");

            
            #line 16 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                  Write(Html.Raw(Resources.Labels.Column));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CalculateAllPositions\": \"");

            
            #line 17 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                               Write(Html.Raw(Resources.Labels.CalculateAllPositions));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CalculatePositions\": \"");

            
            #line 18 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                              Write(Html.Raw(Resources.Labels.CalculatePositions));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"EditPositions\": \"");

            
            #line 19 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                             Write(Html.Raw(Resources.Labels.EditPositions));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ResetPositions\": \"");

            
            #line 20 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                              Write(Html.Raw(Resources.Labels.ResetPositions));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");

            
            #line 21 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                    Write(Html.Raw(Resources.Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"MoveUp\": \"");

            
            #line 22 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                    Write(Html.Raw(Resources.Labels.MoveUp));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"MoveDown\": \"");

            
            #line 23 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                      Write(Html.Raw(Resources.Labels.MoveDown));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"MoveTo\": \"");

            
            #line 24 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                    Write(Html.Raw(Resources.Labels.MoveTo));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SelectVariables\": \"");

            
            #line 25 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                             Write(Html.Raw(Resources.Labels.SelectVariables));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SelectVariable\": \"");

            
            #line 26 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                           Write(Html.Raw(Resources.ErrorMessages.VariableNameIsRequired));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CalculationRequired\": \"");

            
            #line 27 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                               Write(Html.Raw(Resources.ErrorMessages.TXTPositionCalculationRequired));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"FieldRequired\": \"");

            
            #line 28 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                           Write(Html.Raw(Resources.ErrorMessages.FieldIsRequired));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"IsNotAInt\": \"");

            
            #line 29 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                       Write(Html.Raw(Resources.ErrorMessages.LegacyParserErrorCode9));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CalculateAllOperationNotPossible\": \"");

            
            #line 30 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                                             Write(Html.Raw(Resources.ErrorMessages.CalculateAllOperationNotPossible));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteQuestionResources = {\r\n   " +
"         \"Title\": \"");

            
            #line 34 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                   Write(Html.Raw(Resources.Titles.DeleteItems));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 35 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                     Write(Html.Raw(Resources.BlockTexts.DeleteItems));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 36 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                          Write(Html.Raw(Resources.Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 37 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                         Write(Html.Raw(Resources.InlineTexts.DeleteItemsConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

            
            #line 41 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
    });

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"container\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"tableContent\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"variable-table v-variableTable\"");

WriteLiteral("></div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" id=\"moveToPanel\"");

WriteLiteral(" class=\"basic-popup-message hidden\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"move-to-panel\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"ui-control-container clear clearfix v-moveLocationContainer\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"label requiredField\"");

WriteLiteral(">");

            
            #line 51 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                                       Write(Resources.Labels.Location);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\r\n                <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" id=\"moveBeforeLocation\"");

WriteLiteral(" name=\"moveLocation\"");

WriteLiteral(" class=\"v-moveToLocation\"");

WriteLiteral(" value=\"Over\"");

WriteLiteral(" />\r\n                <label");

WriteLiteral(" for=\"moveBeforeLocation\"");

WriteLiteral(">");

            
            #line 53 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                                         Write(Resources.Labels.MoveBefore);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\r\n                <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" id=\"moveAfterLocation\"");

WriteLiteral(" name=\"moveLocation\"");

WriteLiteral(" class=\"v-moveToLocation\"");

WriteLiteral(" value=\"Below\"");

WriteLiteral(" checked=\"checked\"");

WriteLiteral(" />\r\n                <label");

WriteLiteral(" for=\"moveAfterLocation\"");

WriteLiteral(">");

            
            #line 56 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                                        Write(Resources.Labels.MoveAfter);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n            </div>\r\n\r\n            <div");

WriteLiteral(" class=\"ui-control-container clear clearfix v-moveToContainer\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"label requiredField\"");

WriteLiteral(">");

            
            #line 60 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                                       Write(Resources.Labels.Name);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <div");

WriteLiteral(" class=\"inputField\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"v-moveToVariable\"");

WriteLiteral(" />\r\n                </div>\r\n            </div>\r\n        </div>\r\n    " +
"</div>\r\n\r\n    <div");

WriteLiteral(" id=\"editPositionPanel\"");

WriteLiteral(" class=\"basic-popup-message hidden\"");

WriteLiteral(">\r\n        <div>\r\n            <div");

WriteLiteral(" class=\"ui-control-container clear clearfix v-recordContent\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"label requiredField\"");

WriteLiteral(">");

            
            #line 70 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                                       Write(Resources.Labels.Record);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"v-record\"");

WriteLiteral(" />\r\n            </div>\r\n\r\n            <div");

WriteLiteral(" class=\"ui-control-container clear clearfix v-positionContent\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"label requiredField\"");

WriteLiteral(">");

            
            #line 74 "..\..\Areas\Survey\Views\Analyze\VariableEditor.cshtml"
                                       Write(Resources.Labels.Position);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"v-position\"");

WriteLiteral(" />\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
