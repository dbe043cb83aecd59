/*
 * Carries a pop-up distribution between its DTO and the edit form, and validates the form input.
 * LinkText is required by attribute for every pop-up type. Validate adds the type-dependent
 * checks, so frequency, text and cancel text are required only for pop-up types other than Link.
 */
using Evsano.API.Enums;
using Evsano.API.Survey;
using Resources;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace A4Survey.Areas.Survey.Distribute.Models
{
    public class PopUpDistributionModel : IValidatableObject
    {
        public PopUpDistributionModel()
        {

        }

        /// <summary>
        /// Copies the stored distribution's fields. CurrentPage, SurveyId and SurveyName are not
        /// filled here, so the caller sets them.
        /// </summary>
        public PopUpDistributionModel(PopUpDistributionDTO distribution)
        {
            DistributionId = distribution.Id;
            Name = distribution.Name;
            Type = distribution.PopUpType;
            Frequency = distribution.Frequency;
            Text = distribution.Text;
            CancelText = distribution.CancelText;
            LinkText = distribution.LinkText;
        }

        public int CurrentPage { get; set; }
        public int SurveyId { get; set; }
        public string SurveyName { get; set; }

        public int? DistributionId { get; set; }
        public string Name { get; set; }
        public DistributionPopUpType Type { get; set; }
        /// <summary>
        /// Nullable so that a missing value can be told apart from zero; Validate reports null as a
        /// required-field error for non-Link pop-ups.
        /// </summary>
        public int? Frequency { get; set; }
        /// <summary>
        /// AllowHtml lets ASP.NET MVC request validation accept HTML markup posted into this
        /// property.
        /// </summary>
        [AllowHtml]
        public string Text { get; set; }
        public string CancelText { get; set; }

        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string LinkText { get; set; }

        /// <summary>
        /// Each error is attached to its property name so the view shows it beside that field. A
        /// Link pop-up skips all three checks.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if (Type != DistributionPopUpType.Link)
            {
                if (Frequency == null)
                    yield return new ValidationResult(ErrorMessages.RequiredField, new[] { "Frequency" });

                if (string.IsNullOrWhiteSpace(Text))
                    yield return new ValidationResult(ErrorMessages.RequiredField, new[] { "Text" });

                if (string.IsNullOrWhiteSpace(CancelText))
                    yield return new ValidationResult(ErrorMessages.RequiredField, new[] { "CancelText" });
            }
        }
    }
}
