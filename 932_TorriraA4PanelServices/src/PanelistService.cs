using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.Data.Facades.Panel;
using Evsano.Data.Facades.Security;
using Evsano.Data.Facades.Survey;
using Evsano.Framework.Configuration;
using Evsano.Framework.Security;
using Evsano.Framework.Utilities;
using Evsano.Model.Panel;
using Evsano.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Torrira.A4Panel.Core.Interfaces;
using Evsano.Data.Facades.Licensing;
using Torrira.Diagnostic;
using System.Collections.Concurrent;

namespace Torrira.A4Panel.Services
{
    /// <summary>
    /// Process all logic related to manage panelists.
    /// </summary>
    public class PanelistService : IPanelistService
    {
        private IPanelistRepository panelistRepository;
        private ISecurityFacade securityFacade;
        private TaskFacade taskFacade;
        private ILicenseFacade licenseFacade;

        public PanelistService(
            IPanelistRepository panelistRepository,
            ISecurityFacade securityFacade,
            ILicenseFacade licenseFacade,
            TaskFacade taskFacade)
        {
            this.panelistRepository = panelistRepository;
            this.securityFacade = securityFacade;
            this.licenseFacade = licenseFacade;
            this.taskFacade = taskFacade;
        }

        /// <summary>
        /// Find the panelists matching the filter definition.
        /// </summary>
        /// <param name="panelId">Panel identifier.</param>
        /// <param name="filterDefinition">Filter definition.</param>
        /// <param name="pageStart">Result index to start returning results.</param>
        /// <param name="pageLength">Number of results to return.</param>
        /// <returns>The paginated list of found panelists matching filter.</returns>
        public IEnumerable<PanelistDTO> FindPanelists(
            int panelId, 
            PanelistFilterDefinition filterDefinition, 
            bool includeAttributes,
            int pageStart, 
            int pageLength)
        {
            //// Sanitize filter attributes before find
            return panelistRepository.FindPanelists(panelId, InputSanitizer.SanitizeFilterDefinition(filterDefinition), includeAttributes, pageStart, pageLength);
        }

        /// <summary>
        /// Obtains a panelist instance.
        /// </summary>
        /// <param name="panelistId">Panelist unique identifier.</param>
        /// <param name="includesDetails">Indicate if related entities to panelist are included.</param>
        /// <param name="raiseException">Identify when exception should be raised.</param>
        /// <returns>The requested panelist instance or Exception if <i>raiseException</i> is true and panelist isn't found.</returns>
        /// <exception cref="ItemNotFoundException">Occurs when panelist doesn't exist and <i>raiseException</i> is true.</exception>
        public PanelistDTO GetPanelist(int panelistId, bool includesDetails = true, bool raiseException = true)
        {
            var panelist = panelistRepository.GetPanelist(panelistId, includesDetails);
            // When raiseException is false, the caller gets null for a missing panelist and must
            // check for it.
            if (panelist == null && raiseException)
                throw new ItemNotFoundException(panelistId, "Panelist");
            return panelist;
        }

        public PanelistDTO GetPanelist(int panelId, string username, bool includesDetails = true)
        {
            return panelistRepository.GetPanelist(panelId, username, includesDetails);
        }

        public PanelistDTO GetCommitedPanelist(int panelId, string username, bool includesDetails = true)
        {
            return panelistRepository.GetCommitedPanelist(panelId, username, includesDetails);
        }

