using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Resources;
using Evsano.Utilities;

namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// User group model
    /// </summary>
    public class UserGroupModel : IValidatableObject
    {
        /// <summary>
        /// Group Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Group Name
        /// </summary>
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Mfa Authentication Active
        /// </summary>
        public bool MfaActive { get; set; }

        /// <summary>
        /// GroupRoles
        /// </summary>
        public string Roles { get; set; }

        /// <summary>
        /// Created By
        /// </summary>
        public string CreatedBy { get; set; }

        /// <summary>
        /// Created On
        /// </summary>
        public DateTime? CreatedOn { get; set; }

        /// <summary>
        /// Modified By
        /// </summary>
        public string ModifiedBy { get; set; }

        /// <summary>
        /// Modified On
        /// </summary>
        public DateTime? ModifiedOn { get; set; }

        /// <summary>
        /// Can Modify
        /// </summary>
        public bool CanModify { get; set; }

        /// <summary>
        /// IsSystemGroup
        /// Distinguishes if group is a system one or not.
        /// </summary>
        public bool IsSystemGroup { get; set; }

        /// <summary>
        /// CanViewRoles
        /// </summary>
        public bool CanViewRoles { get; set; }

        /// <summary>
        /// Mfa Enabled
        /// </summary>
        public bool MfaEnabled { get; set; }

        /// <summary>
        /// User group validator
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns></returns>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            //group name required but not on Update()
            if (this.Id == 0)
            {
                //Custom validation of a Directory Server reserved Name and invalid characters to prevent breaking functionality that relies upon these.
                if (Evsano.Utilities.Validator.IsDirectoryServerReservedName(this.Name) || Evsano.Utilities.Validator.HasInvalidCharacter(this.Name))
                {
                    // These checks run only when a group is created, meaning Id is 0. A renamed
                    // group is not checked for reserved names or invalid characters.
                    yield return new ValidationResult(ErrorMessages.InvalidDirectoryServerName,
                        new[] { "Name" });
                }
            }
        }
    }
}
