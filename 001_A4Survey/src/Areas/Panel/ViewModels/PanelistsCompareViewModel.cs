/*
 * Builds a side-by-side comparison of an imported panelist and the existing panelist it matches.
 * The constructor turns each standard field into display text and pairs each attribute definition
 * with both panelists' values. The Get…Status methods return "modified" or an empty string for
 * each field. Every comparison is an ordinal string comparison of the prepared display text, not
 * of the raw values.
 */
using System.Collections.Generic;
using System.Linq;

using Evsano.API.Panel;

namespace A4Survey.Areas.Panel.ViewModels
{
    public class PanelistsCompareViewModel
    {
        public PanelistsCompareViewModel(PanelistDTO importedPanelist, PanelistDTO existingPanelist, PanelAttributeDTO[] attributeDefinitions)
        {
            {
                ImportedPanelistUserName = importedPanelist.UserName;
                ImportedPanelistFirstName = importedPanelist.FirstName;
                ImportedPanelistLastName = importedPanelist.LastName;
                ImportedPanelistEmail = importedPanelist.Email;
                // Gender text is a Labels resource looked up by the enum member's name.
                // ResourceManager returns null when no entry exists.
                ImportedPanelistGender = Resources.Labels.ResourceManager.GetString(importedPanelist.Gender.ToString());
                // A date becomes a short date string in the current culture, and a missing date
                // shows the NotSpecified label.
                ImportedPanelistDateOfBirth = importedPanelist.DateOfBirth.HasValue ? importedPanelist.DateOfBirth.Value.ToShortDateString() : Resources.Labels.NotSpecified;
                // A blank language code shows NotSpecified. Otherwise the display name comes from
                // the Name_ entry keyed by the lowercased code.
                ImportedPanelistLanguage = string.IsNullOrWhiteSpace(importedPanelist.Language) ? Resources.Labels.NotSpecified : Resources.Languages.ResourceManager.GetString("Name_" + importedPanelist.Language.ToLower());
                IsExistingPanelistObfuscated = existingPanelist.IsObfuscated;
                ExistingPanelistUserName = existingPanelist.UserName;
                ExistingPanelistFirstName = existingPanelist.FirstName;
                ExistingPanelistLastName = existingPanelist.LastName;
                ExistingPanelistEmail = existingPanelist.Email;
                ExistingPanelistGender = Resources.Labels.ResourceManager.GetString(existingPanelist.Gender.ToString());
                ExistingPanelistDateOfBirth = existingPanelist.DateOfBirth.HasValue ? existingPanelist.DateOfBirth.Value.ToShortDateString() : Resources.Labels.NotSpecified;
                ExistingPanelistLanguage = string.IsNullOrWhiteSpace(existingPanelist.Language) ? Resources.Labels.NotSpecified : Resources.Languages.ResourceManager.GetString("Name_" + existingPanelist.Language.ToLower());

                var importedPanelistAttribute = importedPanelist.PanelistAttributes.ToArray();
                var existingPanelistAttribute = existingPanelist.PanelistAttributes.ToArray();

                if (importedPanelistAttribute != null && existingPanelistAttribute != null)
                {
                    // Produces one entry per attribute definition, named after it. Each side takes
                    // the first of that panelist's attributes with a matching
                    // AttributeDefinitionId, or null when it has none. The query is deferred, so
                    // the matching runs again each time AttributeFields is enumerated.
                    AttributeFields = attributeDefinitions.Select(md => new PanelistAttributeDTO
                    {
                        Name = md.Name,
                        ImportedAttributeDefinition = importedPanelistAttribute.FirstOrDefault(x => x.AttributeDefinitionId == md.Id),
                        ExistingAttributeDefinition = existingPanelistAttribute.FirstOrDefault(x => x.AttributeDefinitionId == md.Id)
                    });
                }
            }
        }

        public string ImportedPanelistUserName { get; set; }

        public string ImportedPanelistFirstName { get; set; }

        public string ImportedPanelistLastName { get; set; }

        public string ImportedPanelistEmail { get; set; }

        public string ImportedPanelistGender { get; set; }

        public string ImportedPanelistDateOfBirth { get; set; }

        public string ImportedPanelistLanguage { get; set; }

        public string ExistingPanelistUserName { get; set; }

        public string ExistingPanelistFirstName { get; set; }

        public string ExistingPanelistLastName { get; set; }

        public string ExistingPanelistEmail { get; set; }

        public string ExistingPanelistGender { get; set; }

        public string ExistingPanelistDateOfBirth { get; set; }

        public string ExistingPanelistLanguage { get; set; }

        public bool IsExistingPanelistObfuscated { get; set; }

        public string GetUserNameStatus()
        {
            return ImportedPanelistUserName != ExistingPanelistUserName ? "modified" : string.Empty;
        }

        public string GetFirstNameStatus()
        {
            return !IsExistingPanelistObfuscated && ImportedPanelistFirstName != ExistingPanelistFirstName
                ? "modified"
                : string.Empty;
        }

        public string GetLastNameStatus()
        {
            return !IsExistingPanelistObfuscated && ImportedPanelistLastName != ExistingPanelistLastName
                ? "modified"
                : string.Empty;
        }

        public string GetEmailStatus()
        {
            return !IsExistingPanelistObfuscated && ImportedPanelistEmail != ExistingPanelistEmail
                ? "modified"
                : string.Empty;
        }

        public string GetGenderStatus()
        {
            return ImportedPanelistGender != ExistingPanelistGender ? "modified" : string.Empty;
        }

        /// <summary>
        /// Compares the formatted strings, so two dates with the same short-date text count as
        /// unchanged.
        /// </summary>
        public string GetDateOfBirthStatus()
        {
            return ImportedPanelistDateOfBirth != ExistingPanelistDateOfBirth ? "modified" : string.Empty;
        }

        public string GetLanguageStatus()
        {
            return ImportedPanelistLanguage != ExistingPanelistLanguage ? "modified" : string.Empty;
        }

        public IEnumerable<PanelistAttributeDTO> AttributeFields { get; set; }
    }
}
