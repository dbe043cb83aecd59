using System;

namespace Torrira.Business.DataProcessing.Importation
{
    /// <summary>
    /// A respondent of the survey already has the e-mail of the record being imported.
    /// </summary>
    [Serializable]
    public class DuplicateEmailException : Exception
    {
        public DuplicateEmailException(string email)
            : base("##ErrorMessage_DuplicateEmail##:" + email)
        {
            Email = email;
        }

        public string Email { get; private set; }
    }
}
