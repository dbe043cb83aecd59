/*
 * Defines storage for a panel's email templates, each keyed by type and language with a default
 * flag. It also gives a data-table view of the panel's email invitations.
 */
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Core.Interfaces
{
  public interface IPanelEmailRepository
  {
    int CreateEmailTemplate(int panelId, int templateId, EmailTemplateType type, string language, string fromEmail, string fromName, bool isDefault);

    void DeleteTemplates(int panelId, int[] ids);
    /// <summary>
    /// The panel's default template for a type is found without a language;
    /// GetEmailTemplateFromPanel adds the language to the key.
    /// </summary>
    EmailTemplateDTO GetDefaultEmailTemplate(int panelId, EmailTemplateType type);
    PanelEmailTemplateDTO GetEmailTemplate(int id);
    EmailTemplateDTO GetEmailTemplateFromPanel(int panelId, EmailTemplateType type, string language);

    /// <summary>
    /// The caller's survey ids are passed as a separate filter input next to the table parameters.
    /// </summary>
    DataTableResultDTO GetPanelEmailInvitations(int panelId, DataTableParamsDTO tableParams, IEnumerable<int> userSurveyIds);

    bool DoesPanelTemplateExist(int panelId, int id, EmailTemplateType type, string language);

    /// <summary>
    /// Takes the isDefault flag where DoesPanelTemplateExist takes a language.
    /// </summary>
    bool IsTranslatablePanelTemplate(int panelId, int id, EmailTemplateType type, bool isDefault);

    void UpdateEmailTemplate(int panelId, int id, int templateId, EmailTemplateType type, string language, string fromEmail, string fromName, bool isDefault);
  }
}
