#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.WebPages.Html;
    using MelviVio.Web.Controls;
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
    
    #line default
    #line hidden
    using Resources;
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/Controls/_NpsFeedbackQuestion.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_Controls__NpsFeedbackQuestion_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.GridQuestionModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_Controls__NpsFeedbackQuestion_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute()
        {
            
            #line 7 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
Write(Html.HiddenFor(m => m.HasCommonFeedbackQuestion));

            
            #line default
            #line hidden
WriteLiteral("\r\n<script");

WriteAttribute("src", Tuple.Create(" src=\"", 121), Tuple.Create("\"", 186)
            
            #line 8 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
, Tuple.Create(Tuple.Create("", 127), Tuple.Create<System.Object, System.Int32>(Href("~/Scripts/Survey/QuestionnaireEditor/npsFeedbackQuestion.js")
, 127), false)
);

WriteLiteral("></script>\r\n<div");

WriteLiteral(" class=\"nps-feedback-question-area\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <h2");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
          Write(Resources.Labels.OpenEnd);

            
            #line default
            #line hidden
WriteLiteral("</h2>\r\n        <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" id=\"nps-feedback-question-checkbox\"");

WriteLiteral(" data-name=\"HasFeedbackQuestion\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(" ");

            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                              Write(Model.HasFeedbackQuestion ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" />\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"nps-feedback-question-section\"");

WriteAttribute("class", Tuple.Create(" class=\"", 583), Tuple.Create("\"", 635)
            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
, Tuple.Create(Tuple.Create("", 591), Tuple.Create<System.Object, System.Int32>(Model.HasFeedbackQuestion ? "" : "hidden"
, 591), false)
);

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
       Write(Html.Partial("Controls/_SentimentAnalysis", Model.Sentiment));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" id=\"has-common-feedback\"");

WriteLiteral(" name=\"has_common_feedback\"");

WriteLiteral(" ");

            
            #line 17 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                               Write((Model.HasCommonFeedbackQuestion || !Model.HasFeedbackQuestion) ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" onclick=\"SelectDefaultCustomQuestion(true)\"");

WriteLiteral(" value=\"");

            
            #line 17 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                                                                                                                                                   Write(Resources.Labels.CommonFeedbackLabel);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" checked");

WriteLiteral("><label");

WriteLiteral(" id=\"common-feedback-label\"");

WriteLiteral(">");

            
            #line 17 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                                                                                                                                                                                                                            Write(Resources.Labels.CommonFeedbackLabel);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n            <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" id=\"doesnt-have-common-feedback\"");

WriteLiteral(" name=\"has_common_feedback\"");

WriteLiteral(" ");

            
            #line 18 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                              Write((!Model.HasCommonFeedbackQuestion && Model.HasFeedbackQuestion) ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" ! onclick=\"SelectDefaultCustomQuestion(false)\"");

WriteLiteral(" value=\"");

            
            #line 18 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                                                                                                                                                            Write(Resources.Labels.CustomFeedbackLabel);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("><label>");

            
            #line 18 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                                                                                                                                                                                                               Write(Resources.Labels.CustomFeedbackLabel);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n        </div>\r\n        <div");

WriteLiteral(" id=\"nps-feedback-question-default\"");

WriteAttribute("class", Tuple.Create(" class=\"", 1591), Tuple.Create("\"", 1710)
            
            #line 19 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
, Tuple.Create(Tuple.Create("", 1599), Tuple.Create<System.Object, System.Int32>((Model.HasFeedbackQuestion && Model.HasCommonFeedbackQuestion || !Model.HasFeedbackQuestion) ? " " : " hidden"
, 1599), false)
);

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(" id=\"nps-default-variable-label\"");

WriteLiteral(">");

            
            #line 21 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                 Write(Resources.Labels.Variable);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(" id=\"nps-default-feedback-label\"");

WriteLiteral(">");

            
            #line 22 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                    Write(Resources.Labels.Text);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(" id=\"nps-answer-required-label\"");

WriteLiteral(">");

            
            #line 23 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                     Write(Resources.Labels.AnswerRequired);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"nps-feedback-variable\"");

WriteLiteral(" data-name=\"FeedbackVariable\"");

WriteLiteral(" class=\"v-setting v-variable\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2253), Tuple.Create("\"", 2291)
            
            #line 25 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
, Tuple.Create(Tuple.Create("", 2261), Tuple.Create<System.Object, System.Int32>(Model.DefaultFeedbackVariable
, 2261), false)
);

WriteLiteral(" />\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"nps-default-feedback-question\"");

WriteLiteral(" data-name=\"DefaultFeedbackQuestion\"");

WriteLiteral(" class=\"v-translatableSetting\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2432), Tuple.Create("\"", 2470)
            
            #line 26 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
