/*
 * Handles anonymous unsubscribe links for survey respondents. The GET action decodes the "st"
 * token into client, survey, respondent and invitation ids and loads the respondent. It may
 * redirect to a "curl" landing page, and otherwise shows a model with a localized prompt. The POST
 * action rebuilds the model from the same token when the posted model has no client id, updates
 * the exclusion list, writes an email or SMS history entry and sets a localized confirmation
 * message. GetRespondentInfo fills the three id fields as a side effect, so both actions read
 * those fields only after calling it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Evsano.API.Responses;
using Evsano.Data;
using Resources;
using A4Survey.Filters;
using A4Survey.Models;


namespace A4Survey.Controllers.Home
{
    [AllowAnonymous]
    public class UnsubscribeController : Controller
    {
        /// <summary>
        /// Written by GetRespondentInfo through its TryParse out arguments. They are used only
        /// after that call has returned a respondent, which means every id parsed.
        /// </summary>
        private int clientId;
        private int surveyId;
        private int invitationId;

        public UnsubscribeController()
        {

        }

        /// <summary>
        /// Returns the view with an empty model when the token yields no respondent or the
        /// respondent has neither an email nor a phone number.
        /// </summary>
        public ActionResult Index()
        {
            UnsubscribeModel model = new UnsubscribeModel();
            try
            {
                RespondentDTO respondentDTO = GetRespondentInfo(Request["st"]);
                if (respondentDTO != null)
                {
                    // Respondents who come from Email will have an email address
                    // Respondents who come from SMS and have a phone number
                    bool isEmail = string.IsNullOrWhiteSpace(respondentDTO.Email);
                    
                    // isEmail is true when the email is blank, so this branch runs when there is
                    // an email, a phone number, or both.
                    if (isEmail == false || !string.IsNullOrEmpty(respondentDTO.Phone))
                    {
                        bool uemail = !string.IsNullOrEmpty(Request["uemail"]);
                        bool usms = !string.IsNullOrEmpty(Request["usms"]);

                        // uemail takes precedence over usms. uemail clears the phone so only the
                        // email remains, while usms clears the email and sets isEmail so the phone
                        // texts are chosen.
                        if (uemail)
                        {
                            respondentDTO.Phone = string.Empty;
                        }
                        else if (usms)
                        {
                            isEmail = true;
                            respondentDTO.Email = string.Empty;
                        }

                        // Redirect URL. Final user's landing page.
                        string curl = Request["curl"];
                        if (!string.IsNullOrWhiteSpace(curl))
                        {
                            // Passes on every incoming query parameter except curl, followed by
                            // the email and phone as they stand after the clearing above.
                            Response.Redirect($"{curl}?{GetQueryString()}&email={respondentDTO.Email}&phone={respondentDTO.Phone}");
                        }

                        // GetRespondentInfo already fills a missing language from the
                        // questionnaire default, so "en" is used only when that lookup also comes
                        // back empty.
                        Session.Language = string.IsNullOrEmpty(respondentDTO.Language) ? "en" : respondentDTO.Language; // set session language to respondent language

                        // For example, a respondent with only an email and no usms flag has
                        // isEmail false, which selects "UnsubscribeEmail". An empty localized
                        // string falls back to the default-culture resource property.
                        string unscribeType = isEmail ? "UnsubscribePhone" : "UnsubscribeEmail";
                        string message = InlineTexts.ResourceManager.GetString(unscribeType, new System.Globalization.CultureInfo(Session.Language));
                        if (string.IsNullOrEmpty(message))
                        {
                            message = isEmail ? InlineTexts.UnsubscribePhone : InlineTexts.UnsubscribeEmail;
                        }

                        // The final argument is true here, while the POST action passes false in
                        // the same position and also sets Confirm to false.
                        model = new UnsubscribeModel(this.clientId, this.surveyId, this.invitationId, respondentDTO.Id, respondentDTO.Language, respondentDTO.Email, respondentDTO.Phone, Request.Url.PathAndQuery, message, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Torrira.Diagnostic.Logger.Error(ex);
                // The error text is applied only when no message was set yet, so a model built
                // before the failure keeps its prompt.
                if (string.IsNullOrEmpty(model.Message))
                {
                    model.Message = ErrorMessages.UnsubscribeError;
                }
            }

            return View(model);
        }

        /// <summary>
        /// The token decrypts to ids separated by ';' in the order client, survey, respondent,
        /// invitation, such as "12;34;56;78". If decryption throws and the raw token contains ';',
        /// the raw token is split instead. Returns null for an empty token, unparsed ids or an
        /// unknown respondent.
        /// </summary>
        private RespondentDTO GetRespondentInfo(string token)
        {
            RespondentDTO result = null;
            int respondentId = 0;
            var encodedToken = token;
            if (!string.IsNullOrWhiteSpace(encodedToken))
            {
                string[] ids = new string[0];
                try
                {
                    ids = Torrira.Util.Encrypter.Decrypt(encodedToken).Split(';');
                }
                catch (Exception ex)
                {
                    Torrira.Diagnostic.Logger.Error(ex);
                    // backward compatibility
                    if (token.IndexOf(';') >= 0)
                    {
                        ids = token.Split(';');
                    }
                }

                // The parses run left to right and && stops at the first failure, so only the
                // fields before a failing part are written.
                if (ids != null && ids.Length >= 3 && int.TryParse(ids[0], out clientId) && int.TryParse(ids[1], out surveyId) && int.TryParse(ids[2], out respondentId) && int.TryParse(ids[3], out invitationId))
                {
                    // The client id is placed in the current request's Items before the respondent
                    // is looked up.
                    System.Web.HttpContext.Current.Items["clientId"] = clientId;
                    result = Evsano.Data.DataContext.Current.Respondent[surveyId].GetRespondent(respondentId);
                    if (result != null && string.IsNullOrEmpty(result.Language))
                    {
                        // A respondent with no language gets the questionnaire's default, with
                        // "en" passed as the fallback argument.
                        result.Language = Evsano.Data.DataContext.Current.Questionnaire[surveyId, 0].GetDefaultLanguage("en");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Rebuilds the query from every key except curl, URL-encoding each value. For example,
        /// st=abc&amp;curl=x&amp;uemail=1 becomes "st=abc&amp;uemail=1".
        /// </summary>
        private string GetQueryString()
        {
            List<string> queryStrings = new List<string>();
            string[] excludeKeys = new string[] { "curl" };
            foreach (string key in Request.QueryString.Keys)
            {
                if (!excludeKeys.Contains(key))
                {
                    queryStrings.Add($"{key}={System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(Request[key])}");
                }
            }
            return string.Join("&", queryStrings);
        }


        [HttpPost]
        [AllowCrossSiteJson]
        [SkipValidateJsonAntiForgeryToken]
        public ActionResult Index(UnsubscribeModel model)
        {
            // The posted language sets the culture first and is replaced below if the model is
            // rebuilt from the token.
            model.Confirm = false;
            Session.Language = string.IsNullOrEmpty(model.Language) ? "en" : model.Language; // set session language to respondent language
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(Session.Language);
            try
            {
                // Call to recreate model on refresh - keeps transient stuff like invitation id
                if (model.ClientId == 0)
                {
                    // Same token decoding and uemail/usms choice as the GET action, but with an
                    // empty message.
                    RespondentDTO respondent = GetRespondentInfo(Request["st"]);
                    if (respondent != null)
                    {
                        Session.Language = string.IsNullOrEmpty(respondent.Language) ? "en" : respondent.Language;
                        culture = new System.Globalization.CultureInfo(Session.Language);

                        if (!string.IsNullOrEmpty(Request["uemail"]))
                        {
                            respondent.Phone = string.Empty;
                        }
                        else if (!string.IsNullOrEmpty(Request["usms"]))
                        {
                            respondent.Email = string.Empty;
                        }

                        model = new UnsubscribeModel(this.clientId, this.surveyId, this.invitationId, respondent.Id, respondent.Language, respondent.Email, respondent.Phone, Request.Url.PathAndQuery, string.Empty, false);
                    }
                }

                // Same convention as GET: true means there is no email, so the phone channel is
                // treated as the one being unsubscribed.
                bool isEmail = string.IsNullOrWhiteSpace(model.Email);
                
                // Nothing is written unless all three ids are positive and at least one contact
                // value is present.
                if (model.ClientId > 0 && model.SurveyId > 0 && model.RespondentId > 0 && (!isEmail || !string.IsNullOrEmpty(model.Phone)))
                {
                    Torrira.Diagnostic.Logger.Info("Unsubscribe Email: {0}, Phone: {1}", null, null, model.Email, model.Phone);
                    System.Web.HttpContext.Current.Items["clientId"] = model.ClientId;

                    if (!string.IsNullOrEmpty(model.Phone))
                    {
                        // The phone is stripped before it is written to the exclusion list and the
                        // SMS history.
                        model.Phone = Evsano.Utilities.Validator.StripPhone(model.Phone);
                    }

                    try
                    {
                        // History is recorded only when the exclusion list call returns true. An
                        // email history entry is written when an email is present, otherwise an
                        // SMS entry.
                        if (Evsano.Data.DataContext.Current.Distribute.ModifyExclusionList(model.Email, model.Phone, model.SurveyId, model.RespondentId, model.URL))
                        {
                            if (isEmail == false)
                            {
                                Evsano.Data.DataContext.Current.Distribute.CreateInvitationHistory(model.SurveyId, model.InvitationId, model.RespondentId, model.Email, Evsano.API.Enums.EmailInvitationStatus.Unsubscribed, null, null);
                            }
                            else
                            {
                                Evsano.Data.DataContext.Current.Distribute.CreateSMSDistributionHistory(model.SurveyId, model.InvitationId, model.RespondentId, model.Phone, Evsano.API.Enums.SMSMessageStatus.Unsubscribed, null, null, null);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures while saving are logged and swallowed, so the confirmation
                        // message below is still set.
                        Torrira.Diagnostic.Logger.Error(ex);
                    }

                    // Mirrors the GET prompt keys, using the Confirm variants.
                    string confirmationType = isEmail ? "UnsubscribePhoneConfirm" : "UnsubscribeEmailConfirm";
                    model.Message = InlineTexts.ResourceManager.GetString(confirmationType, culture);
                    if (string.IsNullOrEmpty(model.Message))
                    {
                        model.Message = isEmail ? InlineTexts.UnsubscribePhoneConfirm : InlineTexts.UnsubscribeEmailConfirm;
                    }
                }
            }
            catch (Exception ex)
            {
                Torrira.Diagnostic.Logger.Error(ex);
                // Failures elsewhere replace the message with the localized error text, falling
                // back to the default-culture resource when that is empty.
                model.Message = ErrorMessages.ResourceManager.GetString("UnsubscribeError", culture);
                if (string.IsNullOrEmpty(model.Message))
                {
                    model.Message = ErrorMessages.UnsubscribeError;
                }
            }
            return View(model);
        }
    }
}
