namespace MelviVio.Web.Controls.Standard
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Policy;

    using MelviVio.Web.Controls.Settings;


    using System.Web;
    using System.Web.UI;

    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.SurveySimulator;

    /// <summary>
    /// This control allows gathering default metadata about the survey respondents.
    /// </summary>
    public class RespondentMetaData : BaseSimpleControl
    {
        /// <summary>
        /// See super class.
        /// </summary>
        /// <param name="variable">See super class.</param>
        /// <returns>See super class.</returns>
        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            // The first setting whose configured name matches the variable name, ignoring case,
            // decides which request value is stored; with no match the answer is null.
            foreach (var metaDataSetting in MetaDataVariableSettings.AllSettings)
            {
                if (variable.Name.Equals(variable.Question.GetSetting<string>(metaDataSetting), StringComparison.InvariantCultureIgnoreCase))
                {
                    return this.GetRequestAnswer(variable, metaDataSetting);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the respondent's IP address.
        /// </summary>
        /// <param name="request">A HttpRequest instance from which to retrieve the IP address.</param>
        /// <returns>A string of the address.</returns>
        private string GetRespondentIpAddress(HttpRequest request)
        {
            var address = string.Empty;
            // A forwarded header, when present, is preferred over the direct peer address.
            if (!string.IsNullOrEmpty(request.ServerVariables["HTTP_X_FORWARDED_FOR"]))
            {
                address = request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            }
            else
            {
                address = request.ServerVariables["REMOTE_ADDR"];
            }

            // A forwarded list such as "a, b" holds the client first, so only the first entry is
            // kept and trimmed.
            if (address.Contains(","))
            {
                address = address.Split(',').First().Trim();
            }

            // Falls back to UserHostAddress when both server variables are empty.
            if (string.IsNullOrEmpty(address))
            {
                address = request.UserHostAddress;
            }

            return address;
        }

        /// <summary>
        /// Retrieve HttpRequest informations for the current user.
        /// </summary>
        /// <param name="variable">The variable to answer.</param>
        /// <param name="metaDataSetting">The configured metadata setting</param>
        /// <returns>A Answer object.</returns>
        public Answer GetRequestAnswer(IVariable variable, string metaDataSetting)
        {
            var tempObj = "";
            // Needs a live HttpContext; outside a request this line fails.
            var request = System.Web.HttpContext.Current.Request;
            switch (metaDataSetting)
            {
                case MetaDataVariableSettings.BrowserLanguageVariableName:
                    // Only the first, highest-priority language of the Accept-Language list is
                    // kept; with no header the value is null.
                    tempObj = request.UserLanguages != null && request.UserLanguages.Length > 0 ? request.UserLanguages[0] : null;
                    break;
                case MetaDataVariableSettings.IpAddressVariableName:
                    tempObj = GetRespondentIpAddress(request);
                    break;
                case MetaDataVariableSettings.JavaSupportVariableName:
                    // Any reported script major version of 1 or more stores "True", otherwise
                    // "False".
                    tempObj = (request.Browser.EcmaScriptVersion.Major >= 1).ToString();
                    break;
                case MetaDataVariableSettings.OperatingSystemVariableName:
                    tempObj = request.Browser.Platform;
                    break;
                case MetaDataVariableSettings.RefererVariableName:
                    tempObj = request.UrlReferrer == null ? string.Empty : request.UrlReferrer.ToString();
                    break;
                case MetaDataVariableSettings.ScreenResolutionVariableName:
                    // Width and height are joined as, for example, "1024px X 768px".
                    tempObj = string.Format("{0}px X {1}px", request.Browser.ScreenPixelsWidth, request.Browser.ScreenPixelsHeight);
                    break;
                case MetaDataVariableSettings.UserAgentVariableName:
                    tempObj = string.Format("{0} {1}", request.Browser.Browser, request.Browser.Version);
                    break;
            }

            // An unmatched setting leaves the value as an empty string.
            return new Answer(variable.Id, variable.Name, this.Provider.CurrentMatrix, tempObj);
        }

        /// <summary>
        /// Does nothing because the control is invisible.
        /// </summary>
        /// <param name="_htmlWriter">A instance of a HtmlWriter.</param>
        public override void RenderContent(HtmlTextWriter _htmlWriter)
        {
            // Doesn't render anything. The control is invisible.
        }

        /// <summary>
        /// See super class.
        /// </summary>
        /// <param name="variable">See super class.</param>
        /// <param name="choiceProbabilities">See super class.</param>
        /// <returns>See super class.</returns>
        public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities)
        {
            // A fixed text is stored because simulation has no real request to read.
            return new Answer(variable.Id, variable.Name, this.Provider.CurrentMatrix, "Simulated Metadata");
        }
    }
}