, Tuple.Create(Tuple.Create("", 2440), Tuple.Create<System.Object, System.Int32>(Model.DefaultFeedbackQuestion
, 2440), false)
);

WriteLiteral(" />\r\n                <select");

WriteLiteral(" data-name=\"FeedbackAnswerRequired\"");

WriteLiteral(" id=\"nps-feedback-answer-required\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(">\r\n                    <option");

WriteLiteral(" value=\"Yes\"");

WriteLiteral(" ");

            
            #line 28 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                               Write((!Model.HasCommonFeedbackQuestion || Model.FeedbackAnswerRequired || !Model.HasFeedbackQuestion) ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 28 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                                                                                                                                                            Write(Resources.Labels.Yes);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                    <option");

WriteLiteral(" value=\"No\"");

WriteLiteral(" ");

            
            #line 29 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                        Write((Model.HasCommonFeedbackQuestion && !Model.FeedbackAnswerRequired && Model.HasFeedbackQuestion) ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 29 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                                                                                                                                                                                                          Write(Resources.Labels.No);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                </select>\r\n            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" id=\"nps-feedback-question-custom\"");

WriteAttribute("class", Tuple.Create(" class=\"", 3117), Tuple.Create("\"", 3205)
            
            #line 31 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
, Tuple.Create(Tuple.Create("", 3125), Tuple.Create<System.Object, System.Int32>((Model.HasFeedbackQuestion && !Model.HasCommonFeedbackQuestion) ? "" : "hidden"
, 3125), false)
);

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(" style=\"width:15%\"");

WriteLiteral(">");

            
            #line 33 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                 Write(Resources.Labels.Segment);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(" style=\"width:12.5%\"");

WriteLiteral(">");

            
            #line 34 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                        Write(Resources.Labels.Variable);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(" style=\"width: 40%; max-width: none !important\"");

WriteLiteral(">");

            
            #line 35 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                       Write(Resources.Labels.Text);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(" style=\"width: 25%\"");

WriteLiteral(">");

            
            #line 36 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                         Write(Resources.Labels.AnswerRequired);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(" style=\"width:15%\"");

WriteLiteral(">");

            
            #line 38 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                 Write(Resources.Labels.Promoters);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"promoters-variable\"");

WriteLiteral(" style=\"width:12%\"");

WriteLiteral(" data-name=\"PromotersVariable\"");

WriteLiteral(" class=\"v-setting v-variable\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3929), Tuple.Create("\"", 3961)
            
            #line 39 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
, Tuple.Create(Tuple.Create("", 3937), Tuple.Create<System.Object, System.Int32>(Model.PromotersVariable
, 3937), false)
);

WriteLiteral(" />\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" style=\"width:39%\"");

WriteLiteral(" id=\"promoters-feedback-question\"");

WriteLiteral(" data-name=\"PromotersFeedbackQuestion\"");

WriteLiteral(" class=\"v-translatableSetting\"");

WriteAttribute("value", Tuple.Create(" value=\"", 4120), Tuple.Create("\"", 4160)
            
            #line 40 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
, Tuple.Create(Tuple.Create("", 4128), Tuple.Create<System.Object, System.Int32>(Model.PromotersFeedbackQuestion
, 4128), false)
);

WriteLiteral(" />\r\n                <select");

WriteLiteral(" data-name=\"AnswerRequiredPromoters\"");

WriteLiteral(" style=\"width:15%\"");

