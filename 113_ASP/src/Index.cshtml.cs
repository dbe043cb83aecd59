#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Security.Principal;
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
    
    #line 2 "..\..\Areas\Project\Views\Modules\Index.cshtml"
    using Evsano.API;
    
    #line default
    #line hidden
    
    #line 20 "..\..\Areas\Project\Views\Modules\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 21 "..\..\Areas\Project\Views\Modules\Index.cshtml"
    using Evsano.API.MultiMode;
    
    #line default
    #line hidden
    
    using Evsano.API.Projects;
    
    #line 1 "..\..\Areas\Project\Views\Modules\Index.cshtml"
    
    #line default
    #line hidden
    
    using A4Survey.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/Modules/Index.cshtml")]
    public class _Page_Areas_Project_Views_Modules_Index_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.ProjectModel>
    {
        public _Page_Areas_Project_Views_Modules_Index_cshtml()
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

            
            #line 5 "..\..\Areas\Project\Views\Modules\Index.cshtml"
DefineSection("scripts", () => {
WriteLiteral("\r\n");

            
            #line 7 "..\..\Areas\Project\Views\Modules\Index.cshtml"
});

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-modules\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 10 "..\..\Areas\Project\Views\Modules\Index.cshtml"
Write(Html.HiddenFor(x => x.PageModuleEnabled));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 11 "..\..\Areas\Project\Views\Modules\Index.cshtml"
Write(Html.HiddenFor(x => x.SampleAssignmentMode));

            
            #line default
            #line hidden
WriteLiteral("\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 13 "..\..\Areas\Project\Views\Modules\Index.cshtml"
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

            
            #line 15 "..\..\Areas\Project\Views\Modules\Index.cshtml"
            
            
            #line default
            #line hidden
            
            #line 15 "..\..\Areas\Project\Views\Modules\Index.cshtml"
             var canShowNewModuleMenu = Model.CanCreateModule && (Model.EnableCATI || Model.EnableCAWI || Model.CanCreateCAPIModule ||
                Model.CanCreateA4SModule || Model.CanCreateProntoModule || Model.CanCreateManualModule);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            <div");

WriteLiteral(" class=\"button-group dropdown-container h-newModuleMenu button-group-new\"");

WriteAttribute("style", Tuple.Create(" style=\"", 5938), Tuple.Create("\"", 5999)
, Tuple.Create(Tuple.Create("", 5946), Tuple.Create<System.Object, System.Int32>(canShowNewModuleMenu ? "display:block" : "display:none"
, 5946), false)
);

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"button important dropdown-toggle\"");

WriteLiteral(">");

            
            #line 17 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                            Write(Resources.Labels.New);

            
            #line default
            #line hidden
WriteLiteral(" <span");

WriteLiteral(" class=\"icon-right fa fa-caret-down\"");

WriteLiteral("></span></div>\r\n                <ul");

WriteLiteral(" class=\"dropdown-menu\"");

WriteLiteral(">\r\n                    <li");

WriteLiteral(" class=\"h-newCATI\"");

WriteAttribute("style", Tuple.Create(" style=\"", 6229), Tuple.Create("\"", 6291)
, Tuple.Create(Tuple.Create("", 6237), Tuple.Create<System.Object, System.Int32>(Model.EnableCATI ? "display:block" : "display:none"
, 6237), false)
);

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 18 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                                                                                         Write(Resources.Types.ModuleTypeCATI);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                    <li");

WriteLiteral(" class=\"h-newCAWI\"");

WriteAttribute("style", Tuple.Create(" style=\"", 6388), Tuple.Create("\"", 6450)
, Tuple.Create(Tuple.Create("", 6396), Tuple.Create<System.Object, System.Int32>(Model.EnableCAWI ? "display:block" : "display:none"
, 6396), false)
);

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 19 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                                                                                         Write(Resources.Types.ModuleTypeCAWI);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                    <li");

WriteLiteral(" class=\"h-newCAPI\"");

WriteAttribute("style", Tuple.Create(" style=\"", 6547), Tuple.Create("\"", 6618)
, Tuple.Create(Tuple.Create("", 6555), Tuple.Create<System.Object, System.Int32>(Model.CanCreateCAPIModule ? "display:block" : "display:none"
, 6555), false)
);

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 20 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                                                                                         Write(Resources.Types.ModuleTypeCAPI);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                    <li");

WriteLiteral(" class=\"h-newA4S\"");

WriteAttribute("style", Tuple.Create(" style=\"", 6714), Tuple.Create("\"", 6784)
, Tuple.Create(Tuple.Create("", 6722), Tuple.Create<System.Object, System.Int32>(Model.CanCreateA4SModule ? "display:block" : "display:none"
, 6722), false)
);

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 21 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                                                                                         Write(Resources.Types.ModuleTypeA4S);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                    <li");

WriteLiteral(" class=\"h-newPronto-main\"");

WriteAttribute("style", Tuple.Create(" style=\"", 6887), Tuple.Create("\"", 6951)
, Tuple.Create(Tuple.Create("", 6895), Tuple.Create<System.Object, System.Int32>(Model.EnablePronto ? "display:block" : "display:none"
, 6895), false)
);

WriteLiteral(">\r\n                        <a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">\r\n                            <span");

WriteLiteral(" class=\"item-label\"");

WriteLiteral(">");

            
            #line 23 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                          Write(Resources.Types.ModuleTypePronto);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                            <span");

WriteLiteral(" class=\"fa fa-caret-right submenu-icon\"");

WriteLiteral("></span>\r\n                        </a>\r\n                        <ul");

WriteLiteral(" class=\"dropdown-submenu left\"");

WriteLiteral(">\r\n                            <li");

WriteLiteral(" class=\"h-newPronto\"");

WriteAttribute("prontoType", Tuple.Create("\r\n                                prontoType=", 7311), Tuple.Create("", 7401)
            
            #line 25 "..\..\Areas\Project\Views\Modules\Index.cshtml"
, Tuple.Create(Tuple.Create("", 7356), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ProntoModuleType.Predictive)
, 7356), false)
);

