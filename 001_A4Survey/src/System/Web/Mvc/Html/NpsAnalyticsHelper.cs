/*
 * Builds the URL of the AdvancedAnalytics controller's TextAndSentimentAnalysis action for a
 * survey id, and wraps it as MvcHtmlString so Razor writes it without encoding it again.
 */
using System.Web.Mvc;

namespace System.Web.Mvc.Html
{
    public static class NpsAnalyticsHelper
    {
        public static MvcHtmlString GetTextAndSentimentAnalysisUrl(this HtmlHelper helper, int surveyId)
        {
            return GetUrl(new UrlHelper(helper.ViewContext.RequestContext), surveyId);
        }

        public static MvcHtmlString GetUrl(this UrlHelper urlHelper, int surveyId)
        {
            return new MvcHtmlString(urlHelper.Action("TextAndSentimentAnalysis",
                 "AdvancedAnalytics", new { id = surveyId }));
        }
    }
}
