/*
 * Builds a web-API User definition from a UserDTO. The method is an instance method, so a
 * UserConverter object is needed to call it.
 */
using Evsano.API.Client.DTO;
using Evsano.API.WebAPI.Definition.User;
using System;
using System.Web;

namespace Evsano.WebAPI.Converters.User
{
    public class UserConverter
    {
        /// <summary>
        /// userDTO must not be null, since reading its properties would throw
        /// NullReferenceException. TimeZoneName maps to TimeZone.
        /// </summary>
        public API.WebAPI.Definition.User.User ConvertToUserDefinition(UserDTO userDTO)
        {
            return new API.WebAPI.Definition.User.User()
            {
                Id = userDTO.Id,
                Username = userDTO.UserName,
                Email = userDTO.Email,
                Active = userDTO.Active,
                TimeZone = userDTO.TimeZoneName,
                Language = userDTO.Language,
                LastName = userDTO.Lastname,
                FirstName = userDTO.Firstname,
                Title = userDTO.Title,
            };
        }
    }
}
