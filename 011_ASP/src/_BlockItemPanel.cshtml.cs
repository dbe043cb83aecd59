#pragma warning disable 1591

namespace ASP
{
    using A4Survey;
    using A4Survey.Areas.Survey.Models;
    using A4Survey.Helpers;
    using System.Web.Mvc.Html;
    using A4Survey.Models;
    using Evsano.API.Entities;
    using Evsano.Model;
    using Evsano.Model.SAT.Enums;
    using Evsano.Resources;
    using System;
    using System.Data;
    using System.Text;
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 3 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    using A4Survey.Areas.Survey.Models;
    
    #line default
    #line hidden
    
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 5 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    
    #line 6 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    
    #line 7 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 8 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 9 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 10 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    using Evsano.API.Entities;
    
    #line default
    #line hidden
    
    
    #line 11 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 12 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 13 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 14 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 15 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 16 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 17 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 18 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 19 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 20 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 21 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    using Evsano.Model;
    
    #line default
    #line hidden
    
    
    #line 22 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 23 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 24 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 25 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 26 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    using Evsano.Model.SAT.Enums;
    
    #line default
    #line hidden
    
    
    #line 27 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    
    #line 28 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 29 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 30 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 31 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 32 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 33 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    using System;
    
    #line default
    #line hidden
    
    
    #line 34 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 35 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 36 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 37 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    using System.Data;
    
    #line default
    #line hidden
    
    
    #line 38 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 39 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 40 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    using System.Text;
    
    #line default
    #line hidden
    
    
    #line 41 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 42 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 43 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 44 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/_BlockItemPanel.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire__BlockItemPanel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.QuestionnaireQuestionModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire__BlockItemPanel_cshtml()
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
            
            #line 47 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
  
    if (Model.BlockItem != null)
    {
        var isPageBreak = Model.BlockItem is IPageBreak;

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteAttribute("id", Tuple.Create(" id=\"", 219), Tuple.Create("\"", 242)
            
            #line 54 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
, Tuple.Create(Tuple.Create("", 224), Tuple.Create<System.Object, System.Int32>(Model.BlockItemId
            
            #line default
            #line hidden
, 224), false)
);

WriteLiteral(" class=\"block-item-panel v-blockItemPanel\"");

WriteLiteral(">\r\n        <div");

WriteAttribute("class", Tuple.Create(" class=\"", 300), Tuple.Create("\"", 396), Tuple.Create(Tuple.Create("", 308), Tuple.Create("hidden", 308), true)
, Tuple.Create(Tuple.Create(" ", 314), Tuple.Create("move-block-item", 315), true)
, Tuple.Create(Tuple.Create(" ", 330), Tuple.Create("v-moveBlockItem", 331), true)
            
            #line 56 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
, Tuple.Create(Tuple.Create(" ", 346), Tuple.Create<System.Object, System.Int32>(isPageBreak ? "page-break-move" : string.Empty
            
            #line default
            #line hidden
, 347), false)
);

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"fa fa-lg fa-ellipsis-v move-handle\"");

WriteLiteral("></span>\r\n        </div>\r\n\r\n");

            
            #line 59 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
        if (isPageBreak)
        {

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"page-break-wrapper\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"page-break\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" class=\"page-break-check v-pageBreakCheck\"");

WriteLiteral(" />\r\n                    <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

            
            #line 63 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                          Write(Resources.Labels.PageBreak);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    <div");

WriteLiteral(" class=\"block-item-options hidden\"");

WriteLiteral(">\r\n                        <a");

WriteLiteral(" class=\"h-deletePageBreak\"");

WriteAttribute("title", Tuple.Create(" title=\"", 891), Tuple.Create("\"", 923)
            
            #line 65 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    , Tuple.Create(Tuple.Create("", 899), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Delete
            
            #line default
            #line hidden
, 899), false)
);

WriteLiteral(">");

            
            #line 65 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                Write(IconsHelpers.RenderIcon(Html, "trash"));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n");

            
            #line 69 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
        }
        else
        {
            var blockItem = (IQuestion)Model.BlockItem;

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"question-display v-questionDisplay\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"item-header\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"question-title-group v-questionTitleGroup\"");

