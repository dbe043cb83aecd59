using System;
using System.Diagnostics;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Torrira.Agent
{
    public class Footer : Torrira.Agent.BasePage
    {
        protected HtmlHead Head1;
        protected HtmlGenericControl lblVersion;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The file version of the executing assembly is shown, not its assembly version.
            string szVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
            lblVersion.InnerHtml = string.Format(@"© Torrira {0} - {1} - <a target=""_blank"" href=""http://www.torrira.example"">www.torrira.example</a> - <b>{2} {3}</b>",
            DateTime.Today.Year, "##PH_Bottom_AllRightsReserved##", "##PH_Version##", szVersion);
        }

    }
}
