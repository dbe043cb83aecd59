/*
 * Maps project CAPI settings from a CAPISettingsDTO into a form-bindable model. The DTO
 * constructor copies only the contacts, appointment columns and quota rule; the caller sets the
 * project and questionnaire ids, PageModuleEnabled and the permission flags. Validate yields
 * nothing, so no cross-field rules apply here.
 */
using A4Survey.ValidationAttributes;
using Evsano.API.MultiMode;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace A4Survey.Areas.Project.Models;

public class CAPISettingsModel : IValidatableObject
{
    public CAPISettingsModel()
    {
    }

    public CAPISettingsModel(CAPISettingsDTO settings)
    {
        if (settings.MessagingContactsIds is not null)
        {
            // The id list is joined with commas, so ids [3, 7] become "3,7"; a null list leaves
            // the property null.
            MessagingContactsIds = string.Join(",", settings.MessagingContactsIds);
        }
        InterviewerAppointmentColumns = settings.InterviewerAppointmentColumns;
        QuotasEnforcementRule = settings.QuotasEnforcementRule;
    }

    public int ProjectId { get; set; }
    public int QuestionnaireId { get; set; }
    public string MessagingContactsIds { get; set; }
    public IEnumerable<InterviewerAppointmentDTO> InterviewerAppointmentColumns { get; set; }
    public Evsano.API.MultiMode.ModuleEnabled PageModuleEnabled { get; set; }
    public QuotaEnforcementRuleType QuotasEnforcementRule { get; set; }
    public bool CanChangeContacts { get; set; }
    public bool CanViewInterviewerQuotas { get; set; }
    public bool CanModifyAppntColumns { get; set; }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        return Enumerable.Empty<ValidationResult>();
    }
}
