namespace ASP {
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
    using A4Survey.Models;
    
    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
    using Resources;
    
    #line default
    #line hidden
    using Evsano.API.Enums;
    
    #line 2 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Home/Views/Shared/ThemeEditor/_PreviewZone.cshtml")]
    public class _Page_Areas_Home_Views_Shared_ThemeEditor__PreviewZone_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.PreviewZoneModel> {
        public _Page_Areas_Home_Views_Shared_ThemeEditor__PreviewZone_cshtml() {
        }
        public override void Execute() {
            
            #line 4 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
  
    if (Model.DisplayBlockThemeOverridden)
    {

            
            #line default
            #line hidden
            WriteLiteral("    <div");

            WriteLiteral(" class=\"override-notice\"");

            WriteLiteral(">");

            
            #line 7 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                    Write(InlineTexts.BlockThemeOverriden);

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n");

            
            #line 8 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
    }

            
            #line default
            #line hidden
            WriteLiteral("\r\n");

            
            #line 10 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
Write(Html.Raw(Model.ThemeCSS));

            
            #line default
            #line hidden
            WriteLiteral("\r\n<!-- question css -->\r\n");

            
            #line 12 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
Write(Html.Raw(Model.QuestionCSS));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n<div");

            WriteLiteral(" id=\"PreviewZoneContainer\"");

            WriteAttribute("class", Tuple.Create(" class=\"", 331), Tuple.Create("\"", 430)
            
            #line 14 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
, Tuple.Create(Tuple.Create("", 339), Tuple.Create("questionnaire-container", 339), true)
, Tuple.Create(Tuple.Create(" ", 362), Tuple.Create("preview-zone-container", 363), true)
, Tuple.Create(Tuple.Create(" ", 385), Tuple.Create("v-previewZoneContainer", 386), true)
, Tuple.Create(Tuple.Create(" ", 408), Tuple.Create("theme", 409), true)
, Tuple.Create(Tuple.Create("", 414), Tuple.Create<System.Object, System.Int32>(
#line 14 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                                                                       Model.ThemeId

#line default
#line hidden
, 414), false)
);

            WriteLiteral(" data-themeid=\"");

            
            #line 14 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                                                                                        Write(Model.ThemeId);

            
            #line default
            #line hidden
            WriteLiteral("\"");

            WriteAttribute("style", Tuple.Create(" style=\"", 461), Tuple.Create("\"", 549)
            
            #line 14 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
, Tuple.Create(Tuple.Create("", 469), Tuple.Create("width:", 469), true)
, Tuple.Create(Tuple.Create("", 475), Tuple.Create<System.Object, System.Int32>(
#line 14 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                       Model.PreviewZoneContainerWidth

#line default
#line hidden
, 475), false)
, Tuple.Create(Tuple.Create("", 507), Tuple.Create(";float:", 507), true)
, Tuple.Create(Tuple.Create("", 514), Tuple.Create<System.Object, System.Int32>(
#line 14 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                                 Model.PageSetupHorizontalPosition

#line default
#line hidden
, 514), false)
, Tuple.Create(Tuple.Create("", 548), Tuple.Create(";", 548), true)
);

            WriteLiteral(">\r\n    <table");

            WriteLiteral(" id=\"frameContent\"");

            WriteLiteral(" class=\"frameContent frame-content\"");

            WriteLiteral(">\r\n        <tr><td");

            WriteLiteral(" class=\"frameTop\"");

            WriteLiteral(" colspan=\"3\"");

            WriteAttribute("style", Tuple.Create(" style=\"", 663), Tuple.Create("\"", 698)
            
            #line 16 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
, Tuple.Create(Tuple.Create("", 671), Tuple.Create("height:", 671), true)
, Tuple.Create(Tuple.Create(" ", 678), Tuple.Create<System.Object, System.Int32>(
#line 16 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                   Model.TopFrameSize

#line default
#line hidden
, 679), false)
);

            WriteLiteral(">");

            
            #line 16 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                        Write(Html.Raw(Model.TopFrameContent));

            
            #line default
            #line hidden
            WriteLiteral("</td></tr>\r\n        <tr>\r\n            <td");

            WriteLiteral(" class=\"frameLeft\"");

            WriteAttribute("style", Tuple.Create(" style=\"", 791), Tuple.Create("\"", 826)
            
            #line 18 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
, Tuple.Create(Tuple.Create("", 799), Tuple.Create("width:", 799), true)
, Tuple.Create(Tuple.Create(" ", 805), Tuple.Create<System.Object, System.Int32>(
#line 18 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                  Model.LeftFrameSize

#line default
#line hidden
, 806), false)
);

            WriteLiteral(">");

            
            #line 18 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                       Write(Html.Raw(Model.LeftFrameContent));

            
            #line default
            #line hidden
            WriteLiteral("</td>\r\n            <td");

            WriteLiteral(" class=\"content\"");

            WriteLiteral(">\r\n                <!-- Page Background -->\r\n                <div");

            WriteAttribute("class", Tuple.Create(" class=\"", 964), Tuple.Create("\"", 1051)
            
            #line 21 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
, Tuple.Create(Tuple.Create("", 972), Tuple.Create("pageBackground", 972), true)
, Tuple.Create(Tuple.Create(" ", 986), Tuple.Create("clearfix", 987), true)
, Tuple.Create(Tuple.Create(" ", 995), Tuple.Create<System.Object, System.Int32>(
#line 21 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                      Model.Theme.CenterQuestions ? "centerQuestions" : ""

#line default
#line hidden
, 996), false)
);

            WriteLiteral(" style=\"width: 100%; margin: 0px; position:relative;\"");

            WriteLiteral(">\r\n\r\n                    <!-- Header Zone -->\r\n                    <div");

            WriteLiteral(" id=\"ThemeHeader\"");

            WriteLiteral(" class=\"pageHeader\"");

            WriteAttribute("style", Tuple.Create(" style=\"", 1212), Tuple.Create("\"", 1271)
            
            #line 24 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
, Tuple.Create(Tuple.Create("", 1220), Tuple.Create("display:", 1220), true)
, Tuple.Create(Tuple.Create("", 1228), Tuple.Create<System.Object, System.Int32>(
#line 24 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                           Model.PageHeaderShow ? "block" : "none"

#line default
#line hidden
, 1228), false)
, Tuple.Create(Tuple.Create("", 1270), Tuple.Create(";", 1270), true)
);

            WriteLiteral(">\r\n                        <span");

            WriteLiteral(" id=\"HeaderLabel\"");

            WriteLiteral(">");

            
            #line 25 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                  Write(Html.Raw(!Model.Theme.IsModule ? Model.PageHeaderLabel : ""));

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n                    </div>\r\n                    <div");

            WriteLiteral(" class=\"clearfix\"");

            WriteLiteral("></div>\r\n\r\n                    <!-- Language selector -->\r\n");

            WriteLiteral("                    ");

            
            #line 30 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
               Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/PreviewControls/_LanguageSelectorControl.cshtml", new LanguageSeletorControlModel(Model.Theme, ThemeElementDisplayPosition.FirstFTBox, Model.Language)));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n                    <div");

