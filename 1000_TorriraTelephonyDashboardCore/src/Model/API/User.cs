/*
 * User with id, context name, login name, first name and last name.
 */
namespace Torrira.Telephony.Dashboard.Core.Model.API
{
    public class User
    {
        public int Id { get; set; }

        public string Context { get; set; }

        public string UserName { get; set; }

        public string Firstname { get; set; }

        public string Lastname { get; set; }
    }
}
