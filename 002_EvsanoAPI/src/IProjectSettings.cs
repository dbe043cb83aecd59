/*
 * Exposes a project's survey run configuration: actions on termination, quota, inactivity and
 * re-access, start and end dates, access mode and password, session limits, save-and-continue and
 * input rules, and a title per language.
 */
using Evsano.API.Settings;
using System;

namespace Evsano.API
{
    public interface IProjectSettings
    {
        TerminationActions TerminationAction { get; }
        QuotaMetOrCloseActions QuotaMetOrCloseAction { get; }
        TerminationActions InactiveSurveyAction { get; }
        SurveyReaccessActions SurveyReaccessAction { get; }
        /// <summary>
        /// Both dates are nullable, so either bound may be absent.
        /// </summary>
        DateTime? SurveyStartDate { get; }
        DateTime? SurveyEndDate { get; }
        string SurveyPassword { get; }
        SurveyAccessModes SurveyAccessMode { get; }
        int MaxActiveSessions { get; }
        string SurveyLoginPageUrl { get; }
        int SessionTimeout { get; }
        /// <summary>
        /// One of five settable members, with AllowBackwardJumps, AllowLowerCaseInOpenEnds,
        /// IsCompleted and IsCAPI; all the others are read-only.
        /// </summary>
        bool AutomaticDataCleaning { get; set; }
        AllowSaveNContinueOptions AllowSaveNContinue { get; }
        bool AllowBackwardJumps { get; set; }
        bool AllowLowerCaseInOpenEnds { get; set; }
        string AutoGeneratePinMask { get; }
        bool InputRequired { get; }
        string GetSurveyTitle(string language);
        bool PreventSurveyIndexing { get; }
        bool IsCompleted { get; set; }
        bool IsCAPI { get; set; }
    }
}
