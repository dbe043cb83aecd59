/*
 * Connects the survey engine to ASP.NET for the current web request. It redirects, transfers,
 * exits the survey and switches engine versions. Before leaving a page it saves the respondent's
 * session through the respondent context's project, and it abandons the ASP.NET session where a
 * flag or a version switch calls for it. One instance is shared through a static slot set by
 * Initialize. The HTTP context comes either from a test-assigned wrapper or from the live
 * HttpContext.
 */
using System;
using System.Web;
using System.Threading;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Evsano.Data;
using Evsano.API.Exceptions.SurveyEngine;

namespace Torrira.SurveyEngine.Web
{
	public class SurveyHttpContext : ISurveyContext
	{
		private const string CurrentRequestProjectKey = "CRP";
		private IRespondentDataProvider respondentDataProvider;

		public SurveyHttpContext(IRespondentDataProvider respondentDataProvider)
		{
			this.respondentDataProvider = respondentDataProvider;
		}

		#region Multi-Version

		/// <summary>
		/// Version of the current survey engine.<para />
		/// Note: This property doesn't need to be overriden for V5
		/// </summary>
		public virtual SurveyEngineVersion Version
		{
			get { return SurveyEngineVersion.Legacy; }
		}
		#endregion

		/// <summary>
		/// Static, so all requests in the application share the one instance that Initialize
		/// installs. Current throws until Initialize has been called.
		/// </summary>
		private static SurveyHttpContext current;

		public static void Initialize(SurveyHttpContext context)
		{
			current = context;
		}

		public static SurveyHttpContext Current
		{
			get
			{
				if (current == null)
				{
					throw new InvalidOperationException("SurveyHttpContext is not initialized");
				}
				return current;
			}
		}

		public virtual void Redirect(string url, bool terminateSession)
		{
			IProject project = RespondentContext.Current.Project;

			// The respondent is saved before leaving the page. In preview mode the respondent
			// session is also closed.
			if (project != null && RespondentContext.Current.Session.Respondent != null)
			{
				project.Respondents.UpdateRespondent(RespondentContext.Current.Session);

				if (RespondentContext.Current.ProjectMode == ProjectMode.Preview)
				{
					project.Respondents.CloseRespondentSession(RespondentContext.Current.Session);
				}
			}

			try
			{
				Uri urlResult;
				if (!Uri.TryCreate(url.Trim(), UriKind.RelativeOrAbsolute, out urlResult))
				{
					throw new InvalidUriRedirectionException(url);
				}

				// Carriage returns and line feeds are stripped, so the redirect target cannot put
				// extra lines into the response headers.
				string correctedUrl = urlResult.ToString().Replace("\r", "").Replace("\n", "");

				ExecuteRedirect(correctedUrl, terminateSession);
			}
			finally
			{
				// This sits in finally because Response.Redirect can end the request by throwing.
				// The session is still abandoned when terminateSession is set.
				if (terminateSession)
				{
					this.CurrentHttpContext.Session.Abandon();
				}
			}
		}

		protected virtual void ExecuteRedirect(string url, bool terminateSession)
		{
			this.CurrentHttpContext.Response.Redirect(url);
		}

		public virtual void ExitSurvey(DispositionCode? dispositionCode = null)
		{
			if (dispositionCode != null)
			{
				// The disposition code is formatted into the dc query parameter, which for a named
				// enum value is its name.
				Transfer(string.Format("~/ExitSurvey.aspx?dc={0}", dispositionCode));
			}
			else
			{
				Transfer("~/ExitSurvey.aspx");
			}
		}

		public virtual void Transfer(string _path)
		{
			if (RespondentContext.Current.Project != null)
			{
				RespondentContext.Current.Project.Respondents.UpdateRespondent(RespondentContext.Current.Session);
			}

			// Server.Transfer ends the current page by raising ThreadAbortException. This overload
			// catches it, while the two-argument overload below lets it propagate.
			try
			{
				this.CurrentHttpContext.Server.Transfer(_path);
			}
			catch (ThreadAbortException)
			{
			}
		}

