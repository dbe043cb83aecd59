/*
 * Reads and writes a panel's email templates and lists its sent email invitations through one
 * PanelContext opened from the connection string. Queries project entities straight into DTOs, and
 * each write method calls SaveChanges itself, so every call commits on its own. The user id given
 * at construction is stamped as creator or modifier on writes. Templates are matched by panel, by
 * type (stored as a byte) and by language or default flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.DTO;
using Evsano.API.Panel;
using Evsano.Data.DataGrid;
using Torrira.A4Panel.Core.Entities;
using Torrira.A4Panel.Core.Interfaces;

namespace Torrira.A4Panel.Data.Repository
{
    public class PanelEmailRepository : IPanelEmailRepository
    {
        private PanelContext panelContext;
        /// <summary>
        /// Written into CreatedBy and ModifiedBy by the create and update methods.
        /// </summary>
        private int userId;

        public PanelEmailRepository(string connectionString, int userId)
        {
            this.panelContext = new PanelContext(connectionString);
            this.userId = userId;
        }

        public DataTableResultDTO GetPanelEmailInvitations(int panelId, DataTableParamsDTO tableParams, IEnumerable<int> userSurveyIds)
        {
            // Turns the "period" quick filter into optional bounds; a null bound is not applied in
            // the query below.
            DataTableHelper.GetDateIntervalFromQuickFilter(tableParams, "period", out DateTime? fromDate, out DateTime? toDate);

            // Joins invitations to samples on SurveyId, so an invitation whose survey has several
            // sample rows yields one row per sample; Distinct at the end folds identical
            // projections back into one. Only sent invitations of the given panel and of surveys
            // in userSurveyIds pass. Both date bounds are exclusive, so an invitation sent exactly
            // at fromDate is left out.
            var panelEmailInvitations = panelContext.EmailInvitations.Join(panelContext.Samples, 
                invitation => invitation.SurveyId, samples => samples.SurveyId, 
                (invitation, samples) => new 
                { 
                    invitation, 
                    samples 
                }).Where(x => x.invitation.SendDateTime != null
                && x.samples.PanelId == panelId
                && userSurveyIds.Contains(x.invitation.SurveyId)
                && (!fromDate.HasValue || fromDate.Value < x.invitation.SendDateTime)
                && (!toDate.HasValue || x.invitation.SendDateTime < toDate.Value))
                .Select(x => new EmailInvitationDTO
                {
                    Id = x.invitation.Id,
                    Name = x.invitation.Name,
                    SurveyName = x.samples.SurveyName,
                    ScheduledDateTime = x.invitation.SendDateTime,
                    Status = x.invitation.Status,
                    SurveyId = x.invitation.SurveyId
                }).Distinct();

            // Hands the unexecuted query, the table parameters and the "Id" column to
            // DataTableHelper to build the result.
            var dataTableResult = DataTableHelper.GetDataTableResult(tableParams, panelEmailInvitations, false, "Id", true);
            return dataTableResult;
        }

        public PanelEmailTemplateDTO GetEmailTemplate(int id)
        {
            // GroupJoin works as a left join on ModifiedBy, so a template whose modifier has no
            // user row is still returned, with an empty ModifiedBy. The lookup uses the id alone,
            // and the result is null when no template has that id.
            return panelContext.EmailTemplates.GroupJoin(panelContext.Users,
                 t => t.ModifiedBy,
                 u => u.Id,
                 (t, user) => new
                 {
                     t,
                     user
                 })
                .Where(x => x.t.Id == id)
                .Select(x => new PanelEmailTemplateDTO
                {
                    Default = x.t.Default,
                    Id = x.t.Id,
                    Language = x.t.Language,
                    ModifiedBy = x.user.FirstOrDefault() != null ?
                                 x.user.First().UserName : string.Empty,
                    ModifiedOn = x.t.ModifiedOn,
                    TemplateName = x.t.FromDisplayName,
                    Type = (EmailTemplateType)x.t.Type,
                }).FirstOrDefault();
        }

        public EmailTemplateDTO GetEmailTemplateFromPanel(int panelId, EmailTemplateType type, string language)
        {
            // Returns the first template matching panel, type and language, or null. No ordering
            // is applied, so if several match, the one returned is not fixed.
            return this.panelContext.EmailTemplates
                                    .Where(x => x.PanelId == panelId && x.Type == (byte)type && x.Language == language)
                                    .Select(
                                        t => new EmailTemplateDTO
                                        {
                                            Id = t.Id,
                                            Email = t.FromEmail,
                                            Name = t.FromDisplayName,
                                            TemplateId = t.TemplateId
                                        }).FirstOrDefault();
        }

        public EmailTemplateDTO GetDefaultEmailTemplate(int panelId, EmailTemplateType type)
        {
            // Ignores language and returns whichever default template of this panel and type is
            // found first, or null.
            return this.panelContext.EmailTemplates
                                    .Where(x => x.PanelId == panelId && x.Type == (byte)type && x.Default)
                                    .Select(
                                        x => new EmailTemplateDTO
                                        {
                                            Id = x.Id,
                                            Email = x.FromEmail,
                                            Name = x.FromDisplayName,
                                            TemplateId = x.TemplateId
                                        }).FirstOrDefault();
        }

        public int CreateEmailTemplate(int panelId, int templateId, EmailTemplateType type, string language, string fromEmail, string fromName, bool isDefault)
        {
            var template = new EmailTemplate()
            {
                PanelId = panelId,
                Type = (byte)type,
                TemplateId = templateId,
                Language = language,
                FromEmail = fromEmail,
                FromDisplayName = fromName,
                Default = isDefault,
                CreatedBy = this.userId,
                CreatedOn = DateTime.UtcNow,
                ModifiedBy = this.userId,
                ModifiedOn = DateTime.UtcNow
            };

            this.panelContext.EmailTemplates.Add(template);
            this.panelContext.SaveChanges();
            // Id is read after SaveChanges, which fills in the store-generated key.
            return template.Id;
        }

        public void UpdateEmailTemplate(int panelId, int id, int templateId, EmailTemplateType type, string language, string fromEmail, string fromName, bool isDefault)
        {
            // Both id and panel must match; if they don't, the call changes nothing and raises no
            // error. CreatedBy and CreatedOn are left as they were.
            var emailTemplate = this.panelContext.EmailTemplates.FirstOrDefault(x => x.Id == id && x.PanelId == panelId);
            if (emailTemplate != null)
            {
                emailTemplate.TemplateId = templateId;
                emailTemplate.Type = (byte)type;
                emailTemplate.FromEmail = fromEmail;
                emailTemplate.FromDisplayName = fromName;
                emailTemplate.Language = language;
                emailTemplate.ModifiedBy = this.userId;
                emailTemplate.ModifiedOn = DateTime.UtcNow;
                emailTemplate.Default = isDefault;
                this.panelContext.SaveChanges();
            }
        }

        public void DeleteTemplates(int panelId, int[] ids)
        {
            // ToArray loads the matches first, so removals don't change the set being enumerated.
            // Ids belonging to other panels are skipped, and SaveChanges runs even when nothing
            // matched.
            foreach (var templateToDelete in this.panelContext.EmailTemplates.Where(x => x.PanelId == panelId && ids.Contains(x.Id)).ToArray())
            {
                this.panelContext.EmailTemplates.Remove(templateToDelete);
            }

            this.panelContext.SaveChanges();
        }

        public bool DoesPanelTemplateExist(int panelId, int id, EmailTemplateType type, string language)
        {
            // True when some other template of the panel, excluding the one with this id, already
            // has the same type and language. This lets an update check for clashes without
            // counting the template itself.
            return this.panelContext.EmailTemplates.Any(x => x.PanelId == panelId && x.Id != id && x.Type == (byte)type && x.Language == language);
        }

        public bool IsTranslatablePanelTemplate(int panelId, int id, EmailTemplateType type, bool isDefault)
        {
            // A non-default template always gets false without a query. A default one gets true
            // only if another template of the same panel and type is already marked default.
            if (isDefault)
            {
                return this.panelContext.EmailTemplates.Any(x => x.PanelId == panelId && x.Id != id && x.Type == (byte)type && x.Default);
            }
            return false;
        }
    }
}
