/*
 * Sets the page thread's culture from the respondent's language before page culture
 * initialization. The language is resolved once per page instance and cached in a field. It is
 * looked for first on an existing respondent, then in the language carried by the request, then in
 * the first parseable browser language if its two-letter code is supported, and finally defaults
 * to "en".
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Web.UI;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using Evsano.API.Exceptions.SurveyEngine;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.SurveyEngine.Web {
	/// <summary>
	/// Page that sets its culture from the respondent language.
	/// </summary>
	public class LocalizablePage : Page {
		public const String DEFAULT_SURVEY_LANGUAGE = "en";

		private String RespondentLanguage;

		public SurveyEngineRequest SERequest { get; private set; }

		/// <summary>
		/// Page constructor.
		/// </summary>
		public LocalizablePage() {
			SERequest = new SurveyEngineRequest();

			this.RespondentLanguage = null;
		}

		/// <summary>
		/// A failure creating the culture is swallowed, so an unknown language code leaves the
		/// thread culture unchanged instead of failing the request.
		/// </summary>
		protected override void InitializeCulture() {
			try {
				String preferredUserLanguage = GetUserLanguage();

				Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(preferredUserLanguage);
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(preferredUserLanguage);
			} catch {

			}
			base.InitializeCulture();
		}

		protected String GetUserLanguage() {
			if (String.IsNullOrEmpty(this.RespondentLanguage)) {
				try {
					if (RespondentContext.Current.Session != null) {
						IRespondent respondent = RespondentContext.Current.Session.Respondent;
						if (respondent != null && respondent.Id > 0 && !String.IsNullOrEmpty(respondent.Language)) {
							this.RespondentLanguage = respondent.Language;
						}
					}

					if (String.IsNullOrEmpty(this.RespondentLanguage)) {
						if (!String.IsNullOrEmpty(SERequest.Language)) {
							this.RespondentLanguage = SERequest.Language;
						} else if (SERequest.UserLanguages != null && SERequest.UserLanguages.Length > 0) {
							CultureInfo culture = null;

							foreach (String language in SERequest.UserLanguages) {
								try {
									// An entry such as "fr-CA;q=0.8" is cut at the semicolon,
									// giving "fr-CA"; the loop stops at the first entry that
									// resolves to a culture.
									culture = CultureInfo.GetCultureInfo(language.Split(';').First());
								} catch (CultureNotFoundException) {
									// Unknown culture
								}

								if (culture != null) {
									break;
								}
							}

							var supportedLanguages = Evsano.Data.DataContext.System.GetSupportedLanguageCodes();
							// Only the two-letter code is kept, so "fr-CA" becomes "fr", and it is
							// used only when the supported list contains it, compared
							// case-insensitively.
							if (culture != null && supportedLanguages != null && supportedLanguages.Any(code => code.Equals(culture.TwoLetterISOLanguageName, StringComparison.InvariantCultureIgnoreCase))) {
								this.RespondentLanguage = culture.TwoLetterISOLanguageName;
							}
						}
					}
				} catch (RespondentNotFoundException) { /* Respondent has been deleted */ } catch (Exception e) {
					Logger.Error(e);
				}

				if (String.IsNullOrEmpty(this.RespondentLanguage)) {
					this.RespondentLanguage = DEFAULT_SURVEY_LANGUAGE;
				}
			}

			return this.RespondentLanguage;
		}
	}
}