        /// <summary>
        /// Create the panelist.
        /// </summary>
        /// <param name="panelId">Panel id.</param>
        /// <param name="isActive">Indicates if the panelist has the <i>Active</i> status assigned, otherwise the panelist is set to <i>Inactive</i> status.</param>
        /// <param name="firstName">Panelist first name.</param>
        /// <param name="lastName">Panelist last name.</param>
        /// <param name="userName">Panelist user name.</param>
        /// <param name="password">Panelist password.</param>
        /// <param name="passwordConfirmation">Panelist password confirmation.</param>
        /// <param name="email">Panelist email address.</param>
        /// <param name="phone">Panelist phone number.</param>
        /// <param name="gender">Panelist gender.</param>
        /// <param name="dateOfBirth">Panelist date of birth.</param>
        /// <param name="language">Panelist preferred language.</param>
        /// <param name="timeZone">Panelist timezone.</param>
        /// <param name="validateEmail">Indicates if it the email verification is required.</param>
        /// <param name="groups">Panelist associated groups.</param>
        /// <param name="newAttributeValues">Panelist attribute values.</param>
        /// <param name="userId">User identifier who created the panelist.</param>
        /// <returns>Panelist instance.</returns>
        public PanelistDTO CreatePanelist(
            int panelId,
            bool isActive,
            string firstName,
            string lastName,
            string userName,
            string password,
            string passwordConfirmation,
            string email,
            string phone,
            string gender,
            DateTime? dateOfBirth,
            string language,
            string timeZone,
            bool validateEmail,
            List<int> groups,
            Dictionary<int, string> newAttributeValues,
            int userId)
        {
            //Check if adding a panelist will exceed panelist license limit or not
            licenseFacade.Assert(LicenseCounterType.MaxPanelSize, 1, panelId);
            //Validate the username
            panelistRepository.ValidatePanelistName(panelId, 0, userName);
            //validate password and passwordconfirm 
            if (!string.IsNullOrEmpty(passwordConfirmation))
                panelistRepository.ValidatePanelistPasswordMatch(password, passwordConfirmation);
            //set the status to active or inactive based on the isActive flag
            PanelistStatus status = isActive ? PanelistStatus.Active : PanelistStatus.Inactive;
            // The activation code stays null unless email confirmation is requested.
            string activationCode = null;
            // when "validate email" option is check, set panelist status to WaitingConfirmation 
            // and generate activation code
            if (validateEmail)
            {
                // When email confirmation is on, it overrides isActive; the panelist waits for
                // confirmation whatever flag was passed.
                status = PanelistStatus.EmailActivationRequired;
                // The activation code is ten characters long; the second argument is passed as
                // false.
                activationCode = Helper.GenerateRandomKey(10, false);
            }

            //instantiate the panelist object
            var panelist = new PanelistDTO
            {
                FirstName = firstName ?? string.Empty,
                LastName = lastName ?? string.Empty,
                UserName = userName ?? string.Empty,
                Password = password,
                Email = email ?? string.Empty,
                Phone = phone ?? string.Empty,
                Gender = TransformStringGenderToEnumValue(gender),
                DateOfBirth = dateOfBirth,
                Language = language,
                TimeZone = timeZone,
                PanelId = panelId,
                Status = status,
                ActivationCode = activationCode
            };

            //validate panelist for required fields in Panel Settings
            ValidatePanelistFields(panelId, panelist, false);

            // Save panelist to database
            panelistRepository.CreatePanelist(panelId, panelist, newAttributeValues, groups);

            return panelist;
        }