WriteAttribute("moduleType", Tuple.Create("\r\n                                moduleType=", 7401), Tuple.Create("", 7481)
            
            #line 25 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                                                                                                                        , Tuple.Create(Tuple.Create("", 7446), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ModuleType.Pronto)
, 7446), false)
);

WriteLiteral(">\r\n                                <a>");

            
            #line 26 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                              Write(Resources.Types.ProntoPredictive);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                            </li>\r\n                            <li");

WriteLiteral(" class=\"h-newPronto\"");

WriteAttribute("prontoType", Tuple.Create("\r\n                                prontoType=", 7644), Tuple.Create("", 7737)
            
            #line 28 "..\..\Areas\Project\Views\Modules\Index.cshtml"
, Tuple.Create(Tuple.Create("", 7689), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ProntoModuleType.NonPredictive)
, 7689), false)
);

WriteAttribute("moduleType", Tuple.Create("\r\n                                moduleType=", 7737), Tuple.Create("", 7817)
            
            #line 28 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                                                                                                                         , Tuple.Create(Tuple.Create("", 7782), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ModuleType.Pronto)
, 7782), false)
);

WriteLiteral(">\r\n                                <a>");

            
            #line 29 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                              Write(Resources.Types.ProntoNonPredictive);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                            </li>\r\n                            <li");

WriteLiteral(" class=\"h-newPronto\"");

WriteAttribute("prontoType", Tuple.Create("\r\n                                prontoType=", 7983), Tuple.Create("", 8070)
            
            #line 31 "..\..\Areas\Project\Views\Modules\Index.cshtml"
, Tuple.Create(Tuple.Create("", 8028), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ProntoModuleType.Preview)
, 8028), false)
);

WriteAttribute("moduleType", Tuple.Create("\r\n                                moduleType=", 8070), Tuple.Create("", 8150)
            
            #line 31 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                                                                                                                       , Tuple.Create(Tuple.Create("", 8115), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ModuleType.Pronto)
, 8115), false)
);

WriteLiteral(">\r\n                                <a>");

            
            #line 32 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                              Write(Resources.Types.ProntoPreview);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                            </li>\r\n                            <li");

WriteLiteral(" class=\"h-newPronto\"");

WriteAttribute("prontoType", Tuple.Create("\r\n                                prontoType=", 8310), Tuple.Create("", 8393)
            
            #line 34 "..\..\Areas\Project\Views\Modules\Index.cshtml"
, Tuple.Create(Tuple.Create("", 8355), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ProntoModuleType.IVR)
, 8355), false)
);

WriteAttribute("moduleType", Tuple.Create("\r\n                                moduleType=", 8393), Tuple.Create("", 8473)
            
            #line 34 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                                                                                                                       , Tuple.Create(Tuple.Create("", 8438), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ModuleType.Pronto)
, 8438), false)
);

WriteLiteral(">\r\n                                <a>");

            
            #line 35 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                              Write(Resources.Types.ProntoIVR);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                            </li>\r\n                            <li");

