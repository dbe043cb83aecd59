/*
 * Declares the panelist operations offered to callers: creation and updates from individual field
 * values, activation, deactivation, anonymization and deletion by id array or across a whole
 * panel, lookups, versions, rewards, duplicate resolution, exports and sample refresh. The members
 * mirror IPanelistRepository, but several take an int userId where the repository takes a PII flag
 * or no user at all. Creation takes separate fields where the repository takes a PanelistDTO.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Services
{
    public interface IPanelistService
    {
        void ActivatePanelists(int panelId, int[] ids);
        void AddPanelistSurveyHistory(int panelistId, int respondentId, int surveyId, DispositionCode code);
        void AnonymizePanelists(int[] panelistIds);
        void AnonymizePanelistsByPanelId(int panelId, int[] panelistIds);
        /// <summary>
        /// Takes password and passwordConfirmation separately, as
        /// IPanelistRepository.ValidatePanelistPasswordMatch does. It also takes a validateEmail
        /// flag plus group and attribute collections.
        /// </summary>
        PanelistDTO CreatePanelist(int panelId, bool isActive, string firstName, string lastName, string userName, string password, string passwordConfirmation, string email, string phone, string gender, DateTime? dateOfBirth, string language, string timeZone, bool validateEmail, List<int> groups, Dictionary<int, string> newAttributeValues, int userId);
        void DeactivatePanelists(int panelId, int[] ids);
        bool DeletePanelist(int id);
        bool DeletePanelistRespondent(int surveyId, int respondentId);
        void DeletePanelistRespondents(int surveyId);
        void DeletePanelists(int panelId, int[] ids);
        /// <summary>
        /// pageStart defaults to 0 and pageLeght to 50, so a call that omits them passes 0 and 50.
        /// The repository form has no defaults.
        /// </summary>
        IEnumerable<PanelistDTO> FindPanelists(int panelId, PanelistFilterDefinition filterDefinition, bool includeAttributes = false, int pageStart = 0, int pageLeght = 50);
        /// <summary>
        /// Returns a string and takes customExportId, filterDef and sampleId. The repository form
        /// instead takes a complete query and a file name and returns nothing.
        /// </summary>
        string GenerateCustomExportFile(int clientId, int customExportId, string filterDef, int sampleId);
        DataTableResultDTO GetActivePanelists(int clientId, int panelId, DataTableParamsDTO dataTableOptions, PanelistFilterDefinition filterDefinition, int userId, IDictionary<string, string> attributes);
        PanelistDTO GetPanelist(int panelId, string username, bool includesDetails = true);
        PanelistDTO GetCommitedPanelist(int panelId, string username, bool includesDetails = true);
        /// <summary>
        /// The by-id lookup adds raiseException, which defaults to true. The username overload has
        /// no such flag.
        /// </summary>
        PanelistDTO GetPanelist(int panelistId, bool includesDetails = true, bool raiseException = true);
        IEnumerable<ValueLabelDTO<int>> GetPanelistImportsForDropDown(int panelId);
        IEnumerable<PanelistAttributeDTO> GetPanelistAttributes(int panelistId);
        /// <summary>
        /// Returns a non-nullable int, where IPanelistRepository.GetPanelId returns int?.
        /// </summary>
        int GetPanelId(int panelistId);
        int GetPanelistsCount(int panelId);
        PanelistVersionDatasDTO GetPanelistVersionDatas(int panelistId, int versionId);
        void GrantPanelistReward(int panelistId, int points, PointsSource source, int sourceId, PointsOperation operation, string message);
        /// <summary>
        /// Both Task-returning members take clientId. One also takes panelistId and userId; the
        /// other takes panelistId and sampleId.
        /// </summary>
        Task RefreshSamplesAsync(int panelistId, int userId, int clientId);
        Task UpdatePanelistSampleAssociationAsync(int panelistId, int sampleId, int clientId);
        /// <summary>
        /// There are two UpdatePanelist overloads. One omits panelId, password, groups and
        /// attributes and takes a nullable active flag. The other takes all of them and a required
        /// isActive. Both return PanelistDTO.
        /// </summary>
        PanelistDTO UpdatePanelist(int panelistId, string firstName, string lastName, string userName, string email, string phone, string language, string timeZone, string gender, DateTime? dateOfBirth, int userId, bool? active);
        PanelistDTO UpdatePanelist(int panelId, int panelistId, bool isActive, string firstName, string lastName, string userName, string password, string email, string phone, string gender, DateTime? dateOfBirth, string language, string timeZone, List<int> groups, Dictionary<int, string> newAttributeValues, int userId);
        void CreatePanelistVersion(int panelistId, PanelistVersionChange change, int userId);
        PanelistDTO UpdatePanelistPassword(int id, string password, bool temporary, bool createVersion);
        void UpdatePanelistProperty(int panelistId, string propertyName, object value);
        IEnumerable<PanelistDTO> GetDuplicatePanelists(PanelistDTO panelist);
        /// <summary>
        /// These resolution updates match the repository ones, but each adds a userId.
        /// </summary>
        bool UpdatePanelistResolution(int panelistId, PanelistResolution resolutionType, int userId);
        bool UpdatePanelistsResolution(int[] panelistIds, PanelistResolution resolutionType, int userId);
        bool UpdatePanelistsResolution(int importationId, PanelistStatus statusType, PanelistResolution resolutionType, int userId);
        bool ResetPanelistsResolution(int importationId);
        List<PanelistVersionDTO> GetPanelistVersions(int panelistId);
        void DeletePanelistsByPanelId(int panelId);
        void DeactivatePanelistsByPanelId(int panelId);
        void ActivatePanelistsByPanelId(int panelId);
        void AnonymizePanelistsByPanelId(int panelId);
        List<int> GetActiveAndInactivePanelistsId(int panelId, PanelistFilterDefinition filterDefinition, string search, IDictionary<string, string> selectedAttributes, int userId);
        IEnumerable<PanelistDTO> GetNotConfirmedPanelistsId(int panelId, List<int> panelistIds);
    }
}