WriteLiteral(">\r\n                        <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" class=\"question-check v-questionCheck\"");

WriteLiteral(" />\r\n                        <div");

WriteLiteral(" class=\"question-title-edit-zone v-questionTitleEditZone\"");

WriteLiteral(">\r\n                            <span");

WriteAttribute("class", Tuple.Create(" class=\"", 1563), Tuple.Create("\"", 1682)
, Tuple.Create(Tuple.Create("", 1571), Tuple.Create("question-title", 1571), true)
, Tuple.Create(Tuple.Create(" ", 1585), Tuple.Create("h-expandQuestion", 1586), true)
, Tuple.Create(Tuple.Create(" ", 1602), Tuple.Create("h-questionTitle", 1603), true)
, Tuple.Create(Tuple.Create(" ", 1618), Tuple.Create("v-questionTitle", 1619), true)
            
            #line 77 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
, Tuple.Create(Tuple.Create(" ", 1634), Tuple.Create<System.Object, System.Int32>(!blockItem.Active ? "inactive" : string.Empty
            
            #line default
            #line hidden
, 1635), false)
);

WriteLiteral(">");

            
            #line 77 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                                                                                                                       Write(blockItem.Name);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

            
            #line 79 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                        if (Model.IsBetaQuestion)
                        {

            
            #line default
            #line hidden
WriteLiteral("                                <span");

WriteLiteral(" class=\"beta-question-label\"");

WriteLiteral(">\r\n");

WriteLiteral("                                    ");

            
            #line 81 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                               Write(Resources.Labels.BetaQuestion);

            
            #line default
            #line hidden
WriteLiteral("\r\n                                </span>\r\n");

            
            #line 83 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                        }

            
            #line default
            #line hidden
WriteLiteral("                            ");

            
            #line 85 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                        Write(IconsHelpers.RenderIcon(Html, "pencil", "question-title-edit-icon v-questionTitleEdit", Resources.Labels.Rename));

            
            #line default
            #line hidden
WriteLiteral("\r\n                            <div");

WriteLiteral(" class=\"question-flags\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 88 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                Write(IconsHelpers.RenderIcon(Html, "ban", "inactive-question v-inactiveQuestion " + (blockItem.Active ? "hidden" : "")));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <span");

WriteAttribute("class", Tuple.Create(" class=\"", 2331), Tuple.Create("\"", 2398)
, Tuple.Create(Tuple.Create("", 2339), Tuple.Create("label", 2339), true)
, Tuple.Create(Tuple.Create(" ", 2344), Tuple.Create("v-inactiveQuestion", 2345), true)
            
            #line 89 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
, Tuple.Create(Tuple.Create(" ", 2363), Tuple.Create<System.Object, System.Int32>(blockItem.Active ? "hidden" : ""
            
            #line default
            #line hidden
, 2364), false)
);

WriteLiteral(">");

            
            #line 89 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                                                                                   Write(Resources.Labels.Inactive);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                            </div>\r\n                        </div>\r\n            " +
"        </div>\r\n\r\n                    <div");

WriteLiteral(" class=\"inline-options block-item-options hidden\"");

WriteLiteral(">\r\n                        <a");

WriteAttribute("class", Tuple.Create(" class=\"", 2635), Tuple.Create("\"", 2716)
, Tuple.Create(Tuple.Create("", 2643), Tuple.Create("expand-question", 2643), true)
, Tuple.Create(Tuple.Create(" ", 2658), Tuple.Create("h-expandQuestion", 2659), true)
, Tuple.Create(Tuple.Create(" ", 2675), Tuple.Create("v-expandButton", 2676), true)
            
            #line 94 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
, Tuple.Create(Tuple.Create(" ", 2690), Tuple.Create<System.Object, System.Int32>(Model.CloseQuestionClass
            
            #line default
            #line hidden
, 2691), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 2717), Tuple.Create("\"", 2749)
            
            #line 94 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                                            , Tuple.Create(Tuple.Create("", 2725), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Expand
            
            #line default
            #line hidden
, 2725), false)
);

WriteLiteral(">");

            
            #line 94 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                                                                    Write(IconsHelpers.RenderIcon(Html, "plus-circle"));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                        <a");

