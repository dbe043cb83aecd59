/*
 * Rejects names that contain any of the characters / \ ; % = $ > < ( ) *, or that equal a reserved
 * name. It reports the InvalidDirectoryServerName resource message unless another is configured.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Resources;
using System.Text.RegularExpressions;
using Evsano.Framework.Configuration;

namespace A4Survey.ValidationAttributes
{
    public class DirectoryServerNameAttribute : ValidationAttribute
    {
        private Regex invalidNames;
        /// <summary>
        /// The match ignores case but covers the whole value, so "sysadmins" fails while
        /// "SysAdmins2" passes this check.
        /// </summary>
        private string[] reservedNames = new string[] { "System", "Servers", "SqlServer01", "Global Schedules", "Workstation List", "System Config", "Pronto Call Result",
            "SysAdmins", "Interviewers", "Administrators", "Administrator", "Phone Templates", "Permissions", "SysAdmin_Template", "SysAdmin_Profile", "_Reserved_Torrira_Users_PG_1963_" };

        public DirectoryServerNameAttribute()
        {
            this.invalidNames = new Regex("[/\\\\;%=$><()*]+", RegexOptions.Multiline);
            // These defaults are set in the constructor, so named arguments on the attribute,
            // which are applied afterwards, can still replace them.
            if (string.IsNullOrWhiteSpace(ErrorMessageResourceName))
            {
                ErrorMessageResourceName = "InvalidDirectoryServerName";
            }
            if (ErrorMessageResourceType == null)
            {
                ErrorMessageResourceType = typeof(ErrorMessages);
            }

        }


        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Convert.ToString turns null into an empty string, which passes both checks.
            string strValue = Convert.ToString(value);
            if (this.invalidNames.IsMatch(strValue) || this.reservedNames.Contains(strValue, StringComparer.InvariantCultureIgnoreCase))
            {
                return new ValidationResult(FormatErrorMessage(validationContext.DisplayName));
            }
            return ValidationResult.Success;
        }
    }
}
