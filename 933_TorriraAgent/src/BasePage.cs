using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Text;

using Torrira.Service;
using Torrira.Common.Logging;
using Torrira.Resources.Translator;

namespace Torrira.Agent
{
	/// <summary>
	/// Summary description for BasePage.
	/// </summary>
	public partial class BasePage : System.Web.UI.Page
	{
		protected Translator translator;
        protected VATranslator vaTranslator;

        private string m_szVersion;

		public BasePage()
		{
			FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
			m_szVersion = fileVersionInfo.FileVersion; 
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		public Translator ResourceTranslator
		{
			get 
			{
				try
				{	
					if (translator == null)
					{
						if(!string.IsNullOrEmpty(ApplicationInformation.VADBConnectionString))
							translator = new Translator(ApplicationInformation.VADBConnectionString);
						else
                            VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |BasePage.ResourceTranslator - Getting resource translator: No connection string", UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.UserId, UserSession.SessionId));
					}
				}
				catch(Exception ex)
				{
					VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |BasePage.ResourceTranslator - Got exception: {3}",  UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.UserId, UserSession.SessionId, ex.ToString()));
					translator = null;
				}

				return translator; 
			}
		}

        public VATranslator VAResourceTranslator
        {
            get
            {
                try
                {
                    if (vaTranslator == null)
                    {
						if (!string.IsNullOrEmpty(ApplicationInformation.VADBConnectionString))
							vaTranslator = new VATranslator(ApplicationInformation.VADBConnectionString, ApplicationInformation.UseLinguisticsXMLFile);
						else
                            VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |BasePage.VAResourceTranslator - Getting resource translator: No connection string", UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.UserId, UserSession.SessionId));
					}
                }
                catch (Exception ex)
                {
                    VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |BasePage.VAResourceTranslator - Got exception: {3}", UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.UserId, UserSession.SessionId, ex.ToString()));
                    vaTranslator = null;
                }

                return vaTranslator;
            }
        }

		public string GetApplicationVersion()
		{
			return m_szVersion;
		}

		protected override void Render(HtmlTextWriter output)
		{
			// First of all, we need to crawl the output before we finally write it
			// we use a string builder to make sure there is no further involvement in the
			// rendering process after we rendered the page. Unlike we would do
			// when using output.Write(), output.Flush();
			//
			// In a second place, we're adding the translated strings at runtime 
			//
			// so we produce the "virtual" output
			//
			// Therefore we use the "virtual" HtmlTextWriter to let it generate the Page

            try { Response.Charset = "utf-8"; }
            catch { }

            StringWriter sw = new StringWriter();
            HtmlTextWriter hw = new HtmlTextWriter(sw);
		
			base.Render(hw);

			// Next We need to get a string of the rendered page            
			string Output = sw.GetStringBuilder().ToString();
					
			// Replace all found constants   
            VATranslator vt = VAResourceTranslator;
            _ = UserSession.UsrSession;
            string language = UserSession.UsrSession?.loginSession != null ? UserSession.UsrSession.loginSession.Language : ConfigService.Instance.GetString("DefaultLanguage", "");
			Output = vt.GetStringTranslated(Output, language);
						
			// finally we write our string to the output HtmlTextWriter
			output.Write(Output);
		}

        protected void LogoutSession(string _autoLoginSignOutUrl = "")
        {
            if (Torrira.Agent.AgentDataStore.Get(UserSession.UsrSession.loginSession.UserId) == null)
                return;

            try
            {
                if (!string.IsNullOrEmpty(_autoLoginSignOutUrl))
                {
                    Response.Redirect(_autoLoginSignOutUrl, false);
                    FormsAuthentication.SignOut();
                    return;
                }

                LogMessage(string.Format("{0}CloseSession> redirecting to {1}.", UserSession.UsrSession.loginSession.getPrint(), UserSession.UsrSession.loginSession.rawLoginUrl));

                if (AgentDataStore.isAutoLogin(UserSession.UsrSession.loginSession.UserId))
                {
                    Response.Redirect("?remote=true", false);
                }
                else
                {
                    Response.Redirect(UserSession.UsrSession.loginSession.rawLoginUrl, false);
                }
                FormsAuthentication.SignOut();
            }
            catch (System.Net.WebException ex)
            {
                LogError(string.Format("[Agent '{0}' (Id. {1})] [SessionId: '{2}']  |BasePage.LogoutSession - Got web service exception: {3}.", UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.UserId, UserSession.SessionId, ex.ToString()));
            }
            catch (System.Exception ex)
            {
                LogError(string.Format("[Agent '{0}' (Id. {1})] [SessionId: '{2}']  |BasePage.LogoutSession - Got exception: {3}.", UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.UserId, UserSession.SessionId, ex.ToString()));
            }
        }

		private string LogPrefix()
		{
			string szPrefix = string.Empty;

			try
			{
				if (UserSession.UsrSession == null)
				{
					return szPrefix;
				}

				// Add user Name/Id				
				if (UserSession.UsrSession.loginSession.UserId > 0)
				{
					szPrefix += string.Format("[Agent '{0}' (Id. {1})] - ", UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.UserId);	
				}

				// Add Workstation Name/Id
				if (UserSession.UsrSession.loginSession.WorkStationId > 0)
				{
					szPrefix += string.Format("[Station '{0}' (Id. {1})] - ", UserSession.UsrSession.loginSession.WorkStationName, UserSession.UsrSession.loginSession.WorkStationId);	
				}
			}
			catch
			{
				szPrefix = string.Empty;
			}

			return szPrefix;
		}

		protected void LogWarning(string _sErr)
		{
			VxLogger.Instance.LogWarning(_sErr);
		}
		
		protected void LogError(string _sErr)
		{
			VxLogger.Instance.LogError(_sErr);
		}

		protected void LogLegalNotice(string _Msg)
		{
			VxLogger.Instance.LogLegalNotice(_Msg);
		}

		protected void LogMessage(string _sMsg)
		{
			VxLogger.Instance.LogMessage(_sMsg);
		}

        protected void LogDebug(string _sMsg)
        {
            VxLogger.Instance.LogDebug(_sMsg);
        }

        protected System.Web.UI.Control FindPageControl(string _controlId)
        {
            if ((this.Page.Master != null) && (this.Page.Master.Controls.Count > 0))
            {
                // In case there is a Master page defined, the content (for a control) 
                // has to be search in the Content page named 'ContentPlaceHolder1'
                System.Web.UI.Control contentPage = this.Page.Master.FindControl("ContentPlaceHolder1");
                if (contentPage != null)
                    return contentPage.FindControl(_controlId);
            }

            // Find the Control by default in the page
            return this.Page.FindControl(_controlId);
        }

        public System.Web.UI.Control FindControlRecursive(System.Web.UI.Control _container, string _controlId)
        {
            if (_container.ID == _controlId)
                return _container;

            foreach (System.Web.UI.Control ctrl in _container.Controls)
            {
                System.Web.UI.Control foundCtrl = FindControlRecursive(ctrl, _controlId);
                if (foundCtrl != null)
                    return foundCtrl;
            }

            return null;
        }

        public System.Web.UI.Control FindPageControlRecursive(string _controlId)
        {
            if ((this.Page.Master != null) && (this.Page.Master.Controls.Count > 0))
            {
                // In case there is a Master page defined, the content (for a control) 
                // has to be search in the Content page named 'ContentPlaceHolder1'
                System.Web.UI.Control contentPage = this.Page.Master.FindControl("ContentPlaceHolder1");
                if (contentPage != null)
                    return FindControlRecursive(contentPage, _controlId);
            }

            // Find the Control by default in the page
            return FindControlRecursive(this.Page, _controlId);
        }

        public string GetLegalNoticeFileName()
        {
            // The agent UI has to show a Legal notice page when the admin have setup one.
            string sNoticePrefix = ConfigService.Instance.GetString("LegalNoticePrefixFileName", "");
            if (!string.IsNullOrWhiteSpace(sNoticePrefix))
            {
                string sNoticeFilename = sNoticePrefix + UserSession.UsrSession.loginSession.Language + ".html";
                
                // Check if the file exist
                if (File.Exists(Request.PhysicalApplicationPath + sNoticeFilename))
                {
                    LogMessage(string.Format("GetLegalNoticeFileName> A legal notice file [{0}] have been detected and will be load and show to the agent", (Request.PhysicalApplicationPath + sNoticeFilename)));
                    return sNoticeFilename;
                }
                else
                {
                    LogWarning(String.Format("GetLegalNoticeFileName> A legal notice file [{0}] have been configured, but the file where not found.  Ignoring it...", (Request.PhysicalApplicationPath + sNoticeFilename)));
                }
            }

            return string.Empty;
        }
    }
}
