/*
 * Serves the survey interview page. When mobile rendering applies it switches to the mobile master
 * page, and it always points the form back at default.aspx. For projects in current mode, it
 * protects postbacks with an anti-forgery token pair. On first load, the session half of the pair
 * is stored in the respondent session and the field half goes into a hidden field. On postback
 * both halves are read back and validated, and a client feature setting decides whether a failure
 * is rethrown or only logged as a warning.
 */
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.Data;
using System;
using System.Web;
using System.Web.Helpers;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.Web;
using  System.Web.UI.HtmlControls;
namespace Torrira.SurveyEngine
{
    public partial class Default : SurveyPageInterview
    {
        public override ProjectMode PageSurveyMode => ProjectMode.Current;

        protected override void OnPreInit(EventArgs e)
        {
            base.OnPreInit(e);
            // The master page can only be swapped during PreInit, so the mobile choice is made
            // here, after the base class has run its own PreInit.
            if (MobileSurveyPageInterview.IsMobileSupported || SERequest.IsMobileModeEnforced)
            {
                UseMobilePageRenderer = true;
                MasterPageFile = "~/MobileTemplate.Master";
            }
        }

        protected override void OnPreLoad(EventArgs e)
        {
            base.OnPreLoad(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Resolving the application-relative path makes every postback return to default.aspx,
            // whatever URL served the page.
            this.Form.Action = this.Page.ResolveUrl("~/default.aspx");

            // Multipart encoding is needed for any file inputs on the form to upload their
            // content.
            this.Form.Enctype = "multipart/form-data";

            // Only projects in current mode get tokens, so other modes skip both issuing and
            // validating them.
            if (BLL.Context.RespondentContext.Current.ProjectMode == ProjectMode.Current)
            {
                if (!IsPostBack)
                {
                    // Passing null as the old cookie token makes the call produce a new
                    // session-side token along with its matching form token.
                    AntiForgery.GetTokens(null, out string sessionToken, out string fieldToken);

                    BLL.Context.RespondentContext.Current.Session.AntiForgeryToken = sessionToken;
                    AntiForgeryTokenField.Value = fieldToken;
                }
                else
                {
                    ValidateAntiForgeryToken();
                }
            }
        }

        private void ValidateAntiForgeryToken()
        {
            string tokenSession = string.Empty;
            string tokenField = string.Empty;

            try
            {
                tokenSession = BLL.Context.RespondentContext.Current.Session.AntiForgeryToken;
                tokenField = AntiForgeryTokenField.Value;
                AntiForgery.Validate(tokenSession, tokenField);

                Logger.Debug("Valid AntiForgeryToken.", action: "ValidateAntiForgeryToken");
            }
            catch (Exception ex)
            {
                var message = $"Invalid AntiForgeryToken. {ex.Message}";

                // If the setting is absent, it defaults to true, so validation is enforced unless
                // it is explicitly switched off.
                if (DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnforceAntiForgeryValidation.ToString(), true))
                {
                    Logger.Error(null, "ValidateAntiForgeryToken", ex, message);
                    // Rethrowing stops processing of the postback; in the warning branch the page
                    // carries on as if the tokens were valid.
                    throw ex;
                }
                else
                {
                    Logger.Warning(null, "ValidateAntiForgeryToken", message);
                }
            }
        }

        public override void InitDevice()
        {
        }
    }
}
