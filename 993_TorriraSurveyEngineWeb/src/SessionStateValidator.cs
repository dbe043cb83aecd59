using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.Diagnostic;

namespace Torrira.SurveyEngine.Web
{
	/// <summary>
	/// Decides per request whether the respondent session still belongs to the survey the page asks
	/// for. Results are cached, so each check runs at most once per instance.
	/// </summary>
	public class SessionStateValidator
	{
		#region Properties/Fields
		private bool? isNewProject;

		private bool? isNewSession;

		private SurveyPage surveyPage;

        private RespondentContext currentContext;
		#endregion

		public SessionStateValidator(SurveyPage surveyPage)
		{
			this.surveyPage = surveyPage;
            currentContext = RespondentContext.Current;
		}

		#region Properties

		/// <summary>
		/// Gets a value indicating whether this instance is new project
		/// </summary>
		public bool IsNewProject
		{
			get
			{
				if (!isNewProject.HasValue)
				{
                    // A mismatch on client, survey, mode, view state or creation identifier counts
                    // as a new project.
                    isNewProject = !ValidateProjectRequested();
				}
				return isNewProject.Value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is new session
		/// </summary>
		public bool IsNewSession
		{
			get
			{
				if (!isNewSession.HasValue)
				{
					// A new project always implies a new session, and the session checks are then
					// skipped.
					isNewSession = IsNewProject || !ValidateSessionState();
				}
				return isNewSession.Value;
			}
		}

		/// <summary>
		/// True if the PM generated View State has the correst survey id
		/// </summary>
		public bool IsViewStateValid
		{
			get
			{
				// Reads the context at call time instead of the instance captured in the
				// constructor, and it throws if the page has no session information.
				return surveyPage.CurrentRespondentSessionInformation.SurveyId == RespondentContext.Current.Project.Settings.Id;
			}
		}
		#endregion

		#region Methods

		private bool ValidateProjectRequested()
		{
			Logger.Trace(default(int?), "ValidateProjectRequested", "Enter. SessionID: " + surveyPage.Session?.SessionID);
			if (ValidateProjectIdentifier())
			{
				if (ValidateProjectViewState())
				{
					if (ValidateSessionUniqueIdentifier())
					{
						return true;
					}
                    else
					{
						Logger.Warning(default(int?), "ValidateProjectRequested", $"ValidateSessionUniqueIdentifier() returned false. SessionID: " + surveyPage.Session?.SessionID);
					}
				}
				else
				{
					Logger.Warning(default(int?), "ValidateProjectRequested", $"ValidateProjectViewState() returned false. SessionID: " + surveyPage.Session?.SessionID);
				}
			}
			else
			{
				Logger.Warning(default(int?), "ValidateProjectRequested", $"ValidateProjectIdentifier() returned false. SessionID: " + surveyPage.Session?.SessionID);
			}
			return false;
		}

		private bool ValidateSessionState()
		{
			// The checks short-circuit in this order. Only the failing custom access check
			// invalidates the cookie, so checks placed before it return false without clearing it.
			return ValidateNoCookieURL() && ValidateSessionRespondentId() && ValidateRespondentPIN() && ValidateSAMLAccess() && ValidateCustomAccess();
		}

		/// <summary>
		/// Validates the project identifier.
		/// </summary>
		private bool ValidateProjectIdentifier()
        {
            // Falls back to the request-level project when the respondent context has none yet.
            IProject currentProject = currentContext.Project ?? SurveyHttpContext.Current.Project;

			// A client id of 0 on the session means no client is bound, so the session is never
			// accepted.
			if (currentContext.Session.ClientId != 0)
			{
				// A value of 0 on the page means it did not ask for a client or survey, so that
				// comparison is skipped.
				if (surveyPage.ClientId == 0 || currentContext.Session.ClientId == surveyPage.ClientId)
				{
					if (surveyPage.SurveyId == 0 || currentProject.Settings.Id == surveyPage.SurveyId)
					{
						return currentProject.Settings.Mode == surveyPage.PageSurveyMode;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Validate the project in view state
		/// </summary>
		private bool ValidateProjectViewState()
		{
            // No session information on the page is accepted. When present, it must be non-empty
            // and name the same survey as the session, and that survey id must be above 0.
            return surveyPage.CurrentRespondentSessionInformation == null ||
				(!surveyPage.CurrentRespondentSessionInformation.IsEmpty && currentContext.Session.SurveyId > 0 &&
                currentContext.Session.SurveyId == surveyPage.CurrentRespondentSessionInformation.SurveyId);
		}

		/// <summary>
		/// Validate the session creation unique identifier
		/// </summary>
		private bool ValidateSessionUniqueIdentifier()
		{
			// An absent identifier in the request is accepted. A different one means the request
			// belongs to another session, so the cookie is revoked.
			if (string.IsNullOrEmpty(surveyPage.SERequest.SessionCreationUniqueIdentifier) ||
                surveyPage.SERequest.SessionCreationUniqueIdentifier == currentContext.Session.SessionCreationUniqueIdentifier)
			{
				return true;
			}
            else
			{
				if (surveyPage.CookieManager.Exists)
				{
					surveyPage.CookieManager.Invalidate();
				}
				return false;
			}
		}

		private bool ValidateNoCookieURL()
		{
            // The no-cookie option only rejects sessions outside run mode when the request names a
            // survey. Without a loaded project it always fails.
            return
                currentContext.Project != null &&
                (currentContext.ProjectMode == Evsano.API.Enums.ProjectMode.Run ||
                currentContext.Project.Settings.AllowSaveNContinue != Evsano.API.Settings.AllowSaveNContinueOptions.NoCookie ||
                surveyPage.SERequest.SurveyId == 0);
		}

		/// <summary>
		/// Validate the respondent Id
		/// </summary>
		private bool ValidateSessionRespondentId()
		{
            // The session must hold a respondent. The request id is only compared when it is
            // non-zero.
            return currentContext.Session.RespondentId > 0 &&
                (surveyPage.SERequest.RespondentId == 0 || currentContext.Session.RespondentId == surveyPage.SERequest.RespondentId);
		}

		/// <summary>
		/// Validate the respondent PIN
		/// </summary>
		private bool ValidateRespondentPIN()
		{
			// The respondent is dereferenced only once the respondent id is positive.
			return string.IsNullOrEmpty(surveyPage.SERequest.RespondentPin) ||
                (currentContext.Session.RespondentId > 0 && currentContext.Session.Respondent.Pin == surveyPage.SERequest.RespondentPin);
		}

		/// <summary>
		/// Validate the SAML mode.
		/// </summary>
		/// <returns>True if the survey is not in SAML mode or in SAML mode and the user is authenticated.</returns>
		private bool ValidateSAMLAccess()
		{
			return currentContext.Project != null && (currentContext.Project.Settings.SurveyAccessMode != Evsano.API.Settings.SurveyAccessModes.SAML ||
				System.Web.HttpContext.Current.User.Identity.IsAuthenticated);
		}

		/// <summary>
		/// Validate the Custom mode.
		/// </summary>
		/// <returns>True if the survey is not in custom mode or in Custom mode and the user is authenticated.</returns>
		private bool ValidateCustomAccess()
		{
			if (currentContext.Project != null)
			{
				if (currentContext.Project.Settings.SurveyAccessMode != Evsano.API.Settings.SurveyAccessModes.Custom ||
					Evsano.Framework.Configuration.ConfigManager.CustomAccessModeConfig.CustomAccess.ValidateRespondentSession())
				{
					return true;
				}
			}

			if (surveyPage.CookieManager.Exists)
			{
				surveyPage.CookieManager.Invalidate();
			}
			return false;
		}
		#endregion
	}
}
