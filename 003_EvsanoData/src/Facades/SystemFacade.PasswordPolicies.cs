using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.Framework.Security;
using Evsano.Model.EvsanoDatabase;
using Resources;

namespace Evsano.Data.Facades
{
    /// <summary>
    /// A client's password policy, as the portal's password forms (reset, profile, user editor) check a new
    /// password against it: the rules UpdatePasswordPolicy stores on the client, a zero or false rule being off.
    /// </summary>
    public partial class SystemFacade
    {
        /// <summary>
        /// The login of the user name in the client the context names; with no context, the system administrator's
        /// login of that name, else the login in the user name's client (as AuthenticateUser looks it up). Null when none.
        /// </summary>
        public virtual UserLogin GetUser(string userName, string context)
        {
            var db = DataContext.Config.GetEvsanoEntities();
            string name = (userName ?? string.Empty).Trim();
            int? clientId = null;
            if (!string.IsNullOrEmpty(context) || !db.UserLogins.Any(x => x.UserName == name && x.ClientId == null))
            {
                clientId = GetClientId(context, name);
                if (clientId == null)
                {
                    return null;
                }
            }
            return db.UserLogins.FirstOrDefault(x => x.UserName == name && x.ClientId == clientId);
        }

        /// <summary>
        /// One message for each of the client's format rules the password breaks: its minimum length, digits and
        /// letters, upper and lower case letters. The policy holds no rule on the user name.
        /// </summary>
        public virtual IEnumerable<string> GetPasswordFormattingErrorMessages(Client client, string userName, string password)
        {
            var errors = new List<string>();
            password = password ?? string.Empty;
            if (client.PasswordMinimumLength > 0 && password.Length < client.PasswordMinimumLength)
            {
                errors.Add(string.Format(ErrorMessages.PasswordMinimumLength, client.PasswordMinimumLength));
            }
            if (client.PasswordMustContainDigitsNLetters && !(password.Any(char.IsDigit) && password.Any(char.IsLetter)))
            {
                errors.Add(ErrorMessages.PasswordDigitsAndLetters);
            }
            if (client.PasswordMustContainUpperNLowerCase && !(password.Any(char.IsUpper) && password.Any(char.IsLower)))
            {
                errors.Add(ErrorMessages.PasswordUpperAndLowerCase);
            }
            return errors;
        }

        /// <summary>
        /// The format rules, then the user's own history: the password may not be one of the user's last
        /// EnforcePasswordHistory passwords (kept hashed with their salt, as SecureHashing hashes them), nor change
        /// before MinimumPasswordAge days have passed since the newest of them.
        /// </summary>
        public virtual IEnumerable<string> GetAllPasswordPoliciesValidationErrors(Client client, UserLogin user, string password)
        {
            var errors = GetPasswordFormattingErrorMessages(client, user.UserName, password).ToList();
            var history = (user.PasswordHistories ?? Enumerable.Empty<PasswordHistory>()).OrderByDescending(h => h.CreationDate).ToList();
            if (client.EnforcePasswordHistory > 0 && history.Take(client.EnforcePasswordHistory).Any(h => h.Salt != null && h.Password != null && SecureHashing.HashPasswordWithSalt(password ?? string.Empty, h.Salt).SequenceEqual(h.Password)))
            {
                errors.Add(ErrorMessages.PasswordUsedRecently);
            }
            if (client.MinimumPasswordAge > 0 && history.Count > 0 && history[0].CreationDate.AddDays(client.MinimumPasswordAge) > DateTime.UtcNow)
            {
                errors.Add(ErrorMessages.PasswordChangedTooRecently);
            }
            return errors;
        }
    }
}
