/*
 * Builds the HTTP API's route table. One shared request manager feeds three message handlers. Each
 * MapHttpRoute call binds a fixed URL template to a controller, and often to a fixed action, and
 * to one of those handlers. Web API tries routes in registration order and takes the first whose
 * template, defaults and constraints all match. The numeric regex constraints on id-like segments
 * are what let literal paths such as survey/create or panel/panelist/export fall past a broader
 * route registered earlier. Most routes use handlerAuthenticated, six use handlerAnonymous, two
 * use handlerSystem, and the last step makes the global JSON formatter write enums as names.
 */
using Evsano.Framework.Security;
using Evsano.WebAPI.App_Start.Message_Handlers;
using Evsano.WebAPI.Handlers;
using Newtonsoft.Json.Converters;
using System.Web.Http;
using System.Web.Http.Routing;

namespace Evsano.WebAPI
{
    public static class WebApiConfig
    {
        /// <summary>
        /// Register only adds to config.Routes and to the global JSON formatter; it returns nothing
        /// and reads no settings. Route names must be unique within a route collection, so calling
        /// Register twice on the same config throws at the first repeated name instead of silently
        /// adding duplicates.
        /// </summary>
        public static void Register(HttpConfiguration config)
        {
            // The request manager is built once here and handed to all three handlers. Whatever
            // settings or state it holds are therefore shared by every route registered below, for
            // as long as config lives. The two boolean arguments, the provider and the factory are
            // passed straight through; their meaning lives in HttpRequestManager.
            var requestManager = new HttpRequestManager(false, true, new WebSecurityProvider(), new PrincipalFactory());
            // Each handler is one instance reused by every route that names it, so parallel
            // requests reach the same object. Because it is given as a route's handler, it runs
            // only for requests that matched that route, after route selection. A handler placed
            // in config.MessageHandlers would instead run for every request.
            var handlerAnonymous = new AnonymousHandler(requestManager, config);
            var handlerAuthenticated = new AuthenticationHandler(requestManager, config);
            // handlerSystem is attached to exactly two routes below:
            // systemprivate/panelist/device/ and license/decrement/{clientId}/{type}/{by}.
            var handlerSystem = new SystemHandler(requestManager, config);

            // No template in this method contains {controller}, so every route names its
            // controller in defaults. The controller selector adds the Controller suffix; for
            // example, PanelistAuthentication resolves to a class named
            // PanelistAuthenticationController. With no action in defaults and no {action}
            // segment, the action is picked by the HTTP verb.
            config.Routes.MapHttpRoute(
                name: "PanelistAuthenticationApi",
                routeTemplate: "authentication/panelist/",
                defaults: new { controller = "PanelistAuthentication" },
                constraints: null,
                handler: handlerAnonymous
            );

            // Like the panelist route above, this path reaches its controller through
            // handlerAnonymous, not handlerAuthenticated.
            config.Routes.MapHttpRoute(
                name: "UserAuthenticationApi",
                routeTemplate: "authentication/user/",
                defaults: new { controller = "UserAuthentication" },
                constraints: null,
                handler: handlerAnonymous
            );

            // The sso token path uses handlerAuthenticated, unlike the two authentication/...
            // routes before it, which use handlerAnonymous.
            config.Routes.MapHttpRoute(
                name: "TokenAuthenticationApi",
                routeTemplate: "authentication/sso/token",
                defaults: new { controller = "SSOTokenAuthentication" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // RouteParameter.Optional lets sample/import match with or without a trailing id. When
            // the id is omitted, Web API drops it from the route values before binding, so the
            // action sees no id rather than an empty string. The segment has no constraint, so any
            // text is accepted.
            config.Routes.MapHttpRoute(
                name: "SampleImportApi",
                routeTemplate: "sample/import/{id}",
                defaults: new { controller = "SampleImport", id = RouteParameter.Optional },
                constraints: null,
                handler: handlerAuthenticated
            );

            // String constraints are regexes that Web API wraps as ^(...)$ and tests
            // case-insensitively. (\d+)? therefore accepts an empty value or digits only.
            // results/extract and results/extract/42 match here. results/extract/file fails the
            // check and falls through to ExtractionFileApi, which is why that literal path can be
            // registered after this one.
            config.Routes.MapHttpRoute(
                name: "ExtractionApi",
                routeTemplate: "results/extract/{id}",
                defaults: new { controller = "ExtractResults", id = RouteParameter.Optional },
                constraints: new { id = @"(\d+)?" },
                handler: handlerAuthenticated
            );

            // This route is reached only because the word file fails the digit constraint on the
            // route above.
            config.Routes.MapHttpRoute(
                name: "ExtractionFileApi",
                routeTemplate: "results/extract/file",
                defaults: new { controller = "ExtractResultsFile" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // The template has four segments, so it never competes with the three-segment
            // results/extract routes. The fixed action default sends results/extract/7/start to
            // StartExtraction no matter which verb is used. {id} has no constraint here, so
            // results/extract/abc/start matches as well.
            config.Routes.MapHttpRoute(
                name: "ExtractionStartApi",
                routeTemplate: "results/extract/{id}/start",
                defaults: new { controller = "ExtractResults", action = "StartExtraction" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // Same shape as the start route; only the last literal and the action default differ.
            config.Routes.MapHttpRoute(
                name: "ExtractionStopApi",
                routeTemplate: "results/extract/{id}/stop",
                defaults: new { controller = "ExtractResults", action = "StopExtraction" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // {id} sits between two literals, so it can never be empty. In practice the (\d+)?
            // constraint demands digits: distribution/15/executeNow matches, and
            // distribution/abc/executeNow does not.
            config.Routes.MapHttpRoute(
                   name: "DistributionApiExecuteNow",
                   routeTemplate: "distribution/{id}/executeNow",
                   defaults: new { controller = "Distribution", action = "ExecuteNow" },
                   constraints: new { id = @"(\d+)?" },
                   handler: handlerAuthenticated
               );

            // This route has the same shape and constraint as executeNow; only the literal last
            // segment decides which Distribution action runs.
            config.Routes.MapHttpRoute(
                name: "DistributionApiReplaceEmail",
                routeTemplate: "distribution/{id}/replaceEmail",
                defaults: new { controller = "Distribution", action = "ReplaceDistributionRecipientEmail" },
                constraints: new { id = @"(\d+)?" },
                handler: handlerAuthenticated
            );

            // A request such as distribution/email/5 does not hit the two Distribution routes
            // above. Their last segment must be the literal executeNow or replaceEmail, and 5 is
            // neither.
            config.Routes.MapHttpRoute(
                name: "EmailInvitationApi",
                routeTemplate: "distribution/email/{id}",
                defaults: new { controller = "EmailInvitation", id = RouteParameter.Optional },
                constraints: null,
                handler: handlerAuthenticated
            );

            // {id} is unconstrained, so distribution/sms/anything reaches SMSDistribution. The
            // history route below needs a fourth segment, so the two never overlap.
            config.Routes.MapHttpRoute(
                name: "SMSDistributionApi",
                routeTemplate: "distribution/sms/{id}",
                defaults: new { controller = "SMSDistribution", id = RouteParameter.Optional },
                constraints: null,
                handler: handlerAuthenticated
            );

            // \d+ without the ? requires at least one digit, so distribution/sms/x/history is
            // rejected by this route.
            config.Routes.MapHttpRoute(
                name: "SmsDistributionHistoryApi",
                routeTemplate: "distribution/sms/{id}/history",
                defaults: new { controller = "SmsDistributionHistory" },
                constraints: new { id = @"\d+" },
                handler: handlerAuthenticated
            );

            // The third segment is free text and may be omitted; distribution/unsubscribe alone
            // still matches.
            config.Routes.MapHttpRoute(
                name: "UnsubscribeApi",
                routeTemplate: "distribution/unsubscribe/{id}",
                defaults: new { controller = "Unsubscribe", id = RouteParameter.Optional },
                constraints: null,
                handler: handlerAuthenticated
            );

            // surveyId has no default here, so it is required: survey/question alone does not fit
            // this template. Any text is accepted as the id.
            config.Routes.MapHttpRoute(
                name: "SurveyQuestionApi",
                routeTemplate: "survey/question/{surveyId}",
                defaults: new { controller = "SurveyQuestion" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "SurveyVariablesApi",
                routeTemplate: "survey/variables/{surveyId}",
                defaults: new { controller = "SurveyVariables" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // respondent/answer/12 matches. respondent/answer/abc fails \d+ and fits none of the
            // other respondent/ templates either: the reset route needs the literal reset, and the
            // file route needs the literal file.
            config.Routes.MapHttpRoute(
                name: "RespondentAnswerApi",
                routeTemplate: "respondent/answer/{surveyId}",
                defaults: new { controller = "RespondentAnswer" },
                constraints: new { surveyId = @"\d+" },
                handler: handlerAuthenticated
            );

            // Unlike the neighbouring respondent routes, surveyId is unconstrained here, so
            // respondent/abc/reset still reaches the Reset action.
            config.Routes.MapHttpRoute(
                name: "RespondentResetApi",
                routeTemplate: "respondent/{surveyId}/reset",
                defaults: new { controller = "Respondent", action = "Reset" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // {action} is optional. respondents/12 reaches Respondents with the verb choosing the
            // action, and a third segment names the action directly. A non-numeric survey segment
            // is rejected.
            config.Routes.MapHttpRoute(
                name: "RespondentsApi",
                routeTemplate: "respondents/{surveyId}/{action}",
                defaults: new { controller = "Respondents", action = RouteParameter.Optional },
                constraints: new { surveyId = @"\d+" },
                handler: handlerAuthenticated

            );

            // The literal file keeps this apart from respondent/answer/{surveyId}, which has the
            // same segment count.
            config.Routes.MapHttpRoute(
                name: "RespondentFileApi",
                routeTemplate: "respondent/file/{surveyId}",
                defaults: new { controller = "RespondentFile" },
                constraints: new { surveyId = @"\d+" },
                handler: handlerAuthenticated
            );

            // The two display-history routes differ only by the trailing reset segment. Each is
            // pinned to its own action, Get or Reset, so the verb does not choose.
            config.Routes.MapHttpRoute(
                name: "RespondentDisplayHistory",
                routeTemplate: "respondent/{surveyId}/history/display",
                defaults: new { controller = "RespondentDisplayHistory", action = "Get" },
                constraints: new { surveyId = @"\d+" },
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "RespondentDisplayHistoryReset",
                routeTemplate: "respondent/{surveyId}/history/display/reset",
                defaults: new { controller = "RespondentDisplayHistory", action = "Reset" },
                constraints: new { surveyId = @"\d+" },
                handler: handlerAuthenticated
            );

            // groupId is optional and unconstrained, so users/user/group also matches, and its
            // action gets no groupId.
            config.Routes.MapHttpRoute(
                name: "UserGroupApi",
                routeTemplate: "users/user/group/{groupId}",
                defaults: new { controller = "Group", groupId = RouteParameter.Optional },
                constraints: null,
                handler: handlerAuthenticated
            );

            // users/user/folders is matched here by its literal before UserApi is tried. Even in
            // the other order, folders would fail UserApi's digit check.
            config.Routes.MapHttpRoute(
                   name: "UserFolderApi",
                   routeTemplate: "users/user/folders",
                   defaults: new { controller = "UserFolder" },
                   constraints: null,
                   handler: handlerAuthenticated
               );

            // (\d+)? lets users/user and users/user/5 through. users/user/surveys fails the check
            // and continues to UserSurveyApi further down; without the constraint, that later
            // route could not be reached.
            config.Routes.MapHttpRoute(
                name: "UserApi",
                routeTemplate: "users/user/{userId}",
                defaults: new { controller = "User", userId = RouteParameter.Optional },
                constraints: new { userId = @"(\d+)?" },
                handler: handlerAuthenticated
            );

            // Requires a numeric group id between the literals users/group and users.
            config.Routes.MapHttpRoute(
                name: "UserGroupAssociationsApi",
                routeTemplate: "users/group/{groupId}/users",
                defaults: new { controller = "UserGroupAssociations" },
                constraints: new { groupId = @"\d+" },
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "UserSurveyApi",
                routeTemplate: "users/user/surveys",
                defaults: new { controller = "UserSurvey" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // The delete and rename routes accept an empty or numeric id. users/delete/abc matches
            // neither, since both constraints reject it.
            config.Routes.MapHttpRoute(
                name: "DeleteUsersApi",
                routeTemplate: "users/delete/{id}",
                defaults: new { controller = "DeleteUsers", id = RouteParameter.Optional },
                constraints: new { id = @"(\d+)?" },
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "RenameUsersApi",
                routeTemplate: "users/rename/{id}",
                defaults: new { controller = "RenameUsers", id = RouteParameter.Optional },
                constraints: new { id = @"(\d+)?" },
                handler: handlerAuthenticated
            );

            // survey/{surveyId} would capture survey/create, survey/folder and survey/metadata if
            // it accepted any text. \d+ rejects those words, so later literal routes receive them.
            // For example, survey/create falls to SurveyCreateApi, and survey/folder falls to
            // SurveyFolderApi with id omitted.
            config.Routes.MapHttpRoute(
                name: "SurveyApi",
                routeTemplate: "survey/{surveyId}",
                defaults: new { controller = "Survey" },
                constraints: new { surveyId = @"\d+" },
                handler: handlerAuthenticated
            );

            // The Post action is fixed in defaults, so on this path the HTTP verb does not choose
            // the action.
            config.Routes.MapHttpRoute(
                   name: "SurveyCreateApi",
                   routeTemplate: "survey/create",
                   defaults: new { controller = "Survey", action = "Post" },
                   constraints: null,
                   handler: handlerAuthenticated
               );

            // Reached by survey/folder and survey/folder/8. Two-segment paths first pass
            // SurveyApi, whose digit check rejects the word folder.
            config.Routes.MapHttpRoute(
                name: "SurveyFolderApi",
                routeTemplate: "survey/folder/{id}",
                defaults: new { controller = "SurveyFolder", id = RouteParameter.Optional },
                constraints: new { id = @"(\d+)?" },
                handler: handlerAuthenticated
            );

            // Both ids must be digits. survey/folder/3/permissions/9 matches. Leaving out groupId
            // matches nothing here, because neither id has a default.
            config.Routes.MapHttpRoute(
                name: "SurveyFolderPermissionsApi",
                routeTemplate: "survey/folder/{folderId}/permissions/{groupId}",
                defaults: new { controller = "SurveyFolderPermissions" },
                constraints: new { folderId = @"\d+", groupId = @"\d+" },
                handler: handlerAuthenticated
            );

            // Deploy, Start and Stop share the SurveyAction controller. They differ only in the
            // literal second segment and the fixed action, and each requires a numeric survey id.
            config.Routes.MapHttpRoute(
                name: "SurveyDeployApi",
                routeTemplate: "survey/deploy/{surveyId}",
                defaults: new { controller = "SurveyAction", action = "Deploy" },
                constraints: new { surveyId = @"\d+" },
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "SurveyStartApi",
                routeTemplate: "survey/start/{surveyId}",
                defaults: new { controller = "SurveyAction", action = "Start" },
                constraints: new { surveyId = @"\d+" },
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "SurveyStopApi",
                routeTemplate: "survey/stop/{surveyId}",
                defaults: new { controller = "SurveyAction", action = "Stop" },
                constraints: new { surveyId = @"\d+" },
                handler: handlerAuthenticated
            );

            // survey/metadata reaches this route only after SurveyApi's digit check has rejected
            // the word metadata.
            config.Routes.MapHttpRoute(
                name: "SurveyMetadata",
                routeTemplate: "survey/metadata",
                defaults: new { controller = "SurveyMetadata" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // quotas/settings alone reaches QuotasApi with surveyId set to settings and is
            // rejected by \d+. With an id, it fits only QuotasSettingsApi, whose template has
            // three segments.
            config.Routes.MapHttpRoute(
                name: "QuotasApi",
                routeTemplate: "quotas/{surveyId}",
                defaults: new { controller = "Quotas" },
                constraints: new { surveyId = @"\d+" },
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "QuotasSettingsApi",
                routeTemplate: "quotas/settings/{surveyId}",
                defaults: new { controller = "QuotasSettings" },
                constraints: new { surveyId = @"\d+" },
                handler: handlerAuthenticated
            );

            // The export and import routes pin the action in defaults and leave surveyId
            // unconstrained, so whatever text fills that segment is handed to the action as is.
            config.Routes.MapHttpRoute(
                name: "SurveyExportQuestionnaireApi",
                routeTemplate: "survey/export/questionnaire/{surveyId}",
                defaults: new { controller = "SurveyExport", action = "GetQuestionnaire" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "SurveyExportThemeApi",
                routeTemplate: "survey/export/theme/{surveyId}",
                defaults: new { controller = "SurveyExport", action = "GetTheme" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "SurveyExportTranslationApi",
                routeTemplate: "survey/export/translation/{surveyId}",
                defaults: new { controller = "SurveyExport", action = "GetTranslation" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "SurveyImportQuestionnaireApi",
                routeTemplate: "survey/import/questionnaire/{surveyId}",
                defaults: new { controller = "SurveyImport", action = "Questionnaire" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "SurveyImportTranslationApi",
                routeTemplate: "survey/import/translation/{surveyId}",
                defaults: new { controller = "SurveyImport", action = "Translation" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "SurveyImportJsonApi",
                routeTemplate: "survey/import/json/{surveyId}",
                defaults: new { controller = "SurveyImport", action = "Json" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // The JSON export goes to SurveyExport's Json action; its counterpart above,
            // survey/import/json, goes to SurveyImport's Json action.
            config.Routes.MapHttpRoute(
               name: "SurveyExportJsonApi",
               routeTemplate: "survey/export/json/{surveyId}",
               defaults: new { controller = "SurveyExport", action = "Json" },
               constraints: null,
               handler: handlerAuthenticated
           );

            config.Routes.MapHttpRoute(
                name: "SurveyImportTextApi",
                routeTemplate: "survey/import/text/{surveyId}",
                defaults: new { controller = "SurveyImport", action = "Text" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // survey/import/surveytemplate has three segments, so none of the four-segment import
            // routes above can take it. The two routes below extend it with questionnaire or
            // lookandfeel plus an id.
            config.Routes.MapHttpRoute(
                name: "SurveyTemplateCreateApi",
                routeTemplate: "survey/import/surveytemplate",
                defaults: new { controller = "SurveyImport", action = "AddSurveyTemplate" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "SurveyTemplateImportQuestionnaireCSVApi",
                routeTemplate: "survey/import/surveytemplate/questionnaire/{surveyId}",
                defaults: new { controller = "SurveyImport", action = "ImportQuestionnaireExcel" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "SurveyTemplateImportLookAndFeelCSVApi",
                routeTemplate: "survey/import/surveytemplate/lookandfeel/{surveyId}",
                defaults: new { controller = "SurveyImport", action = "ImportLookAndFeelExcel" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // The three theme routes share SurveyRenderTheme and differ only by the literal css,
            // javascript or head, which picks GetCSS, GetJavascript or GetHead.
            config.Routes.MapHttpRoute(
                name: "SurveyRenderThemeCssApi",
                routeTemplate: "survey/render/theme/css/{surveyId}",
                defaults: new { controller = "SurveyRenderTheme", action = "GetCSS" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "SurveyRenderThemeJavascriptApi",
                routeTemplate: "survey/render/theme/javascript/{surveyId}",
                defaults: new { controller = "SurveyRenderTheme", action = "GetJavascript" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "SurveyRenderThemeHeadApi",
                routeTemplate: "survey/render/theme/head/{surveyId}",
                defaults: new { controller = "SurveyRenderTheme", action = "GetHead" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // This is the broadest three-segment panelist route, and it comes first. Its (\d+)?
            // constraint lets anonymize, confirmation, password, resetpassword, export and import
            // fail here and fall through to their own routes further down.
            config.Routes.MapHttpRoute(
                name: "PanelistApi",
                routeTemplate: "panel/panelist/{panelistId}",
                defaults: new { controller = "Panelist", panelistId = RouteParameter.Optional },
                constraints: new { panelistId = @"(\d+)?" },
                handler: handlerAuthenticated
            );

            // Reached only after PanelistApi rejects the word anonymize.
            config.Routes.MapHttpRoute(
                 name: "PanelistAnonymizationApi",
                 routeTemplate: "panel/panelist/anonymize",
                 defaults: new { controller = "PanelistAnonymization" },
                 constraints: null,
                 handler: handlerAuthenticated
             );

            // panelistId is optional and unconstrained here. panel/panelist/attribute matches with
            // no id, and panel/panelist/attribute/abc passes abc on to the action.
            config.Routes.MapHttpRoute(
                name: "PanelistAttributeApi",
                routeTemplate: "panel/panelist/attribute/{panelistId}",
                defaults: new { controller = "PanelistAttribute", panelistId = RouteParameter.Optional },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "PanelistGroupApi",
                routeTemplate: "panel/panelist/group/{panelistId}",
                defaults: new { controller = "PanelistGroup", panelistId = RouteParameter.Optional },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "PanelistAnswerApi",
                routeTemplate: "panel/panelist/answer/{panelistId}",
                defaults: new { controller = "PanelistAnswer", panelistId = RouteParameter.Optional },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "PanelistFileAnswerApi",
                routeTemplate: "panel/panelist/file/answer/{panelistId}",
                defaults: new { controller = "PanelistFileAnswer" },
                constraints: new { panelistId = @"\d+" },
                handler: handlerAuthenticated
            );

            // This route and the device route below use handlerAnonymous, unlike the surrounding
            // panelist routes.
            config.Routes.MapHttpRoute(
                name: "PanelistConfirmationApi",
                routeTemplate: "panel/panelist/confirmation",
                defaults: new { controller = "PanelistConfirmation" },
                constraints: null,
                handler: handlerAnonymous
            );

            // {action} is optional, so panel/panelist/device/ goes to PanelistDevice with the verb
            // choosing the action, and a fourth segment names the action.
            config.Routes.MapHttpRoute(
                name: "PanelistDeviceApi",
                routeTemplate: "panel/panelist/device/{action}/",
                defaults: new { controller = "PanelistDevice", action = RouteParameter.Optional },
                constraints: null,
                handler: handlerAnonymous
            );

            config.Routes.MapHttpRoute(
                name: "PanelistHistoryApi",
                routeTemplate: "panel/panelist/history/{panelistId}",
                defaults: new { controller = "PanelistHistory", panelistId = RouteParameter.Optional },
                constraints: null,
                handler: handlerAuthenticated
            );

            // The password and resetpassword paths are reached only after PanelistApi's digit
            // check rejects those words.
            config.Routes.MapHttpRoute(
                name: "PanelistPasswordApi",
                routeTemplate: "panel/panelist/password",
                defaults: new { controller = "PanelistPassword" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "PanelistResetPasswordApi",
                routeTemplate: "panel/panelist/resetpassword",
                defaults: new { controller = "PanelistResetPassword" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "PanelistSurveyApi",
                routeTemplate: "panel/panelist/survey/{panelistId}",
                defaults: new { controller = "PanelistSurvey", id = RouteParameter.Optional },
                constraints: null,
                handler: handlerAuthenticated
            );

            // A fourth segment names the PanelistSample action; without one, the verb decides.
            config.Routes.MapHttpRoute(
               name: "PanelistSampleApi",
               routeTemplate: "panel/panelist/samples/{action}",
               defaults: new { controller = "PanelistSample", action = RouteParameter.Optional },
               constraints: null,
               handler: handlerAuthenticated
           );
            config.Routes.MapHttpRoute(
              name: "PanelistDymanicSampleApi",
              routeTemplate: "panel/panelist/samples/dynamic/{action}",
              defaults: new { controller = "PanelistDynamicSample", action = RouteParameter.Optional },
              constraints: null,
              handler: handlerAuthenticated
          );

            // panel/panelist/points/transactions first meets this route, where transactions fails
            // (\d+)?. Matching then continues to PanelistPointsTransactionsApi with panelistId
            // omitted. panel/panelist/points/reset passes both of those routes and lands on
            // PanelistResetPoints.
            config.Routes.MapHttpRoute(
                name: "PanelistPointsApi",
                routeTemplate: "panel/panelist/points/{panelistId}",
                defaults: new { controller = "PanelistPoints", panelistId = RouteParameter.Optional },
                constraints: new { panelistId = @"(\d+)?" },
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "PanelistPointsTransactionsApi",
                routeTemplate: "panel/panelist/points/transactions/{panelistId}",
                defaults: new { controller = "PanelistPointsTransactions", panelistId = RouteParameter.Optional },
                constraints: new { panelistId = @"(\d+)?" },
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "PanelistResetPoints",
                routeTemplate: "panel/panelist/points/reset/{panelistId}",
                defaults: new { controller = "PanelistResetPoints", panelistId = RouteParameter.Optional },
                constraints: null,
                handler: handlerAuthenticated
            );

            // Two routes share panel/panelist/export and differ only by HttpMethodConstraint: POST
            // goes to PostExtraction, and GET goes to GetExtractions. The key httpMethod is only a
            // label, since the constraint object reads the request's method itself. Any other verb
            // fails both and falls to PanelistExtractionApi, whose optional id lets the bare path
            // match.
            config.Routes.MapHttpRoute(
                name: "PanelistExtraction",
                routeTemplate: "panel/panelist/export",
                defaults: new { controller = "PanelistExtract", action = "PostExtraction" },
                constraints: new { httpMethod = new HttpMethodConstraint(System.Net.Http.HttpMethod.Post) },
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "PanelistExtractionFetchRecords",
                routeTemplate: "panel/panelist/export",
                defaults: new { controller = "PanelistExtract", action = "GetExtractions" },
                constraints: new { httpMethod = new HttpMethodConstraint(System.Net.Http.HttpMethod.Get) },
                handler: handlerAuthenticated
            );

            // With a numeric id, this route reaches PanelistExtract by verb-based action
            // selection. Without an id, it only receives requests whose method both export routes
            // above refused.
            config.Routes.MapHttpRoute(
                name: "PanelistExtractionApi",
                routeTemplate: "panel/panelist/export/{id}",
                defaults: new { controller = "PanelistExtract", id = RouteParameter.Optional },
                constraints: new { id = @"(\d+)?" },
                handler: handlerAuthenticated
            );

            // The file download uses the separate PanelistExtractFile controller, while start and
            // stop stay on PanelistExtract.
            config.Routes.MapHttpRoute(
                name: "PanelistExtractionFile",
                routeTemplate: "panel/panelist/export/{id}/file",
                defaults: new { controller = "PanelistExtractFile", action = "GetExtractionFile" },
                constraints: new { id = @"(\d+)?" },
                handler: handlerAuthenticated
            );

            // id is declared optional but sits before the literal start, so a matching request
            // always carries digits in that segment.
            config.Routes.MapHttpRoute(
                name: "PanelistExtractionStart",
                routeTemplate: "panel/panelist/export/{id}/start",
                defaults: new { controller = "PanelistExtract", action = "StartExtraction", id = RouteParameter.Optional },
                constraints: new { id = @"(\d+)?" },
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "PanelistExtractionStop",
                routeTemplate: "panel/panelist/export/{id}/stop",
                defaults: new { controller = "PanelistExtract", action = "StopExtraction", id = RouteParameter.Optional },
                constraints: new { id = @"(\d+)?" },
                handler: handlerAuthenticated
            );

            // This uses the same POST/GET split as the export routes: POST goes to PostImportation
            // and GET to GetImportations. Other verbs fall to the status route below with
            // importationId omitted.
            config.Routes.MapHttpRoute(
                name: "PanelistImportationPost",
                routeTemplate: "panel/panelist/import",
                defaults: new { controller = "PanelistImport", action = "PostImportation" },
                constraints: new { httpMethod = new HttpMethodConstraint(System.Net.Http.HttpMethod.Post) },
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "PanelistImportationGetList",
                routeTemplate: "panel/panelist/import",
                defaults: new { controller = "PanelistImport", action = "GetImportations" },
                constraints: new { httpMethod = new HttpMethodConstraint(System.Net.Http.HttpMethod.Get) },
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "PanelistImportationGetStatus",
                routeTemplate: "panel/panelist/import/{importationId}",
                defaults: new { controller = "PanelistImport", action = "GetImportationStatus", importationId = RouteParameter.Optional },
                constraints: new { importationId = @"(\d+)?" },
                handler: handlerAuthenticated
            );

            // The literal commit fixes the action, so panel/panelist/import/5/commit reaches
            // CommitImportation whatever the verb.
            config.Routes.MapHttpRoute(
                name: "PanelistImportationCommit",
                routeTemplate: "panel/panelist/import/{importationId}/commit",
                defaults: new { controller = "PanelistImport", action = "CommitImportation" },
                constraints: new { importationId = @"(\d+)?" },
                handler: handlerAuthenticated
            );

            // Its template starts with the literal panel/panel. Paths such as panel/7/count skip
            // it and reach PanelCountApi.
            config.Routes.MapHttpRoute(
                name: "PanelApi",
                routeTemplate: "panel/panel/{action}/",
                defaults: new { controller = "Panel", action = RouteParameter.Optional },
                constraints: null,
                handler: handlerAuthenticated
            );

            // The constraint key is spelled panelid, while the template uses panelId. Web API
            // compares route value names without regard to case, so the constraint still applies
            // to that segment; for example, panel/abc/count is rejected.
            config.Routes.MapHttpRoute(
                name: "PanelCountApi",
                routeTemplate: "panel/{panelId}/count",
                defaults: new { controller = "PanelCount", panelId = RouteParameter.Optional },
                constraints: new { panelid = @"(\d+)?" },
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "PanelAttributeApi",
                routeTemplate: "panel/attribute/{id}",
                defaults: new { controller = "PanelAttribute", id = RouteParameter.Optional },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "PanelGroupApi",
                routeTemplate: "panel/group/{id}",
                defaults: new { controller = "PanelGroup", id = RouteParameter.Optional },
                constraints: null,
                handler: handlerAuthenticated
            );

            // As with PanelCountApi, the lower-case constraint key still applies to {panelId},
            // because route value names ignore case.
            config.Routes.MapHttpRoute(
                name: "PanelPointsTransactionsApi",
                routeTemplate: "panel/points/transactions/{panelId}",
                defaults: new { controller = "PanelPointsTransactions", panelId = RouteParameter.Optional },
                constraints: new { panelid = @"(\d+)?" },
                handler: handlerAuthenticated
            );

            // Offline authentication uses handlerAnonymous, while every other offline/ route uses
            // handlerAuthenticated.
            config.Routes.MapHttpRoute(
                name: "OfflineUserAuthenticationApi",
                routeTemplate: "offline/authentication/user/",
                defaults: new { controller = "OfflineUserAuthentication" },
                constraints: null,
                handler: handlerAnonymous
            );

            config.Routes.MapHttpRoute(
                name: "OfflineDevice",
                routeTemplate: "offline/device",
                defaults: new { controller = "OfflineDevice" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "OfflineSurvey",
                routeTemplate: "offline/survey",
                defaults: new { controller = "OfflineSurvey" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // offline/respondents/answer/5 first meets this route, where answer fails \d+, and
            // matching moves on to OfflineRespondentsAnswer. offline/respondents/5 reaches
            // OfflineRespondents with the action left to the verb.
            config.Routes.MapHttpRoute(
                name: "OfflineRespondents",
                routeTemplate: "offline/respondents/{surveyId}/{action}",
                defaults: new { controller = "OfflineRespondents", action = RouteParameter.Optional },
                constraints: new { surveyId = @"\d+" },
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "OfflineRespondentsAnswer",
                routeTemplate: "offline/respondents/answer/{surveyId}",
                defaults: new { controller = "OfflineRespondentsAnswer" },
                constraints: new { surveyId = @"\d+" },
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "OfflineRespondentAnswer",
                routeTemplate: "offline/respondent/answer/{surveyId}",
                defaults: new { controller = "OfflineRespondentAnswer" },
                constraints: new { surveyId = @"\d+" },
                handler: handlerAuthenticated
            );

            // The multipart variant below needs one more literal segment, so the two file routes
            // never overlap.
            config.Routes.MapHttpRoute(
                name: "OfflineRespondentFile",
                routeTemplate: "offline/respondent/file/{surveyId}",
                defaults: new { controller = "OfflineRespondentFile" },
                constraints: new { surveyId = @"\d+" },
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "OfflineMultipartFile",
                routeTemplate: "offline/respondent/file/multipart/{surveyId}",
                defaults: new { controller = "OfflineMultipartFile" },
                constraints: new { surveyId = @"\d+" },
                handler: handlerAuthenticated
            );

            // surveyId here passes (\d+)? rather than \d+. It has no default, though, so the
            // segment is still required, and offline/contact alone does not match.
            config.Routes.MapHttpRoute(
                name: "OfflineContact",
                routeTemplate: "offline/contact/{surveyId}",
                defaults: new { controller = "OfflineContact" },
                constraints: new { surveyId = @"(\d+)?" },
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "OfflineMessage",
                routeTemplate: "offline/message/{id}",
                defaults: new { controller = "OfflineMessage", id = RouteParameter.Optional },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "OfflineQuotasApi",
                routeTemplate: "offline/quotas/{surveyId}",
                defaults: new { controller = "OfflineQuotas" },
                constraints: new { surveyId = @"\d+" },
                handler: handlerAuthenticated
            );

            // {action} has no default, so offline/lookuptable alone matches nothing here; the
            // third segment always names the action.
            config.Routes.MapHttpRoute(
                name: "OfflineOfflineLookupTableApi",
                routeTemplate: "offline/lookuptable/{action}",
                defaults: new { controller = "OfflineLookupTable" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "OfflineAudioRecordingApi",
                routeTemplate: "offline/audiorecording/{surveyId}",
                defaults: new { controller = "OfflineAudioRecording" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "OfflineMultipartAudioFileApi",
                routeTemplate: "offline/audiorecording/multipart/{surveyId}",
                defaults: new { controller = "OfflineMultipartAudioFile" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // The offline export routes mirror the survey/export routes but target
            // OfflineSurveyExport. Only the JSON route pins a differently named action,
            // GetQuestionnaireJson.
            config.Routes.MapHttpRoute(
                name: "OfflineSurveyExportJsonApi",
                routeTemplate: "offline/survey/export/json/{surveyId}",
                defaults: new { controller = "OfflineSurveyExport", action = "GetQuestionnaireJson" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "OfflineSurveyExportQuestionnaireApi",
                routeTemplate: "offline/survey/export/questionnaire/{surveyId}",
                defaults: new { controller = "OfflineSurveyExport", action = "GetQuestionnaire" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "OfflineSurveyExportThemeApi",
                routeTemplate: "offline/survey/export/theme/{surveyId}",
                defaults: new { controller = "OfflineSurveyExport", action = "GetTheme" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "OfflineSurveyExportTranslationApi",
                routeTemplate: "offline/survey/export/translation/{surveyId}",
                defaults: new { controller = "OfflineSurveyExport", action = "GetTranslation" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // These mirror the survey/render/theme routes on the OfflineSurveyRenderTheme
            // controller, with the same three actions.
            config.Routes.MapHttpRoute(
               name: "OfflineSurveyRenderThemeCssApi",
               routeTemplate: "offline/survey/render/theme/css/{surveyId}",
               defaults: new { controller = "OfflineSurveyRenderTheme", action = "GetCSS" },
               constraints: null,
               handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "OfflineSurveyRenderThemeJavascriptApi",
                routeTemplate: "offline/survey/render/theme/javascript/{surveyId}",
                defaults: new { controller = "OfflineSurveyRenderTheme", action = "GetJavascript" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "OfflineSurveyRenderThemeHeadApi",
                routeTemplate: "offline/survey/render/theme/head/{surveyId}",
                defaults: new { controller = "OfflineSurveyRenderTheme", action = "GetHead" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // Both surveyengine routes name the controller OffllineSurveyEngine exactly as
            // written; the selector looks for that name plus Controller. The literal latest or
            // file fixes the action.
            config.Routes.MapHttpRoute(
             name: "OfflineSurveyEngineVersionApi",
             routeTemplate: "offline/surveyengine/latest",
             defaults: new { controller = "OffllineSurveyEngine", action = "GetLatest" },
             constraints: null,
             handler: handlerAuthenticated
         );

            config.Routes.MapHttpRoute(
                name: "OfflineSurveyEngineFileApi",
                routeTemplate: "offline/surveyengine/file",
                defaults: new { controller = "OffllineSurveyEngine", action = "GetFile" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                   name: "OfflineMobileLogsApi",
                   routeTemplate: "offline/mobilelogs",
                   defaults: new { controller = "OfflineMobileLogs" },
                   constraints: null,
                   handler: handlerAuthenticated
               );

            // This route uses handlerSystem. Its id default has no matching template segment, and
            // as an optional value it is dropped from the route values, so it does not affect
            // matching.
            config.Routes.MapHttpRoute(
                name: "SystemPanelistApi",
                routeTemplate: "systemprivate/panelist/device/",
                defaults: new { controller = "SystemPanelist", id = RouteParameter.Optional },
                constraints: null,
                handler: handlerSystem
            );

            // Despite the system prefix, this route uses handlerAuthenticated, not handlerSystem.
            // {action} comes from the URL, and surveyId may be left off.
            config.Routes.MapHttpRoute(
                 name: "SystemCCIntegrationApi",
                 routeTemplate: "system/integration/{action}/{surveyId}",
                 defaults: new { controller = "SystemCCIntegration", surveyId = RouteParameter.Optional },
                 constraints: null,
                 handler: handlerAuthenticated
             );

            // This reaches the same EmailInvitation controller as distribution/email/{id}, but it
            // adds isLegacyCall = true to the route data. No template contains {isLegacyCall}, so
            // the value comes only from this default and is present only on this path.
            config.Routes.MapHttpRoute(
                name: "LegacyEmailInvitationApi",
                routeTemplate: "email/invitation/{id}",
                defaults: new { controller = "EmailInvitation", id = RouteParameter.Optional, isLegacyCall = true },
                constraints: null,
                handler: handlerAuthenticated
            );

            // The three marketsight routes use separate controllers, told apart by the number of
            // segments and the final literal.
            config.Routes.MapHttpRoute(
                name: "MarketSightDataSetApi",
                routeTemplate: "marketsight/dataset/",
                defaults: new { controller = "MarketSightDataSet" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "MarketSightDataSetRespondentsApi",
                routeTemplate: "marketsight/dataset/respondents",
                defaults: new { controller = "MarketSightDataSetRespondents" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "MarketSightDataSetUpdateApi",
                routeTemplate: "marketsight/dataset/update",
                defaults: new { controller = "MarketSightDataSetUpdate" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // Three routes share SalesforceIntegration, and each pins its action, so the path
            // alone chooses between GetJwtToken, SendNpsData and CreateCaseInSalesforce.
            config.Routes.MapHttpRoute(
                name: "SalesforceParagonAuthenticationApi",
                routeTemplate: "salesforce/paragon/token",
                defaults: new { controller = "SalesforceIntegration", action = "GetJwtToken" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "SalesforceParagonNpsApi",
                routeTemplate: "salesforce/paragon/nps",
                defaults: new { controller = "SalesforceIntegration", action = "SendNpsData" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "SalesforceIntegrationNpsApi",
                routeTemplate: "salesforce/integration/npscasecreate",
                defaults: new { controller = "SalesforceIntegration", action = "CreateCaseInSalesforce" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // The OAuth token path is one of the routes that use handlerAnonymous.
            config.Routes.MapHttpRoute(
                name: "OAuthTokenApi",
                routeTemplate: "oauth/token/",
                defaults: new { controller = "OAuthToken" },
                constraints: null,
                handler: handlerAnonymous
            );

            // The analyze routes leave surveyId unconstrained and required, so each needs a fourth
            // segment of any text.
            config.Routes.MapHttpRoute(
                name: "AnalyzeVariableChartDataApi",
                routeTemplate: "analyze/variable/chart/{surveyId}",
                defaults: new { controller = "AnalyzeVariableChart" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "AnalyzeVariableStatisticsApi",
                routeTemplate: "analyze/variable/statistics/{surveyId}",
                defaults: new { controller = "AnalyzeVariableStatistics" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "AnalyzeNetPromoterScoreApi",
                routeTemplate: "analyze/variable/netpromoterscore/{surveyId}",
                defaults: new { controller = "AnalyzeNetPromoterScore" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "AnalyzeParticipationSummaryApi",
                routeTemplate: "analyze/participation/summary/{surveyId}",
                defaults: new { controller = "AnalyzeParticipationSummary" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // license/counter goes to Get, and license/counter/{type} goes to GetType; the number
            // of segments alone separates them.
            config.Routes.MapHttpRoute(
                name: "LicenseCounter",
                routeTemplate: "license/counter",
                defaults: new { controller = "LicenseCounter", action = "Get" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
               name: "LicenseCounterType",
               routeTemplate: "license/counter/{type}",
               defaults: new { controller = "LicenseCounter", action = "GetType" },
               constraints: null,
               handler: handlerAuthenticated
           );

            // Three required, unconstrained segments feed Decrement through handlerSystem. For
            // example, license/decrement/4/x/2 yields clientId=4, type=x and by=2 as route strings
            // for binding.
            config.Routes.MapHttpRoute(
                name: "DecrementLicense",
                routeTemplate: "license/decrement/{clientId}/{type}/{by}",
                defaults: new { controller = "LicenseCounter", action = "Decrement" },
                constraints: null,
                handler: handlerSystem
            );

            // The three email-template routes pin their actions, so the last literal segment, not
            // the verb, picks get, create or update.
            config.Routes.MapHttpRoute(
                name: "EmailTemplateGet",
                routeTemplate: "library/emailtemplates/get",
                defaults: new { controller = "EmailTemplates", action = "GetEmailTemplate" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "EmailTemplateCreate",
                routeTemplate: "library/emailtemplates/create",
                defaults: new { controller = "EmailTemplates", action = "CreateEmailTemplate" },
                constraints: null,
                handler: handlerAuthenticated
            );

            config.Routes.MapHttpRoute(
                name: "EmailTemplateUpdate",
                routeTemplate: "library/emailtemplates/update",
                defaults: new { controller = "EmailTemplates", action = "UpdateEmailTemplate" },
                constraints: null,
                handler: handlerAuthenticated
            );

            // StringEnumConverter makes Json.NET write enums by member name instead of by number,
            // and it also lets it read names. This acts on GlobalConfiguration.Configuration, not
            // on config, so it affects config only when the caller passed that same instance.
            GlobalConfiguration.Configuration.Formatters.JsonFormatter.SerializerSettings.Converters.Add(new StringEnumConverter());

        }
    }
}
