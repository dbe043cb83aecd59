/*
 * Edits a panel's settings as one boolean per option, so a form can bind each checkbox. The DTO
 * constructor unpacks the panel's flag enums into those booleans. RequiredFields and
 * GetImportDuplicateOptions pack the ticked booleans back into flag values. AutoResolveDuplicate,
 * EnableModificationTracking and EnableVersioning are copied straight from the DTO, and nothing
 * here packs them back. The parameterless constructor gives a new panel its starting choices.
 */
using System.ComponentModel.DataAnnotations;

using Evsano.API.Panel;

namespace A4Survey.Areas.Panel.ViewModels
{
    public class EditPanelViewModel
    {
        public EditPanelViewModel()
        {
            // Defaults for a new panel: duplicate detection by email is on, versioning is on, and
            // first name, last name and email are required. Every other option starts false.
            DuplicateEmail = EnableVersioning = RF_Email = RF_LastName = RF_FirstName = true;
        }

        public EditPanelViewModel(PanelPropertiesDTO panel)
        {
            Id = panel.Id;
            Name = panel.Name;
            Description = panel.Description;
            EnableModificationTracking = panel.EnableModificationTracking;
            // True only when the auto-resolve options include the case where first name, last name
            // and email are all identical.
            AutoResolveDuplicate =
                panel.ImportAutoResolveOptions.HasFlag(ImportAutoResolveOptions.WhenFirstLastNameAndEmailIdentical);
            DuplicateEmail = panel.ImportDuplicateOptions.HasFlag(ImportDuplicateOptions.Email);
            DuplicateFirstLastName = panel.ImportDuplicateOptions.HasFlag(ImportDuplicateOptions.FirstLastName);
            DuplicateFirstLetterOfFirstLastName =
                panel.ImportDuplicateOptions.HasFlag(ImportDuplicateOptions.FirstLetterOfFirstLastName);
            DuplicateFirstLastNameSoundex =
                panel.ImportDuplicateOptions.HasFlag(ImportDuplicateOptions.FirstLastNameSoundex);
            EnableVersioning = panel.EnableVersioning;
            // The DTO stores required fields as a plain int. It is cast to the flags enum so each
            // member can be tested with HasFlag.
            var requiredFields = (PanelRequiredFields)panel.RequiredFields;
            RF_FirstName = requiredFields.HasFlag(PanelRequiredFields.FirstName);
            RF_LastName = requiredFields.HasFlag(PanelRequiredFields.LastName);
            RF_UserName = requiredFields.HasFlag(PanelRequiredFields.UserName);
            RF_Email = requiredFields.HasFlag(PanelRequiredFields.Email);
            RF_Password = requiredFields.HasFlag(PanelRequiredFields.Password);
            RF_Gender = requiredFields.HasFlag(PanelRequiredFields.Gender);
            RF_DateOfBirth = requiredFields.HasFlag(PanelRequiredFields.DateOfBirth);
            RF_TimeZone = requiredFields.HasFlag(PanelRequiredFields.TimeZone);
            RF_Language = requiredFields.HasFlag(PanelRequiredFields.Language);
        }

        public int Id { get; set; }

        [Required]
        public string Name { get; set; }

        public string Description { get; set; }

        public bool EnableModificationTracking { get; set; }

        public bool EnableVersioning { get; set; }

        public bool AutoResolveDuplicate { get; set; }

        public bool DuplicateEmail { get; set; }

        public bool DuplicateFirstLastName { get; set; }

        public bool DuplicateFirstLetterOfFirstLastName { get; set; }

        public bool DuplicateFirstLastNameSoundex { get; set; }

        public bool RF_FirstName { get; set; }

        public bool RF_LastName { get; set; }

        public bool RF_Email { get; set; }

        public bool RF_UserName { get; set; }

        public bool RF_Password { get; set; }

        public bool RF_Gender { get; set; }

        public bool RF_DateOfBirth { get; set; }

        public bool RF_TimeZone { get; set; }

        public bool RF_Language { get; set; }

        /// <summary>
        /// Builds the int form of the required fields by adding the numeric value of each ticked
        /// RF_ flag, and an unticked flag adds 0. The sum equals a bitwise OR, and so round-trips
        /// through the DTO constructor, when each PanelRequiredFields member is a distinct single
        /// bit. For example, ticking FirstName and Email gives (int)FirstName + (int)Email.
        /// </summary>
        public int RequiredFields
        {
            get
            {
                return (RF_FirstName ? (int)PanelRequiredFields.FirstName : 0) +
                       (RF_LastName ? (int)PanelRequiredFields.LastName : 0) +
                       (RF_Email ? (int)PanelRequiredFields.Email : 0) +
                       (RF_UserName ? (int)PanelRequiredFields.UserName : 0) +
                       (RF_Password ? (int)PanelRequiredFields.Password : 0) +
                       (RF_Gender ? (int)PanelRequiredFields.Gender : 0) +
                       (RF_DateOfBirth ? (int)PanelRequiredFields.DateOfBirth : 0) +
                       (RF_TimeZone ? (int)PanelRequiredFields.TimeZone : 0) +
                       (RF_Language ? (int)PanelRequiredFields.Language : 0);
            }
        }

        /// <summary>
        /// Rebuilds the duplicate-detection flags by ORing in one flag for each ticked Duplicate
        /// option. AutoResolveDuplicate is not part of this value.
        /// </summary>
        public ImportDuplicateOptions GetImportDuplicateOptions()
        {
            // Starts with no flags set, so the result is 0 when no Duplicate option is ticked.
            ImportDuplicateOptions options = 0;

            if (DuplicateEmail)
            {
                options = options | ImportDuplicateOptions.Email;
            }

            if (DuplicateFirstLastName)
            {
                options = options | ImportDuplicateOptions.FirstLastName;
            }

            if (DuplicateFirstLetterOfFirstLastName)
            {
                options = options | ImportDuplicateOptions.FirstLetterOfFirstLastName;
            }

            if (DuplicateFirstLastNameSoundex)
            {
                options = options | ImportDuplicateOptions.FirstLastNameSoundex;
            }

            return options;
        }
    }
}
