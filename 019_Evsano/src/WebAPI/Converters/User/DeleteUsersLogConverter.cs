/*
 * Converts delete-user log DTOs into web-API DeleteUsersLog models, singly or as a sequence. Each
 * one keeps the log id, user id and name, status, error message and date.
 */
using Evsano.API.DTO.Client;
using Evsano.WebAPI.Models.Definition.User;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Evsano.WebAPI.Converters.User
{
    public static class DeleteUsersLogConverter
    {
        public static DeleteUsersLog FromDTO(DeleteUsersLogDTO dto)
        {
            if (dto == null)
            {
                return null;
            }

            return new DeleteUsersLog()
            {
                Id = dto.Id,
                UserId = dto.UserId,
                UserName = dto.UserName,
                Status = dto.Status,
                ErrorMessage = dto.ErrorMessage,
                Date = dto.Date
            };
        }

        /// <summary>
        /// A null input returns null rather than an empty sequence. The mapping runs lazily when
        /// the result is enumerated, and any null entry maps to null.
        /// </summary>
        public static IEnumerable<DeleteUsersLog> FromDTO(IEnumerable<DeleteUsersLogDTO> dtos)
        {
            if (dtos == null)
            {
                return null;
            }

            return dtos.Select(FromDTO);
        }
    }
}
