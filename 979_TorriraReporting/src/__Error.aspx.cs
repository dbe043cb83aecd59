/*
 * Shows the last error recorded in the session: the version of the Torrira.Reporting.Web assembly,
 * the current server time, the failing URL, a message and the exception details. Page_Load does
 * this only on first load. DisplayErrorInformation reads the three error values from
 * SessionInformation.CurrentError, clears them, and hands them to DisplayException, which decides
 * what each label and the text box show.
 */
#region Using directives

using System;
using System.Web;
using System.Web.Security;
using System.Reflection;
using Torrira.Common.Exceptions;
using Torrira.Service;
#endregion

namespace Torrira.Reporting
{
    /// <summary>
    /// This page displays information about the last error
    /// </summary>
    public partial class _Error : ReportingBasePage
    {
        /// <summary>
        /// A class constructor
        /// </summary>
        public _Error()
        {
        }

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event argument for this event</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                DisplayErrorInformation();
            }
        }

        /// <summary>
        /// Diplay information about the error
        /// </summary>
        private void DisplayErrorInformation()
        {
            this.LabelVersionInfoValue.Text = Assembly.Load("Torrira.Reporting.Web")
                .GetName().Version.ToString();
            this.LabelTimeStampValue.Text = System.DateTime.Now.ToString();
            string msg = SessionInformation.CurrentError.ErrorMessage;
            System.Exception ex = SessionInformation.CurrentError.ErrorException;
            string url = SessionInformation.CurrentError.ErrorFromURL;
            // Clearing the values right after reading them means a later visit does not show the
            // same error again; a postback does not re-read them at all.
            SessionInformation.CurrentError.ErrorMessage = null;
            SessionInformation.CurrentError.ErrorException = null;
            SessionInformation.CurrentError.ErrorFromURL = null;
            DisplayException(msg, ex, url);
        }

        /// <summary>
        /// Display the exception message
        /// </summary>
        /// <param name="_msg">The exception message</param>
        /// <param name="_ex">The exception</param>
        /// <param name="_url">The url where the exception appends</param>
        private void DisplayException(string _msg, System.Exception _ex, string _url)
        {
            string msg = string.Empty;
            // When there is no URL, both URL labels are hidden.
            if (_url != null && _url.Length > 0)
            {
                this.LabelErrorURLValue.NavigateUrl = _url;
                this.LabelErrorURLValue.Text = _url;
            }
            else
            {
                this.LabelErrorURL.Visible = false;
                this.LabelErrorURLValue.Visible = false;
            }
            // Display the messages
            if (_msg != null && _msg != String.Empty)
            {
                msg = _msg;
            }
            else if (_ex != null)
            {
                msg = ExceptionTracer.GetMessage(_ex);
            }
            else
            {
                msg = Translate("UnknownError");
            }
            // The text box shows the exception's message and stack trace plus one level of inner
            // exception. With only a message it is hidden, and with neither it shows a translated
            // note to contact the system administrator.
            if (_ex != null)
            {
                TextBoxError.Text = _ex.Message + "\n";
                TextBoxError.Text += _ex.StackTrace;
                if (_ex.InnerException != null)
                {
                    TextBoxError.Text += "\n\n" + _ex.InnerException.Message + "\n";
                    TextBoxError.Text += _ex.InnerException.StackTrace;
                }
            }
            else if (_msg != null && _msg != string.Empty)
            {
                TextBoxError.Visible = false;
            }
            else
            {
                TextBoxError.Text = Translate("ContactSystemAdministratorForMoreInformation");
            }
            this.LabelErrorMsgValue.Text = msg;
        }
    }

}
