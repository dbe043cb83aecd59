/*
 * Page plus static page methods that read and store the agent's display preferences in the user
 * session. Page_Load runs CommonInit once, exposes the session language to script and may include
 * a custom callback script. GetPreferences and SetPreferences exchange a comma-separated string,
 * while the JSON pair use PreferencesDTO; both setters queue the stored flags with UpdatePrefs.
 */
using System;
using System.Web;
using System.Data;
using System.Web.Security;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Torrira.Service;
using Torrira.Agent.UIHelper.DTO;
using Newtonsoft.Json;

namespace Torrira.Agent
{
	public partial class VerticalTb : CommonToolbarPage
    {
        #region PROTECTED _Members Variables _______________________________________________________
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected System.Web.UI.HtmlControls.HtmlTableRow trNoSample;
        protected System.Web.UI.WebControls.Image imgNoSample;
        protected System.Web.UI.HtmlControls.HtmlTableRow trNoSampleTxt;

        protected System.Web.UI.HtmlControls.HtmlTableRow trRecording;
        protected System.Web.UI.WebControls.Image imgRecord;

        protected System.Web.UI.HtmlControls.HtmlTableRow trPlaying;
        protected System.Web.UI.WebControls.Image imgPlay;


        #endregion

        #region PUBLIC _Methods Functions __________________________________________________________
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                CommonInit(new HtmlContainerControl[] { trRecording, trPlaying });
            }
            // The language script block is registered on every load, postbacks included, and
            // lowercased, so FR becomes _currentLanguage="fr".
            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "currentLanguage", string.Format("<script type=\"text/javascript\">_currentLanguage=\"{0}\"; </script>", UserSession.UsrSession.loginSession.Language.ToLower()));

            //register javascript callback if configured
            if (ConfigService.Instance.GetBoolean("CustomCallBack", false))
            {
                // The include is added only when the CustomCallBack setting is true; a missing
                // setting counts as false.
                ClientScript.RegisterClientScriptInclude("CustomCallback", "js/CustomCallback.js");
            }
        }

        /// <summary>
        /// Builds position,LANGUAGE,logo; for example TopMenuBar false, language fr and ShowLogo
        /// true give LEFT,FR,LOGO.
        /// </summary>
        [WebMethodAttribute()]
        public static string GetPreferences()
        {
            string strRes = string.Empty;

            if (UserSession.UsrSession.ServerSession.TopMenuBar)
            {
                strRes = "TOP,";
            }
            else
            {
                strRes = "LEFT,";
            }

            strRes += UserSession.UsrSession.loginSession.Language.ToUpper();

            if (UserSession.UsrSession.ServerSession.ShowLogo)
            {
                strRes += ",LOGO";
            }
            else 
            {
                strRes += ",NOLOGO";
            }

            return strRes;
        }

        [WebMethod()]
        public static string GetPreferencesJSON()
        {
            // The DTO gets the session's SQL connection string through its constructor; the
            // language is upper-cased and the menu-bar position is not included.
            return JsonConvert.SerializeObject(new PreferencesDTO(UserSession.UsrSession.ServerSession.SqlCnxString) { 
                AgentLanguage = UserSession.UsrSession.loginSession.Language.ToUpper(),
                ShowLogo = UserSession.UsrSession.ServerSession.ShowLogo
            });
        }

        [WebMethodAttribute()]
        // the parm can be either "LEFT,FR",
        // "TOP,cFR"
        // "TOP,fR"
        // null
        //
        public static void SetPreferences(string _prefs)
        {
            // The whole input is upper-cased before splitting, so top,fr gives TOP and FR. Empty
            // input becomes the single element LEFT,EN, which is not TOP, so the menu goes left,
            // the language falls back to EN and the logo is shown.
            string strMenuBarPosition = "LEFT";
            string[] strValues = null;
            // Split our parm be comma
            if (string.IsNullOrEmpty(_prefs))
                strValues = new string[] { "LEFT,EN" };
            else
                strValues = _prefs.ToUpper().Split(new char[] { ',' });

            if ((strValues.Length > 0) && (strValues[0].Trim().Length > 0))
                strMenuBarPosition = strValues[0].Trim();

            if ("TOP" == strMenuBarPosition)
                UserSession.UsrSession.ServerSession.TopMenuBar = true;
            else
                UserSession.UsrSession.ServerSession.TopMenuBar = false;

            if ((strValues.Length > 1) && (strValues[1].Trim().Length > 0))
                UserSession.UsrSession.loginSession.Language = strValues[1].Trim();
            else
                UserSession.UsrSession.loginSession.Language = "EN";

            // The third field is compared without trimming, so only an exact NOLOGO hides the
            // logo; any other value, including NOLOGO with spaces around it, or no third field,
            // shows it.
            if ((strValues.Length > 2) && (strValues[2].Trim().Length > 0))
            {
                if (string.Compare(strValues[2], "NOLOGO", true) == 0)
                {
                    UserSession.UsrSession.ServerSession.ShowLogo = false;
                }
                else 
                {
                    UserSession.UsrSession.ServerSession.ShowLogo = true;
                }
            }
            else
                UserSession.UsrSession.ServerSession.ShowLogo = true;

            // Queues the user's menu-bar and logo flags; the language is not among the values
            // passed.
            UpdatePrefs.Instance.AddNewTask(UserSession.UsrSession.loginSession.UserId, UserSession.UsrSession.ServerSession.TopMenuBar, UserSession.UsrSession.ServerSession.ShowLogo);
        }

        [WebMethod()]
        public static void SetPreferencesJSON(PreferencesDTO _prefs)
        {
            // A null DTO changes nothing. Otherwise the language is taken as sent, without
            // upper-casing, and the task is queued with false for the menu bar whatever TopMenuBar
            // holds.
            if (_prefs != null)
            {
                UserSession.UsrSession.loginSession.Language = _prefs.AgentLanguage;
                UserSession.UsrSession.ServerSession.ShowLogo = _prefs.ShowLogo;
                UpdatePrefs.Instance.AddNewTask(UserSession.UsrSession.loginSession.UserId, false, UserSession.UsrSession.ServerSession.ShowLogo);
            }
        }

        #endregion
    }
}
