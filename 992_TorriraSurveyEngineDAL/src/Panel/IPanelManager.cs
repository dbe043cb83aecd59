/*
 * Contract for panel and panelist persistence. It fetches a panel and a panelist's panel id, and
 * it creates panelists with duplicate-import options. It reads and writes panelist attributes and
 * properties, and it records survey history and versions. It also fetches email template info and
 * a panelist's points.
 */
using System.Collections.Generic;
using System.Data;
using Evsano.API;
using Evsano.API.Panel;
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.DAL.Panel
{
    public interface IPanelManager
    {
        IPanel GetPanel(int panelId);
        int GetPanelistPanelId(int panelistId);
        void UpdatePanelistHistory(int clientId, int surveyId, int respondentId, int panelistId);
        /// <summary>
        /// PanelDataCache.GetAttributeIds builds a one-column DataTable of attribute definition
        /// ids, which is the shape this parameter takes.
        /// </summary>
        List<Answer> GetPanelistAttributesValuesAsAnswers(int panelistId, DataTable attributeDefinitionIds);
        List<Answer> GetPanelistPropertiesValuesAsAnswer(int panelistId, IEnumerable<string> propertyNames);
        int CreatePanelist(
           int surveyId,
           int respondentId,
           int panelId,
           ImportDuplicateOptions importDuplicateOptions,
           string userName,
           string password,
           string firstName,
           string lastName,
           string email,
           string phone,
           Gender gender,
           System.DateTime? dateOfBirth,
           string language,
           string timeZone,
           string activationCode,
           PanelistStatus status);

        /// <summary>
        /// PanelDataCache calls this once per panel id to fill its attribute cache, which keys the
        /// results by Name.
        /// </summary>
        IEnumerable<PanelistAttributeDefinitionData> GetAllAttributesForCache(int panelId);

        /// <summary>
        /// PanelDataCache stores this result per definition id and reuses it on later requests.
        /// </summary>
        List<PanelistAttributeDefinitionItemData> GetAttributeDefinitionItems(int attributeDefinitionId);

        void UpdateOrCreatePanelistAttribute(int panelistId, int attributeDefinitionId, string value);

        void UpdatePanelistProperty(int panelistId, string propertyName, object value);

        void CreatePanelistVersion(int panelistId, PanelistVersionChange change, int userId);

        PanelistEmailDTO GetEmailTemplateInfo(int panelId, string language);

        int GetPanelistPoints(int panelistId);
    }
}
