namespace ASP {
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web;
using System.Web.WebPages.Html;

using System;
using System.IO;
using Evsano.Resources;
using System.Web.Optimization;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Panel/Views/Samples/Index.cshtml")]
    public class _Page_Areas_Panel_Views_Samples_Index_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Panel.ViewModels.SamplesViewModel>
    {
        public _Page_Areas_Panel_Views_Samples_Index_cshtml()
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
            DefineSection("scripts", () => {

            WriteLiteral("\r\n");

            WriteLiteral("    ");

Write(Scripts.Render("~/bundles/panel/samples"));

            WriteLiteral("\r\n\r\n    <script");

            WriteLiteral(" type=\"text/javascript\"");

            WriteLiteral(">\r\n        var resources = {\r\n            \"Yes\": \"");

               Write(Html.Raw(Resources.Labels.Yes));

            WriteLiteral("\",\r\n            \"No\": \"");

              Write(Html.Raw(Resources.Labels.No));

            WriteLiteral("\",\r\n            \"Name\": \"");

                Write(Html.Raw(Resources.Labels.Name));

            WriteLiteral("\",\r\n            \"Save\": \"");

                Write(Html.Raw(Resources.Labels.Save));

            WriteLiteral("\",\r\n            \"Cancel\": \"");

                  Write(Html.Raw(Resources.Labels.Cancel));

            WriteLiteral("\",\r\n            \"Properties\": \"");

                       Write(Html.Raw(Resources.Labels.Properties));

            WriteLiteral("\",\r\n            \"Delete\": \"");

                Write(Html.Raw(Resources.Labels.Delete));

            WriteLiteral("\",\r\n            \"Copy\": \"");

                Write(Html.Raw(Resources.Labels.Copy));

            WriteLiteral("\",\r\n            \"Update\": \"");

                  Write(Html.Raw(Resources.Labels.Update));

            WriteLiteral("\",\r\n            \"LinkToSurvey\": \"");

                         Write(Html.Raw(Resources.Labels.LinkToSurvey));

            WriteLiteral("\",\r\n            \"Export\": \"");

                  Write(Html.Raw(Resources.Labels.Export));

            WriteLiteral("\",\r\n            \"Id\": \"");

              Write(Html.Raw(Resources.Labels.Id));

            WriteLiteral("\",\r\n            \"Name\": \"");

                Write(Html.Raw(Resources.Labels.Name));

            WriteLiteral("\",\r\n            \"Size\": \"");

                Write(Html.Raw(Resources.Labels.Size));

            WriteLiteral("\",\r\n            \"MaxSize\": \"");

                   Write(Html.Raw(Resources.Labels.MaxSize));

            WriteLiteral("\",\r\n            \"Status\": \"");

                  Write(Html.Raw(Resources.Labels.Status));

            WriteLiteral("\",\r\n            \"Survey\": \"");

                  Write(Html.Raw(Resources.Labels.Survey));

            WriteLiteral("\",\r\n            \"Dynamic\": \"");

                   Write(Html.Raw(Resources.Labels.Dynamic));

            WriteLiteral("\",\r\n            \"ModifiedBy\": \"");

                      Write(Html.Raw(Resources.Labels.ModifiedBy));

            WriteLiteral("\",\r\n            \"ModifiedOn\": \"");

                       Write(Html.Raw(Resources.Labels.ModifiedOn));

            WriteLiteral("\",\r\n            \"LastExecutionDate\": \"");

                              Write(Html.Raw(Resources.Labels.LastRun));

            WriteLiteral("\",\r\n            \"NextRun\": \"");

                   Write(Html.Raw(Resources.Labels.NextRun));

            WriteLiteral("\",\r\n            \"ScheduleType\": \"");

                        Write(Html.Raw(Resources.Labels.ScheduleType));

            WriteLiteral("\",\r\n            \"EditSchedule\": \"");

                         Write(Html.Raw(Resources.Labels.EditSchedule));

            WriteLiteral("\",\r\n            \"Message\": \"");

                    Write(Html.Raw(Resources.Labels.Message));

            WriteLiteral("\",\r\n            \"SearchSamples\": \"");

                         Write(Html.Raw(Resources.Labels.SearchSamples));

            WriteLiteral("\"\r\n            };\r\n\r\n        var confirmDeleteSampleResources = {\r\n            \"Tit" +
"le\": \"");

               Write(Html.Raw(Resources.Titles.DeleteSample));

            WriteLiteral("\",\r\n            \"Message\": \"");

                    Write(Html.Raw(Resources.BlockTexts.DeleteItems));

            WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

                          Write(Html.Raw(Resources.Labels.Delete));

            WriteLiteral("\",\r\n            \"CancelButton\": \"");

                         Write(Html.Raw(Resources.Labels.Cancel));

            WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

                         Write(Html.Raw(Resources.InlineTexts.DeleteItemsConfirmation));

            WriteLiteral("\"\r\n        };\r\n\r\n");


            WriteLiteral("        ");

   Write(SecurityHelper.WriteSecurityJS(Model.CanModify, Model.CanDelete));

            WriteLiteral("\r\n    </script>\r\n");


            });