WriteLiteral(" class=\"h-newPronto\"");

WriteAttribute("prontoType", Tuple.Create("\r\n                                prontoType=", 8629), Tuple.Create("", 8722)
            
            #line 37 "..\..\Areas\Project\Views\Modules\Index.cshtml"
, Tuple.Create(Tuple.Create("", 8674), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ProntoModuleType.IVRMMOutbound)
, 8674), false)
);

WriteAttribute("moduleType", Tuple.Create("\r\n                                moduleType=", 8722), Tuple.Create("", 8802)
            
            #line 37 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                                                                                                                        , Tuple.Create(Tuple.Create("", 8767), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ModuleType.Pronto)
, 8767), false)
);

WriteLiteral(">\r\n                                <a>");

            
            #line 38 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                              Write(Resources.Types.ProntoIVRMMOutbound);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                            </li>\r\n                            <li");

WriteLiteral(" class=\"h-newPronto\"");

WriteAttribute("prontoType", Tuple.Create("\r\n                                prontoType=", 8968), Tuple.Create("", 9060)
            
            #line 40 "..\..\Areas\Project\Views\Modules\Index.cshtml"
, Tuple.Create(Tuple.Create("", 9013), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ProntoModuleType.IVRMMInbound)
, 9013), false)
);

WriteAttribute("moduleType", Tuple.Create("\r\n                                moduleType=", 9060), Tuple.Create("", 9140)
            
            #line 40 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                                                                                                                              , Tuple.Create(Tuple.Create("", 9105), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ModuleType.Pronto)
, 9105), false)
);

WriteLiteral(">\r\n                                <a>");

            
            #line 41 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                              Write(Resources.Types.ProntoIVRMMInbound);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                            </li>\r\n                            <li");

WriteLiteral(" class=\"h-newPronto\"");

WriteAttribute("prontoType", Tuple.Create("\r\n                                prontoType=", 9305), Tuple.Create("", 9388)
            
            #line 43 "..\..\Areas\Project\Views\Modules\Index.cshtml"
, Tuple.Create(Tuple.Create("", 9350), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ProntoModuleType.ACD)
, 9350), false)
);

WriteAttribute("moduleType", Tuple.Create("\r\n                                moduleType=", 9388), Tuple.Create("", 9468)
            
            #line 43 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                                                                                                                   , Tuple.Create(Tuple.Create("", 9433), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ModuleType.Pronto)
, 9433), false)
);

WriteLiteral(">\r\n                                <a>");

            
            #line 44 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                              Write(Resources.Types.ProntoACD);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                            </li>\r\n                            <li");

WriteLiteral(" class=\"h-newPronto\"");

WriteAttribute("prontoType", Tuple.Create("\r\n                                prontoType=", 9624), Tuple.Create("", 9710)
            
            #line 46 "..\..\Areas\Project\Views\Modules\Index.cshtml"
, Tuple.Create(Tuple.Create("", 9669), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ProntoModuleType.Hybrid)
, 9669), false)
);

WriteAttribute("moduleType", Tuple.Create("\r\n                                moduleType=", 9710), Tuple.Create("", 9790)
            
            #line 46 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                                                                                                                             , Tuple.Create(Tuple.Create("", 9755), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ModuleType.Pronto)
, 9755), false)
);

WriteLiteral(">\r\n                                <a>");

            
            #line 47 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                              Write(Resources.Types.ProntoHybrid);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                            </li>\r\n\r\n                            <li");

WriteLiteral(" class=\"h-newPronto\"");

WriteLiteral(" data-module-type=\"16\"");

WriteAttribute("style", Tuple.Create(" style=\"", 9973), Tuple.Create("\"", 10043)
, Tuple.Create(Tuple.Create("", 9981), Tuple.Create<System.Object, System.Int32>(Model.NisFilteringActive ? "display:block" : "display:none"
, 9981), false)
);

WriteLiteral("><a>");

            
            #line 49 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                                      Write(Resources.Types.ProntoListCleaning);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                        </ul>\r\n                    </li>\r\n                    <li");

WriteLiteral(" class=\"h-newManual-main\"");

WriteAttribute("style", Tuple.Create(" style=\"", 10200), Tuple.Create("\"", 10264)
, Tuple.Create(Tuple.Create("", 10208), Tuple.Create<System.Object, System.Int32>(Model.EnableManual ? "display:block" : "display:none"
, 10208), false)
);

