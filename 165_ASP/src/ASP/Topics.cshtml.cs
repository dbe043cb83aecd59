/*
 * Renders a modal dialog for viewing or editing survey topics in advanced analytics, based on an
 * EditAdvancedAnalyticsModels model. Execute writes the markup in document order: it picks the
 * dialog layout, registers style and script bundles, then builds one anti-forgery-protected form.
 * The form carries the model's filter and search state in hidden inputs and switches its header,
 * buttons and footer on Model.HasEdit. After the form, a script block puts localized labels into a
 * client-side resources object.
 */
namespace ASP
{
using Evsano.API.DTO.AdvancedAnalytics;
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using System.Web.Routing;
using System.Web.WebPages;

    /// <summary>
    /// The model type argument makes Model an EditAdvancedAnalyticsModels, so members such as
    /// HasEdit, CanModifyDashboard and FilterAnalytics are read straight from it.
    /// </summary>
    public class _Page_Areas_Survey_Views_AdvancedAnalytics_Topics_cshtml : System.Web.Mvc.WebViewPage<EditAdvancedAnalyticsModels>
    {
        #line hidden

        public _Page_Areas_Survey_Views_AdvancedAnalytics_Topics_cshtml()
        {
        }

        /// <summary>
        /// Gives the page typed access to the running application object; the cast throws
        /// InvalidCastException if Context.ApplicationInstance is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)(Context.ApplicationInstance);
            }
        }

        /// <summary>
        /// Each Write and WriteLiteral call appends to the response in the order it runs, so moving
        /// a call moves its markup in the page.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("\r\n");

  
    // Puts this page's output inside the dialog layout instead of a full-page layout.
    Layout = "~/Areas/Survey/Views/Shared/_LayoutDialog.cshtml";

WriteLiteral("\r\n");

// Registers the "styles" and "scripts" sections as delegates that the layout page can render where
// it chooses; they do not write at this point in the body.
DefineSection("styles", () => {

WriteLiteral("\r\n    ");

      Write(Styles.Render("~/Content/Style/Survey/AdvancedAnalytics/css"));

WriteLiteral("\r\n    ");

      Write(Styles.Render("~/Content/Style/Fancybox/css"));

WriteLiteral("\r\n");

});

