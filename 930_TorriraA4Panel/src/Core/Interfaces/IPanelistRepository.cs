/*
 * Declares the operations on panelists: creating, reading, updating, activating, deactivating,
 * anonymizing and deleting them, either through explicit id arrays or across a whole panel, plus
 * rewards, versions, samples, custom exports and duplicate resolution. Members address rows by
 * integer panel, panelist, survey, sample or importation ids and exchange DTO types from
 * Evsano.API and Torrira.A4Panel.Core.DTO. Sample processing comes in both a synchronous form and
 * a Task-returning form. IPanelistService declares a largely parallel set of members with
 * different parameter shapes.
 */
using System.Collections;
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Panel;
using Torrira.A4Panel.Core.DTO;

namespace Torrira.A4Panel.Core.Interfaces
{
    public interface IPanelistRepository
    {
        void ActivatePanelists(int panelId, int[] ids);
        void AddPanelistSurveyHistory(int panelistId, int respondentId, int surveyId, Evsano.API.Enums.DispositionCode code);
        /// <summary>
        /// Targets the given panelistIds within panelId and returns a RewardPanelistsResults.
        /// GivePanelistReward rewards a single panelist and returns nothing.
        /// GrantPanelistRewardByPanelId takes no id list and returns the same result type.
        /// </summary>
        RewardPanelistsResults GrantRewardToPanelists(int panelId, int[] panelistIds, int points, PointsSource source, int sourceId, PointsOperation operation, string message);
        void AnonymizePanelists(int[] panelistIds);
        void AnonymizePanelistsByPanelId(int panelId, int[] panelistIds);
        PanelistDTO CreatePanelist(int panelId, PanelistDTO panelist, Dictionary<int, string> attributeValues, List<int> groupIds);
        void DeactivatePanelists(int panelId, int[] ids);
        bool DeletePanelist(int id);
        bool DeletePanelistRespondent(int surveyId, int respondentId);
        void DeletePanelistRespondents(int surveyId);
        void DeletePanelists(int panelId, int[] ids);
        IEnumerable<PanelistDTO> FindPanelists(int panelId, PanelistFilterDefinition filterDefinition, bool includeAttributes, int pageStart, int pageLenght);
        void ValidatePanelistPasswordMatch(string password, string passwordConfirmation);
        void GenerateCustomExportFile(string completeQuery, string completeFileName);
        /// <summary>
        /// Read access to personal data arrives as the bool canReadPII, where
        /// IPanelistService.GetActivePanelists takes an int userId in that position. The result is
        /// a DataTableResultDTO shaped by dataTableOptions.
        /// </summary>
        DataTableResultDTO GetActivePanelists(int clientId, int panelId, DataTableParamsDTO dataTableOptions, PanelistFilterDefinition filterDefinition, bool canReadPII, IDictionary<string, string> attributes);
        CustomExportQueryDTO GetCustomExport(int id);
        IEnumerable<PanelSampleDTO> GetDynamicSamples(int panelId);
        PanelSampleDTO GetSample(int panelId, int sampleId);
        int GetPanelRequiredFields(int panelId);
        string GetPanelFiltersConfiguration(int Id);
        PanelistDTO GetPanelist(int panelistId, bool includesDetails = true);
        PanelistDTO GetPanelist(int panelId, string username, bool includesDetails = true);
        PanelistDTO GetCommitedPanelist(int panelId, string username, bool includesDetails = true);
        /// <summary>
        /// Returns int?, so a caller must handle a null result. IPanelistService.GetPanelId returns
        /// a plain int for the same argument.
        /// </summary>
        int? GetPanelId(int panelistId);
        int GetPanelistsCount(int panelId);
        string GetPanelistsFilterForSampleId(int sampleId);
        PanelistVersionDatasDTO GetPanelistVersion(int panelistId, int versionId);
        void GivePanelistReward(int panelistId, int points, PointsSource source, int sourceId, PointsOperation operation, string message);
        RewardPanelistsResults GrantPanelistRewardByPanelId(int panelId, int points, PointsSource source, int sourceId, PointsOperation operation, string message);
        void ProcessPanelSamplePanelist(int clientId, int panelId, int panelistId, int sampleId, string subQuery, bool autoGeneratePIN, string pinAttributeSource);
        System.Threading.Tasks.Task ProcessPanelSamplePanelistAsync(int clientId, int panelId, int panelistId, int sampleId, string subQuery, bool autoGeneratePIN, string pinAttributeSource);
        void UpdatePanelist(int panelId, int panelistId, PanelistDTO panelist, Dictionary<int, string> newAttributeValues, List<int> groupIds, bool canReadPII);
        PanelistDTO UpdatePanelistPassword(int id, string password, bool temporary, bool createVersion);
        IEnumerable<PanelistDTO> GetDuplicatePanelists(PanelistDTO panelist);
        /// <summary>
        /// Three resolution updates exist: by importationId narrowed by a PanelistStatus, by a
        /// single panelistId, and by a panelistIds array. Each returns bool.
        /// </summary>
        bool UpdatePanelistsResolution(int importationId, Evsano.API.Panel.PanelistStatus statusType, PanelistResolution resolutionType);
        bool UpdatePanelistResolution(int panelistId, PanelistResolution resolutionType);
        bool UpdatePanelistsResolution(int[] panelistIds, PanelistResolution resolutionType);
        bool ResetPanelistsResolution(int importationId);
        void CreatePanelistVersion(int panelistId, PanelistVersionChange change, int userId);
        /// <summary>
        /// propertyName is a string and value is an object, so the compiler checks neither the
        /// property's existence nor the value's type. Mismatches can only surface at run time.
        /// </summary>
        void UpdatePanelistProperty(int panelistId, string propertyName, object value);
        void ValidatePanelistName(int panelId, int panelistId, string userName);
        IEnumerable<ValueLabelDTO<int>> GetPanelistImportsForDropDown(int panelId);
        IEnumerable<PanelistAttributeDTO> GetPanelistAttributes(int panelistId);
        List<PanelistVersionDTO> GetPanelistVersions(int panelistId);
        void DeletePanelistsByPanelId(int panelId);
        void DeactivatePanelistsByPanelId(int panelId);
        void ActivatePanelistsByPanelId(int panelId);
        void AnonymizePanelistsByPanelId(int panelId);
        List<int> GetActiveAndInactivePanelistsId(int panelId, PanelistFilterDefinition filterDefinition, string search, IDictionary<string, string> selectedAttributes, bool canReadPii);
        IEnumerable<PanelistDTO> GetNotConfirmedPanelistsId(int panelId, List<int> panelistIds);
        PanelPropertiesDTO GetPanelProperties(int panelId);
    }
}