            WriteLiteral(" class=\"clearfix\"");

            WriteLiteral("></div>\r\n\r\n                    <!-- Middle zone -->\r\n                    <table");

            WriteLiteral(" class=\"pageContentContainer\"");

            WriteLiteral(">\r\n                        <tr>\r\n                            <td");

            WriteLiteral(" class=\"progressBarSideContainer\"");

            WriteLiteral(">\r\n                                <!-- Left Progress Output -->\r\n");

            
            #line 37 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                           if (Model.Theme.IsModule)
                           {
                            
            
            #line default
            #line hidden
            
            #line 38 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/PreviewControls/_ProgressBarControl.cshtml", new ProgressBarControlModel(Model.Theme, ThemeElementDisplayPosition.FirstBox, Model.Language)));

            
            #line default
            #line hidden
            
            #line 38 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                                                                                                                                        
                          }

            
            #line default
            #line hidden
            WriteLiteral("                            </td>\r\n                            <td>\r\n                                <div");

            WriteLiteral(" id=\"div_frame_middle\"");

            WriteLiteral(" class=\"pageContent\"");

            WriteLiteral(">\r\n                                    <!-- Print Responses Button -->\r\n");

            WriteLiteral("                                    ");

            
            #line 43 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                             Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/PreviewControls/_PrintResponsesButtonControl.cshtml", new PrintResponsesButtonControlModel(Model.Theme, ThemeElementDisplayPosition.FirstFTBox, Model.Language)));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n                                    <!-- Progress Output -->\r\n");

