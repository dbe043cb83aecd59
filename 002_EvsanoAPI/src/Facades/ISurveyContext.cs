/*
 * Declares survey lifecycle operations on a client's surveys: create, create from a template,
 * copy, update, delete or permanently delete, restore, folder deletion and template creation.
 * Every method takes a clientId and most also a userId. DatabaseProjectPath is the one settable
 * property.
 */
namespace Evsano.API.Facades
{
    public interface ISurveyContext
    {
        string DatabaseProjectPath { get; set; }
        /// <summary>
        /// useS2 is a plain bool here but a nullable bool in UpdateSurvey, where null lets a caller
        /// pass no value.
        /// </summary>
        int CreateSurvey(int clientId, int userId, int surveyId, string name, int statusValue, int folderId, string description, bool isOffline, bool publishInMarketSight, bool useS2, string language, bool checkSecurity = true, string physicalPath = null);
        /// <summary>
        /// language defaults to "en" when omitted, unlike CopySurvey where it must be given.
        /// </summary>
        int CreateSurveyFromTemplate(int clientId, int userId, string name, int folderId, int sourceId, bool isOffline, bool useS2, string language = "en");
        /// <summary>
        /// folderId is nullable here and in CopyTemplateFromSurvey, but a plain int in CreateSurvey
        /// and UpdateSurvey.
        /// </summary>
        int CopySurvey(int clientId, int userId, string name, int? folderId, int sourceId, bool copyData, string language);
        void UpdateSurvey(int clientId, int userId, int id, string name, int statusValue, int folderId, string description, bool isOffline, bool publishInMarketSight, bool? useS2);
        /// <summary>
        /// Permanent removal can go through the permanentlyDeleteSurvey switch here or the separate
        /// PermanentlyDeleteSurvey method; both default byPassSecurity to false.
        /// </summary>
        void DeleteSurvey(int clientId, int userId, int id, bool byPassSecurity = false, bool permanentlyDeleteSurvey = false);
        void PermanentlyDeleteSurvey(int clientId, int userId, int id, bool byPassSecurity = false);
        /// <summary>
        /// Takes no userId, only the client and a retention period in days.
        /// </summary>
        void EmptyRecycleBin(int clientId, int retentionInDays);
        void RestoreSurvey(int clientId, int userId, int id);
        /// <summary>
        /// Returns an untyped object, so callers cast the result to the shape they expect.
        /// </summary>
        object GetDeployInfo(int clientId, int surveyId, System.TimeZoneInfo timeZone);
        void RestoreSurveyData(int clientId, int sourceClientId, int sourceProjectId, string sourceDatabase, int destProjectId);
        void DeleteFolder(int clientId, int userId, int id, bool permanentlyDelete = false);
        int CreateSurveyTemplate(int clientId, int userId, int surveyId, string name, int statusValue, int folderId, string description, bool isOffline, bool publishInMarketSight, bool useS2, string language, int parentCategoryid, string imageString, string timetoComplete);
        int CopyTemplateFromSurvey(int clientId, int userId, string name, int? folderId, int sourceId, string language, string description, int parentCategoryId, string imageString, string timeToComplete);
    }
}
