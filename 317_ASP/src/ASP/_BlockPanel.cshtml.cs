#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Data;
    using System.Dynamic;
    using System.IO;
    using System.Linq;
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
    using MelviVio.Web.Controls;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/_BlockPanel.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire__BlockPanel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.QuestionnaireBlockModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire__BlockPanel_cshtml()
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
            if (this.Model.Block != null)
            {

WriteLiteral("    <div");

WriteAttribute("id", Tuple.Create(" id=\"", 101), Tuple.Create("\"", 120)
            
            #line 5 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
, Tuple.Create(Tuple.Create("", 106), Tuple.Create<System.Object, System.Int32>(this.Model.BlockId
            
            #line default
            #line hidden
, 106), false)
);

WriteAttribute("class", Tuple.Create(" class=\"", 121), Tuple.Create("\"", 181)
, Tuple.Create(Tuple.Create("", 129), Tuple.Create("block-panel", 129), true)
, Tuple.Create(Tuple.Create(" ", 140), Tuple.Create<System.Object, System.Int32>(this.Model.LoadedState
            
            #line default
            #line hidden
, 141), false)
, Tuple.Create(Tuple.Create(" ", 159), Tuple.Create("clearfix", 160), true)
, Tuple.Create(Tuple.Create(" ", 168), Tuple.Create("v-blockPanel", 169), true)
);

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"block-content v-blockContent\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"hidden move-block v-moveBlock\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"fa fa-lg fa-ellipsis-v move-handle\"");

WriteLiteral("></div>\r\n            </div>\r\n\r\n            <div");

WriteLiteral(" class=\"block-header clearfix\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"block-name h-expandBlock v-blockName v-blockTitleGroup\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"block-title-edit-zone v-blockTitleEditZone\"");

WriteLiteral(">\r\n                        <span");

WriteLiteral(" class=\"name-label v-nameLabel\"");

WriteLiteral(">");

            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                                                                                    Write(this.Model.Block.Name);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                        <span");

WriteLiteral(" class=\"fa fa-pencil block-title-edit-icon v-blockTitleEdit\"");

WriteAttribute("title", Tuple.Create(" title=\"", 777), Tuple.Create("\"", 809)
            
            #line 16 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
, Tuple.Create(Tuple.Create("", 785), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Rename
            
            #line default
            #line hidden
, 785), false)
);

WriteLiteral("></span>\r\n                    </div>\r\n                    <span");

WriteLiteral(" class=\"nmb-questions v-nmbQuestions\"");

WriteLiteral(">(<span>");

            
            #line 18 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                                                                         Write(this.Model.NmbQuestions);

            
            #line default
            #line hidden
WriteLiteral("</span> questions)</span>\r\n                    <div");

WriteLiteral(" class=\"block-skip-rules-container h-blockSkipRulesContainer\"");

WriteLiteral(">\r\n                        <span");

WriteLiteral(" class=\"block-skip-flag v-blockSkipLogicFlag\"");

WriteAttribute("style", Tuple.Create(" \r\n                            style=\"", 1126), Tuple.Create("\"", 1225)
, Tuple.Create(Tuple.Create("", 1164), Tuple.Create("display:", 1164), true)
            
            #line 21 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
, Tuple.Create(Tuple.Create("", 1172), Tuple.Create<System.Object, System.Int32>(this.Model.Block.SkipLogic == null ? "none" : "inline"
            
            #line default
            #line hidden
, 1172), false)
, Tuple.Create(Tuple.Create("", 1224), Tuple.Create(";", 1224), true)
);

WriteLiteral(">");

            
            #line 21 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                                                                                                                                              Write(Resources.InlineTexts.BlockContainsSkipLogic);

            
            #line default
            #line hidden
WriteLiteral("</span>   \r\n\r\n                        <div");

