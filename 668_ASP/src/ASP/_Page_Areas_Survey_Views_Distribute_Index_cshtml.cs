#pragma warning disable 1591

namespace ASP
{
    using Evsano.API.Enums;
    using Resources;
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using A4Survey;
    using A4Survey.Areas.Survey.Distribute.Models;
    using A4Survey.Helpers;
    using A4Survey.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Distribute/Index.cshtml")]
    public class _Page_Areas_Survey_Views_Distribute_Index_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.DistributionModel>
    {
        public _Page_Areas_Survey_Views_Distribute_Index_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

  
    var surveyId = Model.SurveyId;

WriteLiteral("\r\n\r\n");

DefineSection("scripts", () => {

WriteLiteral("\r\n");


WriteLiteral("    ");

            Write(Scripts.Render("~/bundles/survey/distribute"));

WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

            Write(Html.Raw(Resources.Labels.Id));

WriteLiteral("\",\r\n            \"DistributionName\": \"");

            Write(Html.Raw(Resources.Labels.DistributionName));

WriteLiteral("\",\r\n            \"Type\": \"");

            Write(Html.Raw(Resources.Labels.Type));

WriteLiteral("\",\r\n            \"SendDate\": \"");

            Write(Html.Raw(Resources.Labels.SendDate));

WriteLiteral("\",\r\n            \"Status\": \"");

            Write(Html.Raw(Resources.Labels.Status));

WriteLiteral("\",\r\n            \"Sent\": \"");

            Write(Html.Raw(Resources.Labels.Sent));

WriteLiteral("\",\r\n            \"Bounced\": \"");

            Write(Html.Raw(Resources.Labels.Bounced));

WriteLiteral("\",\r\n            \"Undelivered\": \"");

            Write(Html.Raw(Resources.Labels.Undelivered));

WriteLiteral("\",\r\n            \"Recipients\": \"");

            Write(Html.Raw(Resources.Labels.Recipients));

WriteLiteral("\",\r\n            \"Started\": \"");

            Write(Html.Raw(Resources.Labels.Started));

WriteLiteral("\",\r\n            \"Delivered\": \"");

            Write(Html.Raw(Resources.Labels.Delivered));

WriteLiteral("\",\r\n            \"Completed\": \"");

            Write(Html.Raw(Resources.Labels.Completed));

WriteLiteral("\",\r\n            \"ViewStatus\": \"");

            Write(Html.Raw(Resources.Labels.ViewStatus));

WriteLiteral("\",\r\n            \"ViewEditDistribution\": \"");

            Write(Html.Raw(Resources.Labels.ViewEditDistribution));

WriteLiteral("\",\r\n            \"EditDistribution\": \"");

            Write(Html.Raw(Resources.Labels.EditDistribution));

WriteLiteral("\",\r\n            \"ViewDistribution\": \"");

            Write(Html.Raw(Resources.Labels.ViewDistribution));

WriteLiteral("\",\r\n            \"EditSchedule\": \"");

            Write(Html.Raw(Resources.Labels.EditSchedule));

WriteLiteral("\",\r\n            \"Delete\": \"");

            Write(Html.Raw(Resources.Labels.Delete));

WriteLiteral("\",\r\n            \"Stop\": \"");

            Write(Html.Raw(Resources.Labels.Stop));

WriteLiteral("\",\r\n            \"SendNow\": \"");

            Write(Html.Raw(Resources.Labels.ExecuteNow));

WriteLiteral("\",\r\n            \"SendTestEmail\": \"");

            Write(Html.Raw(Resources.Labels.SendTestEmail));

WriteLiteral("\",\r\n            \"PendingAndRunning\": \"");

            Write(Html.Raw(Resources.Labels.PendingAndRunning));

WriteLiteral("\",\r\n            \"History\": \"");

            Write(Html.Raw(Resources.Labels.History));

WriteLiteral("\",\r\n            \"Properties\": \"");

            Write(Html.Raw(Resources.Labels.Properties));

WriteLiteral("\",\r\n            \"AllDistributions\": \"");

            Write(Html.Raw(Resources.Labels.AllDistributions));

WriteLiteral("\",\r\n            \"SearchDistributions\": \"");

            Write(Html.Raw(Resources.Labels.SearchDistributions));

WriteLiteral("\",\r\n            \"RefreshDistributionStatus\": \"");

            Write(Html.Raw(Resources.Labels.RefreshDistributionStatus));

WriteLiteral("\"\r\n        };\r\n        var enableEnhancedDistributionStatuses = ");

            Write(Json.Encode(Model.EnableEnhancedDistributionStatuses));

WriteLiteral(";\r\n        var confirmDeleteSurveyResources = {\r\n            \"Title\": \"");

            Write(Html.Raw(Resources.Titles.DeleteDistribution));

WriteLiteral("\",\r\n            \"Message\": \"");

            Write(Html.Raw(Resources.BlockTexts.DeleteDistribution));

WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            Write(Html.Raw(Resources.InlineTexts.DeleteDistributionCheck));

WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            Write(Resources.Labels.Delete);

WriteLiteral("\"\r\n        };\r\n\r\n");


WriteLiteral("        ");

            Write(SecurityHelper.WriteCanModify(Model.CanModify));

WriteLiteral("\r\n</script>\r\n\r\n");


WriteLiteral("    ");

            Write(Html.RenderJavascriptEnum<TaskStatus>(false));

WriteLiteral("\r\n");


WriteLiteral("    ");

            Write(Html.RenderJavascriptEnum<DistributionType>(false));

WriteLiteral("\r\n");


WriteLiteral("    ");

            Write(Html.RenderJavascriptEnumDetails<TaskStatus>());

WriteLiteral("\r\n");


WriteLiteral("    ");

            Write(Html.RenderJavascriptEnumDetails<DistributionType>());

WriteLiteral("\r\n");

});

WriteLiteral("\r\n");

DefineSection("styles", () => {

WriteLiteral("\r\n");


WriteLiteral("    ");

            Write(Styles.Render("~/Content/Style/Survey/Distribute/css"));

WriteLiteral("\r\n");

});

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-distributeIndex\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");


WriteLiteral("        ");