        /// <summary>
        /// Update the panelist.
        /// </summary>
        /// <param name="panelId">Panel id.</param>
        /// <param name="panelistId">Panelist id.</param>
        /// <param name="isActive">Indicate if the panelist has 'Active' property enabled.</param>
        /// <param name="firstName">Panelist first name.</param>
        /// <param name="lastName">Panelist last name.</param>
        /// <param name="userName">Panelist user name.</param>
        /// <param name="password">Panelist password.</param>
        /// <param name="email">Panelist email address.</param>
        /// <param name="phone">Panelist phone number.</param>
        /// <param name="gender">Panelist gender.</param>
        /// <param name="dateOfBirth">Panelist date of birth</param>
        /// <param name="language">Panelist preferred language.</param>
        /// <param name="timeZone">Panelist timezone.</param>
        /// <param name="groups">Panelist associated groups.</param>
        /// <param name="newAttributeValues">Panelist attribute values.</param>
        /// <param name="userId">User id trying to update the panelist.</param>
        /// <returns>Panelist instance.</returns>
        public PanelistDTO UpdatePanelist(
            int panelId,
            int panelistId,
            bool isActive,
            string firstName,
            string lastName,
            string userName,
            string password,
            string email,
            string phone,
            string gender,
            DateTime? dateOfBirth,
            string language,
            string timeZone,
            List<int> groups,
            Dictionary<int, string> newAttributeValues,
            int userId)
        {
            //Check if user can read user infomation 
            bool seeUserInformation = securityFacade.CanReadPII(userId);
            //Validate the username
            panelistRepository.ValidatePanelistName(panelId, panelistId, userName);
            //set the status to active or inactive based on the isActive flag
            PanelistStatus status = isActive ? PanelistStatus.Active : PanelistStatus.Inactive;

            //instantiate the panelist object
            var panelist = new PanelistDTO
            {
                FirstName = firstName ?? string.Empty,
                LastName = lastName ?? string.Empty,
                UserName = userName ?? string.Empty,
                Password = password,
                Email = email ?? string.Empty,
                Phone = phone ?? string.Empty,
                Gender = TransformStringGenderToEnumValue(gender),
                DateOfBirth = dateOfBirth,
                Language = language,
                TimeZone = timeZone,
                PanelId = panelId,
                Status = status
            };
            //update panelist in database

            panelistRepository.UpdatePanelist(panelId, panelistId, panelist, newAttributeValues, groups, seeUserInformation);

            return panelist;
        }

        /// <summary>
        /// Update a panelist with specific attribute. This function use by the webservice.
        /// </summary>
        public virtual PanelistDTO UpdatePanelist(
            int panelistId,
            string firstName,
            string lastName,
            string userName,
            string email,
            string phone, 
            string language,
            string timeZone,
            string gender,
            DateTime? dateOfBirth,
            int userId,
            bool? active)
        {
            // The record is loaded with details so that every field not passed in keeps its stored
            // value when the whole DTO is written back.
            PanelistDTO panelist = panelistRepository.GetPanelist(panelistId, true);

            //Validate the username
            this.panelistRepository.ValidatePanelistName(panelist.PanelId, panelist.Id, userName);

            // In this overload null means "leave unchanged" for names, username and email, but an
            // empty string clears the field.
            if (firstName != null)
            {
                panelist.FirstName = firstName;
            }

            if (lastName != null)
            {
                panelist.LastName = lastName;
            }

            if (userName != null)
            {
                panelist.UserName = userName;
            }

            if (email != null)
            {
                panelist.Email = email;
            }

            if (phone != null)
            {
                panelist.Phone = phone ?? string.Empty;
            }

            // Time zone and language treat empty like null, so they cannot be cleared through this
            // overload.
            if (!string.IsNullOrEmpty(timeZone))
            {
                panelist.TimeZone = timeZone;
            }

            Gender newGender = TransformStringGenderToEnumValue(gender);
            // An unrecognised or missing gender string maps to NotSpecified, so gender can never be
            // reset to NotSpecified here.
            if (newGender!= Gender.NotSpecified)
            {
                panelist.Gender = newGender;
            }

            if (dateOfBirth != null)
            {
                panelist.DateOfBirth = dateOfBirth;
            }

            if (!string.IsNullOrEmpty(language))
            {
                panelist.Language = language;
            }

            if (active != null)
            {
                panelist.Status = !(bool)active ? PanelistStatus.Inactive : PanelistStatus.Active;
            }

            // Validation in update mode only rejects required fields that are explicitly set to an
            // empty string.
            ValidatePanelistFields(panelist.PanelId, panelist, true);
            // Passing null attributes and groups, with PII visibility forced on, so that only the
            // core fields change.
            panelistRepository.UpdatePanelist(panelist.PanelId, panelistId, panelist, null, null, true);
            return panelist;
        }


        /// <summary>
        /// Delete panelists.
        /// </summary>
        /// <param name="panelId">Panel identifier.</param>
        /// <param name="ids">Panelist identifiers list.</param>
        public void DeletePanelists(int panelId, int[] ids)
        {
            panelistRepository.DeletePanelists(panelId, ids);
        }

