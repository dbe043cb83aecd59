/*
 * Copies exclusion-list entries field by field between the data DTO and the Web API
 * UnsubscribeContact model, in both directions. Both mappings carry the same set of fields,
 * including the ten custom fields and the creation and modification audit data. Converting one way
 * and back therefore passes every field through.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Survey;
using Evsano.WebAPI.Models.Definition;

namespace Evsano.WebAPI.Converters
{
    public static class UnsubscribeContactConverter
    {
        /// <summary>
        /// Every field is read without a null check, so a null item throws a
        /// NullReferenceException.
        /// </summary>
        public static UnsubscribeContact Convert(ExclusionListItemDTO item) => new UnsubscribeContact
        {
            Id = item.Id,
            Active = item.Active,
            Email = item.Email,
            Phone = item.Phone,
            SurveyId = item.SurveyId,
            SurveyName = item.SurveyName,
            RespondentId = item.RespondentId,
            Custom1 = item.Custom1,
            Custom2 = item.Custom2,
            Custom3 = item.Custom3,
            Custom4 = item.Custom4,
            Custom5 = item.Custom5,
            Custom6 = item.Custom6,
            Custom7 = item.Custom7,
            Custom8 = item.Custom8,
            Custom9 = item.Custom9,
            Custom10 = item.Custom10,
            CreatedById = item.CreatedById,
            CreatedBy = item.CreatedBy,
            CreatedOn = item.CreatedOn,
            ModifiedById = item.ModifiedById,
            ModifiedBy = item.ModifiedBy,
            ModifiedOn = item.ModifiedOn
        };

        /// <summary>
        /// The projection is deferred: nothing is converted until the result is enumerated, and
        /// each enumeration converts every item again into new objects.
        /// </summary>
        public static IEnumerable<UnsubscribeContact> Convert(IEnumerable<ExclusionListItemDTO> items) => items.Select((item) => Convert(item));

        /// <summary>
        /// A field added to either model needs mapping both here and in Convert to keep the two
        /// directions matching.
        /// </summary>
        public static ExclusionListItemDTO ToDTO(UnsubscribeContact contact) => new ExclusionListItemDTO
        {
            Id = contact.Id,
            Active = contact.Active,
            Email = contact.Email,
            Phone = contact.Phone,
            SurveyId = contact.SurveyId,
            SurveyName = contact.SurveyName,
            RespondentId = contact.RespondentId,
            Custom1 = contact.Custom1,
            Custom2 = contact.Custom2,
            Custom3 = contact.Custom3,
            Custom4 = contact.Custom4,
            Custom5 = contact.Custom5,
            Custom6 = contact.Custom6,
            Custom7 = contact.Custom7,
            Custom8 = contact.Custom8,
            Custom9 = contact.Custom9,
            Custom10 = contact.Custom10,
            CreatedById = contact.CreatedById,
            CreatedBy = contact.CreatedBy,
            CreatedOn = contact.CreatedOn,
            ModifiedById = contact.ModifiedById,
            ModifiedBy = contact.ModifiedBy,
            ModifiedOn = contact.ModifiedOn
        };
    }
}
