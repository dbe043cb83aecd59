/*
 * Converts rename-user log DTOs into RenameUsersLog models, singly or as a sequence. Each one
 * keeps both the old and new user names along with the status, error message and date.
 */
using Evsano.API.DTO.Client;
using Evsano.WebAPI.Models.Definition.User;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Evsano.WebAPI.Converters.User
{
    /// <summary>
    /// The class itself is not static, but both FromDTO overloads are, so they are called on the
    /// type.
    /// </summary>
    public class RenameUsersLogConverter
    {
        public static RenameUsersLog FromDTO(RenameUsersLogDTO dto)
        {
            if (dto == null)
            {
                return null;
            }

            return new RenameUsersLog()
            {
                Id = dto.Id,
                UserId = dto.UserId,
                OldUserName= dto.OldUserName,
                NewUserName = dto.NewUserName,
                Status = dto.Status,
                ErrorMessage = dto.ErrorMessage,
                Date = dto.Date
            };
        }

        /// <summary>
        /// A null input returns null. Conversion is deferred until enumeration, and null entries
        /// map to null.
        /// </summary>
        public static IEnumerable<RenameUsersLog> FromDTO(IEnumerable<RenameUsersLogDTO> dtos)
        {
            if (dtos == null)
            {
                return null;
            }

            return dtos.Select(FromDTO);
        }
    }
}
