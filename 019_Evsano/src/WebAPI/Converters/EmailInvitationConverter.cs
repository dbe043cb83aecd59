/*
 * Turns an API email invitation into a database record and back, shifting the delivery time
 * between the caller's time zone and UTC. When building a record, it fills in creation and
 * modification audit data, the first active incoming mail configuration for the client, and a
 * fixed status. The reverse direction returns batch delivery options only for batch throughput.
 * Conditional templates are returned only when some exist.
 */
using Evsano.API.Enums;
using Evsano.API.WebAPI.Definition;
using Evsano.Data;
using Evsano.Framework.Security;
using Evsano.Model.ClientDatabase;
using System;
using System.Collections.Generic;
using System.Linq;
using TaskStatus = Evsano.API.Enums.TaskStatus;
using EmailInvitation = Evsano.Model.ClientDatabase.EmailInvitation;

namespace Evsano.WebAPI.Converters
{
    public static class EmailInvitationConverter
    {
        public static EmailInvitation ConvertToDbInvitation(AuthenticatedIdentity identity, Evsano.API.WebAPI.Definition.EmailInvitation definition)
        {
            EmailInvitation dbInvitation = new EmailInvitation();
            dbInvitation.ProjectId = definition.SurveyId;
            dbInvitation.Name = definition.Name;
            dbInvitation.Description = definition.Description;
            // Requires `DeliveryDate`, because `.Value` throws when it is null. Forcing the kind
            // to `Unspecified` lets `ConvertTimeToUtc` read the clock value as wall time in the
            // identity's zone, instead of throwing for a `Utc` or `Local` kind. For example, 09:00
            // in a UTC+2 zone with no daylight saving is stored as 07:00 UTC.
            dbInvitation.SendDateTime = TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(definition.DeliveryDate.Value, DateTimeKind.Unspecified), identity.TimeZone);
            // A null sender name is stored as an empty string.
            dbInvitation.FromName = definition.FromName ?? string.Empty;
            dbInvitation.FromEmailAddress = definition.SenderEmailAddress;
            dbInvitation.UseExclusionList = definition.UseExlusionList;
            dbInvitation.UseListUnsubscribeHeader = definition.UseListUnsubscribeHeader;
            dbInvitation.AnonymizeReplyAddresses = definition.AnonymizeAddresses;
            dbInvitation.DefaultTemplateId = definition.TemplateId;
            dbInvitation.InvitationType = EmailType.Invitation.ToString();
            // Standard throughput is the default. Batch size and waiting period are copied only
            // when batch throughput is requested, so they are ignored for any other throughput.
            dbInvitation.DeliveryThroughput = DeliveryThroughput.StandardThroughput.ToString();
            if (definition.DeliveryOptions != null && definition.DeliveryOptions.DeliveryThroughput == DeliveryThroughput.BatchThroughput)
            {
                dbInvitation.DeliveryThroughput = definition.DeliveryOptions.DeliveryThroughput.ToString();
                dbInvitation.BatchSize = definition.DeliveryOptions.BatchSize;
                dbInvitation.WaitingPeriod = definition.DeliveryOptions.BatchWaiting;
            }

            if (definition.ConditionalTemplates != null)
            {
                foreach (var ctemplate in definition.ConditionalTemplates)
                {
                    dbInvitation.TemplateConditions.Add(new InvitationTemplateCondition()
                    {
                        TemplateId = ctemplate.TemplateId,
                        Condition = ctemplate.Condition
                    });
                }
            }

            // With no case filter, the respondent filter id is 0.
            dbInvitation.RespondentFilterId = definition.CaseFilter != null ? definition.CaseFilter.Id : 0;
            dbInvitation.CreationDate = DateTime.UtcNow;
            dbInvitation.CreatedBy = identity.UserId;
            dbInvitation.ModificationDate = DateTime.UtcNow;
            dbInvitation.ModifiedBy = identity.UserId;

            //Get all active configurations for current client
            var config = DataContext.System.GetActiveIncomingMailConfigurations(identity.ClientId).FirstOrDefault();
            // If the client has no active incoming mail configuration, the email client id becomes
            // 0.
            dbInvitation.EmailClientId = config?.Id ?? 0;
            // Every record built here is marked enabled and tested, whatever the definition
            // contains.
            dbInvitation.Status = TaskStatus.Enabled.ToString();
            dbInvitation.Tested = true;

            return dbInvitation;
        }
        /// <summary>
        /// The delivery time comes back in the identity's zone, so a value stored as 07:00 UTC
        /// reads as 09:00 for a UTC+2 user. A null send time stays null, and a null default
        /// template becomes 0.
        /// </summary>
        internal static Evsano.API.WebAPI.Definition.EmailInvitation ConvertToInvitationDefinition(AuthenticatedIdentity identity, EmailInvitation emailInvitation)
        {
            var apiemail = new Evsano.API.WebAPI.Definition.EmailInvitation()
            {
                Id = emailInvitation.Id,
                SurveyId = emailInvitation.ProjectId,
                Name = emailInvitation.Name,
                Description = emailInvitation.Description,
                FromName = emailInvitation.FromName,
                SenderEmailAddress = emailInvitation.FromEmailAddress,
                AnonymizeAddresses = emailInvitation.AnonymizeReplyAddresses,
                DeliveryDate = emailInvitation.SendDateTime.HasValue ? TimeZoneInfo.ConvertTimeFromUtc(emailInvitation.SendDateTime.Value, identity.TimeZone) : (DateTime?)null,
                TemplateId = emailInvitation.DefaultTemplateId.GetValueOrDefault(),
                UseExlusionList = emailInvitation.UseExclusionList,
                UseListUnsubscribeHeader = emailInvitation.UseListUnsubscribeHeader,

            };

            // Conditional templates are assigned only when at least one condition exists.
            // Otherwise the property keeps whatever the new definition starts with.
            if (emailInvitation.TemplateConditions.Count > 0)
            {
                apiemail.ConditionalTemplates = new List<Evsano.API.WebAPI.Definition.ConditionalTemplate>(emailInvitation.TemplateConditions.Select(
                    o => new Evsano.API.WebAPI.Definition.ConditionalTemplate()
                    {
                        TemplateId = o.TemplateId,
                        Condition = o.Condition
                    }));
            }

            // The stored throughput is compared as its enum name. Delivery options are returned
            // only for batch throughput, with a missing batch size or waiting period reported as
            // 0.
            if (emailInvitation.DeliveryThroughput == DeliveryThroughput.BatchThroughput.ToString())
            {
                apiemail.DeliveryOptions = new DeliveryOptions()
                {
                    DeliveryThroughput = Evsano.API.EnumHelper.SafeParse<DeliveryThroughput>(emailInvitation.DeliveryThroughput, DeliveryThroughput.StandardThroughput),
                    BatchSize = emailInvitation.BatchSize.GetValueOrDefault(),
                    BatchWaiting = emailInvitation.WaitingPeriod.GetValueOrDefault()
                };
            }

            return apiemail;
        }

    }
}
