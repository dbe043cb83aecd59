using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Runtime.InteropServices;
using System.IO;

using Torrira.Common.Logging;
using Torrira.Resources.Translator;

namespace Torrira.Agent
{
    /// <summary>
    /// Summary description for BaseUserControl.
    /// </summary>
    public partial class BaseUserControl : System.Web.UI.UserControl
    {
        protected Torrira.Resources.Translator.Translator translator;
        protected VATranslator vaTranslator;

        public BaseUserControl()
        {

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        public Torrira.Resources.Translator.Translator ResourceTranslator
        {
            get 
            {
                try
                {	
                    if (translator == null)
                    {
						if (!string.IsNullOrEmpty(ApplicationInformation.VADBConnectionString))
							translator = new Translator(ApplicationInformation.VADBConnectionString);
						else
                            VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |BaseUserControl.ResourceTranslator - Getting resource translator: No connection string", UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.UserId, UserSession.SessionId));
					}
                }
                catch(Exception ex)
                {
                    VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |BaseUserControl.ResourceTranslator - Got exception: {3}", UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.UserId, UserSession.SessionId, ex.ToString()));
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
                            VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |BaseUserControl.VAResourceTranslator - Getting resource translator: No connection string", UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.UserId, UserSession.SessionId));
					}
                }
                catch (Exception ex)
                {
                    VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |BaseUserControl.VAResourceTranslator - Got exception: {3}", UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.UserId, UserSession.SessionId, ex.ToString()));
                    vaTranslator = null;
                }

                return vaTranslator;
            }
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
            Output = VAResourceTranslator.GetStringTranslated(Output, UserSession.UsrSession.loginSession.Language);

            // finally we write our string to the output HtmlTextWriter
            output.Write(Output);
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

        protected void LogError(string _sErr)
        {
            VxLogger.Instance.LogError(LogPrefix() + _sErr);
        }

        protected void LogMessage(string _sMsg)
        {
            VxLogger.Instance.LogMessage(LogPrefix() + _sMsg);
        }

        protected void LogDebug(string _sMsg)
        {
            VxLogger.Instance.LogDebug(LogPrefix() + _sMsg);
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
    }
}
