/*
 * Ends a survey when the page loads: the exit handler yields a Termination, which either redirects
 * to its URL or closes the respondent session (in normal project mode only) and lets the subclass
 * render its content. The ASP.NET session is abandoned in a finally block, so it ends even when
 * the exit or the redirect throws.
 */
using System;
using System.Web;
using Evsano.API.Enums;
using Evsano.API.Settings;
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.Web.Handlers;

namespace Torrira.SurveyEngine.Web {

	public abstract class ExitSurveyPage : LocalizablePage {
		public abstract void RenderPageContent(Termination termination);

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			try {
				Termination termination = ExitSurveyHandler.Exit(this.SERequest, GetUserLanguage());

				TerminateSurvey(termination);
			} finally {
				Session.Abandon();
			}
		}

		private void TerminateSurvey(Termination termination) {
			if (termination != null) {
				// Go to url page defined in termination
				if (termination.Action == TerminationActions.RedirectToUrl) {
					// Any exception from building the URI or redirecting falls back to rendering
					// the termination content.
					try {
						SurveyHttpContext.Current.Redirect(HttpUtility.HtmlDecode(new UriBuilder(termination.Value).ToString()), true);
					} catch {
						// Termination is not an url
						CloseRespondentSessionAndRenderPageContent(termination);
					}
				} else {
					CloseRespondentSessionAndRenderPageContent(termination);
				}
			}
		}

		private void CloseRespondentSessionAndRenderPageContent(Termination termination) {
			// In Preview and Design no respondent is created
			if (RespondentContext.Current.ProjectMode == ProjectMode.Normal) {
				RespondentContext.Current.Project.Respondents.CloseRespondentSession(RespondentContext.Current.Session);
			}
			RenderPageContent(termination);
		}
	}
}
