/*
 * Converts respondents in both directions between the web-API Respondent definition and
 * IsRespondentDefinition by copying each property by name. The nested CATI data is the only part
 * handed to another converter, RespondentCatiDefinitionConverter, so both directions follow its
 * null handling and its choice of copied fields. A null respondent gives null.
 */
using Evsano.API.WebAPI.Definition.Respondent;
using Evsano.WebAPI.Converters.Respondent;
using Evsano.WebAPI.Models.Definition.System;
using System;
using System.Web;

namespace Evsano.WebAPI.Converters.System
{
    public static class IsRespondentDefinitionConverter
    {
        /// <summary>
        /// Every property except RespondentCati is assigned as is, with no change of value or type.
        /// The CATI DTO gets its Id from definition.Id, so it shares the respondent's id.
        /// </summary>
        public static API.WebAPI.Definition.Respondent.Respondent ToDTO(IsRespondentDefinition definition)
        {
            // Callers must expect null back for a null definition, not an exception.
            if (definition == null)
            {
                return null;
            }

            // If definition.RespondentCati is null, the CATI converter returns null, so the result
            // simply has no CATI data. For example, a respondent with Id 7 and CATI data set gives
            // a RespondentCati whose Id is 7.
            return new API.WebAPI.Definition.Respondent.Respondent()
            {
                Id = definition.Id,
                Email = definition.Email,
                Phone = definition.Phone,
                Language = definition.Language,
                TimeZone = definition.TimeZone,
                InterviewDateTime = definition.InterviewDateTime,
                Appointment = definition.Appointment,
                DispositionCode = definition.DispositionCode,
                FirstAnsweredQuestion = definition.FirstAnsweredQuestion,
                LastAnsweredQuestion = definition.LastAnsweredQuestion,
                LastDisplayedQuestion = definition.LastDisplayedQuestion,
                LastCallDate = definition.LastCallDate,
                CallDuration = definition.CallDuration,
                Device = definition.Device,
                Location = definition.Location,
                Histories = definition.Histories,
                MatrixByBlockName = definition.MatrixByBlockName,
                Answers = definition.Answers,
                Host = definition.Host,
                Referrer = definition.Referrer,
                UserAgent = definition.UserAgent,
                Pin = definition.Pin,
                Active = definition.Active,
                ExternalId = definition.ExternalId,
                PanelistId = definition.PanelistId,
                UserId = definition.UserId,
                OfflineUUID = definition.OfflineUUID,
                CreateRespondentWithGivenId = definition.CreateRespondentWithGivenId,
                DisplayedAnsweredQuestionsCount = definition.DisplayedAnsweredQuestionsCount,
                RespondentCati = RespondentCatiDefinitionConverter.ToDTO(definition.Id, definition.RespondentCati)
            };
        }

        /// <summary>
        /// Mirrors ToDTO field for field. On the way back the CATI DTO's Id is dropped, because
        /// RespondentCatiDefinitionConverter.FromDTO copies only the callback date and the
        /// manual-dialing flag. The respondent's own Id is still kept through Id.
        /// </summary>
        public static IsRespondentDefinition FromDTO(API.WebAPI.Definition.Respondent.Respondent dto)
        {
            if (dto == null)
            {
                return null;
            }

            // A property added to both types must be mapped here and in ToDTO. Otherwise it is
            // silently lost in one direction of the round trip.
            return new IsRespondentDefinition()
            {
                Id = dto.Id,
                Email = dto.Email,
                Phone = dto.Phone,
                Language = dto.Language,
                TimeZone = dto.TimeZone,
                InterviewDateTime = dto.InterviewDateTime,
                Appointment = dto.Appointment,
                DispositionCode = dto.DispositionCode,
                FirstAnsweredQuestion = dto.FirstAnsweredQuestion,
                LastAnsweredQuestion = dto.LastAnsweredQuestion,
                LastDisplayedQuestion = dto.LastDisplayedQuestion,
                LastCallDate = dto.LastCallDate,
                CallDuration = dto.CallDuration,
                Device = dto.Device,
                Location = dto.Location,
                Histories = dto.Histories,
                MatrixByBlockName = dto.MatrixByBlockName,
                Answers = dto.Answers,
                Host = dto.Host,
                Referrer = dto.Referrer,
                UserAgent = dto.UserAgent,
                Pin = dto.Pin,
                Active = dto.Active,
                ExternalId = dto.ExternalId,
                PanelistId = dto.PanelistId,
                UserId = dto.UserId,
                OfflineUUID = dto.OfflineUUID,
                CreateRespondentWithGivenId = dto.CreateRespondentWithGivenId,
                DisplayedAnsweredQuestionsCount = dto.DisplayedAnsweredQuestionsCount,
                RespondentCati = RespondentCatiDefinitionConverter.FromDTO(dto.RespondentCati)
            };
        }
    }
}
