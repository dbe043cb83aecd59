/*
 * Maps a respondent's CATI settings between the web-API RespondentCatiDefinition and
 * RespondentCatiDTO, copying the callback date and manual-dialing flag both ways; a null input
 * gives null in either direction.
 */
using Evsano.API.Responses;
using Evsano.WebAPI.Models.Definition.Respondent;
using System.Web;

namespace Evsano.WebAPI.Converters.Respondent
{
    public static class RespondentCatiDefinitionConverter
    {
        /// <summary>
        /// The DTO's Id comes from the separate id argument, and FromDTO does not carry that Id
        /// back into the definition.
        /// </summary>
        public static RespondentCatiDTO ToDTO(int id, RespondentCatiDefinition definition)
        {
            if (definition == null)
            {
                return null;
            }

            return new RespondentCatiDTO()
            {
                Id = id,
                CallBackDate = definition.CallBackDate,
                ManualDialing = definition.ManualDialing
            };
        }

        public static RespondentCatiDefinition FromDTO(RespondentCatiDTO dto)
        {
            if (dto == null)
            {
                return null;
            }

            return new RespondentCatiDefinition()
            {
                CallBackDate = dto.CallBackDate,
                ManualDialing = dto.ManualDialing
            };
        }
    }
}
