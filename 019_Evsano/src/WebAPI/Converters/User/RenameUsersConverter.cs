/*
 * Converts rename-user requests from the web model into client DTOs, copying the id and the old
 * and new user names. A null request or a null list returns null, and the list version converts
 * each item lazily.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API.DTO.Client;
using Evsano.WebAPI.Models.Definition.User;

namespace Evsano.WebAPI.Converters.User;

public static class RenameUsersConverter
{
    public static RenameUsersDTO ToDTO(Evsano.WebAPI.Models.Definition.User.RenameUsers user)
    {
        if (user is null) return null;

        return new RenameUsersDTO()
        {
            Id = user.Id,
            OldUserName = user.OldUserName,
            NewUserName = user.NewUserName
        };
    }


    public static IEnumerable<RenameUsersDTO> ToDTO(IEnumerable<Evsano.WebAPI.Models.Definition.User.RenameUsers> users)
    {
        if (users is null) return null;

        return users.Select(ToDTO);
    }

}
