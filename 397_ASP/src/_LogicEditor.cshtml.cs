#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.IO;
    using System.Linq;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.SessionState;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.WebPages;
    using A4Survey.Areas.Survey.Models;
    using A4Survey.Controllers;
    using A4Survey.Helpers;
    using A4Survey.Models;
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Evsano.API.Enums.Client;
    using Torrira.SAT.DAL.Entities;
    
    #line 3 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
    using Resources;

#line default
#line hidden

    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Net.Compilers", "4.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Shared/Logic/_LogicEditor.cshtml")]
    public class _Page_Views_Shared_Logic__LogicEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.LogicEditorModel>
    {

#line hidden

#line 1 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
   protected global_asax ApplicationInstance { get { return (global_asax)Context.ApplicationInstance; } }

#line default
#line hidden
        #pragma warning disable 1998
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 6 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
  
    var isBasicLogic = Model.SkipLogic.SkipLogicSyntaxType == SkipLogicSyntaxType.Normal;
    var isAdvancedLogic = !isBasicLogic;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 11 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
 if (Model.IsLookupTable)
{

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <a");

WriteLiteral(" class=\"h-addLogicRow button-add\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 14 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
       Write(IconsHelpers.RenderIcon(Html, "plus"));

            
            #line default
            #line hidden
WriteLiteral("\r\n            <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

            
            #line 15 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                     Write(Labels.Add);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        </a>\r\n    </div>\r\n");

            
            #line 18 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"logic-editor conditionControl v-logicEditor\"");

WriteLiteral(">\r\n    <div");

WriteAttribute("class", Tuple.Create(" class=\"", 480), Tuple.Create("\"", 555)
, Tuple.Create(Tuple.Create("", 488), Tuple.Create("basic-editor", 488), true)
            
            #line 20 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create(" ", 500), Tuple.Create("v-editorType", 501), true)
, Tuple.Create(Tuple.Create(" ", 513), Tuple.Create(
#line 20 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                         isBasicLogic ? "inEdit" : string.Empty

#line default
#line hidden
, 514), false)
);

WriteAttribute("style", Tuple.Create(" style=\"", 556), Tuple.Create("\"", 607)
, Tuple.Create(Tuple.Create("", 564), Tuple.Create("display:", 564), true)
            
            #line 20 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create(" ", 572), Tuple.Create(
#line 20 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                          isBasicLogic ? "block" : "none"

#line default
#line hidden
, 573), false)
);

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"ui-control-container v-filterType\"");

WriteAttribute("style", Tuple.Create(" style=\"", 665), Tuple.Create("\"", 799)
, Tuple.Create(Tuple.Create("", 673), Tuple.Create("display:", 673), true)
            
            #line 21 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create(" ", 681), Tuple.Create(
#line 21 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                           Model.SkipLogic.SkipLogicConditions != null && Model.SkipLogic.SkipLogicConditions.Count() > 1 ? "block" : "none"

#line default
#line hidden
, 682), false)
, Tuple.Create(Tuple.Create(" ", 798), Tuple.Create("", 798), true)
);

WriteLiteral(">\r\n            <select");

WriteLiteral(" class=\"v-logicCondition\"");

WriteLiteral(">\r\n                <option");

WriteLiteral(" value=\"And\"");

WriteLiteral(" ");

            
            #line 23 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                   Write(Model.SkipLogic.ConditionOperator == ConditionType.And ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 24 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
               Write(Types.ConditionTypeAnd);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </option>\r\n                <option");

WriteLiteral(" value=\"Or\"");

WriteLiteral(" ");

            
            #line 26 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                  Write(Model.SkipLogic.ConditionOperator == ConditionType.Or ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 27 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
               Write(Types.ConditionTypeOr);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </option>\r\n                <option");

WriteLiteral(" value=\"Custom\"");

WriteLiteral(" ");

            
            #line 29 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                     Write(Model.SkipLogic.ConditionOperator == ConditionType.Custom ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 30 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
               Write(Types.ConditionTypeCustom);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </option>\r\n            </select>\r\n\r\n            <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-startLogicCondition\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1600), Tuple.Create("\"", 1653)
            
            #line 33 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1608), Tuple.Create(
#line 33 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                               Model.SkipLogic.ConditionOperator.ToString()

#line default
#line hidden
, 1608), false)
);

WriteLiteral(" />\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container v-customFilterBlock\"");

