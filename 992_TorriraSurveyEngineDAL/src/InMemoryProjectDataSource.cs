/*
 * Provides project information without a database. Project states live in a dictionary filled by
 * SetProjectState and read by GetProjectState, which reports Active for any id never set. The
 * settings object is an InMemorySurveyProjectSettings holding only the client id, survey id,
 * version and mode given to the constructor or SetProjectSetting, with every other setting left at
 * its default. The methods that would change online counts or the completed flag throw
 * NotSupportedException.
 */
using Evsano.API;
using Evsano.API.Client.DTO;
using Evsano.API.Enums;
using Evsano.API.Settings;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Evsano.Model.ClientDatabase;
using System;
using System.Collections.Generic;

namespace Torrira.SurveyEngine.DAL
{
    public class InMemoryProjectDataSource : IProjectInfoSource
    {
        private Dictionary<int, SurveyStatus> projectStates = new Dictionary<int, SurveyStatus>();
        private Dictionary<int, DataInfo> moduleDataInfo = new Dictionary<int, DataInfo>();
        private Dictionary<int, int> projectIdsDatabaseIds = new Dictionary<int, int>();
        ISurveyProjectSettings projectSettings;
        public InMemoryProjectDataSource(int clientId, int surveyId, int _version, ProjectMode _projectMode)
        {
            projectSettings = new InMemorySurveyProjectSettings(clientId, surveyId, _version, _projectMode);
        }
        /// <summary>
        /// Adds the state or overwrites an existing one, so calling it twice for the same id keeps
        /// the latest value.
        /// </summary>
        public void SetProjectState(int _projectId, SurveyStatus _state)
        {
            if (!projectStates.ContainsKey(_projectId))
            {
                projectStates.Add(_projectId, _state);
            }
            else
            {
                projectStates[_projectId] = _state;
            }
        }
        /// <summary>
        /// An unknown id gives Active rather than an error, e.g. GetProjectState(7) returns Active
        /// until SetProjectState is called for 7.
        /// </summary>
        public SurveyStatus GetProjectState(int _projectId)
        {
            if (projectStates.ContainsKey(_projectId))
            {
                return projectStates[_projectId];
            }
            return SurveyStatus.Active;
        }
        /// <summary>
        /// projectId is not used; every call returns a new fixed survey record with id 1 and status
        /// Active.
        /// </summary>
        public Survey GetSurveyInfo(int projectId)
        {
            return new Survey() { Name = "DefaultModuleInfo", Id = 1, Status = (int)SurveyStatus.Active };
        }
        public ISurveyProjectSettings GetProjectSettings()
        {
            return projectSettings;
        }
        /// <summary>
        /// Replaces the whole settings object, so properties set on the previous instance are lost.
        /// </summary>
        public void SetProjectSetting(int clientId, int surveyId, int version, ProjectMode projectMode)
        {
            projectSettings = new InMemorySurveyProjectSettings(clientId, surveyId, version, projectMode);
        }
        public void UpdateProjectOnlineConnections(int _onlineConnectionsCount)
        {
            throw new NotSupportedException();
        }
        public void DecrementProjectOnlineConnections()
        {
            throw new NotSupportedException();
        }
        public bool UpdateProjectCompletedFlag()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Returns a new empty dictionary on each call, so entries a caller adds are not kept.
        /// </summary>
        public Dictionary<string, string> GetCustomProperties()
        {
            return new Dictionary<string, string>();
        }
        public IEnumerable<SurveyProviderDTO> GetSurveyProviders()
        {
            return new List<SurveyProviderDTO>();
        }
    }
    /// <summary>
    /// Only the four constructor values are set; every other property starts at its type's default,
    /// so AllowLowerCaseInOpenEnds is false and BaseRespondentDataManager would upper-case open
    /// ends, and the language-based text lookups return empty strings for any language.
    /// </summary>
    class InMemorySurveyProjectSettings : ISurveyProjectSettings
    {
        public InMemorySurveyProjectSettings(int clientId, int surveyId, int _version, ProjectMode _projectMode)
        {
            ClientId = clientId;
            Id = surveyId;
            Version = _version;
            Mode = _projectMode;
        }
        public int ClientId { get; set; }
        public int Id { get; set; }
        public int Version { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public ProjectMode Mode { get; set; }
        public bool AllowLowerCaseInOpenEnds { get; set; }
        public string Language { get; set; }
        public string TerminationUrl { get; set; }
        public string GetTerminationMessage(string language)
        {
            return "";
        }
        public SurveyAccessModes SurveyAccessMode { get; set; }
        public string QuotaMetOrCloseRedirectUrl { get; set; }
        public TerminationActions TerminationAction { get; set; }
        public QuotaMetOrCloseActions QuotaMetOrCloseAction { get; set; }
        public DateTime? SurveyStartDate { get; set; }
        public DateTime? SurveyEndDate { get; set; }
        public string SurveyPassword { get; set; }
        public int MaxActiveSessions { get; set; }
        public string SurveyLoginPageUrl { get; set; }
        public int SessionTimeout { get; set; }
        public bool AutomaticDataCleaning { get; set; }
        public AllowSaveNContinueOptions AllowSaveNContinue { get; set; }
        public bool AllowBackwardJumps { get; set; }
        public string AutoGeneratePinMask { get; set; }
        public bool InputRequired { get; set; }
        public string GetSurveyTitle(string language)
        {
            return "";
        }
        public bool PreventSurveyIndexing { get; set; }
        public bool DisableBackwardBranching { get; set; }
        public bool IsCompleted { get; set; }
        public int ResumeQuestionCompletedId { get; set; }
        public int ResumeQuestionNotCompletedId { get; set; }
        public string InactiveSurveyUrl { get; set; }
        public string GetInactiveSurveyMessage(string language)
        {
            return "";
        }
        public TerminationActions InactiveSurveyAction { get; set; }
        public string SurveyReaccessUrl { get; set; }
        public string GetSurveyReaccessMessage(string language)
        {
            return "";
        }
        public SurveyReaccessActions SurveyReaccessAction { get; set; }
        public bool IsCAPI { get; set; }
    }
}