WriteLiteral(" id=\"answer-required-promoters\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(">\r\n                    <option");

WriteLiteral(" value=\"Yes\"");

WriteLiteral(" ");

            
            #line 42 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                                           Write((Model.HasCommonFeedbackQuestion || Model.AnswerRequiredPromoters || !Model.HasFeedbackQuestion) ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 43 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
             Write(Resources.Labels.Yes);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                    <option");

WriteLiteral(" value=\"No\"");

WriteLiteral(" ");

            
            #line 44 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                    Write((!Model.HasCommonFeedbackQuestion && !Model.AnswerRequiredPromoters && Model.HasFeedbackQuestion) ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 44 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                                                                                                                     Write(Resources.Labels.No);

            
            #line default
            #line hidden
WriteLiteral(@"</option>
                </select>
            </div>
            <div class=""ui-control-container"">
                <div class=""label"" style=""width:15%"">");

            
            #line 47 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                 Write(Resources.Labels.Passives);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"passives-variable\"");

WriteLiteral(" style=\"width:12%\"");

WriteLiteral(" data-name=\"PassivesVariable\"");

WriteLiteral(" class=\"v-setting v-variable\"");

WriteAttribute("value", Tuple.Create(" value=\"", 5031), Tuple.Create("\"", 5062)
            
            #line 48 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
, Tuple.Create(Tuple.Create("", 5039), Tuple.Create<System.Object, System.Int32>(Model.PassivesVariable
, 5039), false)
);

WriteLiteral(" />\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" style=\"width:39%\"");

WriteLiteral(" id=\"passives-feedback-question\"");

WriteLiteral(" data-name=\"PassivesFeedbackQuestion\"");

WriteLiteral(" class=\"v-translatableSetting\"");

WriteAttribute("value", Tuple.Create(" value=\"", 5219), Tuple.Create("\"", 5258)
            
            #line 49 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
, Tuple.Create(Tuple.Create("", 5227), Tuple.Create<System.Object, System.Int32>(Model.PassivesFeedbackQuestion
, 5227), false)
);

WriteLiteral(" />\r\n                <select");

WriteLiteral(" data-name=\"AnswerRequiredPassives\"");

WriteLiteral(" style=\"width:15%\"");

WriteLiteral(" id=\"answer-required-passives\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(">\r\n                    <option");

WriteLiteral(" value=\"Yes\"");

WriteLiteral(" ");

            
            #line 51 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                                           Write((Model.HasCommonFeedbackQuestion || Model.AnswerRequiredPassives || !Model.HasFeedbackQuestion) ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 52 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                                                                                                                                                       Write(Resources.Labels.Yes);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                    <option");

WriteLiteral(" value=\"No\"");

WriteLiteral(" ");

            
            #line 53 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                        Write((!Model.HasCommonFeedbackQuestion && !Model.AnswerRequiredPassives && Model.HasFeedbackQuestion) ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 53 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                                                                                                                                                                                                          Write(Resources.Labels.No);

            
            #line default
            #line hidden
WriteLiteral(@"</option>
                </select>
            </div>
            <div class=""ui-control-container"">
                <div class=""label"" style=""width:15%"">");

            
            #line 56 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                 Write(Resources.Labels.Detractors);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"detractors-variable\"");

WriteLiteral(" style=\"width:12%\"");

WriteLiteral(" data-name=\"DetractorsVariable\"");

WriteLiteral(" class=\"v-setting v-variable\"");

WriteAttribute("value", Tuple.Create(" value=\"", 6131), Tuple.Create("\"", 6164)
            
            #line 57 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
, Tuple.Create(Tuple.Create("", 6139), Tuple.Create<System.Object, System.Int32>(Model.DetractorsVariable
, 6139), false)
);

WriteLiteral(" />\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" style=\"width:39%\"");

WriteLiteral(" id=\"detractors-feedback-question\"");

WriteLiteral(" data-name=\"DetractorsFeedbackQuestion\"");

WriteLiteral(" class=\"v-translatableSetting\"");

WriteAttribute("value", Tuple.Create(" value=\"", 6325), Tuple.Create("\"", 6366)
            
            #line 58 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
, Tuple.Create(Tuple.Create("", 6333), Tuple.Create<System.Object, System.Int32>(Model.DetractorsFeedbackQuestion
, 6333), false)
);

WriteLiteral(" />\r\n                <select");

WriteLiteral(" data-name=\"AnswerRequiredDetractors\"");

WriteLiteral(" style=\"width:15%\"");

WriteLiteral(" id=\"answer-required-detractors\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(">\r\n                    <option");

WriteLiteral(" value=\"Yes\"");

WriteLiteral(" ");

            
            #line 60 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                                           Write((Model.HasCommonFeedbackQuestion || Model.AnswerRequiredDetractors || !Model.HasFeedbackQuestion) ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 61 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                                                                                                                                                       Write(Resources.Labels.Yes);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                    <option");

WriteLiteral(" value=\"No\"");

WriteLiteral(" ");

            
            #line 62 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                        Write((!Model.HasCommonFeedbackQuestion && !Model.AnswerRequiredDetractors && Model.HasFeedbackQuestion) ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 62 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                                                                                                                                                                                                                                          Write(Resources.Labels.No);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                </select>\r\n            </div>\r\n        </div>\r\n    </div" +
">\r\n</div>\r\n<script>\r\n    if (questionnaireEditor) {\r\n    questionnaireEditor.resou" +
"rces.CommonFeedbackLabel = \"");

            
            #line 68 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                             Write(Resources.Labels.CommonFeedbackLabel);

            
            #line default
            #line hidden
WriteLiteral("\";\r\n    questionnaireEditor.resources.CustomFeedbackLabel = \"");

            
            #line 69 "..\..\Areas\Survey\Views\Questionnaire\Controls\_NpsFeedbackQuestion.cshtml"
                                                    Write(Resources.Labels.CustomFeedbackLabel);

            
            #line default
            #line hidden
WriteLiteral("\";\r\n}\r\n</script>");

        }
    }
}
#pragma warning restore 1591