WriteLiteral(">\r\n                        <a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">\r\n                            <span");

WriteLiteral(" class=\"item-label\"");

WriteLiteral(">");

            
            #line 52 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                          Write(Resources.Types.ProntoManual);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                            <span");

WriteLiteral(" class=\"fa fa-caret-right submenu-icon\"");

WriteLiteral("></span>\r\n                        </a>\r\n                        <ul");

WriteLiteral(" class=\"dropdown-submenu left\"");

WriteLiteral(">\r\n                            <li");

WriteLiteral(" class=\"h-newPronto\"");

WriteAttribute("prontoType", Tuple.Create("\r\n                                prontoType=", 10620), Tuple.Create("", 10706)
            
            #line 54 "..\..\Areas\Project\Views\Modules\Index.cshtml"
, Tuple.Create(Tuple.Create("", 10665), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ProntoModuleType.Manual)
, 10665), false)
);

WriteAttribute("moduleType", Tuple.Create("\r\n                                moduleType=", 10706), Tuple.Create("", 10786)
            
            #line 54 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                                                                                                                      , Tuple.Create(Tuple.Create("", 10751), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ModuleType.CATI)
, 10751), false)
);

WriteLiteral(">\r\n                                <a>");

            
            #line 55 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                              Write(Resources.Labels.Manual);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                            </li>\r\n                            <li");

WriteLiteral(" class=\"h-newPronto\"");

WriteAttribute("prontoType", Tuple.Create("\r\n                                prontoType=", 10940), Tuple.Create("", 11023)
            
            #line 57 "..\..\Areas\Project\Views\Modules\Index.cshtml"
, Tuple.Create(Tuple.Create("", 10985), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ProntoModuleType.IVR)
, 10985), false)
);

WriteAttribute("moduleType", Tuple.Create("\r\n                                moduleType=", 11023), Tuple.Create("", 11103)
            
            #line 57 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                                                                                                              , Tuple.Create(Tuple.Create("", 11068), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ModuleType.CATI)
, 11068), false)
);

WriteLiteral(">\r\n                                <a>");

            
            #line 58 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                              Write(Resources.Types.ProntoIVR);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                            </li>\r\n                            <li");

WriteLiteral(" class=\"h-newPronto\"");

WriteAttribute("prontoType", Tuple.Create("\r\n                                prontoType=", 11259), Tuple.Create("", 11351)
            
            #line 60 "..\..\Areas\Project\Views\Modules\Index.cshtml"
, Tuple.Create(Tuple.Create("", 11304), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ProntoModuleType.IVRMMInbound)
, 11304), false)
);

WriteAttribute("moduleType", Tuple.Create("\r\n                                moduleType=", 11351), Tuple.Create("", 11431)
            
            #line 60 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                                                                                                                        , Tuple.Create(Tuple.Create("", 11396), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ModuleType.CATI)
, 11396), false)
);

WriteLiteral(">\r\n                                <a>");

            
            #line 61 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                              Write(Resources.Types.ProntoIVRMMInbound);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                            </li>\r\n                            <li");

WriteLiteral(" class=\"h-newPronto\"");

WriteAttribute("prontoType", Tuple.Create("\r\n                                prontoType=", 11596), Tuple.Create("", 11679)
            
            #line 63 "..\..\Areas\Project\Views\Modules\Index.cshtml"
, Tuple.Create(Tuple.Create("", 11641), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ProntoModuleType.ACD)
, 11641), false)
);

WriteAttribute("moduleType", Tuple.Create("\r\n                                moduleType=", 11679), Tuple.Create("", 11759)
            
            #line 63 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                                                                                                                                                              , Tuple.Create(Tuple.Create("", 11724), Tuple.Create<System.Object, System.Int32>(Convert.ToInt32(ModuleType.CATI)
, 11724), false)
);

WriteLiteral(">\r\n                                <a>");

            
            #line 64 "..\..\Areas\Project\Views\Modules\Index.cshtml"
                              Write(Resources.Types.ProntoACD);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                            </li>\r\n                        </ul>\r\n                    </" +
"li>\r\n                </ul>\r\n            </div>\r\n        </div>\r\n    </div>\r\n " +
"   <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"v-tableContainer\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"h-modules-table\"");

WriteLiteral("></div>\r\n        </div>\r\n");

WriteLiteral("        ");

            
            #line 72 "..\..\Areas\Project\Views\Modules\Index.cshtml"
   Write(Html.Raw(Model.StatusOptions));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 73 "..\..\Areas\Project\Views\Modules\Index.cshtml"
   Write(Html.Raw(Model.TelephonyServerOptions));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n</div>\r\n");
        }
    }
}

#pragma warning restore 1591