            Write(Html.Partial("_MainHeader"));

WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");


WriteLiteral("            ");

            Write(Html.RenderButtonDropDown(new[]
                                            {
                                                new ButtonDropDownOptionModel(Resources.InlineTexts.CopyDistribution, Model.CanSendEmails || Model.CanCreateSMSDistribution, new {@class= "h-copyDistribution button-copyfrom" }),
                                                new ButtonDropDownOptionModel(divider: true, visible: Model.CanSendEmails || Model.CanCreateSMSDistribution),
                                                new ButtonDropDownOptionModel(Labels.ViewDistributionSummary, new {@class= "h-viewSummary" }),
                                                new ButtonDropDownOptionModel(Labels.DisplayAmazonSESInformation, Model.IsAmazonSES, new { @class = "h-displayAmazonSESInfo" }),
                                                new ButtonDropDownOptionModel(divider: true, visible: true),
                                                new ButtonDropDownOptionModel(Labels.ExportBounces, new {@class = "h-exportBounces" }),
                                                new ButtonDropDownOptionModel(Labels.ExportUndelivered, Model.CanCreateSMSDistribution, new {@class = "h-exportUndelivered" }),
                                            },
                                            null, "button-group-actions", null, true));

WriteLiteral("\r\n\r\n");


WriteLiteral("            ");

            Write(Html.RenderButtonDropDown(
                    new[]
                    {
                        new ButtonDropDownOptionModel(Html.ActionLink(Labels.EmailInvitation, "EmailDistributionWizard", new { id = surveyId }), Model.CanSendEmails, new  {@class = "h-new-email" }),
                        new ButtonDropDownOptionModel(Html.ActionLink(Labels.WebsitePopup, "PopupDistributionWizard", new {id = surveyId }), new  {@class = "h-new-popup" }),
                        new ButtonDropDownOptionModel(Html.ActionLink(Labels.FacebookDistribution, "NewFacebookDistributionWizard", new { id= surveyId }), new {@class = "h-new-email"}),
                        new ButtonDropDownOptionModel(Html.ActionLink(Labels.TwitterDistribution, "TwitterNewDistributionWizard", new { id = surveyId }), new {@class="h-new-email" }),
                        new ButtonDropDownOptionModel(Html.ActionLink(Labels.SMSDistribution, "SMSDistributionWizard", new { id = surveyId}), Model.CanCreateSMSDistribution, new {@class= "h-new-email" }),
                    },
                    Labels.New, "h-new-distribution-menu button-group-new", "important", Model.CanModify));

WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"header-info\"");

WriteLiteral(">\r\n");

            Html.RenderAction("VerifyServiceServerStatus", new { serviceName = "Torrira Email Server" });

WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"h-distribute-table\"");

WriteLiteral("></div>\r\n");


WriteLiteral("        ");

            Write(Html.HiddenFor(x => x.CanSendEmails));

WriteLiteral("\r\n");


WriteLiteral("        ");

            Write(Html.HiddenFor(x => x.IsAmazonSES));

WriteLiteral("\r\n    </div>\r\n</div>");

        }
    }
}

#pragma warning restore 1591
