/*
 * Carries a survey's settings: identity and status, the actions for termination, quota or close,
 * inactivity and reaccess, and the access, scheduling and session options. Each action property
 * sits beside a Url string of the same prefix. The only logic is in the constructor, which creates
 * an empty per-language label dictionary. That dictionary has a private setter, so callers fill it
 * in place rather than replace it.
 */
using System.Collections.Generic;
using Evsano.API.Enums;
using Evsano.API.Settings;
using Evsano.API.Surveys.Enums;

namespace Evsano.API.Survey
{
	public class SurveySettingsDTO
	{
		public SurveySettingsDTO()
		{
			// Created here so the property is never null after construction; the outer key is a
			// language string, and the inner map goes from setting key to label text.
			SettingLabelsPerLanguage = new Dictionary<string, Dictionary<SurveySettingKey, string>>();
		}

		#region Main
		public int Id { get; set; }
	    public string Name { get; set; }
	    public string Description { get; set; }

	    public SurveyStatus Status { get; set; }
	    public bool InputRequired { get; set; }
	    public bool AllowBackwardJumps { get; set; }

	    public TerminationActions TerminationAction { get; set; }
	    public string TerminationUrl { get; set; }

	    public QuotaMetOrCloseActions QuotaMetOrCloseAction { get; set; }
	    public string QuotaMetOrCloseUrl { get; set; }

	    /// <summary>
	    /// Uses the same TerminationActions enum as TerminationAction.
	    /// </summary>
	    public TerminationActions InactiveSurveyAction { get; set; }
	    public string InactiveSurveyUrl { get; set; }

	    public SurveyReaccessActions SurveyReaccessAction { get; set; }
	    public string SurveyReaccessUrl { get; set; }
		#endregion Main

		#region Access and view
	    public SurveyAccessModes SurveyAccessMode { get; set; }
        public string SurveyPassword { get; set; }
        public string SurveyLoginPageUrl { get; set; }
        public bool PreventSurveyIndexing { get; set; }

        /// <summary>
        /// Nullable, so null stands apart from any actual date.
        /// </summary>
        public System.DateTime? StartDate { get; set; }
        public System.DateTime? EndDate { get; set; }

        /// <summary>
        /// Nullable, so an unset value stands apart from any number, zero included.
        /// </summary>
        public int? SessionTimeout { get; set; }
        public int? MaxActiveSessions { get; set; }

        public AllowSaveNContinueOptions AllowSaveNContinue { get; set; }

        public bool AutomaticDataCleaning { get; set; }
        public bool AllowLowerCaseInOpenEnds { get; set; }

        public string AutoGeneratePinMask { get; set; }

		public bool IsCompleted { get; set; }

	    public string CustomSurveyIdentifier { get; set; }
        public string CustomDomain { get; set; }

        public bool IsCAPI { get; set; }

        public bool EnableLegacyBrowserWarning { get; set; }

		public Dictionary<string, Dictionary<SurveySettingKey, string>> SettingLabelsPerLanguage { get; private set; }
		#endregion Access and view
	}
}