WriteLiteral(" class=\"block-logic v-blockLogic\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"block-skip-rules v-blockSkipRules\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 24 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                           Write(Html.Partial("Logic/_QuestionSkipLogicBanner", new TelvoTia.Areas.Survey.Models.SkipLogicBannerModel(this.Model.Block)));

            
            #line default
            #line hidden
WriteLiteral(@"
                            </div>           
                        </div>
                    </div>
                </div>

                <div");

WriteLiteral(" class=\"inline-options block-options hidden v-blockOptions\"");

WriteLiteral(">\r\n                    <a");

WriteAttribute("class", Tuple.Create(" class=\"", 1813), Tuple.Create("\"", 1891)
, Tuple.Create(Tuple.Create("", 1821), Tuple.Create("expand-block", 1821), true)
, Tuple.Create(Tuple.Create(" ", 1833), Tuple.Create("h-expandBlock", 1834), true)
, Tuple.Create(Tuple.Create(" ", 1847), Tuple.Create("v-collapseButton", 1848), true)
            
            #line 29 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
, Tuple.Create(Tuple.Create("  ", 1864), Tuple.Create<System.Object, System.Int32>(this.Model.HideQuestionsClass
            
            #line default
            #line hidden
, 1866), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 1892), Tuple.Create("\"", 1924)
            
            #line 29 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
, Tuple.Create(Tuple.Create("", 1900), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Expand
            
            #line default
            #line hidden
, 1900), false)
);

WriteLiteral(">\r\n                            <span");

WriteLiteral(" class=\"fa fa-plus-circle\"");

WriteLiteral("></span>\r\n                    </a>\r\n                    <a");

WriteAttribute("class", Tuple.Create(" class=\"", 2045), Tuple.Create("\"", 2120)
, Tuple.Create(Tuple.Create("", 2053), Tuple.Create("expand-block", 2053), true)
, Tuple.Create(Tuple.Create(" ", 2065), Tuple.Create("h-expandBlock", 2066), true)
, Tuple.Create(Tuple.Create(" ", 2079), Tuple.Create("v-expandButton", 2080), true)
            
            #line 32 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
, Tuple.Create(Tuple.Create(" ", 2094), Tuple.Create<System.Object, System.Int32>(this.Model.ShowQuestionsClass
            
            #line default
            #line hidden
, 2095), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 2121), Tuple.Create("\"", 2155)
            
            #line 32 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
, Tuple.Create(Tuple.Create("", 2129), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Collapse
            
            #line default
            #line hidden
, 2129), false)
);

WriteLiteral(">\r\n                        <span");

WriteLiteral(" class=\"fa fa-minus-circle\"");

WriteLiteral("></span>\r\n                    </a>\r\n                    <div");

WriteLiteral(" class=\"option-seperator\"");

WriteLiteral("></div>\r\n");

            
            #line 36 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 36 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                     if (this.Model.CanModify)
                    {

            
            #line default
            #line hidden
WriteLiteral("                    <a");

WriteLiteral(" class=\"h-editBlock\"");

WriteAttribute("title", Tuple.Create(" title=\"", 2395), Tuple.Create("\"", 2430)
            
            #line 38 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
, Tuple.Create(Tuple.Create("", 2403), Tuple.Create<System.Object, System.Int32>(Resources.Titles.EditBlock
            
            #line default
            #line hidden
, 2403), false)
);

WriteLiteral("><span");

WriteLiteral(" class=\"fa fa-pencil\"");

WriteLiteral("></span></a>\r\n");

WriteLiteral("                    <div");

WriteLiteral(" class=\"option-seperator\"");

WriteLiteral("></div>\r\n");

            
            #line 40 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                    <div");

WriteLiteral(" class=\"options-list v-optionList\"");

WriteLiteral(">\r\n                        <a");

WriteLiteral(" class=\"block-more-options h-blockMoreOptions\"");

WriteAttribute("title", Tuple.Create(" title=\"", 2686), Tuple.Create("\"", 2716)
            
            #line 42 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
, Tuple.Create(Tuple.Create("", 2694), Tuple.Create<System.Object, System.Int32>(Resources.Labels.More
            
            #line default
            #line hidden
, 2694), false)
);

WriteLiteral(">\r\n                            <span");

WriteLiteral(" class=\"fa fa-caret-down v-moreOptions\"");

WriteLiteral("></span>\r\n");

WriteLiteral("                            ");

            
            #line 44 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                       Write(Resources.Labels.More);

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </a>\r\n                    \r\n                        <ul");

WriteLiteral(" class=\"item-options-list hidden v-optionListItems\"");

WriteLiteral(">\r\n");

            
            #line 48 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                             if (this.Model.CanModify)
                            {

            
            #line default
            #line hidden
WriteLiteral("                            <li");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral("><a");

WriteLiteral(" class=\"h-copyBlock\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3111), Tuple.Create("\"", 3141)
            
            #line 50 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
, Tuple.Create(Tuple.Create("", 3119), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Copy
            
            #line default
            #line hidden
, 3119), false)
);

WriteLiteral(">");

            
            #line 50 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                                                           Write(Resources.Labels.Copy);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

WriteLiteral("                            <li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n");

            
            #line 52 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                            }

            
            #line default
            #line hidden
WriteLiteral("                            <li");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral("><a");

WriteLiteral(" class=\"h-selectAll\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3334), Tuple.Create("\"", 3369)
            
            #line 53 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
, Tuple.Create(Tuple.Create("", 3342), Tuple.Create<System.Object, System.Int32>(Resources.Labels.SelectAll
            
            #line default
            #line hidden
, 3342), false)
);

WriteLiteral(">");

            
            #line 53 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                                                                 Write(Resources.Labels.SelectAll);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                            <li");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral("><a");

