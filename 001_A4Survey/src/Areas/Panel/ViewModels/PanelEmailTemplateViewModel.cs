/*
 * Edits a panel email template and builds the two dropdowns it needs. One lists the distribution
 * email templates. The other lists the supported languages, merged from the Languages resource set
 * and from the .NET neutral cultures. Each constructor fills what it can and then builds both
 * lists. Both lists are deferred LINQ queries, so each item's Selected flag compares against
 * TemplateId and Language as they stand when the list is enumerated, not when it was built.
 * ValidateModel adds the checks that data annotations do not cover: a non-zero template id and a
 * well-formed sender address.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;

using Evsano.API.Panel;
using Evsano.Data.DTO;
using EmailTemplateDTO = Evsano.Data.DTO.EmailTemplateDTO;
using Evsano.Model.Panel;
using Evsano.Utilities;

using Resources;

namespace A4Survey.Areas.Panel.ViewModels
{
    public class PanelEmailTemplateViewModel
    {
        public PanelEmailTemplateViewModel()
        {
            // With no templates supplied, the template dropdown is an empty sequence rather than
            // null.
            EmailTemplates = Enumerable.Empty<SelectListItem>();
            SetSupportedLanguagesSelectItems();
        }

        public PanelEmailTemplateViewModel(IEnumerable<EmailTemplateDTO> emailTemplates)
        {
            SetEmailTemplateSelectList(emailTemplates);
            SetSupportedLanguagesSelectItems();
        }

        /// <summary>
        /// Copies the stored template's fields, including TemplateId and Language. The dropdowns
        /// built next mark their selected items by comparing against these two fields.
        /// </summary>
        public PanelEmailTemplateViewModel(EmailTemplate panelEmailTemplate,
            IEnumerable<EmailTemplateDTO> distributionEmailTemplates)
        {
            Id = panelEmailTemplate.Id;
            TemplateType = (EmailTemplateType)panelEmailTemplate.Type;
            TemplateId = panelEmailTemplate.TemplateId;
            Language = panelEmailTemplate.Language;
            FromEmail = panelEmailTemplate.FromEmail;
            FromName = panelEmailTemplate.FromDisplayName;
            Default = panelEmailTemplate.Default;
            SetEmailTemplateSelectList(distributionEmailTemplates);
            SetSupportedLanguagesSelectItems();
        }

        private void SetSupportedLanguagesSelectItems()
        {
            // Resource languages come first, so when both sources produce the same code, GroupBy
            // keeps the resource item and drops the culture one. For example, two "fr" items
            // become the one from the resource set. The merged list is sorted by display text.
            SupportedUILanguages = GetResourcesLanguages().Concat(GetCultureInfoLanguages())
                                                          .GroupBy(l => l.Value)
                                                          .Select(g => g.First())
                                                          .OrderBy(l => l.Text);
        }

        private IEnumerable<SelectListItem> GetCultureInfoLanguages()
        {
            // Takes every neutral culture and looks up its display name. Cultures with no Name_
            // resource entry get a null or empty Text and are filtered out.
            return CultureInfo.GetCultures(CultureTypes.NeutralCultures)
                              .Select(CreateLanguageItem)
                              .Where(x => !string.IsNullOrEmpty(x.Text));
        }

        private IEnumerable<SelectListItem> GetResourcesLanguages()
        {
            // Reads every entry of the Languages resource set for the current UI culture. The two
            // true arguments let the set be created if needed and fall back to parent cultures.
            return Resources.Languages.ResourceManager.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true)
                                                      .Cast<System.Collections.DictionaryEntry>()
                                                      .Select(CreateLanguageItem);
        }

        /// <summary>
        /// The resource key uses the lowercased two-letter code, but Selected compares the code as
        /// returned against Language with a case-sensitive test.
        /// </summary>
        private SelectListItem CreateLanguageItem(CultureInfo culture)
        {
            return new SelectListItem
            {
                Text = Resources.Languages.ResourceManager.GetString("Name_" + culture.TwoLetterISOLanguageName.ToLower()),
                Selected = culture.TwoLetterISOLanguageName == Language,
                Value = culture.TwoLetterISOLanguageName
            };
        }

        private SelectListItem CreateLanguageItem(System.Collections.DictionaryEntry resource)
        {
            // Keeps the text after the last underscore as the language code, so the key "Name_de"
            // gives "de". The entry's value becomes the display text.
            var languageKey = resource.Key.ToString().Split('_').Last();
            return new SelectListItem
            {
                Text = resource.Value.ToString(),
                Selected = languageKey == Language,
                Value = languageKey
            };
        }

        /// <summary>
        /// Each template becomes an item whose value is its id as text. The item is selected when
        /// that id equals TemplateId.
        /// </summary>
        public void SetEmailTemplateSelectList(IEnumerable<EmailTemplateDTO> templates)
        {
            EmailTemplates = templates.Select(e => new SelectListItem
            {
                Text = e.Name,
                Selected = e.Id == TemplateId,
                Value = e.Id.ToString()
            });
        }

        public int Id { get; set; }

        [Required]
        [Display(Name = "EmailTemplate", ResourceType = typeof(Labels))]
        public int TemplateId { get; set; }

        [Required]
        [Display(Name = "Language", ResourceType = typeof(Labels))]
        public string Language { get; set; }

        [Display(Name = "Type", ResourceType = typeof(Labels))]
        public EmailTemplateType TemplateType { get; set; }

        [Display(Name = "SenderEmailAddress", ResourceType = typeof(Labels))]
        public string FromEmail { get; set; }

        [Display(Name = "SenderDisplayName", ResourceType = typeof(Labels))]
        public string FromName { get; set; }

        [Display(Name = "Default", ResourceType = typeof(Labels))]
        public bool Default { get; set; }

        public IEnumerable<SelectListItem> EmailTemplates { get; set; }

        public IEnumerable<SelectListItem> SupportedUILanguages { get; set; }

        /// <summary>
        /// Runs both checks even after the first fails, so both errors can be added in one pass.
        /// The method returns false if either check adds an error. A template id of 0 counts as
        /// missing. The sender email is optional and is only validated when it is non-empty.
        /// </summary>
        public bool ValidateModel(ModelStateDictionary modelState)
        {
            var result = true;
            if (TemplateId == 0)
            {
                modelState.AddModelError("TemplateId", string.Format(ErrorMessages.RequiredField, TemplateId));
                result = false;
            }

            if (!string.IsNullOrEmpty(FromEmail) && !Evsano.Utilities.Validator.ValidateEmail(FromEmail, false))
            {
                modelState.AddModelError("FromEmail", string.Format(ErrorMessages.EmailAddressInvalid, FromEmail));
                result = false;
            }

            return result;
        }
    }
}