        /// <summary>
        /// Deactivate panelists
        /// </summary>
        /// <param name="panelId"></param>
        /// <param name="ids"></param>
        public void DeactivatePanelists(int panelId, int[] ids)
        {
            panelistRepository.DeactivatePanelists(panelId, ids);
        }

        /// <summary>
        /// Activate panelists 
        /// </summary>
        /// <param name="panelId"></param>
        /// <param name="ids"></param>
        public void ActivatePanelists(int panelId, int[] ids)
        {
            panelistRepository.ActivatePanelists(panelId, ids);
        }

        /// <summary>
        /// Delete selected panelist by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeletePanelist(int id)
        {
            return panelistRepository.DeletePanelist(id);
        }

        /// <summary>
        /// Delete all user by the specified survey
        /// </summary>
        /// <param name="surveyId"></param>
        public void DeletePanelistRespondents(int surveyId)
        {
            panelistRepository.DeletePanelistRespondents(surveyId);
        }

        public bool DeletePanelistRespondent(int surveyId, int respondentId)
        {
            return panelistRepository.DeletePanelistRespondent(surveyId, respondentId);
        }

        /// <summary>
        /// Updates panelist password.
        /// </summary>
        /// <param name="id">The panelist id.</param>
        /// <param name="password">New password value.</param>
        /// <param name="temporary">Indicate if password is temporary or permanent.</param>
        /// <param name="createVersion">Indicate if a new version needs to be created.</param>
        /// <returns>Updated panelist instance.</returns>
        public PanelistDTO UpdatePanelistPassword(
            int id,
            string password,
            bool temporary,
            bool createVersion)
        {
            PanelistDTO panelist = panelistRepository.UpdatePanelistPassword(id, password, temporary, createVersion);
            // A null result from the repository is treated as "panelist not found".
            if (panelist == null)
                throw new ItemNotFoundException(null, string.Empty);

            return panelist;
        }

        /// <summary>
        /// Computes the panelist hash password.
        /// </summary>
        /// <param name="panelId">Panel identifier.</param>
        /// <param name="username">Panelist username.</param>
        /// <param name="password">Given password.</param>
        /// <returns>Byte hash from given password.</returns>
        public byte[] GetPanelistPasswordHash(int panelId, string username, string password)
        {
            var panelist = GetCommitedPanelist(panelId, username, true);

            // Returns null when the panelist is unknown or has no salt, so callers cannot tell a
            // failed lookup from a wrong password by the result alone.
            if (panelist == null || panelist.Salt == null)
                return null;

            // The hash uses the salt stored with the committed panelist record, so a login attempt
            // hashes with the same salt the password was saved with.
            return SecureHashing.HashPasswordWithSalt(password, panelist.Salt);
        }

        /// <summary>
        /// Return the panelist version
        /// </summary>
        /// <param name="panelistId"></param>
        /// <param name="versionId"></param>
        /// <returns></returns>
        public PanelistVersionDatasDTO GetPanelistVersionDatas(int panelistId, int versionId)
        {
            PanelistVersionDatasDTO panelistVersion = this.panelistRepository.GetPanelistVersion(panelistId, versionId);
            if (panelistVersion == null)
                throw new ItemNotFoundException(versionId, "Panelist Version");
            return panelistVersion;
        }

        public void AnonymizePanelists(int[] panelistId)
        {
            panelistRepository.AnonymizePanelists(panelistId);
        }

        public void AnonymizePanelistsByPanelId(int panelId, int[] panelistIds)
        {
            panelistRepository.AnonymizePanelistsByPanelId(panelId, panelistIds);
        }

        public RewardPanelistsResults GrantRewardToPanelists(
            int panelId,
            int[] panelistIds,
            int points,
            PointsSource source,
            int sourceId,
            PointsOperation operation,
            string message)
        {
            return panelistRepository.GrantRewardToPanelists(panelId, panelistIds, points, source, sourceId, operation, message);
        }