            WriteLiteral("                                    ");

            
            #line 47 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                             Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/PreviewControls/_ProgressBarControl.cshtml", new ProgressBarControlModel(Model.Theme, ThemeElementDisplayPosition.FirstFTBox, Model.Language)));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n                                    <!-- Survey shortscut -->\r\n");

            WriteLiteral("                                    ");

            
            #line 51 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                             Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/PreviewControls/_ShortcutsControl.cshtml", new ShortcutControlModel(Model.Theme, ThemeElementDisplayPosition.FirstFTBox)));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n                                    <!-- Navigation Output -->\r\n");

            WriteLiteral("                                    ");

            
            #line 54 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                             Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/PreviewControls/_NavigationBarControl.cshtml", 
                               new NavigationBarControlModel(Model.Theme, ThemeElementDisplayPosition.FirstFTBox, Model.Language, false)));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n                                    <!-- Error Message Output -->\r\n                                    <div");

            WriteLiteral(" id=\"errorMessageContainer\"");

            WriteLiteral(" role=\"alert\"");

            WriteAttribute("class", Tuple.Create(" class=\"", 3914), Tuple.Create("\"", 3998)
            
            #line 57 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
, Tuple.Create(Tuple.Create("", 3922), Tuple.Create("errorMessageContainer", 3922), true)
, Tuple.Create(Tuple.Create(" ", 3943), Tuple.Create<System.Object, System.Int32>(
#line 57 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                    Model.Theme.IsModule ? "text-format-container" : ""

#line default
#line hidden
, 3944), false)
);

            WriteLiteral(">\r\n                                        <img");

            WriteLiteral(" id=\"ErrorMessageImage\"");

            WriteLiteral(" role=\"alert\"");

            WriteLiteral(" alt=\"\"");

            WriteAttribute("class", Tuple.Create(" class=\"", 4089), Tuple.Create("\"", 4150)
            
            #line 58 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
, Tuple.Create(Tuple.Create("", 4097), Tuple.Create("errorMessage", 4097), true)
, Tuple.Create(Tuple.Create(" ", 4109), Tuple.Create("mustToggle", 4110), true)
, Tuple.Create(Tuple.Create(" ", 4120), Tuple.Create<System.Object, System.Int32>(
#line 58 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                          Model.ErrorMessageImageClass

#line default
#line hidden
, 4121), false)
);

            WriteAttribute("src", Tuple.Create(" src=\"", 4151), Tuple.Create("\"", 4184)
            
            #line 58 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                       , Tuple.Create(Tuple.Create("", 4157), Tuple.Create<System.Object, System.Int32>(
#line 58 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                       Model.ErrorMessageImageSrc

#line default
#line hidden
, 4157), false)
);

            WriteLiteral(" />\r\n                                        <span");

            WriteLiteral(" id=\"ErrorMessageLabel\"");

            WriteLiteral(" role=\"alert\"");

            WriteLiteral(" class=\"errorMessage\"");

            WriteLiteral(">");

            
            #line 59 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                   Write(Model.ErrorMessageLabel);

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n                                    </div>\r\n                                    <div");

            WriteLiteral(" class=\"clearfix\"");

            WriteLiteral("></div>\r\n\r\n");

            
            #line 62 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                     if (Model.Theme.IsModule)
                                    {

            
            #line default
            #line hidden
            WriteLiteral("                                        <!-- Message Output -->\r\n");

            WriteLiteral("                                        <div");

            WriteLiteral(" id=\"textFormatContainer\"");

            WriteLiteral(" class=\"textFormatContainer text-format-container\"");

            WriteLiteral(">\r\n                                            <span");

            WriteLiteral(" id=\"MessageLabel\"");

            WriteLiteral(" class=\"messageText typeTextFormat\"");

            WriteLiteral(">");

            
            #line 67 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                                                                        Write(Resources.Labels.Message);

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n                                            <span");

            WriteLiteral(" id=\"RecalledText\"");

            WriteLiteral(" class=\"recallText typeTextFormat\"");

            WriteLiteral(">");

            
            #line 68 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                                                                       Write(Resources.Labels.RecalledText);

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n                                            <span");

            WriteLiteral(" id=\"ShortLabel\"");

            WriteLiteral(" class=\"shortLabel typeTextFormat\"");

            WriteLiteral(">");

            
            #line 69 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                                                                     Write(Resources.Labels.ShortLabel);

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n                                            <span");

            WriteLiteral(" id=\"ScreenText\"");

            WriteLiteral(" class=\"screenText typeTextFormat\"");

            WriteLiteral(">");

            
            #line 70 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                                                                     Write(Resources.Labels.ScreenText);

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n                                        </div>\r\n");

            WriteLiteral("                                        <div");

            WriteLiteral(" class=\"clearfix\"");

            WriteLiteral("></div>\r\n");

            
            #line 72 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                    }

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                    <!-- Title Output -->\r\n                                    <div");

            WriteLiteral(" id=\"PageTitleContainer\"");

            WriteLiteral(" class=\"pageTitleContainer pageTitle clearfix\"");

            WriteAttribute("style", Tuple.Create(" style=\"", 5608), Tuple.Create("\"", 5666)
            
            #line 75 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
, Tuple.Create(Tuple.Create("", 5616), Tuple.Create("display:", 5616), true)
, Tuple.Create(Tuple.Create("", 5624), Tuple.Create<System.Object, System.Int32>(
#line 75 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                             Model.PageTitleShow ? "block" : "none"

#line default
#line hidden
, 5624), false)
, Tuple.Create(Tuple.Create("", 5665), Tuple.Create(";", 5665), true)
);

            WriteLiteral(">\r\n                                        <span");

            WriteLiteral(" id=\"PageTitleLabel\"");

            WriteAttribute("text", Tuple.Create(" text=\"", 5735), Tuple.Create("\"", 5775)
            
            #line 76 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
, Tuple.Create(Tuple.Create("", 5742), Tuple.Create<System.Object, System.Int32>(
#line 76 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                     Resources.Labels.Theme_PageTitle

#line default
#line hidden
, 5742), false)
);

            WriteLiteral(">");

            
            #line 76 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                                                           Write(Html.Raw(Model.PageTitleLabel));

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n                                    </div>\r\n                                    <div");

            WriteLiteral(" class=\"clearfix\"");

            WriteLiteral("></div>\r\n\r\n                                    <!-- Question block start -->\r\n                " +
                    "                    <div");

            WriteLiteral(" id=\"QuestionBlockContainer\"");

            WriteLiteral(" class=\"questionBlock\"");

            WriteLiteral(">\r\n                                        ");

            
            #line 81 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                   

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n                                        <!-- Question container start -->\r\n");

            
            #line 83 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                      
            
            #line default
            #line hidden
            
            #line 83 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                           
                                        if (Model.Questions != null)
                                        {
                                            foreach (var question in Model.Questions)
                                            {
            
            #line default
            #line hidden
            WriteLiteral("                                                <div");

            WriteAttribute("id", Tuple.Create(" id=\"", 6570), Tuple.Create("\"", 6593)
            
            #line 86 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
, Tuple.Create(Tuple.Create("", 6575), Tuple.Create("Question", 6575), true)
, Tuple.Create(Tuple.Create("", 6583), Tuple.Create<System.Object, System.Int32>(
#line 86 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                        question.Id

#line default
#line hidden
, 6583), false)
);

            WriteLiteral(" data-block=\"");

            
            #line 86 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                               Write(question.BlockId);

            
            #line default
            #line hidden
            WriteLiteral("\"");

            WriteLiteral(" class=\"item-container v-itemContainer\"");

            WriteAttribute("style", Tuple.Create(" style=\"", 6660), Tuple.Create("\"", 6692)
            
            #line 86 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
, Tuple.Create(Tuple.Create("", 6668), Tuple.Create("display:", 6668), true)
, Tuple.Create(Tuple.Create("", 6676), Tuple.Create<System.Object, System.Int32>(
#line 86 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                                                                                                         question.Display

#line default
#line hidden
, 6676), false)
, Tuple.Create(Tuple.Create("", 6691), Tuple.Create(";", 6691), true)
);

            WriteLiteral(">\r\n                                                    <div");

            WriteAttribute("id", Tuple.Create(" id=\"", 6752), Tuple.Create("\"", 6781)
            
            #line 87 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
, Tuple.Create(Tuple.Create("", 6757), Tuple.Create("PreviewContent", 6757), true)
, Tuple.Create(Tuple.Create("", 6771), Tuple.Create<System.Object, System.Int32>(
#line 87 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                               question.Id

#line default
#line hidden
, 6771), false)
);

            WriteLiteral(" data-questionId=\"");

            
            #line 87 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                                                Write(question.Id);

            
            #line default
            #line hidden
            WriteLiteral("\"");

            WriteLiteral(" class=\"v-questionPreview v-contentPanel\"");

            WriteLiteral(">\r\n");

            WriteLiteral("                                                        ");

            
            #line 89 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                    Write(Html.Raw(question.QuestionRendering));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                                    </div>\r\n                               " +
                    "                 </div>\r\n");

            
            #line 94 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                            }
                                        }

            
            #line default
            #line hidden
            WriteLiteral("                                        <!-- Question container end -->\r\n                " +
                    "                    </div>\r\n                                    <!-- Question" +
                    " block end -->\r\n                                    <!-- Navigation Output" +
                    " -->\r\n");

            WriteLiteral("                                    ");

            
            #line 99 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                               Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/PreviewControls/_NavigationBarControl.cshtml", 
                           new NavigationBarControlModel(Model.Theme, ThemeElementDisplayPosition.SecondFTBox, Model.Language, false)));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n                                    <!-- Survey shortscut -->\r\n");

            WriteLiteral("                                    ");

            
            #line 102 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                     Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/PreviewControls/_ShortcutsControl.cshtml", 
                           new ShortcutControlModel(Model.Theme, ThemeElementDisplayPosition.SecondFTBox)));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n                                    <!-- Progress Bar Output -->\r\n");

            WriteLiteral("                                    ");

            
            #line 105 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                     Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/PreviewControls/_ProgressBarControl.cshtml", 
                           new ProgressBarControlModel(Model.Theme, ThemeElementDisplayPosition.SecondFTBox, Model.Language)));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n                                    <!-- Print Responses Button -->\r\n");

            WriteLiteral("                                    ");

            
            #line 108 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                     Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/PreviewControls/_PrintResponsesButtonControl.cshtml", 
                           new PrintResponsesButtonControlModel(Model.Theme, ThemeElementDisplayPosition.SecondFTBox, Model.Language)));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                </div>\r\n                            </td>\r\n      " +
                    "                      <td");

            WriteLiteral(" class=\"progressBarSideContainer\"");

            WriteLiteral(">\r\n                                <!-- Right Progress Output -->\r\n");

            
            #line 115 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                           if (Model.Theme.IsModule)
                           {
                            
            
            #line default
            #line hidden
            
            #line 116 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/PreviewControls/_ProgressBarControl.cshtml", new ProgressBarControlModel(Model.Theme, ThemeElementDisplayPosition.FTMiddle, Model.Language)));

            
            #line default
            #line hidden
            
            #line 116 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                                                                                                                                    
                          }

            
            #line default
            #line hidden
            WriteLiteral("                            </td>\r\n                        </tr>\r\n                 " +
                    "   </table>\r\n                    <div");

            WriteLiteral(" class=\"clearfix\"");

            WriteLiteral("></div>\r\n\r\n                    <!-- Language selector -->\r\n");

            WriteLiteral("                    ");

            
            #line 123 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
               Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/PreviewControls/_LanguageSelectorControl.cshtml", new LanguageSeletorControlModel(Model.Theme, ThemeElementDisplayPosition.SecondFTBox, Model.Language)));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n                    <!-- Footer zone -->\r\n                    <div");

            WriteLiteral(" id=\"ThemeFooter\"");

            WriteLiteral(" class=\"pageFooter clearfix\"");

            WriteAttribute("style", Tuple.Create(" style=\"", 9650), Tuple.Create("\"", 9709)
            
            #line 126 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
, Tuple.Create(Tuple.Create("", 9658), Tuple.Create("display:", 9658), true)
, Tuple.Create(Tuple.Create("", 9666), Tuple.Create<System.Object, System.Int32>(
#line 126 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                              Model.PageFooterShow ? "block" : "none"

#line default
#line hidden
, 9666), false)
, Tuple.Create(Tuple.Create("", 9708), Tuple.Create(";", 9708), true)
);

            WriteLiteral(">\r\n                        <div");

            WriteLiteral(" id=\"PageFooterLabel\"");

            WriteLiteral(">");

            
            #line 127 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                        Write(Html.Raw(!Model.Theme.IsModule ? Model.PageFooterLabel : ""));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                    </div>\r\n\r\n                    <div");

            WriteLiteral(" class=\"backlink-container\"");

            WriteAttribute("style", Tuple.Create(" style=\"", 9913), Tuple.Create("\"", 10125)
            
            #line 130 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
, Tuple.Create(Tuple.Create("", 9921), Tuple.Create("display:", 9921), true)
, Tuple.Create(Tuple.Create("", 9929), Tuple.Create<System.Object, System.Int32>(
#line 130 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                                                         Model.Theme.EnableBacklink ? "block" : "none"

#line default
#line hidden
, 9929), false)
, Tuple.Create(Tuple.Create("", 9977), Tuple.Create(";", 9977), true)
, Tuple.Create(Tuple.Create(" ", 9978), Tuple.Create("position:", 9979), true)
, Tuple.Create(Tuple.Create(" ", 9988), Tuple.Create("fixed;", 9989), true)
, Tuple.Create(Tuple.Create(" ", 9995), Tuple.Create("right:", 9996), true)
, Tuple.Create(Tuple.Create(" ", 10002), Tuple.Create("0;", 10003), true)
, Tuple.Create(Tuple.Create(" ", 10005), Tuple.Create("border-radius:", 10006), true)
, Tuple.Create(Tuple.Create(" ", 10020), Tuple.Create("10px", 10021), true)
, Tuple.Create(Tuple.Create(" ", 10025), Tuple.Create("0", 10026), true)
, Tuple.Create(Tuple.Create(" ", 10027), Tuple.Create("0", 10028), true)
, Tuple.Create(Tuple.Create(" ", 10029), Tuple.Create("0;", 10030), true)
, Tuple.Create(Tuple.Create(" ", 10032), Tuple.Create("background-color:", 10033), true)
, Tuple.Create(Tuple.Create(" ", 10050), Tuple.Create("#0f6cb4;", 10051), true)
, Tuple.Create(Tuple.Create(" ", 10059), Tuple.Create("padding:", 10060), true)
, Tuple.Create(Tuple.Create(" ", 10068), Tuple.Create("10px", 10069), true)
, Tuple.Create(Tuple.Create(" ", 10073), Tuple.Create("40px;", 10074), true)
, Tuple.Create(Tuple.Create(" ", 10079), Tuple.Create("color:", 10080), true)
, Tuple.Create(Tuple.Create(" ", 10086), Tuple.Create("#EBEBEB;", 10087), true)
, Tuple.Create(Tuple.Create(" ", 10095), Tuple.Create("font-size:", 10096), true)
, Tuple.Create(Tuple.Create(" ", 10106), Tuple.Create("14px;", 10107), true)
, Tuple.Create(Tuple.Create(" ", 10112), Tuple.Create("z-index:", 10113), true)
, Tuple.Create(Tuple.Create(" ", 10121), Tuple.Create("10;", 10122), true)
);

            WriteLiteral(">\r\n                        <a");

            WriteLiteral(" class=\"backlink\"");

            WriteLiteral(" style=\"color: #EBEBEB; font-size: 14px; text-decoration: underline;\"");

            WriteLiteral(" href=\"https://www.survey-software.example\"");

            WriteLiteral(" target=\"_blank\"");

            WriteLiteral(">Survey Software</a> Powered by Torrira\r\n                    </div>\r\n\r\n               " +
                    "     <!-- Separator template Output -->\r\n");

            WriteLiteral("                    ");

            
            #line 136 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
               Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/PreviewControls/_SeparatorControl.cshtml", new SeparatorControlModel(Model.Theme)));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                </div>\r\n            </td>\r\n            <td");

            WriteLiteral(" class=\"frameRight\"");

            WriteAttribute("style", Tuple.Create(" style=\"", 10645), Tuple.Create("\"", 10681)
            
            #line 139 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
, Tuple.Create(Tuple.Create("", 10653), Tuple.Create("width:", 10653), true)
, Tuple.Create(Tuple.Create(" ", 10659), Tuple.Create<System.Object, System.Int32>(
#line 139 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                   Model.RightFrameSize

#line default
#line hidden
, 10660), false)
);

            WriteLiteral(">");

            
            #line 139 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                 Write(Html.Raw(Model.RightFrameContent));

            
            #line default
            #line hidden
            WriteLiteral("</td>\r\n        </tr>\r\n        <tr><td");

            WriteLiteral(" class=\"frameBottom\"");

            WriteLiteral(" colspan=\"3\"");

            WriteAttribute("style", Tuple.Create(" style=\"", 10786), Tuple.Create("\"", 10824)
            
            #line 141 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
, Tuple.Create(Tuple.Create("", 10794), Tuple.Create("height:", 10794), true)
, Tuple.Create(Tuple.Create(" ", 10801), Tuple.Create<System.Object, System.Int32>(
#line 141 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                   Model.BottomFrameSize

#line default
#line hidden
, 10802), false)
);

            WriteLiteral(">");

            
            #line 141 "..\..\Areas\Home\Views\Shared\ThemeEditor\_PreviewZone.cshtml"
                                                        Write(Html.Raw(Model.BottomFrameContent));

            
            #line default
            #line hidden
            WriteLiteral("</td></tr>\r\n    </table>\r\n    \r\n    <input");

            WriteLiteral(" type=\"hidden\"");

            WriteLiteral(" id=\"DefaultAlign\"");

            WriteLiteral(" class=\"defaultAlign\"");

            WriteLiteral(" />\r\n    <span");

            WriteLiteral(" id=\"unspecified\"");

            WriteLiteral(" style=\"display: none;\"");

            WriteLiteral(">##Global_NotSpecified##</span>   \r\n\r\n    ");

            WriteLiteral("\r\n    <div");

            WriteLiteral(" class=\"standard\"");

            WriteLiteral(">\r\n        <div");

            WriteLiteral(" id=\"ChoiceImageCss\"");

            WriteLiteral(" class=\"choiceImage hidden\"");

            WriteLiteral("></div>\r\n        <div");

            WriteLiteral(" id=\"SelectedImageCss\"");

            WriteLiteral(" class=\"selectedImageChoice hidden\"");

            WriteLiteral("></div>\r\n        <div");

            WriteLiteral(" id=\"HighlightedImageCss\"");

            WriteLiteral(" class=\"highlightedImageChoice hidden\"");

            WriteLiteral("></div>\r\n        <div");

            WriteLiteral(" id=\"SelectedImageAreaCss\"");

            WriteLiteral(" class=\"selectedImageArea hidden\"");

            WriteLiteral("></div>\r\n        <div");

            WriteLiteral(" id=\"HighlightedImageAreaCss\"");

            WriteLiteral(" class=\"highlightedImageArea\"");

            WriteLiteral("></div>\r\n        <div");

            WriteLiteral(" id=\"GridRowHeaderCSS\"");

            WriteLiteral(" class=\"hidden\"");

            WriteLiteral("><span");

            WriteLiteral(" class=\"gridRowHeader\"");

            WriteLiteral("></span></div>\r\n    </div>\r\n</div>");

        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
    }
}
#pragma warning restore 1591