            WriteLiteral("\r\n");

 if (Model.PanelName != null)
 {

            WriteLiteral("    <div");

            WriteLiteral(" id=\"main-header\"");

            WriteLiteral(">\r\n");

            WriteLiteral("        ");

   Write(Html.Partial("_MainHeader"));

            WriteLiteral("\r\n\r\n");

     if (Model.CanModify)
        {

            WriteLiteral("        <div");

            WriteLiteral(" class=\"toolbar\"");

            WriteLiteral(">\r\n            <div");

            WriteLiteral(" class=\"button important toggleFilter v-addSample button-new\"");

            WriteLiteral(">");

                                                                                                                                                  Write(Resources.Labels.New);

            WriteLiteral("</div>\r\n        </div>\r\n");

        }

            WriteLiteral("    </div>\r\n");

            WriteLiteral("    <div");

            WriteLiteral(" class=\"main-content\"");

            WriteLiteral(">\r\n        <input");

            WriteLiteral(" type=\"hidden\"");

            WriteLiteral(" class=\"CanModifySample\"");

            WriteAttribute("value", Tuple.Create(" value=\"", 2796), Tuple.Create("\"", 2831)
, Tuple.Create(Tuple.Create("", 2804), Tuple.Create<System.Object, System.Int32>(Model.CanModify.ToString()
, 2804), false));

            WriteLiteral(" />\r\n        <input");

            WriteLiteral(" type=\"hidden\"");

            WriteLiteral(" class=\"CanDeleteSample\"");

            WriteAttribute("value", Tuple.Create(" value=\"", 2889), Tuple.Create("\"", 2924)
, Tuple.Create(Tuple.Create("", 2897), Tuple.Create<System.Object, System.Int32>(Model.CanDelete.ToString()
, 2897), false));

            WriteLiteral(" />\r\n        <div");

            WriteLiteral(" class=\"samplesTable\"");

            WriteLiteral("></div>\r\n        <input");

            WriteLiteral(" type=\"hidden\"");

            WriteLiteral(" class=\"HasCustomExport\"");

            WriteAttribute("value", Tuple.Create(" value=\"", 3024), Tuple.Create("\"", 3065)
, Tuple.Create(Tuple.Create("", 3032), Tuple.Create<System.Object, System.Int32>(Model.HasCustomExport.ToString()
, 3032), false));

            WriteLiteral(" />\r\n    </div>\r\n");

 }
 else
 {

            WriteLiteral("    <div");

            WriteLiteral(" class=\"emptyPage\"");

            WriteLiteral(">\r\n        <div>");

        Write(Resources.ErrorMessages.NoPanel);

            WriteLiteral("</div>\r\n        <div>\r\n            <a");

            WriteLiteral(" class=\"button primary activate\"");

            WriteAttribute("href", Tuple.Create(" href=\"", 3238), Tuple.Create("\"", 3301)
, Tuple.Create(Tuple.Create("", 3245), Tuple.Create<System.Object, System.Int32>(Url.Action("Index", "Panel", new { View="Settings" })
, 3245), false));

            WriteLiteral(">");

                                                                                                                                       Write(Resources.Labels.CreatePanel);

            WriteLiteral("</a>\r\n        </div>\r\n    </div>\r\n");

}

        }
    }
}
