/*
 * Runs a self-service survey sign-up flow that needs no login. Register emails an activation link
 * that carries the encrypted text "email;surveyName". Activate reuses a survey already tagged with
 * that email, or else copies the named template survey under the configured admin account, then
 * starts and deploys the copy. Both paths build the same ActivateModel of links and an embed
 * snippet. Results renders per-question HTML fragments for a survey found by name. Register,
 * Activate and Results read the client id from configuration first, and they throw a plain
 * Exception when a setting or a lookup is missing.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Text;
using Torrira.Util;
using Evsano.Framework.Configuration;
using Resources;
using A4Survey.Models.FreeSurvey;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using System.Web.Mvc.Html;
using Torrira.SAT.BLL;
using Evsano.Data;
using System.Linq;
using Evsano.API.Entities;
using Evsano.Data.Reports;
using Evsano.Data.Analyze;
using Evsano.API.Enums;

namespace TelvoTia.Controllers.Home
{
    [AllowAnonymous]
    public class FreeSurveyController : Controller
    {
        #region Helpers

        /// <summary>
        /// A setting of 0 counts as not configured, so the request fails before any data access.
        /// </summary>
        private int GetClientId() 
        {
            var clientId = ConfigManager.ApplicationConfig.GetInt("FreeSurvey_ClientId");

            if (clientId == 0) { throw new Exception(); }

            return clientId;
        }

        /// <summary>
        /// Resolves the account used as the acting user for copying, starting and reading surveys.
        /// It throws if the username setting is blank, the user is not found, or the user is not an
        /// administrator of this client.
        /// </summary>
        private Evsano.API.Client.DTO.UserDTO GetAdmin(int clientId)
        {
            var adminUsername = ConfigManager.ApplicationConfig.GetString("FreeSurvey_AdminUserName");

            if (string.IsNullOrWhiteSpace(adminUsername)) { throw new Exception(); }

            var admin = DataContext.Get(clientId).User.GetUser(adminUsername, false);

            if (admin == null || !DataContext.Get(clientId).Security.IsUserAdministrator(admin.Id)) { throw new Exception(); }

            return admin;
        }

        /// <summary>
        /// Looks up a survey by name rather than by id; a null result becomes an exception, so
        /// callers never receive null.
        /// </summary>
        private Evsano.API.Survey.SurveyDTO GetSurvey(int clientId, string surveyName)
        {
            var survey = DataContext.Get(clientId).Survey.GetSurvey(surveyName);

            if (survey == null) { throw new Exception(); }

            return survey;
        }

        /// <summary>
        /// The results link is made absolute by resolving the relative Results action path against
        /// the A4SurveyUrl base, with surveyName as the id. The preview and take links use the same
        /// encrypted token and differ only in the m parameter, 0 versus 2.
        /// </summary>
        private ActivateModel CreateActivateModel(int clientId, int surveyId, string surveyName)
        {
            var resultsUrl = new Uri(new Uri(SitesInfo.Current.A4SurveyUrl), Url.Action("Results", new { id = surveyName })).ToString();
            var previewUrl = SitesInfo.Current.GetSurveyEngineUrl(false) + "?st=" + Evsano.Utilities.Encrypter.GetEncryptedSurveyToken(clientId, surveyId) + "&m=0&nocookie";
            var takeUrl = SitesInfo.Current.GetSurveyEngineUrl(false) + "?st=" + Evsano.Utilities.Encrypter.GetEncryptedSurveyToken(clientId, surveyId) + "&m=2&nocookie";

            var hideCodeSnippetProp = DataContext.Get(clientId).Survey.GetSurveyCustomProperties(surveyId)
                .Where(s => s.Name == "FreeSurvey_HideCodeSnippet")
                .FirstOrDefault();

            var activateModel = new ActivateModel();
            activateModel.ResultsUrl = resultsUrl;
            activateModel.PreviewUrl = previewUrl;
            activateModel.TakeUrl = takeUrl;
            // HideCodeSnippet is true only when the property exists and its value is exactly "1";
            // a missing property or any other value gives false.
            activateModel.HideCodeSnippet = hideCodeSnippetProp == null ? false : hideCodeSnippetProp.Value == "1";
            // Uses the same snippet format as DownloadSnippet, so the inline snippet and the
            // downloaded file match.
            activateModel.HtmlSnippet = $"<script>var melviVioUrl=\"{takeUrl}\";{Snippets.FreeSurveyScriptMinified}</script>";

            return activateModel;
        }

        private ActivateModel CreateFreeSurvey(int clientId, string email, string surveyName)
        {
            var survey = GetSurvey(clientId, surveyName);
            var admin = GetAdmin(clientId);

            // The GUID is passed to CopySurvey and is also used as the results link id, which
            // Results then looks up as a survey name.
            var token = Guid.NewGuid().ToString();
            // Puts the client id into the request's Items dictionary before CopySurvey, so code
            // running later in the same request can read it under "clientId".
            System.Web.HttpContext.Current.Items["clientId"] = clientId;
            var copySurveyId = ContextProvider.SurveyContext.CopySurvey(clientId, admin.Id, token, null, survey.Id, false, admin.Language);
            
            var dataContext = DataContext.Get(clientId);
            // Falls back to an objective of 500 when FreeSurvey_Objective is not set.
            var surveyObjective = ConfigManager.ApplicationConfig.GetInt("FreeSurvey_Objective", 500);
            dataContext.Survey.SetSurveyObjective(copySurveyId, admin.Id, surveyObjective);

            // Activate later searches for this FreeSurveyEmail property, so a second activation
            // with the same email reuses this copy instead of making another.
            var freeSurveyEmailProp = new Evsano.API.Survey.SurveyPropertyDTO() { Name = "FreeSurveyEmail", Value = email };
            dataContext.Survey.AddOrUpdateSurveyCustomPropertyDefinitionsByName(copySurveyId, new[] { freeSurveyEmailProp }, admin.Id);
            
            // The objective and the email property are set on the copy before it is started and
            // deployed.
            DataContext.Get(clientId).Survey.StartSurvey(admin.Id, copySurveyId);

            // FindSystemTimeZoneById throws for an unknown id, so the admin's time zone name must
            // be valid.
            var timeZone = TimeZoneInfo.FindSystemTimeZoneById(admin.TimeZoneName);
            SurveyHelper.DeploySurvey(clientId, admin.Id, copySurveyId, timeZone);
            
            return CreateActivateModel(clientId, copySurveyId, token);
        }

        #endregion

        /// <summary>
        /// Creates nothing. It only sends the activation email and echoes the email back as JSON,
        /// and all three form fields are required.
        /// </summary>
        [HttpPost]
        [AllowCrossSiteJson]
        public ActionResult Register(FormCollection values)
        {
            var clientId = GetClientId();

            var name = values["name"];
            var email = values["email"];
            var surveyName = values["surveyName"];

            if (string.IsNullOrWhiteSpace(name)
                || string.IsNullOrWhiteSpace(email)
                || string.IsNullOrWhiteSpace(surveyName))
            {
                throw new Exception();
            }

            // Activate splits on ';' and needs exactly two parts. For example, a survey name "A;B"
            // gives three parts, and activation of that token fails.
            var encryptedReference = Encrypter.Encrypt(email + ";" + surveyName);
            
            var activateUrl = new Uri(new Uri(SitesInfo.Current.A4SurveyUrl), Url.Action("Activate", new { token = encryptedReference })).ToString();

            // The template name defaults to "FreeSurveyTemplate" when no setting is given.
            var emailTemplateName = ConfigManager.ApplicationConfig.GetString("FreeSurvey_EmailTemplate", "FreeSurveyTemplate");

            var emailTemplate = DataContext.Get(clientId).Distribute.GetEmailTemplate(emailTemplateName);
            
            // Fills the template's [$NAME] and [$ACTIVATE_URL] placeholders by plain string
            // replacement.
            var body = emailTemplate.GetHtmlBody()
                .Replace("[$NAME]", name)
                .Replace("[$ACTIVATE_URL]", activateUrl);
            
            EmailHelper.SendCustomEmail(clientId, emailTemplate.Subject, body, email);

            var model = new RegisterModel { Email = email };

            return new JsonNetActionResult(model);
        }

        public ActionResult Activate(string token)
        {
            var clientId = GetClientId();
            // The null-conditional turns a null decrypt result into a null reference, which the
            // next check rejects along with any token that does not have two parts.
            var reference = Encrypter.Decrypt(token)?.Split(';');

            if (reference == null || reference.Length != 2) { throw new Exception(); }

            var email = reference[0];
            var surveyName = reference[1];

            var dataContext = DataContext.Get(clientId);
            var surveyIds = dataContext.Survey.GetSurveysWithCustomProperty("FreeSurveyEmail", email);

            ActivateModel freeSurvey;

            // When several surveys carry this email, the first returned id is used. The copy
            // branch runs only when none exists.
            if (surveyIds.Count() > 0)
            { 
                var survey = dataContext.Survey.GetSurvey(surveyIds.FirstOrDefault());

                // On reuse the existing survey's name becomes the results link id, matching the
                // GUID id given on first creation.
                freeSurvey = CreateActivateModel(clientId, survey.Id, survey.Name);
            }
            else
            {
                freeSurvey = CreateFreeSurvey(clientId, email, surveyName);
            }
            
            return View(freeSurvey);
        }

        /// <summary>
        /// Builds the snippet from the takeUrl query value and returns it as a plain-text
        /// attachment. Encoding.Default is the system's default code page, not UTF-8.
        /// </summary>
        public FileResult DownloadSnippet(string takeUrl)
        {
            var htmlSnippet = $"<script>var melviVioUrl=\"{takeUrl}\";{Snippets.FreeSurveyScriptMinified}</script>";

            byte[] fileBytes = Encoding.Default.GetBytes(htmlSnippet);
            string fileName = "TorriraFreeSurvey.txt";
            return File(fileBytes, System.Net.Mime.MediaTypeNames.Text.Plain, fileName);
        }

        /// <summary>
        /// Finds the survey by the name in id and uses the configured admin's language and time
        /// zone for texts and summary numbers.
        /// </summary>
        public ActionResult Results(string id)
        {
            var clientId = GetClientId();
            
            var survey = GetSurvey(clientId, id);

            var admin = GetAdmin(clientId);

            var language = admin.Language;

            var timeZone = TimeZoneInfo.FindSystemTimeZoneById(admin.TimeZoneName);

            var dataContext = DataContext.Get(clientId);

            var questions = dataContext.Question.GetQuestions(survey.Id);

            var resultsModel = new ResultsModel
            {
                SurveyName = survey.Name,
                Summary = dataContext.Analyze.GetSummaryNumbers(survey.Id, null, timeZone),
                Questions = questions
                    .OrderBy(q => q.Position)
                    .Select((q, i) => new ResultsQuestionModel
                    {
                        Name = $"Question {i + 1}",
                        Text = q.GetText(language),
                        Content = GetQuestionContent(clientId, survey.Id, language, timeZone, q)
                    })
            };

            return View(resultsModel);
        }

        /// <summary>
        /// Only the question's first variable is used. The NetPromoter type name is checked before
        /// the variable's type. Any other variable type, or any exception (which is logged), gives
        /// empty content, so one failing question does not stop the page.
        /// </summary>
        private MvcHtmlString GetQuestionContent(int clientId, int surveyId, string language, TimeZoneInfo timeZone, IQuestion question)
        {
            var variable = question.Variables.FirstOrDefault();

            // A default-constructed filter is passed to every analysis call.
            var reportFilter = new ReportFilter();

            try
            {
                if (question.Type.Name == "NetPromoter")
                {
                    var netPromoterScore = DataContext.Get(clientId).Analyze.GetNetPromoterScore(surveyId, variable.Name, reportFilter, timeZone);
                    return GetNetPromoterScore(netPromoterScore);
                }


                if (variable.VariableTypeEnum == VariableType.Discrete)
                {
                    var details = DataContext.Get(clientId).Analyze.GetDiscreteVariableResultDetails(surveyId, language, reportFilter, variable.Name);
                    return GetDiscreteQuestionDetails(details);
                }

                if (variable.VariableTypeEnum == VariableType.Continuous)
                {
                    var details = DataContext.Get(clientId).Analyze.GetContinousVariableAnswerDetail(surveyId, language, reportFilter, variable.Name);
                    return GetContinuousQuestionDetails(details);
                }
            }
            catch (Exception ex)
            { 
                Torrira.Diagnostic.Logger.Error(ex);
            }

            return MvcHtmlString.Empty;
        }

        /// <summary>
        /// Renders one answer row: the label and count, then a bar whose CSS width is the percent.
        /// For example, 25 becomes "width: 25%;". A null charBarStyle leaves only the chart__bar
        /// class.
        /// </summary>
        private string GetAnswerDetail(string label, int frequency, double percent, string charBarStyle = null)
        {
            var sb = new StringBuilder();

            sb.Append("<div class=\"answer\">");

            sb.Append("<div class=\"answer__title\">");
            sb.AppendFormat("<div class=\"title__label\">{0}</div>", label);
            sb.AppendFormat("<div class=\"title__frequency\">{0}</div>", frequency);
            sb.Append("</div>");

            sb.Append("<div class=\"answer__chart\">");
            sb.AppendFormat("<div class=\"chart__bar {0}\" style=\"width: {1}%;\"></div>", charBarStyle, percent);
            sb.Append("</div>");

            sb.Append("</div>");

            return sb.ToString();
        }

        /// <summary>
        /// The style argument is appended as a BEM modifier, for example "section__value--neutral".
        /// </summary>
        private string GetNPSSection(string label, int value, string style)
        {
            var sb = new StringBuilder();

            sb.Append("<div class=\"nps-details__section\">");
            sb.AppendFormat("<div class=\"section__label\">{0}</div>", label);
            sb.AppendFormat("<div class=\"section__value section__value--{0}\">{1}</div>", style, value);
            sb.Append("</div>");

            return sb.ToString();
        }

        /// <summary>
        /// Concatenates one answer row per choice; with no details the result is an empty fragment.
        /// </summary>
        private MvcHtmlString GetDiscreteQuestionDetails(IEnumerable<DiscreteVariableAnswerResultDetail> details)
        {
            var sb = new StringBuilder();

            foreach (var detail in details)
            {
                var answerDetailHTML = GetAnswerDetail(detail.ChoiceText, detail.Frequency, detail.ResponsesPercent);
                sb.Append(answerDetailHTML);
            }

            return MvcHtmlString.Create(sb.ToString());
        }

        /// <summary>
        /// Same row layout as the discrete case, using each continuous answer's text, frequency and
        /// percent.
        /// </summary>
        private MvcHtmlString GetContinuousQuestionDetails(IEnumerable<ContinousVariableAnswerDetail> details)
        {
            var sb = new StringBuilder();

            foreach (var detail in details)
            {
                var answerDetailHTML = GetAnswerDetail(detail.Answer, detail.Frequency, detail.Percent);
                sb.Append(answerDetailHTML);
            }

            return MvcHtmlString.Create(sb.ToString());
        }

        /// <summary>
        /// Outputs three stacked bars sized by detractor, neutral and promoter percentages, then
        /// the three totals, then the score. The neutral group is labelled "Passive".
        /// </summary>
        private MvcHtmlString GetNetPromoterScore(Evsano.API.Analyze.ResultsNetPromoterStatistics details)
        {
            var sb = new StringBuilder();

            sb.Append("<div class=\"nps-chart\">");
            sb.AppendFormat("<div class=\"nps-chart__bar nps-chart__bar--detractors\" style=\"width: {0}%;\"></div>", details.PercentageOfDetractors);
            sb.AppendFormat("<div class=\"nps-chart__bar nps-chart__bar--neutral\" style=\"width: {0}%;\"></div>", details.PercentageOfNeutral);
            sb.AppendFormat("<div class=\"nps-chart__bar nps-chart__bar--promoters\" style=\"width: {0}%;\"></div>", details.PercentageOfPromoters);
            sb.Append("</div>");

            sb.Append("<div class=\"nps-details\">");
            sb.Append(GetNPSSection("Detractors", details.TotalDetractors, "detractors"));
            sb.Append(GetNPSSection("Passive", details.TotalNeutrals, "neutral"));
            sb.Append(GetNPSSection("Promoters", details.TotalPromoters, "promoters"));
            sb.Append("</div>");

            sb.Append("<div class=\"icon-summary-box\">");
                sb.Append("<div class=\"icon-summary-box__icon icon-summary-box__icon--smile\"></div>");
            sb.Append("<div>");
                sb.AppendFormat("<div class=\"icon-summary-box__value\">{0}%</div>", details.Score);
                sb.Append("<div class=\"icon-summary-box__label\">NPS Score</div>");
            sb.Append("</div>");
            sb.Append("</div>");

            return MvcHtmlString.Create(sb.ToString());
        }
    }
}