WriteAttribute("class", Tuple.Create(" class=\"", 2814), Tuple.Create("\"", 2897)
, Tuple.Create(Tuple.Create("", 2822), Tuple.Create("expand-question", 2822), true)
, Tuple.Create(Tuple.Create(" ", 2837), Tuple.Create("h-expandQuestion", 2838), true)
, Tuple.Create(Tuple.Create(" ", 2854), Tuple.Create("v-collapseButton", 2855), true)
            
            #line 95 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
, Tuple.Create(Tuple.Create("  ", 2871), Tuple.Create<System.Object, System.Int32>(Model.OpenQuestionClass
            
            #line default
            #line hidden
, 2873), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 2898), Tuple.Create("\"", 2932)
            
            #line 95 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                                                         , Tuple.Create(Tuple.Create("", 2906), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Collapse
            
            #line default
            #line hidden
, 2906), false)
);

WriteLiteral(">");

            
            #line 95 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                                                                                  Write(IconsHelpers.RenderIcon(Html, "minus-circle"));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                        <div");

WriteLiteral(" class=\"option-seperator\"");

WriteLiteral("></div>\r\n                        <a");

WriteLiteral(" class=\"h-editQuestion\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3083), Tuple.Create("\"", 3113)
            
            #line 97 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
      , Tuple.Create(Tuple.Create("", 3091), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Edit
            
            #line default
            #line hidden
, 3091), false)
);

WriteLiteral(">");

            
            #line 97 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                        Write(IconsHelpers.RenderIcon(Html, "pencil"));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n\r\n");

            
            #line 99 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                        if (Model.CanModify)
                        {

            
            #line default
            #line hidden
WriteLiteral("                            <div");

WriteLiteral(" class=\"option-seperator\"");

WriteLiteral("></div>\r\n");

WriteLiteral("                            <div");

WriteLiteral(" class=\"options-list v-optionList\"");

WriteLiteral(">\r\n                                <a");

WriteLiteral(" class=\"h-questionMoreOptions\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3422), Tuple.Create("\"", 3452)
            
            #line 102 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    , Tuple.Create(Tuple.Create("", 3430), Tuple.Create<System.Object, System.Int32>(Resources.Labels.More
            
            #line default
            #line hidden
, 3430), false)
);

WriteLiteral(">\r\n");

WriteLiteral("                                    ");

            
            #line 103 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                               Write(IconsHelpers.RenderIcon(Html, "caret-down", "v-moreOptions"));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 103 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                                            Write(Resources.Labels.More);

            
            #line default
            #line hidden
WriteLiteral("\r\n                                </a>\r\n\r\n                                <ul");

WriteLiteral(" class=\"item-options-list hidden v-optionListItems\"");

WriteLiteral(">\r\n                                    <li");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral("><a");

WriteLiteral(" class=\"h-copyQuestion\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3775), Tuple.Create("\"", 3805)
            
            #line 106 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
, Tuple.Create(Tuple.Create("", 3783), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Copy
            
            #line default
            #line hidden
, 3783), false)
);

WriteLiteral(">");

            
            #line 106 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                  Write(Resources.Labels.Copy);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                                    <li");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral("><a");

WriteLiteral(" class=\"h-moveQuestion\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3922), Tuple.Create("\"", 3954)
            
            #line 107 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
, Tuple.Create(Tuple.Create("", 3930), Tuple.Create<System.Object, System.Int32>(Resources.Labels.MoveTo
            
            #line default
            #line hidden
, 3930), false)
);

WriteLiteral(">");

            
            #line 107 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                   Write(Resources.Labels.MoveTo);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                                    <li");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral("><a");

WriteLiteral(" class=\"h-splitBlock\"");

WriteAttribute("title", Tuple.Create(" title=\"", 4071), Tuple.Create("\"", 4107)
            
            #line 108 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
, Tuple.Create(Tuple.Create("", 4079), Tuple.Create<System.Object, System.Int32>(Resources.Labels.SplitBlock
            
            #line default
            #line hidden
, 4079), false)
);

WriteLiteral(">");

            
            #line 108 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                     Write(Resources.Labels.SplitBlock);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                                    <li");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral("><a");

WriteLiteral(" class=\"h-addToLibrary\"");