WriteLiteral(" class=\"h-unselectAll\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3482), Tuple.Create("\"", 3519)
            
            #line 54 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
, Tuple.Create(Tuple.Create("", 3490), Tuple.Create<System.Object, System.Int32>(Resources.Labels.UnselectAll
            
            #line default
            #line hidden
, 3490), false)
);

WriteLiteral(">");

            
            #line 54 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                                                                     Write(Resources.Labels.UnselectAll);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                             <li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n                            <li");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral("><a");

WriteLiteral(" class=\"h-expandQuestions\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3694), Tuple.Create("\"", 3729)
            
            #line 56 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
, Tuple.Create(Tuple.Create("", 3702), Tuple.Create<System.Object, System.Int32>(Resources.Labels.ExpandAll
            
            #line default
            #line hidden
, 3702), false)
);

WriteLiteral(">");

            
            #line 56 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                                                                   Write(Resources.Labels.ExpandAll);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                            <li");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral("><a");

WriteLiteral(" class=\"h-collapseQuestions\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3848), Tuple.Create("\"", 3885)
            
            #line 57 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
, Tuple.Create(Tuple.Create("", 3856), Tuple.Create<System.Object, System.Int32>(Resources.Labels.CollapseAll
            
            #line default
            #line hidden
, 3856), false)
);

WriteLiteral(">");

            
            #line 57 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                                                                        Write(Resources.Labels.CollapseAll);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                        </ul>\r\n                    </div>\r\n");

            
            #line 60 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 60 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                     if (this.Model.CanModify)
                    {

            
            #line default
            #line hidden
WriteLiteral("                    <div");

WriteLiteral(" class=\"option-seperator\"");

WriteLiteral("></div>\r\n");

WriteLiteral("                    <a");

WriteLiteral(" class=\"h-deleteBlock\"");

WriteAttribute("title", Tuple.Create(" title=\"", 4133), Tuple.Create("\"", 4170)
            
            #line 62 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
, Tuple.Create(Tuple.Create("", 4141), Tuple.Create<System.Object, System.Int32>(Resources.Titles.DeleteBlock
            
            #line default
            #line hidden
, 4141), false)
);

WriteLiteral(">");

            
            #line 62 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                                                                                   Write(A4Survey.Helpers.IconsHelpers.RenderIcon(Html, "trash", "", "", A4Survey.Helpers.IconStyle.None));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n");

            
            #line 63 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                </div>\r\n            </div>\r\n\r\n            <div");

WriteLiteral(" class=\"edit-block-content v-editBlockContent hidden\"");

WriteLiteral(">\r\n            </div>\r\n\r\n            <div");

WriteAttribute("class", Tuple.Create(" class=\"", 4383), Tuple.Create("\"", 4457)
, Tuple.Create(Tuple.Create("", 4391), Tuple.Create("questions-container", 4391), true)
, Tuple.Create(Tuple.Create(" ", 4410), Tuple.Create<System.Object, System.Int32>(this.Model.ShowQuestionsClass
            
            #line default
            #line hidden
, 4411), false)
, Tuple.Create(Tuple.Create(" ", 4436), Tuple.Create("v-questionsContainer", 4437), true)
);

WriteLiteral(">\r\n");

            
            #line 68 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                
            
            #line default
            #line hidden
            
            #line 68 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                 if (this.Model.LoadQuestions)
                {

                    
            
            #line default
            
            #line 70 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
               
                     if (this.Model.Block.Items.Count() == 0)
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <div");

WriteLiteral(" class=\"v-blockEmpty\"");

WriteLiteral(">\r\n                            <p");

WriteLiteral(" class=\"no-items-text\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 74 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                           Write(Html.Raw(Resources.InlineTexts.StartBlock));

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </p>\r\n                        </div>\r\n");

            
            #line 77 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                    }
                    else
                    {
                        var itemNb = 0;
                        foreach (var blockItem in this.Model.Block.Items.OrderBy(x => x.Position))
                {
                    if (itemNb++ != 0)
                        {

            
            #line default
            #line hidden
WriteLiteral("                                ");
WriteLiteral("<div class=\"item-divider\"></div>\r\n");

            
            #line 84 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                        }

            
            #line default
            #line hidden
            
            #line 85 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                   Write(Html.Partial("_BlockItemPanel", new A4Survey.Areas.Survey.Models.QuestionnaireQuestionModel(blockItem, this.Model.Configuration, false)));

            
            #line default
            #line hidden
            
            #line 85 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
                                                                                                                                                      
                }
                    }

            
            #line default
            #line hidden
            
            #line 88 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("            </div>\r\n        </div>\r\n    </div>\r\n");

            
            #line 91 "..\..\Areas\Survey\Views\Questionnaire\_BlockPanel.cshtml"
}

        }
    }
}
