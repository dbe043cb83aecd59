/*
 * Fills the three labels of the page shown for a rejected upload with translated text: an error
 * title, a file-size message and the back-link caption. Each is looked up in the user's language,
 * with English as the fallback.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Torrira.SurveyEngine.Web;
using Torrira.StateManagement;
using System.Web.Security;
using System.Web.Security.AntiXss;

namespace Torrira.SurveyEngine
{
    public class FileUploadError : LocalizablePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Label Label_ErrorTitle;
        protected Label Label_ErrorDetail;
        protected HyperLink HyperLink_Back;

        protected void Page_Load(object sender, EventArgs e)
        {
            string Lang = GetUserLanguage();
            // The language code is HTML-encoded before it is used as the lookup language for all
            // three translations.
            Lang = AntiXssEncoder.HtmlEncode(Lang,false);
            var resourceManager = ApplicationInformation.ResourceManager;
            Label_ErrorTitle.Text = resourceManager.TranslateWithDefaultLanguage("##VSE_Error##", Lang, "en");
            Label_ErrorDetail.Text = resourceManager.TranslateWithDefaultLanguage("##VSE_Error_InvalidFileSize##", Lang, "en");
            HyperLink_Back.Text = ApplicationInformation.ResourceManager.TranslateWithDefaultLanguage("##VSE_BackToSurvey##", Lang, "en");
        }
    }
}