WriteAttribute("title", Tuple.Create(" title=\"", 4230), Tuple.Create("\"", 4268)
            
            #line 109 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
, Tuple.Create(Tuple.Create("", 4238), Tuple.Create<System.Object, System.Int32>(Resources.Labels.AddToLibrary
            
            #line default
            #line hidden
, 4238), false)
);

WriteLiteral(">");

            
            #line 109 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                       Write(Resources.Labels.AddToLibrary);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                                    <li");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral("><a");

WriteLiteral(" class=\"h-activateDeactivateQuestion\"");

WriteAttribute("title", Tuple.Create(" title=\"", 4407), Tuple.Create("\"", 4451)
            
            #line 110 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
, Tuple.Create(Tuple.Create("", 4415), Tuple.Create<System.Object, System.Int32>(Resources.Labels.ActivateDeactivate
            
            #line default
            #line hidden
, 4415), false)
);

WriteLiteral(">");

            
            #line 110 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                              Write(Resources.Labels.ActivateDeactivate);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                                    <li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n");

            
            #line 111 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                    if (!Model.IsSecuredTemporaryVariable)
                                    {

            
            #line default
            #line hidden
WriteLiteral("                                        <li");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral("><a");

WriteLiteral(" class=\"h-editSkipLogic\"");

WriteAttribute("title", Tuple.Create(" title=\"", 4766), Tuple.Create("\"", 4801)
            
            #line 113 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
, Tuple.Create(Tuple.Create("", 4774), Tuple.Create<System.Object, System.Int32>(Resources.Labels.SkipLogic
            
            #line default
            #line hidden
, 4774), false)
);

WriteLiteral(">");

            
            #line 113 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                      Write(Resources.Labels.SkipLogic);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

            
            #line 114 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 115 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                               if (blockItem.Type.Name != "HeatMap")
                               {
                                    if (Model.HasAdvancedLogic && !Model.IsSecuredTemporaryVariable)
                                    {

            
            #line default
            #line hidden
WriteLiteral("                                            <li");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral("><a");

WriteLiteral(" class=\"h-editAdvanceLogic\"");

WriteAttribute("title", Tuple.Create(" title=\"", 5297), Tuple.Create("\"", 5336)
            
            #line 118 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
, Tuple.Create(Tuple.Create("", 5305), Tuple.Create<System.Object, System.Int32>(Resources.Labels.AdvancedLogic
            
            #line default
            #line hidden
, 5305), false)
);

WriteLiteral(">");

            
            #line 118 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                              Write(Resources.Labels.AdvancedLogic);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

            
            #line 119 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                    }
                                    else
                                    {

            
            #line default
            #line hidden
WriteLiteral("                                            <li");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral("><a");

WriteLiteral(" class=\"h-editAdvanceLogic\"");

WriteAttribute("title", Tuple.Create(" title=\"", 5606), Tuple.Create("\"", 5643)
            
            #line 122 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
, Tuple.Create(Tuple.Create("", 5614), Tuple.Create<System.Object, System.Int32>(Resources.Labels.BranchRules
            
            #line default
            #line hidden
, 5614), false)
);

WriteLiteral(">");

            
            #line 122 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                              Write(Resources.Labels.BranchRules);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

            
            #line 123 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                    }
                               }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 126 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                               if (Model.AllowChangeQuestionType)
                               {

            
            #line default
            #line hidden
WriteLiteral("                                            <li");

WriteLiteral(" class=\"h-changeQuestionType clearfix\"");

WriteLiteral("><a");

WriteAttribute("title", Tuple.Create(" title=\"", 5973), Tuple.Create("\"", 6017)
            
            #line 127 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
, Tuple.Create(Tuple.Create("", 5981), Tuple.Create<System.Object, System.Int32>(Resources.Labels.ChangeQuestionType
            
            #line default
            #line hidden
, 5981), false)
);

WriteLiteral(">");

            
            #line 127 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                          Write(Resources.Labels.ChangeQuestionType);

            
            #line default
            #line hidden
WriteLiteral("</a><div");

WriteLiteral(" class=\"question-types v-questionTypesPanel\"");

WriteLiteral("></div></li>\r\n");

            
            #line 128 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                               }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 130 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                    if (blockItem.Active)
                                    {

            
            #line default
            #line hidden
WriteLiteral("                                        <li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n");

WriteLiteral("                                        <li");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral("><a");

WriteLiteral(" class=\"h-previewSurveyAtQuestion\"");

WriteLiteral(" data-id=\"");

            
            #line 133 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                                                              Write(blockItem.Id);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteAttribute("title", Tuple.Create(" title=\"", 6448), Tuple.Create("\"", 6481)
            
            #line 133 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
      , Tuple.Create(Tuple.Create("", 6456), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Preview
            
            #line default
            #line hidden
, 6456), false)
);

WriteLiteral(">");

            
            #line 133 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                        Write(Resources.Labels.Preview);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

            
            #line 134 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                    }

            
            #line default
            #line hidden
WriteLiteral("                                </ul>\r\n                            </div>\r\n");

WriteLiteral("                            <div");

WriteLiteral(" class=\"option-seperator\"");

WriteLiteral("></div>\r\n");

WriteLiteral("                            <a");

WriteLiteral(" class=\"h-deleteQuestion\"");

WriteAttribute("title", Tuple.Create(" title=\"", 6756), Tuple.Create("\"", 6788)
            
            #line 139 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
, Tuple.Create(Tuple.Create("", 6764), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Delete
            
            #line default
            #line hidden
, 6764), false)
);

WriteLiteral(">");

            
            #line 139 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                      Write(IconsHelpers.RenderIcon(Html, "trash"));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n");

            
            #line 140 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                        }

            
            #line default
            #line hidden
WriteLiteral("                    </div>\r\n                </div>\r\n\r\n                <div");

WriteAttribute("class", Tuple.Create(" class=\"", 6922), Tuple.Create("\"", 6993)
, Tuple.Create(Tuple.Create("", 6930), Tuple.Create("editable-content", 6930), true)
, Tuple.Create(Tuple.Create(" ", 6946), Tuple.Create("v-editQuestionContent", 6947), true)
            
            #line 143 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
, Tuple.Create(Tuple.Create(" ", 6968), Tuple.Create<System.Object, System.Int32>(Model.OpenQuestionClass
            
            #line default
            #line hidden
, 6969), false)
);

WriteLiteral(" data-qtypename=\"");

            
            #line 143 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                                                                                                   Write(blockItem.Type.Name);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"question-preview content-panel v-questionPreview\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 145 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                   Write(QuestionnaireHelpers.RenderQuestion(blockItem));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                </div>\r\n            </div>\r\n");

WriteLiteral("            <div");

WriteLiteral(" class=\"question-edit hidden v-questionEdit\"");

WriteLiteral(" data-qtype=\"");

            
            #line 150 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                                                                 Write(blockItem.Type.Id);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-qtypename=\"");

            
            #line 150 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                                                                                                   Write(blockItem.Type.Name);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"item-header\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"question-type v-questionTypeName\"");

WriteLiteral(">");

            
            #line 152 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                       Write(Resources.Types.ResourceManager.GetString("QuestionTypes" + blockItem.Type.Name));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\r\n");

            
            #line 154 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                        if (Model.AllowChangeQuestionType)
                        {

            
            #line default
            #line hidden
WriteLiteral("                        <a");

WriteLiteral(" class=\"change-question-type h-changeQuestionType\"");

WriteAttribute("title", Tuple.Create(" title=\"", 7751), Tuple.Create("\"", 7800)
            
            #line 156 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                        , Tuple.Create(Tuple.Create("", 7759), Tuple.Create<System.Object, System.Int32>(Resources.InlineTexts.ChangeQuestionType
            
            #line default
            #line hidden
, 7759), false)
);

WriteLiteral(">\r\n                            <span");

WriteLiteral(" class=\"fa fa-caret\"");

WriteLiteral("></span>\r\n                            <div");

WriteLiteral(" class=\"question-types v-questionTypesPanel\"");

WriteLiteral("></div>\r\n                        </a>\r\n");

            
            #line 159 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                        }

            
            #line default
            #line hidden
WriteLiteral("\r\n                    <div");

WriteLiteral(" class=\"block-edit-options help\"");

WriteLiteral(">\r\n                        <a");

WriteAttribute("href", Tuple.Create(" href=\"", 8092), Tuple.Create("\"", 8154)
            
            #line 162 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
, Tuple.Create(Tuple.Create("", 8099), Tuple.Create<System.Object, System.Int32>(OnlineHelpHelper.GetEditQuestionOnlineHelpLink(Html, blockItem.Type.Name)
            
            #line default
            #line hidden
, 8099), false)
);

WriteLiteral(" target=\"_blank\"");

WriteAttribute("title", Tuple.Create(" title=\"", 8171), Tuple.Create("\"", 8201)
            
            #line 162 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                                                             , Tuple.Create(Tuple.Create("", 8179), Tuple.Create<System.Object, System.Int32>(Resources.Titles.Help
            
            #line default
            #line hidden
, 8179), false)
);

