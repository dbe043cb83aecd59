/*
 * Turns DeleteUsers models into DeleteUsersDTO objects, singly or as a sequence, keeping only Id
 * and UserName.
 */
using Evsano.API.DTO.Client;
using Evsano.WebAPI.Models.Definition.User;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Evsano.WebAPI.Converters.User
{
    public static class DeleteUsersConverter
    {
        public static DeleteUsersDTO ToDTO(DeleteUsers user)
        {
            if (user == null)
            {
                return null;
            }

            return new DeleteUsersDTO()
            {
                Id = user.Id,
                UserName = user.UserName
            };
        }

        /// <summary>
        /// A null sequence returns null, not an empty one. Select is deferred, so each item is
        /// converted only when the result is enumerated, and null items become null DTOs.
        /// </summary>
        public static IEnumerable<DeleteUsersDTO> ToDTO(IEnumerable<DeleteUsers> users)
        {
            if (users == null)
            {
                return null;
            }

            return users.Select(ToDTO);
        }
    }
}
