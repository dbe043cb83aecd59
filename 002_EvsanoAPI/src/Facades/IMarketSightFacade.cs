/*
 * Declares dataset and user operations for an external analytics link: user lookup, creation,
 * activation and association with an internal id and name; dataset records keyed either by an item
 * id with an isProject switch or by a string id; extraction creation with respondent lists,
 * posting and status updates; sync dates, metadata bytes and single sign-on URLs.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using System;
using System.Collections.Generic;

namespace Evsano.API.Facades
{
    public interface IMarketSightFacade
    {
        string GetDatasetFilesDirectory();

        bool ValidateIntegration();

        string UnpackGuid(string guid);
        string PackGuid(string guid);

        MarketSightUserDTO GetUserByName(string userName);
        MarketSightUserDTO CreateUser(
            string userName,
            string firstName,
            string lastName,
            string email);
        void ActivateUser(string userId);
        void DeactivateUser(string userId);
        void CreateUserAssociation(string userId, int externalId, string externalUsername);
        void DeleteUserAssociation(string userId);

        /// <summary>
        /// Two overloads: one keyed by itemId plus isProject, the same pair DeleteDatasetInfo,
        /// CreateDatasetExtraction and HasProcessingOrPendingExtractions take, the other by a
        /// string dataset id.
        /// </summary>
        MarketSightDatasetInfoDTO GetDatasetInfo(int itemId, bool isProject);
        MarketSightDatasetInfoDTO GetDatasetInfo(string datasetId);
        /// <summary>
        /// The three sync-date queries return a nullable DateTime, so callers must handle a null
        /// result.
        /// </summary>
        DateTime? GetLastSucceededRespondentSyncDate(int datasetId);
        DateTime? GetLastSucceededSyncDate(int datasetId);
        DateTime? GetLastFailedSyncDate(int datasetId);
        void DeleteDatasetInfo(int itemId, bool isProject);
        int CreateDatasetExtraction(
            int itemId,
            bool isProject,
            string datasetName,
            string datasetFolderPath,
            string fileName,
            MarketSightExtractionType type);
        /// <summary>
        /// Returns ids as IEnumerable&lt;int&gt;, the same shape AddDatasetExtractionRespondents
        /// accepts.
        /// </summary>
        IEnumerable<int> GetDatasetRespondentIds(int datasetId);
        void AddDatasetExtractionRespondents(int extractionId, IEnumerable<int> respondentIds);
        void PostDatasetToMarketSight(int datasetId);
        void UpdateProcessingExtractionStatus(int datasetId);
        byte[] GetDatasetMetaData(int datasetId);
        /// <summary>
        /// datasetId defaults to null, so callers may omit it.
        /// </summary>
        string GetSingleSignOnUrl(int userId, string datasetId = null);
        bool HasProcessingOrPendingExtractions(int itemId, bool isProject);
    }
}