WriteLiteral(">\r\n");

WriteLiteral("                            ");

            
            #line 163 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                       Write(IconsHelpers.RenderIcon(Html, "question-circle"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </a>\r\n                        <a");

WriteLiteral(" class=\"h-cancelEditQuestion\"");

WriteAttribute("title", Tuple.Create(" title=\"", 8355), Tuple.Create("\"", 8387)
            
            #line 165 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
          , Tuple.Create(Tuple.Create("", 8363), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Cancel
            
            #line default
            #line hidden
, 8363), false)
);

WriteLiteral(">\r\n");

WriteLiteral("                            ");

            
            #line 166 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                       Write(IconsHelpers.RenderIcon(Html, "times"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </a>\r\n                    </div>\r\n                </div>\r\n\r\n");

WriteLiteral("                <!-- Content loaded dynamically -->\r\n                <div");

WriteLiteral(" class=\"question-editor-container v-questionEditorContainer\"");

WriteLiteral("></div>\r\n\r\n                <div");

WriteLiteral(" class=\"section-separator\"");

WriteLiteral("></div>\r\n\r\n                <div");

WriteLiteral(" class=\"buttons-section\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"link-button h-cancelEditQuestion button-cancel\"");

WriteLiteral(">");

            
            #line 174 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                                                                                           Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

            
            #line 175 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                        if (Model.CanModify)
                        {

            
            #line default
            #line hidden
WriteLiteral("                        <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"button primary h-saveQuestion button-save\"");

WriteAttribute("value", Tuple.Create(" value=\"", 9052), Tuple.Create("\"", 9082)
            
            #line 177 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                                                                                                              , Tuple.Create(Tuple.Create("", 9060), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Save
            
            #line default
            #line hidden
, 9060), false)
);

