/*
 * Lists a user or a group in one shape; TypeLabel gives the Users label for UserOrGroupType.User
 * and the Groups label for any other value.
 */
using Evsano.API.Enums;
using Resources;

namespace Evsano.API.Client.DTO
{
    public class UserOrGroupDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public UserOrGroupType Type { get; set; }

        public string TypeLabel 
        {
            get
            {
                return (Type == UserOrGroupType.User ? Labels.Users : Labels.Groups);
            }
        }

        public int? ExternalId { get; set; }
    }
}
