/*
 * Reads and maintains panel email templates through an IPanelEmailRepository, adding checks before
 * writes. A lookup by id throws when nothing is found, while the panel, type and language lookup
 * falls back to the panel's default for that type. Create and update follow the same order: a
 * uniqueness check on panel, type and language, then ValidatePanelTemplate, then the repository
 * write. A write therefore happens only when both checks pass.
 */
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.Exceptions;
using Evsano.Data.Facades.Licensing;
using Evsano.Data.Facades.Security;
using Evsano.Data.Facades.Survey;
using Torrira.A4Panel.Core.Interfaces;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Services
{
    public class PanelEmailService : IPanelEmailService
    {
        private IPanelEmailRepository panelEmailRepository;

        public PanelEmailService(IPanelEmailRepository repository)
        {
            this.panelEmailRepository = repository;
        }

        public PanelEmailTemplateDTO GetEmailTemplate(int id)
        {
            var template = panelEmailRepository.GetEmailTemplate(id);
            if (template == null)
            {
                throw new ItemNotFoundException(id, "EmailTemplate");
            }

            return template;
        }

        /// <summary>
        /// Example: if no template exists for the requested language, the repository's default for
        /// the panel and type is returned instead. The language plays no part in that fallback, and
        /// a null default is returned as is rather than thrown.
        /// </summary>
        public EmailTemplateDTO GetEmailTemplate(int panelId, EmailTemplateType type, string language)
        {
            var template = panelEmailRepository.GetEmailTemplateFromPanel(panelId, type, language);
            if (template == null)
            {
                template = panelEmailRepository.GetDefaultEmailTemplate(panelId, type);
            }

            return template;
        }

        public DataTableResultDTO GetEmailInvitations(int panelId, DataTableParamsDTO tableParams, int userId, IEnumerable<int> userSurveyIds)
        {
            return panelEmailRepository.GetPanelEmailInvitations(panelId, tableParams, userSurveyIds);
        }

        public int CreateEmailTemplate(int templateId, EmailTemplateType type, string language, int panelId, int userId, string fromEmail, string fromName, bool isDefault)
        {
            // This check passes 0 as the template id, where update passes its own id; that is the
            // only difference between the two existence checks.
            if (panelEmailRepository.DoesPanelTemplateExist(panelId, 0, type, language))
            {
                throw new ItemAlreadyExistsException();
            }
            ValidatePanelTemplate(0, panelId, type, isDefault);
            return panelEmailRepository.CreateEmailTemplate(panelId, templateId, type, language, fromEmail, fromName, isDefault);
        }

        public void UpdateEmailTemplate(int id, int templateId, EmailTemplateType type, string language, int panelId, int userId, string fromEmail, string fromName, bool isDefault)
        {
            if (panelEmailRepository.DoesPanelTemplateExist(panelId, id, type, language))
                throw new ItemAlreadyExistsException();

            ValidatePanelTemplate(id, panelId, type, isDefault);
            panelEmailRepository.UpdateEmailTemplate(panelId, id, templateId, type, language, fromEmail, fromName, isDefault);
        }

        public void DeleteTemplates(int panelId, int[] ids)
        {
            panelEmailRepository.DeleteTemplates(panelId, ids);
        }

        private void ValidatePanelTemplate(int id, int panelId, EmailTemplateType type, bool isDefault)
        {
            // Only the activation and reset-password types can fail here. When the repository
            // reports true for any other type, the switch has no matching case and the method
            // returns without error.
            if (panelEmailRepository.IsTranslatablePanelTemplate(panelId, id, type, isDefault))
            {
                switch (type)
                {
                    case EmailTemplateType.ActivationEmail:
                        throw new DuplicateDefaultActivationEmailTemplateException();

                    case EmailTemplateType.ResetPassword:
                        throw new DuplicateDefaultResetPasswordEmailTemplateException();
                }
            }
        }
    }
}
