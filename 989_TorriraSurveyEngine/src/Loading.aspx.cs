/*
 * Prepares the waiting page for a survey that is still being loaded into cache. It takes the
 * loading message from the client's own default message when the client id resolves, and from a
 * shared resource otherwise, and exposes the survey address for the page markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Torrira.SurveyEngine.Web;
using Torrira.StateManagement;
using Torrira.SurveyEngine.BLL.ClientManagement;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.Web.Resources;

namespace Torrira.SurveyEngine
{
    public class Loading : LocalizablePage
    {
        public string surveyUrl;
        public string message;

        protected HtmlHead Head1;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            var client = ClientManager.Current.GetClient(SERequest.ClientId);
            if (client != null)
                message = client.GetDefaultErrorMessage(Evsano.API.Enums.MessageCodeType.SurveyIsLoading, GetUserLanguage(), SERequest.SurveyId);
            else
                message = ErrorMessages.InvalidSurveyAccess_SurveyIsLoading;

            var absoluteUri = this.Page.ResolveClientUrl(SERequest.SurveyURL);
            // Escaped so that the address can sit inside a JavaScript string literal.
            surveyUrl = HttpUtility.JavaScriptStringEncode(absoluteUri);
        }
    }
}