        /// <summary>
        /// Gets the panel id
        /// </summary>
        /// <param name="panelistId"></param>
        /// <returns>panel id of the specified panelist id</returns>
        public int GetPanelId(int panelistId)
        {
            int? panelId = panelistRepository.GetPanelId(panelistId);

            // A null panel id from the repository means the panelist does not exist.
            if (panelId == null)
                throw new ItemNotFoundException(panelistId, "Panelist");

            return (int)panelId;
        }

        public int GetPanelistsCount(int panelId)
        {
            return panelistRepository.GetPanelistsCount(panelId);
        }

        /// <summary>
        /// used by webservice to grant a panelist
        /// </summary>
        /// <param name="panelistId"></param>
        /// <param name="points"></param>
        /// <param name="source"></param>
        /// <param name="sourceId"></param>
        /// <param name="operation"></param>
        /// <param name="message"></param>
        public void GrantPanelistReward(int panelistId, int points, PointsSource source, int sourceId, PointsOperation operation, string message)
        {
            // The lookup is done first so that an unknown id fails with ItemNotFoundException
            // before any points are written.
            PanelistDTO panelist = panelistRepository.GetPanelist(panelistId, true);
            if (panelist == null)
                throw new ItemNotFoundException(panelistId, "Panelist");

            panelistRepository.GivePanelistReward(panelistId, points, source, sourceId, operation, message);
        }


        /// <summary>
        /// actionType is accepted but not passed on; the reward goes through the repository's
        /// panel-wide grant.
        /// </summary>
        public RewardPanelistsResults GivePanelistRewardByPanelId(int panelId, ActionOnPanelist actionType, int points, PointsSource source, int sourceId, PointsOperation operation, string message)
        {
            return this.panelistRepository.GrantPanelistRewardByPanelId(panelId, points, source, sourceId, operation, message);
        }

        /// <summary>
        /// Create the panelist version.
        /// </summary>
        /// <param name="panelistId">Panelist identifier.</param>
        /// <param name="change">Version change which indicates the reason for versioning.</param>
        /// <param name="userId">User identifier.</param>
        public void CreatePanelistVersion(int panelistId, PanelistVersionChange change, int userId)
        {
            panelistRepository.CreatePanelistVersion(panelistId, change, userId);
        }

        public void UpdatePanelistProperty(int panelistId, string propertyName, object value)
        {
            panelistRepository.UpdatePanelistProperty(panelistId, propertyName, value);
        }