DefineSection("scripts", () => {

WriteLiteral("\r\n    ");

      Write(Scripts.Render("~/bundles/survey/advancedAnalytics"));

WriteLiteral("\r\n");

});

            // The using block makes the form close when the block ends, so every input written
            // inside it is posted with the form.
            using (Html.BeginForm())
            {
                
            // Emits the hidden anti-forgery token field inside the form, so a post of this form
            // carries it.
            Write(Html.AntiForgeryToken());

WriteLiteral("    <div");

WriteLiteral(" class=\"modernEditor v-createSurvey\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"close-button\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">\r\n            <i");

WriteLiteral(" class=\"fa fa-times\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral("></i>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n");

                    
                     // HasEdit chooses the header title: EditTopicsHeaderTitle in edit mode,
                     // TopicTableHeader otherwise.
                     if (Model.HasEdit)
                    {

WriteLiteral("                <div");

WriteLiteral(" class=\"title fullscreen-title\"");

WriteLiteral(">");

                                      Write(Resources.Labels.EditTopicsHeaderTitle);

WriteLiteral("</div>\r\n");

                    }
                    else
                    {

WriteLiteral("                <div");

WriteLiteral(" class=\"title fullscreen-title\"");

WriteLiteral(">");

                                      Write(Resources.Labels.TopicTableHeader);

WriteLiteral("</div>\r\n");

                    }

WriteLiteral("        </div>\r\n        <div");

WriteLiteral(" class=\"content open-end-content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

               // This and the hidden fields below give client script the view name, variable and
               // filter state under fixed ids.
               Write(Html.HiddenFor(x => x.ViewName, new { id = "typeId" }));

WriteLiteral("\r\n");

                    
                     // A POST switches the model into edit mode, but only after the header above
                     // has been written. The header title therefore follows the incoming HasEdit,
                     // while the hidden hasEdit field, the Combine and Delete buttons and the
                     // footer follow the updated value. For example, a POST that arrives with
                     // HasEdit false gets the TopicTableHeader title but the edit-mode buttons and
                     // the Close-only footer.
                     if (Request.HttpMethod == "POST")
                    {
                        Model.HasEdit = true;
                    }

                    
WriteLiteral("            ");

               Write(Html.Hidden("hasEdit", Model.HasEdit));

WriteLiteral("\r\n");

WriteLiteral("            ");

               Write(Html.HiddenFor(x => x.VariableId, new { id = "variableId" }));

WriteLiteral("\r\n");

WriteLiteral("            ");

               // No value is given, so the helper fills it from model state or view data under the
               // key "resourcesId", or leaves it empty.
               Write(Html.Hidden("resourcesId"));

WriteLiteral("\r\n");

WriteLiteral("            ");

               Write(Html.HiddenFor(x => x.FilterAnalytics.SentimentType, new { id = "sentimentType" }));

WriteLiteral("\r\n");

WriteLiteral("            ");

               Write(Html.HiddenFor(x => x.FilterAnalytics.FromDate, new { id = "fromDate" }));

WriteLiteral("\r\n");

WriteLiteral("            ");

               Write(Html.HiddenFor(x => x.FilterAnalytics.ToDate, new { id = "toDate" }));

WriteLiteral("\r\n");

WriteLiteral("            ");

               Write(Html.HiddenFor(x => x.FilterAnalytics.FilterAction, new { id = "filterAction" }));

WriteLiteral("\r\n");

WriteLiteral("            ");

               Write(Html.HiddenFor(x => x.TopicSearch, new { id = "topicSearchInput" }));

WriteLiteral("\r\n");

WriteLiteral("            ");

               Write(Html.HiddenFor(x => x.FilterAnalytics.ResponseFilterJSON, new { id = "responseFilterJSON" }));

WriteLiteral("\r\n            <div");

WriteLiteral(" class=\"topics\"");

WriteLiteral(" id=\"enlargeTopicPopup\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"card no-border\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"card-body height_inherit m-t-minus25\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"search\"");

WriteLiteral(">\r\n                            <input");

// Pre-fills the visible search box with the model's TopicSearch, the same value held in the hidden
// topicSearchInput field.
WriteAttribute("value", Tuple.Create(" value=\"", 2226), Tuple.Create("\"", 2252)
, Tuple.Create(Tuple.Create("", 2234), Tuple.Create<System.Object, System.Int32>(Model.TopicSearch
, 2234), false)
);

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"topicSearch\"");

WriteLiteral(" class=\"form-control\"");

WriteAttribute("placeholder", Tuple.Create(" placeholder=\"", 2303), Tuple.Create("\"", 2347)
, Tuple.Create(Tuple.Create("", 2317), Tuple.Create<System.Object, System.Int32>(Resources.Labels.SearchTopics
, 2317), false)
);

// Both the keyup attribute and the icon's click call searchTopics().
WriteLiteral(" keyup=\"searchTopics()\"");

WriteLiteral(" />\r\n                            <i");

WriteLiteral(" onclick=\"searchTopics()\"");

WriteLiteral(" class=\"search-icon fa fa-search\"");

WriteLiteral("></i>\r\n");

                                     // Combine and Delete are written only in edit mode, and they
                                     // call combineTopics() and deleteTopics().
                                     if (Model.HasEdit)
                                    {

WriteLiteral("                                <input");

WriteLiteral(" id=\"combine-topic\"");

WriteLiteral(" onclick=\"combineTopics()\"");

WriteLiteral(" type=\"button\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(" class=\"button primary float-right\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2702), Tuple.Create("\"", 2735)
, Tuple.Create(Tuple.Create("", 2710), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Combine
, 2710), false)
);

WriteLiteral(" />\r\n");

WriteLiteral("                                <input");

WriteLiteral(" id=\"delete-topic\"");

WriteLiteral(" onclick=\"deleteTopics()\"");

WriteLiteral(" type=\"button\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(" class=\"button primary float-right delete-topic\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2903), Tuple.Create("\"", 2935)
, Tuple.Create(Tuple.Create("", 2911), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Delete
, 2911), false)
);

WriteLiteral(" />\r\n");

                                    }

WriteLiteral("                        </div>\r\n                        <div");

// The topic table container is written empty here.
WriteLiteral(" id=\"topicTable\"");

WriteLiteral(" class=\"topic-section max-content enlarge-topic-table\"");

WriteLiteral("></div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n" +
"        </div>\r\n");

                
                 // The non-edit footer can offer an Edit button. In edit mode the footer has only
                 // Close.
                 if (!Model.HasEdit)
                {

WriteLiteral("            <div");

WriteLiteral(" class=\"footer fixed\"");

WriteLiteral(">\r\n");

                          
                         // Even outside edit mode, the Edit button appears only when
                         // CanModifyDashboard is true. Otherwise the footer shows just Close.
                         if (Model.CanModifyDashboard)
                        {

WriteLiteral("                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"submit1\"");

WriteLiteral(" class=\"button primary button-createandedit hideTopicEditButton\"");

// Edit calls refreshTopicTable(true) in the browser instead of posting the form.
WriteLiteral(" onclick=\"refreshTopicTable(true)\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3498), Tuple.Create("\"", 3528)
, Tuple.Create(Tuple.Create("", 3506), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Edit
, 3506), false)
);