WriteAttribute("style", Tuple.Create(" style=\"", 1738), Tuple.Create("\"", 1901)
, Tuple.Create(Tuple.Create("", 1746), Tuple.Create("display:", 1746), true)
            
            #line 36 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create(" ", 1754), Tuple.Create(
#line 36 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                                       isBasicLogic && Model.SkipLogic.ConditionOperator == ConditionType.Custom && Model.SkipLogic.SkipLogicConditions.Count() > 1 ? "block" : "none"

#line default
#line hidden
, 1755), false)
);

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"editor-comments\"");

WriteLiteral(">");

            
            #line 37 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                       Write(InlineTexts.CustomCondition);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <input");

WriteLiteral(" id=\"CustomConditionText\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"v-customValueSequence\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2079), Tuple.Create("\"", 2142)
            
            #line 38 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create("", 2087), Tuple.Create(
#line 38 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                            isBasicLogic ? Model.SkipLogic.Syntax : string.Empty

#line default
#line hidden
, 2087), false)
);

WriteLiteral(" />\r\n        </div>\r\n\r\n");

            
            #line 41 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
        
            
            #line default
            #line hidden
            
            #line 41 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                             
            int rowIndex = 1;
        

            
            #line default
            #line hidden
            
            #line 43 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
         
        ViewBag.HasMultipleHeaders = ViewBag.HasMultipleHeaders != null ? ViewBag.HasMultipleHeaders : false;

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 46 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
        
            
            #line default
            #line hidden
            
            #line 46 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
         if (ViewBag.HasMultipleHeaders)
        {

            
            #line default
            #line hidden
WriteLiteral("            <table");

WriteLiteral(" class=\"logic-table v-logicTable\"");

WriteLiteral(">\r\n                <thead>\r\n                    <tr>\r\n                        <td> </td>\r\n    " +
"                    <td> </td>\r\n                        <td> </td>\r\n     " +
"                   <td> </td>\r\n                        <td>&nbsp;</td>\r\n   " +
"                 </tr>\r\n                </thead>\r\n                <tbody");

WriteLiteral(" class=\"v-logicBody\"");

WriteLiteral(">\r\n");

            
            #line 54 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 54 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                     if (Model.SkipLogic.SkipLogicConditions != null)
                    {
                        foreach (var logicCondition in Model.SkipLogic.SkipLogicConditions)
                        {
                            var row = new SkipLogicRowModel(logicCondition, rowIndex++, Model.SkipLogic.HasExtendedOperators, false) {ShowMultipleHeaders = true};

            
            #line default
            #line hidden
            
            #line 57 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                       Write(Html.Partial("Logic/_LogicRow", row));

            
            #line default
            #line hidden
            
            #line 58 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                        }
                    }

            
            #line default
            #line hidden
WriteLiteral("                </tbody>\r\n            </table>\r\n");

            
            #line 61 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
        }
        else
        {

            
            #line default
            #line hidden
WriteLiteral("            <table");

WriteLiteral(" class=\"logic-table v-logicTable\"");

WriteLiteral(">\r\n                <thead>\r\n                    <tr>\r\n                        <td> </td>\r\n    " +
"                    <td>");

            
            #line 66 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                   Write(Labels.Variable);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                        <td>");

            
            #line 67 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                   Write(Labels.Operator);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                        <td>");

            
            #line 68 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                   Write(Labels.Value);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                        <td>&nbsp;</td>\r\n                    </tr>\r\n     " +
"           </thead>\r\n                <tbody");

WriteLiteral(" class=\"v-logicBody\"");

WriteLiteral(">\r\n");

            
            #line 72 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 72 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                     if (Model.SkipLogic.SkipLogicConditions != null)
                    {
                        foreach (var logicCondition in Model.SkipLogic.SkipLogicConditions)
                        {

            
            #line default
            #line hidden
            
            #line 75 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                       Write(Html.Partial("Logic/_LogicRow", new SkipLogicRowModel(logicCondition, rowIndex++, Model.SkipLogic.HasExtendedOperators, false)));

            
            #line default
            #line hidden
            
            #line 76 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                        }
                    }

            
            #line default
            #line hidden
WriteLiteral("                </tbody>\r\n            </table>\r\n");

            
            #line 79 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
        }
    

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"add-item-panel v-addLogicPanel no-print\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"ui-img-link-container ui-unset-vertical-align\"");