WriteLiteral(" />\r\n");

            
            #line 178 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                        }

            
            #line default
            #line hidden
WriteLiteral("                </div>\r\n            </div>\r\n");

WriteLiteral("            <div");

WriteLiteral(" class=\"v-questionLogic\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"v-questionSkipRules\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 182 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
               Write(Html.Partial("Logic/_QuestionSkipLogicBanner", new TelvoTia.Areas.Survey.Models.SkipLogicBannerModel(blockItem)));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n\r\n                <div");

WriteLiteral(" class=\"v-questionAdvanceLogic\"");

WriteLiteral(">\r\n");

            
            #line 184 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                    if (Model.LogicBanners != null && Model.LogicBanners.AdvanceBanner != null)
                    {
                    

            
            #line default
            #line hidden
            
            #line 186 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
               Write(Html.Partial("Logic/_LogicBanner", Model.LogicBanners.AdvanceBanner));

            
            #line default
            #line hidden
            
            #line 186 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
                                                                                       
                    }

            
            #line default
            #line hidden
WriteLiteral("                </div>\r\n            </div>\r\n");

            
            #line 189 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
            if (blockItem.Type.Name == Evsano.Model.SAT.Enums.QuestionTypes.NetPromoter.ToString())
            {

            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"v-npsPreviewFeedbackQuestionSection\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 191 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
               Write(Html.Partial("_BlockItemPanelNpsPreview", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n");

            
            #line 193 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
            }
        }

            
            #line default
            #line hidden
WriteLiteral("\r\n        ");

WriteLiteral("\r\n    </div>\r\n");

            
            #line 197 "..\..\Areas\Survey\Views\Questionnaire\_BlockItemPanel.cshtml"
    }

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