WriteLiteral(" />\r\n");

                        }

WriteLiteral("                <span");

WriteLiteral(" class=\"link-button button-cancel\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

                                                          Write(Resources.Labels.Close);

WriteLiteral("</span>\r\n            </div>\r\n");

                }
                else
                {

WriteLiteral("            <div");

WriteLiteral(" class=\"footer fixed\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"link-button button-cancel\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

                                                          Write(Resources.Labels.Close);

WriteLiteral("</span>\r\n            </div>\r\n");

                }

// Written in both modes with the value "false", as a client-side flag that starts unset on every
// render.
WriteLiteral("        <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id=\"editTopicTracker\"");

WriteLiteral(" value=\"false\"");

WriteLiteral(" />\r\n    </div>\r\n");

            }

// This script block is written after the form closes. It builds a global resources object that
// maps fixed keys to localized strings.
WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    var resources = {\r\n        \"Popular\": \"");

                  // Html.Raw inserts each label without HTML encoding, between the double quotes
                  // of a JavaScript string literal.
                  Write(Html.Raw(Resources.Labels.Popular));

WriteLiteral("\",\r\n        \"Frequent\": \"");

                   Write(Html.Raw(Resources.Labels.Frequent));

WriteLiteral("\",\r\n        \"Common\": \"");

                  Write(Html.Raw(Resources.Labels.Common));

WriteLiteral("\",\r\n        \"Rare\": \"");

                Write(Html.Raw(Resources.Labels.Rare));

WriteLiteral("\",\r\n        \"Topic\": \"");

                 Write(Html.Raw(Resources.Labels.Topic));

WriteLiteral("\",\r\n        \"Frequency\": \"");

                     Write(Html.Raw(Resources.Labels.Frequency));

WriteLiteral("\",\r\n        \"SentimentPerformance\": \"");

                                  Write(Html.Raw(Resources.Labels.SentimentPerformance));

WriteLiteral("\",\r\n        \"Keyword\": \"");

                    Write(Html.Raw(Resources.Labels.Keywords));

WriteLiteral("\",\r\n        \"CombineTopicsTitle\": \"");

                           Write(Html.Raw(Resources.Labels.CombineTopicsTitle));

WriteLiteral("\",\r\n        \"CombineTopicsMessage\": \"");

                             Write(Html.Raw(Resources.Labels.CombineTopicsMessage));

WriteLiteral("\",\r\n        \"Combine\": \"");

                   Write(Html.Raw(Resources.Labels.Combine));

WriteLiteral("\",\r\n        \"EditTopicsHeaderTitle\": \"");

                            Write(Html.Raw(Resources.Labels.EditTopicsHeaderTitle));

WriteLiteral("\",\r\n        \"RollbackTopicCombinationHeader\": \"");

                                    Write(Html.Raw(Resources.Labels.RollbackTopicCombinationHeader));

WriteLiteral("\",\r\n        \"RollbackTopicCombinationConfirmation\": \"");

                                        Write(Html.Raw(Resources.Labels.RollbackTopicCombinationConfirmation));

WriteLiteral("\",\r\n        \"RollbackTopicCombinationSuccess\": \"");

                                     Write(Html.Raw(Resources.Labels.RollbackTopicCombinationSuccess));

WriteLiteral("\",\r\n        \"DeleteTopicsConfirmation\": \"");

                                 // Most values come from Resources.Labels. This one comes from
                                 // Resources.InlineTexts, and AlertDeleteAllTopics comes from
                                 // Resources.ErrorMessages.
                                 Write(Html.Raw(Resources.InlineTexts.DeleteTopicsConfirmation));

WriteLiteral("\",\r\n        \"DeleteTopicsHeader\": \"");

                           Write(Html.Raw(Resources.Labels.DeleteTopicsHeader));

WriteLiteral("\",\r\n        \"Confirm\": \"");

                 Write(Html.Raw(Resources.Labels.Confirm));

WriteLiteral("\",\r\n        \"Delete\": \"");

                 Write(Html.Raw(Resources.Labels.Delete));

WriteLiteral("\",\r\n        \"AlertDeleteAllTopics\": \"");

                           // The last entry has no trailing comma before the object literal
                           // closes.
                           Write(Html.Raw(Resources.ErrorMessages.AlertDeleteAllTopics));

WriteLiteral("\"\r\n    };\r\n</script>");

        }
    }
}
#pragma warning restore 1591