        public string GenerateCustomExportFile(int clientId, int customExportId, string filterDef, int sampleId)
        {
            string filter = null;

            // A sampleId of 0 means no sample was chosen, so the filter is built from the JSON
            // definition; otherwise the filter saved for the sample is used and filterDef is
            // ignored.
            if (sampleId == 0)
            {
                // If filterDef is the JSON literal "null", DeserializeObject returns null and the
                // next line throws NullReferenceException.
                var filterDefinition = JsonConvert.DeserializeObject<PanelistFilterDefinition>(filterDef);
                filterDefinition.ClientId = clientId;

                var PFQueryBuiler = new PanelistFilterQueryBuilder(InputSanitizer.SanitizeFilterDefinition(filterDefinition), null);

                //get the stored query with {filter} in it, replace with the filter
                var fileQuery = PFQueryBuiler.BuildQuery(null);

                filter = fileQuery;
            }
            else
            {
                filter = panelistRepository.GetPanelistsFilterForSampleId(sampleId);

            }


            // The stored export query holds a literal "{filter}" token that is replaced by raw SQL
            // text. If the stored query has no token, the filter is silently ignored.
            string query = this.panelistRepository.GetCustomExport(customExportId).Query.Replace("{filter}", filter);

            // A fresh GUID per call keeps concurrent exports from overwriting each other in the
            // shared temp folder.
            string fileName = string.Format("{0}.csv", Guid.NewGuid());

            // A failure while writing the file is logged and swallowed, so the caller still gets a
            // file name even when no file was written.
            try
            {
                // When TempFolder is not configured, the default path is used. The folder and file
                // name are joined with a backslash, so the setting should not end in one.
                string path = string.Format("{0}\\{1}", ConfigManager.ApplicationConfig.GetString("TempFolder", "C:\\Windows\\Temp\\Torrira"), fileName);
                this.panelistRepository.GenerateCustomExportFile(query, path);
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
            return fileName;
        }

        public void AddPanelistSurveyHistory(int panelistId, int respondentId, int surveyId, DispositionCode code)
        {
            this.panelistRepository.AddPanelistSurveyHistory(panelistId, respondentId, surveyId, code);
        }

        public async Task RefreshSamplesAsync(int panelistId, int userId, int clientId)
        {
            var panelId = this.GetPanelId(panelistId);

            var samples = this.panelistRepository.GetDynamicSamples(panelId);

            var tasks = Enumerable.Empty<Task>();
            // The sub-query and task configuration are built in this loop on the calling thread.
            // Only the repository call runs inside Task.Run, so any lookup failure here ends the
            // whole refresh before any task is awaited.
            foreach (var sample in samples)
            {
                string subQuery = GetPanelistFilterSubQuery(sample.PanelistFilterId, clientId);
                var taskConfig = GetLinkSampleToSurveyTaskConfig(sample.LinkedTaskId);

                // One task per dynamic sample, all run in parallel. The repository used inside
                // must cope with concurrent calls for the same panelist.
                tasks = tasks.Append(Task.Run(() =>
                {
                    // Each sample's failure is logged and swallowed, so one bad sample does not
                    // stop the others and WhenAll never faults because of them.
                    try
                    {
                        panelistRepository.ProcessPanelSamplePanelist(clientId, sample.PanelId, panelistId, sample.Id, subQuery, taskConfig.AutoGeneratePIN, taskConfig.PINAttributeSource);
                        return;
                    }
                    catch (Exception exception)
                    {
                        Logger.Error(exception);
                        return;
                    }
                }));

            }
            // Nothing is awaited until every task has been created. If there are no dynamic
            // samples, this completes at once.
            await Task.WhenAll(tasks);

        }

        public async Task UpdatePanelistSampleAssociationAsync(int panelistId, int sampleId, int clientId)
        {
            var panelId = this.GetPanelId(panelistId);

            var sample = this.GetSample(panelId, sampleId);

            string subQuery = GetPanelistFilterSubQuery(sample.PanelistFilterId, clientId);
            var taskConfig = GetLinkSampleToSurveyTaskConfig(sample.LinkedTaskId);

            // Unlike RefreshSamplesAsync, this uses the panel id looked up from the panelist, and
            // exceptions reach the caller.
            await panelistRepository.ProcessPanelSamplePanelistAsync(clientId, panelId, panelistId, sampleId, subQuery, taskConfig.AutoGeneratePIN, taskConfig.PINAttributeSource);

        }

        private PanelSampleDTO GetSample(int panelId, int sampleId)
        {
            var sample = panelistRepository.GetSample(panelId, sampleId);
            if (sample == null)
                throw new ItemNotFoundException(sampleId, "Sample");

            return sample;
        }

        private string GetPanelistFilterSubQuery(int? panelistFilterId, int clientId)
        {
            // A sample with no panelist filter gets an empty definition; the resulting sub-query
            // is then restricted only by ClientId.
            PanelistFilterDefinition filterDefinition = panelistFilterId.HasValue ?
                JsonConvert.DeserializeObject<PanelistFilterDefinition>(panelistRepository.GetPanelFiltersConfiguration(panelistFilterId.Value)) :
                new PanelistFilterDefinition();

            filterDefinition.ClientId = clientId;

            PanelistFilterQueryBuilder filterQueryBuilder = new PanelistFilterQueryBuilder(InputSanitizer.SanitizeFilterDefinition(filterDefinition), null);

            string subQuery = filterQueryBuilder.BuildQuery(null);
            return subQuery;

        }

        private LinkSampleToSurveyTaskConfig GetLinkSampleToSurveyTaskConfig(int? linkedTaskId)
        {
            if(linkedTaskId.HasValue)
            {
                var taskConfig = this.taskFacade.GetLinkSampleToSurveyTaskConfig(linkedTaskId.Value);
                if (taskConfig != null)
                    return taskConfig;
            }
            return new LinkSampleToSurveyTaskConfig { AutoGeneratePIN = true, PINAttributeSource = string.Empty };
        }

        public IEnumerable<PanelistDTO> GetDuplicatePanelists(PanelistDTO panelist)
        {
            return panelistRepository.GetDuplicatePanelists(panelist);
        }

        public bool UpdatePanelistResolution(int panelistId, PanelistResolution resolutionType, int userId)
        {
            return panelistRepository.UpdatePanelistResolution(panelistId, resolutionType);
        }

        public bool UpdatePanelistsResolution(int[] panelistIds, PanelistResolution resolutionType, int userId)
        {
            return panelistRepository.UpdatePanelistsResolution(panelistIds, resolutionType);
        }

        public bool UpdatePanelistsResolution(int importationId, PanelistStatus statusType, PanelistResolution resolutionType, int userId)
        {
            return panelistRepository.UpdatePanelistsResolution(importationId, statusType, resolutionType);
        }

        public bool ResetPanelistsResolution(int importationId)
        {
            return panelistRepository.ResetPanelistsResolution(importationId);
        }

        public IEnumerable<ValueLabelDTO<int>> GetPanelistImportsForDropDown(int panelId)
        {
            return panelistRepository.GetPanelistImportsForDropDown(panelId);
        }

        public IEnumerable<PanelistAttributeDTO> GetPanelistAttributes(int panelistId)
        {
            return panelistRepository.GetPanelistAttributes(panelistId);
        }

        public List<PanelistVersionDTO> GetPanelistVersions(int panelistId)
        {
            return panelistRepository.GetPanelistVersions(panelistId);
        }

        public void DeletePanelistsByPanelId(int panelId)
        {
            panelistRepository.DeletePanelistsByPanelId(panelId);
        }

        public void DeactivatePanelistsByPanelId(int panelId)
        {
            panelistRepository.DeactivatePanelistsByPanelId(panelId);
        }

        public void ActivatePanelistsByPanelId(int panelId)
        {
            panelistRepository.ActivatePanelistsByPanelId(panelId);
        }

        public void AnonymizePanelistsByPanelId(int panelId)
        {
            panelistRepository.AnonymizePanelistsByPanelId(panelId);
        }

        /// <summary>
        /// Gets the selected page of panelists for given client and panel ids
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="panelId"></param>
        /// <param name="dataTableOptions"></param>
        /// <param name="userId"></param>
        /// <param name="attributes"></param>
        /// <param name="filterDefinition"></param>
        /// <returns></returns>
        public DataTableResultDTO GetActivePanelists(int clientId, int panelId, DataTableParamsDTO dataTableOptions, PanelistFilterDefinition filterDefinition, int userId, IDictionary<string, string> attributes)
        {
            //Check if user can read user infomation 
            var seeUserInformation = this.securityFacade.CanReadPII(userId);
            return this.panelistRepository.GetActivePanelists(clientId, panelId, dataTableOptions, InputSanitizer.SanitizeFilterDefinition(filterDefinition), seeUserInformation, attributes);
        }


        public List<int> GetActiveAndInactivePanelistsId(int panelId, PanelistFilterDefinition filterDefinition, string search, IDictionary<string, string> selectedAttributes, int userId)
        {
            //Check if user can read user infomation 
            var seeUserInformation = this.securityFacade.CanReadPII(userId);
            return this.panelistRepository.GetActiveAndInactivePanelistsId(panelId, InputSanitizer.SanitizeFilterDefinition(filterDefinition), search, selectedAttributes, seeUserInformation);
        }

        public IEnumerable<PanelistDTO> GetNotConfirmedPanelistsId(int panelId, List<int> panelistIds)
        {
            return panelistRepository.GetNotConfirmedPanelistsId(panelId, panelistIds);
        }

        /// <summary>
        /// Validates panelist for required fields on the panel settings
        /// </summary>
        /// <param name="panelId"></param>
        /// <param name="panelist"></param>
        private void ValidatePanelistFields(int panelId, PanelistDTO panelist, bool validateForUpdate)
        {
            //get panel required settings
            int requiredFieldSettings = panelistRepository.GetPanelRequiredFields(panelId);
            //setup list to record any missed field
            List<string> missingFields = new List<string>();

            ValidateRequiredField(requiredFieldSettings, PanelRequiredFields.FirstName, panelist.FirstName, validateForUpdate, missingFields);
            ValidateRequiredField(requiredFieldSettings, PanelRequiredFields.LastName, panelist.LastName, validateForUpdate, missingFields);
            ValidateRequiredField(requiredFieldSettings, PanelRequiredFields.Email, panelist.Email, validateForUpdate, missingFields);
            ValidateRequiredField(requiredFieldSettings, PanelRequiredFields.UserName, panelist.UserName, validateForUpdate, missingFields);
            ValidateRequiredField(requiredFieldSettings, PanelRequiredFields.Password, panelist.Password, validateForUpdate, missingFields);
            ValidateRequiredField(requiredFieldSettings, PanelRequiredFields.TimeZone, panelist.TimeZone, validateForUpdate, missingFields);
            ValidateRequiredField(requiredFieldSettings, PanelRequiredFields.Language, panelist.Language, validateForUpdate, missingFields);
            // Gender counts as present when its numeric value is non-zero; this relies on the zero
            // value meaning no gender was given.
            ValidateRequiredField(requiredFieldSettings, PanelRequiredFields.Gender, (int)panelist.Gender != 0, validateForUpdate, missingFields);
            ValidateRequiredField(requiredFieldSettings, PanelRequiredFields.DateOfBirth, panelist.DateOfBirth != null, validateForUpdate, missingFields);
            if (missingFields.Count > 0)
            {
                // Only the first missing field appears in the message; the full comma-joined list
                // goes in the parameter-name slot of the ArgumentException.
                throw new ArgumentException(string.Format("{0} is required", missingFields[0]), string.Join(",", missingFields));
            }
        }

        private void ValidateRequiredField(int requiredFieldSetting, PanelRequiredFields fieldToVerify, bool hasValue, bool validateForUpdate, IList<string> missingFields)
        {
            // The setting is a bit mask; a field is required only when all of its bits are set, so
            // a combined flag value needs every component present.
            if ((requiredFieldSetting & ((int)fieldToVerify)) == ((int)fieldToVerify))
            {
                // For the bool overload, update never reports a missing field, since a false value
                // here cannot tell "not sent" from "cleared".
                if (!hasValue && !validateForUpdate)
                {
                    missingFields.Add(fieldToVerify.ToString());
                }
            }
        }

        /// <summary>
        /// Validate field to check if there is a missing field that is required.
        /// </summary>
        private void ValidateRequiredField(int requiredFieldSetting, PanelRequiredFields fieldToVerify, string value, bool validateForUpdate, IList<string> missingFields)
        {
            if ((requiredFieldSetting & ((int)fieldToVerify)) == ((int)fieldToVerify))
            {
                // On create a null or empty string counts as missing. On update only an explicit
                // empty string counts, because null there means the caller left the stored value
                // unchanged.
                if ((!validateForUpdate && string.IsNullOrEmpty(value)) || (validateForUpdate && value == ""))
                {
                    missingFields.Add(fieldToVerify.ToString());
                }
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive: only "Female" and "Male" map to values; everything
        /// else, including null, gives NotSpecified.
        /// </summary>
        private Gender TransformStringGenderToEnumValue(string gender)
        {
            switch (gender)
            {
                case "Female":
                    return Gender.Female;
                case "Male":
                    return Gender.Male;
                default:
                    return Gender.NotSpecified;
            }
        }
    }
}
