#pragma warning disable 1591

namespace ASP
{
    #line 1 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
    using System.IO;
    
    #line default
    #line hidden
    
    #line 4 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
    using Evsano.API.SurveySimulator.DTO;
    
    #line default
    #line hidden
    
    #line 7 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Simulation/EditorTemplates/_ProportionEditor.cshtml")]
    public class _Page_Areas_Survey_Views_Simulation_EditorTemplates__ProportionEditor_cshtml : System.Web.Mvc.WebViewPage<Evsano.API.SurveySimulator.DTO.SimulationVariableProbabilityDTO>
    {
        public _Page_Areas_Survey_Views_Simulation_EditorTemplates__ProportionEditor_cshtml()
        {
        }
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"v-proportions-variable\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"variableProportion\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"section-header\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"jq_variableName section-text\"");

WriteLiteral(">");

            
            #line 7 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
                                                                                    Write(Model.VariableName);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"sectionQuestionDescription\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"questionName\"");

WriteLiteral(">");

            
            #line 10 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
                                     Write(Model.QuestionName);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"questionText\"");

WriteLiteral(">");

            
            #line 11 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
                                   Write(Model.QuestionText);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"sectionContent\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"v-proportions proportions\"");

WriteLiteral(">\r\n                <table>\r\n");

            
            #line 15 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
                     foreach (var choiceProportion in Model.ProbabilitiesData)
                    {

            
            #line default
            #line hidden
WriteLiteral("                    <tr");

WriteLiteral(" class=\"v-proportions-choice choiceProportion\"");

WriteLiteral(">\r\n                        <td><input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"h-proportionEditor-change choiceProportionTextBox h-autonumeric\"");

WriteLiteral(" maxlength=\"5\"");

WriteAttribute("value", Tuple.Create(" value=\"", 894), Tuple.Create("\"", 925)
            
            #line 18 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
, Tuple.Create(Tuple.Create("", 902), Tuple.Create<System.Object, System.Int32>(choiceProportion.Probability
, 902), false)
);

WriteLiteral("  data-id=\"");

            
            #line 18 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
                                                                                                                       Write(choiceProportion.ChoiceId);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-oldvalue=\"");

            
            #line 18 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
                                                                                                                                                    Write(choiceProportion.Probability);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-m-dec=\"2\"");

WriteLiteral(" data-a-dec=\"");

            
            #line 18 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
                                                                                                                                                                                                                       Write(System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("  /></td>\r\n                        <td><span");

WriteLiteral(" class=\"jq_choiceText choiceText\"");

WriteLiteral(">");

            
            #line 19 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
                                                                                                              Write(choiceProportion.ChoiceText);

            
            #line default
            #line hidden
WriteLiteral("</span></td>\r\n                    </tr>\r\n");

            
            #line 21 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                </table>\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"sectionContent\"");

WriteLiteral(">\r\n");

            
            #line 27 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
              var total = Model.GetProportionTotal();


            
            #line default
            #line hidden
WriteLiteral("            <span");

WriteAttribute("class", Tuple.Create(" class=\"", 1477), Tuple.Create("\"", 1561)
, Tuple.Create(Tuple.Create("", 1485), Tuple.Create("v-proportion-total", 1485), true)
, Tuple.Create(Tuple.Create(" ", 1503), Tuple.Create("totalProportion", 1504), true)

            
            #line 28 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
, Tuple.Create(Tuple.Create(" ", 1519), Tuple.Create<System.Object, System.Int32>((total > 100 ? "invalid" : "")
, 1520), false)
);

WriteLiteral(">");

            
            #line 28 "c:\Dev\SurveySPIM\web\PublicDownload\Areas\Survey\Views\Simulation\EditorTemplates\_ProportionEditor.cshtml"
                                                                                              Write(total);

            
            #line default
            #line hidden
WriteLiteral("</span>");

WriteLiteral("<span>%</span>\r\n");

WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}

#pragma warning restore 1591