WriteLiteral(">\r\n");

            
            #line 84 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                
            
            #line default
            #line hidden
            
            #line 84 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                 if (!Model.IsLookupTable)
                {

            
            #line default
            #line hidden
WriteLiteral("                    <a");

WriteLiteral(" class=\"h-addLogicRow button-add\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 86 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                   Write(IconsHelpers.RenderIcon(Html, "plus"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

            
            #line 87 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                 Write(Labels.Add);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    </a>\r\n");

            
            #line 89 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                }
            

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 91 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                
            
            #line default
            #line hidden
            
            #line 91 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                 if (ViewHelpers.HasFeature(FeatureType.AdvancedLogic))
                {

            
            #line default
            #line hidden
WriteLiteral("                    <a");

WriteLiteral(" class=\"v-advanceLink h-editorSyntaxType\"");

WriteAttribute("title", Tuple.Create(" title=\"", 4946), Tuple.Create("\"", 4980)
            
            #line 93 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create("", 4954), Tuple.Create(
#line 93 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                                          Labels.Advanced

#line default
#line hidden
, 4954), false)
);

WriteLiteral(">\r\n                        <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

            
            #line 94 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                 Write(Labels.Advanced);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    </a>\r\n");

            
            #line 96 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                }
            

            
            #line default
            #line hidden
WriteLiteral("            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"hidden v-newLogicRow\"");

WriteLiteral(">\r\n            <table>\r\n                <tbody>\r\n");

            
            #line 101 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 101 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                      rowIndex = 0;

            
            #line default
            #line hidden
            
            #line 102 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
               Write(Html.Partial("Logic/_LogicRow", ViewBag.HasMultipleHeaders ? new SkipLogicRowModel(new SkipLogicCondition(), rowIndex, Model.SkipLogic.HasExtendedOperators, true) : new SkipLogicRowModel(new SkipLogicCondition(), rowIndex, Model.SkipLogic.HasExtendedOperators, false)));

            
            #line default
            #line hidden
WriteLiteral("                </tbody>\r\n            </table>\r\n        </div>\r\n    </div>\r\n\r\n" +
"    <div");

WriteAttribute("class", Tuple.Create(" class=\"", 5934), Tuple.Create("\"", 6014)
, Tuple.Create(Tuple.Create("", 5942), Tuple.Create("v-advancedEditor", 5942), true)
, Tuple.Create(Tuple.Create(" ", 5958), Tuple.Create("v-editorType", 5959), true)
            
            #line 111 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create(" ", 5971), Tuple.Create(
#line 111 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                                        isAdvancedLogic ? "inEdit" : string.Empty

#line default
#line hidden
, 5972), false)
);

WriteAttribute("style", Tuple.Create(" style=\"", 6015), Tuple.Create("\"", 6121)
, Tuple.Create(Tuple.Create("", 6023), Tuple.Create("display:", 6023), true)
            
            #line 111 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create(" ", 6031), Tuple.Create(
#line 111 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                                                 Model.SkipLogic.SkipLogicSyntaxType == SkipLogicSyntaxType.Advanced ? "block" : "none"

#line default
#line hidden
, 6032), false)
);

WriteLiteral(">\r\n        <textarea");

WriteLiteral(" id=\"AdvancedCondition\"");

WriteLiteral(" rows=\"4\"");

WriteLiteral(" cols=\"60\"");

WriteLiteral(" class=\"v-advanceCondition\"");

WriteLiteral(">");

            
            #line 112 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                                                                                                                                              Write(isAdvancedLogic ? Model.SkipLogic.Syntax : string.Empty);

            
            #line default
            #line hidden
WriteLiteral("</textarea>\r\n\r\n        <a");

WriteLiteral(" class=\"h-editorSyntaxType ui-img-link-container\"");

WriteAttribute("title", Tuple.Create(" title=\"", 6342), Tuple.Create("\"", 6373)
            
            #line 114 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create("", 6350), Tuple.Create(
#line 114 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                                     Labels.Basic

#line default
#line hidden
, 6350), false)
);

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

            
            #line 115 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                 Write(Labels.Basic);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        </a>\r\n    </div>\r\n\r\n    <input");

WriteLiteral(" id=\"HiddenSyntaxTypeStart\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-syntaxTypeStartValue\"");

WriteAttribute("value", Tuple.Create(" value=\"", 6550), Tuple.Create("\"", 6605)
            
            #line 119 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create("", 6558), Tuple.Create(
#line 119 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                               Model.SkipLogic.SkipLogicSyntaxType.ToString()

#line default
#line hidden
, 6558), false)
);

WriteLiteral(" />\r\n    <!-- Used for custom filter and advanced edition -->\r\n    <input");

WriteLiteral(" id=\"HiddenConditionStartValue\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-syntaxConditionStartValue\"");

WriteAttribute("value", Tuple.Create(" value=\"", 6760), Tuple.Create("\"", 6791)
            
            #line 121 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create("", 6768), Tuple.Create(
#line 121 "..\..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                             Model.SkipLogic.Syntax

#line default
#line hidden
, 6768), false)
);

WriteLiteral(" />\r\n</div>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
