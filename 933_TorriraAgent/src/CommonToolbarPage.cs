/*
 * Extends BasePage with CommonInit, which derived pages such as VerticalTb call on first load to
 * read the HasFiche, Dialed and InCallback cookies as booleans, with session checks and errors
 * going to the logger.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Torrira.Common.Logging;

namespace Torrira.Agent
{
	/// <summary>
	/// Summary description for CommonToolbarPage.
	/// </summary>
	public class CommonToolbarPage : BasePage
	{
		private const int CTRL_PROJECTS = 0;
		private const int CTRL_WAIT = 1;
		private const int CTRL_LASTCALL = 2;
		private const int CTRL_PAUSE = 3;
		private const int CTRL_HANGUP = 4;
		private const int CTRL_EXIT = 5;
		private const int CTRL_RECORDING = 6;
		private const int CTRL_PLAYING = 7;
		private const int CTRL_PREF = 8;
		
		public CommonToolbarPage()
		{
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		protected void CommonInit(HtmlContainerControl[] _cntrs)
		{
			// szStep names the current stage so the catch block can log where an exception was
			// thrown.
			string szStep = "begins";
			try
			{
				// Without a user session nothing is read; the method logs at debug level and
				// returns.
				if (UserSession.UsrSession == null)
				{
					VxLogger.Instance.LogDebug(string.Format("CommonInit> The user session is invalid. Not able to iniatialize the internal variable"));
					return ;
				}
				bool bDialed = false;
				bool bInCallback = false;
				bool bHasFiche = false;

				szStep = "reading cooking HasFiche";
				if (Request.Cookies["HasFiche"] != null)
				{
					// bool.TryParse accepts only true or false, in any letter case and with
					// surrounding spaces; a value such as 1 leaves the flag false.
					if (! bool.TryParse(Request.Cookies["HasFiche"].Value, out bHasFiche))
						bHasFiche = false;
				}

				szStep = "reading cooking Dialed";
				if (Request.Cookies["Dialed"]!=null)
				{
					if (! bool.TryParse(Request.Cookies["Dialed"].Value, out bDialed))
						bDialed = false;
				}

				szStep = "reading cooking InCallback";
				if (Request.Cookies["InCallback"]!=null)
				{
					if (! bool.TryParse(Request.Cookies["InCallback"].Value, out bInCallback))
						bInCallback = false;
				}
			}
			catch( Exception ex )
			{
				VxLogger.Instance.LogError(string.Format("CommonToolbarPage.CommonInit>  Got exception: {0} -- step {1}", ex.ToString(), szStep));
			}
		}
	}
}
