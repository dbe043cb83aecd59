/*
 * Adds a read-only name for display, built from the first and last names and falling back to
 * UserName.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;

    public partial class User
    {
        #region "DisplayName"

        public string DisplayName
        {
            get
            {
                var value = FirstName + " " + LastName;
                // Null names concatenate as empty strings, so when both are null the value is a
                // single space, which switches the result to UserName.
                if (string.IsNullOrWhiteSpace(value))
                    value = UserName;
                return value.Trim();
            }
        }

        #endregion "DisplayName"
    }
}