		public virtual void Transfer(string _path, bool _preserveForm)
		{
			if (RespondentContext.Current.Project != null)
			{
				RespondentContext.Current.Project.Respondents.UpdateRespondent(RespondentContext.Current.Session);
			}
			this.CurrentHttpContext.Server.Transfer(_path, _preserveForm);
		}

		/// <summary>
		/// Queues a new displayed page and re-executes the current page so that it renders the
		/// queued page. A block transfer targets the block directly. A question transfer, for
		/// example question id 42, gives QuestionIds [42] and the id of that question's block.
		/// </summary>
		public virtual void Transfer(int sequenceElementId, bool isBlockTransfered, bool preserveForm = true)
		{
			var newPage = new Torrira.SurveyEngine.BLL.SessionManagement.RespondentPage();
			newPage.Matrix = 1;

			if (isBlockTransfered)
			{
				newPage.BlockId = sequenceElementId;
			}
			else
			{
				var question = Current.Project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceQuestion(sequenceElementId);
				newPage.QuestionIds = new System.Collections.Generic.List<int> { sequenceElementId };
				newPage.BlockId = question.GetBlock().Id;
			}

			// Clearing CurrentPage makes the re-executed request pick up the newly added page
			// instead of a cached one.
			RespondentContext.Current.CurrentPage = null;
			RespondentContext.Current.Session.DisplayedPages.AddPage(newPage);

			if (preserveForm)
			{
				Current.Transfer(this.CurrentHttpContext.Request.AppRelativeCurrentExecutionFilePath);
			}
			else
			{
				Current.Transfer(this.CurrentHttpContext.Request.AppRelativeCurrentExecutionFilePath, false);
			}
		}

		public IRespondentDataProvider RespondentDataProvider
		{
			get { return this.respondentDataProvider; }
		}


		/// <summary>
		/// Gets/Sets the Project for the current web request
		/// </summary>
		public IProject Project
		{
			get
			{
				// A project stored for this request in HttpContext.Items takes precedence.
				// Otherwise the respondent context's project is used.
				IProject returnvalue = (IProject)this.CurrentHttpContext.Items[CurrentRequestProjectKey];
				if (returnvalue == null)
				{
					returnvalue = RespondentContext.Current.Project;
				}
				return returnvalue;
			}
			set
			{
				this.CurrentHttpContext.Items[CurrentRequestProjectKey] = value;
			}
		}

		private HttpContextBase httpContext;
		public virtual HttpContextBase CurrentHttpContext
		{
			get
			{
				// A statically assigned context is only allowed when there is no live HttpContext.
				// Mixing the two throws. With neither, the getter returns null.
				if (httpContext != null)
				{
					if (HttpContext.Current != null)
					{
						throw new Exception("Context is statically assigned during live session");
					}
					return httpContext;
				}

				return HttpContext.Current == null ? null : new HttpContextWrapper(HttpContext.Current);
			}
			set
			{
				httpContext = value;
			}
		}

		public void Clear()
		{
			this.respondentDataProvider.Clear();
		}

		public virtual void SAMLAuthenticate()
		{
			this.CurrentHttpContext.Response.Redirect("~/Saml2/SignIn", true);
		}

		#region Multi-Version Methods

		public void SwitchVersion(SurveyEngineVersion version)
		{
			try
			{
				// SurveyEngineVersion.New goes to the S2 URL, and any other version goes to the A4
				// engine URL. The original query string is carried over unchanged.
				var surveyEngineUrl = version == SurveyEngineVersion.New ? SitesInfo.Current.S2Url : SitesInfo.Current.A4SurveyEngineUrl;
				var queryString = this.CurrentHttpContext.Request.QueryString.ToString();
				this.CurrentHttpContext.Response.Redirect(surveyEngineUrl + "?" + queryString);
			}
			finally
			{
				// Immediately End the session to maintain session consistency
				if (this.CurrentHttpContext.Session != null)
				{
					this.CurrentHttpContext.Session.Abandon();
				}
			}
		}
		#endregion
	}
}
