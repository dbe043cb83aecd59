using Evsano.API.DTO.Security;
using Evsano.Model.EvsanoDatabase;

namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// The client's sign-in settings (written from the users controller): Active Directory sign-in outside SaaS,
    /// the multi-factor settings in SaaS, and whether the user may change them.
    /// </summary>
    public class AuthenticationSettingsModel
    {
        public bool IsSaaS { get; set; }
        public bool CanModify { get; set; }
        public bool UseADAuthentication { get; set; }
        public string ADDomain { get; set; }
        public MfaSettings MfaSettings { get; set; }
    }

    /// <summary>
    /// The client's password policy (written from the users controller, which saves it with
    /// SystemFacade.UpdatePasswordPolicy): the rules as the client row holds them.
    /// </summary>
    public class PasswordPolicyModel
    {
        public PasswordPolicyModel()
        {
        }

        public PasswordPolicyModel(Client client)
        {
            PasswordMinLength = client.PasswordMinimumLength;
            PasswordContainsDigitsAndLetters = client.PasswordMustContainDigitsNLetters;
            PasswordContainUpperAndLowerCase = client.PasswordMustContainUpperNLowerCase;
            PasswordLifeLength = client.PasswordLifeLength;
            EnforcePasswordHistory = client.EnforcePasswordHistory;
            MinimumPasswordAge = client.MinimumPasswordAge;
            PasswordChangeAfterCreation = client.MustChangePasswordOnCreate;
            MaxLoginAttempts = client.MaxLoginAttempts;
            LockedOutPeriod = client.LockedOutPeriod;
        }

        public int? PasswordMinLength { get; set; }
        public bool PasswordContainsDigitsAndLetters { get; set; }
        public bool PasswordContainUpperAndLowerCase { get; set; }
        public int? PasswordLifeLength { get; set; }
        public int? EnforcePasswordHistory { get; set; }
        public int? MinimumPasswordAge { get; set; }
        public bool PasswordChangeAfterCreation { get; set; }
        public int? MaxLoginAttempts { get; set; }
        public int? LockedOutPeriod { get; set; }
    }
}
