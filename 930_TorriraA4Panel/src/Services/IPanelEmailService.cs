/*
 * Declares creation, update and deletion of panel email templates described by a template id, an
 * EmailTemplateType, a language, a sender address and name, and a default flag. It also provides a
 * paged list of email invitations that takes a userId and survey ids.
 */
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Services
{
    public interface IPanelEmailService
    {
        int CreateEmailTemplate(int templateId, EmailTemplateType type, string language, int panelId, int userId, string fromEmail, string fromName, bool isDefault);
        void DeleteTemplates(int panelId, int[] ids);
        DataTableResultDTO GetEmailInvitations(int panelId, DataTableParamsDTO tableParams, int userId, IEnumerable<int> userSurveyIds);
        /// <summary>
        /// The two GetEmailTemplate overloads differ in both key and result: the one taking an id
        /// returns PanelEmailTemplateDTO, and the one taking panelId, type and language returns
        /// EmailTemplateDTO.
        /// </summary>
        PanelEmailTemplateDTO GetEmailTemplate(int id);
        EmailTemplateDTO GetEmailTemplate(int panelId, EmailTemplateType type, string language);
        void UpdateEmailTemplate(int id, int templateId, EmailTemplateType type, string language, int panelId, int userId, string fromEmail, string fromName, bool isDefault);
    }
}
