/*
 * Builds the view model for a respondent-metadata question: a basic question model plus the six
 * variable names that store user agent, operating system, Java support, browser language, IP
 * address and referer.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;

namespace A4Survey.Areas.Survey.Models
{
    public class RespondentMetaDataModel
    {
        public RespondentMetaDataModel(IQuestionnaireContext context, IQuestion question, string language)
        {

            this.Basic = new BasicQuestionModel(context, question, language);
            // Each setting is read twice, once for the null check and once for the value; a
            // missing name becomes an empty string, so the view never receives null.
            this.MetaUserAgent = question.GetSetting<string>("UserAgentVariableName") == null ? string.Empty : question.GetSetting<string>("UserAgentVariableName").ToString();
            this.MetaOperatingSystem = question.GetSetting<string>("OperatingSystemVariableName") == null ? string.Empty : question.GetSetting<string>("OperatingSystemVariableName").ToString();
            this.MetaJavaSupport = question.GetSetting<string>("JavaSupportVariableName") == null ? string.Empty : question.GetSetting<string>("JavaSupportVariableName").ToString();
            this.MetaBrowserLanguage = question.GetSetting<string>("BrowserLanguageVariableName") == null ? string.Empty : question.GetSetting<string>("BrowserLanguageVariableName").ToString();
            this.MetaIpAddress = question.GetSetting<string>("IpAddressVariableName") == null ? string.Empty : question.GetSetting<string>("IpAddressVariableName").ToString();
            this.MetaReferer = question.GetSetting<string>("RefererVariableName") == null ? string.Empty : question.GetSetting<string>("RefererVariableName").ToString();
        }

        public BasicQuestionModel Basic { get; set; }
        public string MetaUserAgent { get; set; }
        public string MetaOperatingSystem { get; set; }
        public string MetaJavaSupport { get; set; }
        public string MetaBrowserLanguage { get; set; }
        public string MetaIpAddress { get; set; }
        public string MetaReferer { get; set; }
    }
}
