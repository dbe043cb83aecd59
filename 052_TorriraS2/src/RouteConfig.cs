/*
 * Maps URLs to MVC controllers. Routes are tried in the order they are added, so the short fixed
 * paths come first, the numeric custom-URL routes next, then the default pattern, and last a
 * catch-all.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace Torrira.S2
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd handlers bypass MVC routing and go to their registered handlers.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute("Preflight", "preflight", new { controller = "Respondent", action = "Preflight" });
            // Short prefixes pick the controller and the next segment picks the action, so
            // "r/Save" calls Respondent.Save and "f/Upload" calls FileUpload.Upload.
            routes.MapRoute("Respondent", "r/{action}", new { controller = "Respondent" });
            routes.MapRoute("RespondentFile", "f/{action}", new { controller = "FileUpload" });

            routes.MapRoute("Survey","s",new { controller = "Home", action = "Survey" });
            routes.MapRoute("ReloadSurvey","rs",new { controller = "Home", action = "ReloadSurvey" });
            routes.MapRoute("Error", "e/{code}", new { controller = "Home", action = "Error" });
            routes.MapRoute("SurveyLoading", "sl", new { controller = "Home", action = "InitializeProject" });
            // These survey paths begin with "s/", so they do not collide with the bare "s" route
            // above, which matches only the single segment.
            routes.MapRoute("SurveyJson", "s/{surveyId}/v/{surveyVersion}/survey.json", new { controller = "Survey", action = "GetJson" });
            routes.MapRoute("GetProcessedSurveyBlocksJson", "s/{surveyId}/v/{surveyVersion}/processed-survey-blocks.json", new { controller = "Survey", action = "GetProcessedSurveyBlocksJson" });
            routes.MapRoute("CacheSurvey", "s/cacheSurvey/{surveyId}", new { controller = "Survey", action = "CacheSurvey" });
            routes.MapRoute("LookupTable", "s/lookuptable", new { controller = "LookupTable", action = "Get" });
            routes.MapRoute("AddLookupTableName", "s/addLookupTableName", new { controller = "LookupTable", action = "AddLookupTableName" });


            // The digit constraint keeps ordinary two-segment paths out of this route: "/123/abc"
            // opens Home.Survey with rcid 123 and rsid "abc", while "/Home/Survey" does not match
            // here and falls through to Default.
            routes.MapRoute("CustomURL", "{rcid}/{rsid}", new { controller = "Home", action = "Survey" }, new { rcid = @"[0-9]+" });
            routes.MapRoute("SurveyLoadingCustomURL", "sl/{rcid}/{rsid}", new { controller = "Home", action = "InitializeProject" }, new { rcid = @"[0-9]+" });

            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Survey", id = UrlParameter.Optional }
            );

            // Default already matches any path with zero to three segments, so in practice this
            // catch-all receives paths with four or more segments.
            routes.MapRoute(
                name: "UnknownRoutes",
                url: "{*path}",
                defaults: new { controller = "UnknownUrl", action = "HandleUnknownRouteRequest" }
            );
        }
    }
}
