/*
 * Survey settings built from a SurveySettingsDTO plus client id, version and mode. Name,
 * description and status are copied once at construction. Language is the questionnaire's default
 * for this survey and version, looked up through DataContext.Current with the current culture
 * name. Id and the explicit ISurveyProjectSettings members forward to the base class's SurveyId,
 * ClientId, SurveyAccessMode and QuotaMetOrCloseRedirectUrl.
 */
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Settings;
using Evsano.API.Survey;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using static Evsano.Data.DataContext;
using System;
using System.Globalization;

namespace Torrira.SurveyEngine.DAL
{
    public class SurveyProjectSettings : ProjectSettings, ISurveyProjectSettings
    {
        public SurveyProjectSettings(SurveySettingsDTO survey, int clientId, int version, ProjectMode projectMode)
            : base(clientId, survey.Id, survey)
        {
            Mode = projectMode;
            Version = version;
            Name = survey.Name;
            Description = survey.Description;
            // DataContext.Current must already hold the questionnaire for this survey id and
            // version when the object is constructed.
            Language = DataContext.Current.Questionnaire[survey.Id, version].GetDefaultLanguage(CultureInfo.CurrentCulture.Name);
            State = survey.Status;
        }

        public int Id
        {
            get { return base.SurveyId; }
        }

        public ProjectMode Mode { get; private set; }

        public int Version { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        /// <summary>
        /// Virtual and settable, so it can be changed or overridden after the constructor picks the
        /// questionnaire default.
        /// </summary>
        public virtual string Language { get; set; }

        public SurveyStatus State { get; set; }

        public bool DisableBackwardBranching
        {
            get; set;
        }

        int ISurveyProjectSettings.ClientId
        {
            get { return base.ClientId; }
        }

        SurveyAccessModes ISurveyProjectSettings.SurveyAccessMode
        {
            get { return base.SurveyAccessMode; }
            set { base.SurveyAccessMode = value; }
        }

        string ISurveyProjectSettings.QuotaMetOrCloseRedirectUrl
        {
            get { return base.QuotaMetOrCloseRedirectUrl; }
        }
    }
}
