using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Evsano.API.Enums;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.Settings;
using Torrira.SurveyEngine.Web;
using Torrira.SurveyEngine.Web.Handlers;

namespace Torrira.SurveyEngine
{
    /// <summary>
    /// The page a refused respondent is sent to (InvalidAccess.aspx?R=reason): the message, or the
    /// redirection, that InvalidAccessHandler gives for the reason.
    /// </summary>
    public class InvalidAccess : LocalizablePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Label Label_ErrorTitle;
        protected Label Label_ErrorDetail;
        protected Label Label_ErrorCode;

        protected void Page_Load(object sender, EventArgs e)
        {
            var reason = (InvalidSurveyAccessException.ExceptionReason)(SERequest.ErrorReasonCode ?? 0);
            var result = InvalidAccessHandler.Handle(reason, GetUserLanguage());

            if (result.Action == TerminationActions.RedirectToUrl)
            {
                Response.Redirect(result.Value, true);
                return;
            }

            Label_ErrorTitle.Text = Web.Resources.Labels.Sorry;
            Label_ErrorDetail.Text = result.Value;
            Label_ErrorCode.Text = "#" + (int)reason;
        }
    }
}
