/*
 * A view model for one exclusion-list entry, built either empty or from an exclusion list item and
 * its custom field definitions. The mapping constructor copies the item's fields, then fills each
 * custom field's Value from the item's matching Custom property. SurveyName is never set by that
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Survey;

namespace A4Survey.Areas.Settings.Models
{
  public class ExclusionModel
  {
    public ExclusionModel()
    {
    }

    public ExclusionModel(ExclusionListItemDTO exclusion, IEnumerable<ExclusionListCustomFieldDTO> customFields)
    {
      Id = exclusion.Id;
      Email = exclusion.Email;
      Phone = exclusion.Phone;
      // A missing survey id becomes 0.
      SurveyId = exclusion.SurveyId.GetValueOrDefault();
      RespondentId = exclusion.RespondentId;
      Active = exclusion.Active;
      CreatedById = exclusion.CreatedById;
      CreatedBy = exclusion.CreatedBy;
      CreatedOn = exclusion.CreatedOn;
      ModifiedById = exclusion.ModifiedById;
      ModifiedBy = exclusion.ModifiedBy;
      ModifiedOn = exclusion.ModifiedOn;

      CustomFields = customFields.ToArray();

      for (var i = 0; i < CustomFields.Length; i++)
      {
        // The property is found by name, so a field with ColumnNumber 3 reads Custom3; with no
        // such property, that field's Value is left as it was.
        var prop = typeof(ExclusionListItemDTO).GetProperty($"Custom{CustomFields[i].ColumnNumber}");
        if (prop != null)
        {
          CustomFields[i].Value = Convert.ToString(prop.GetValue(exclusion));
        }
      }

    }

    public int Id { get; set; }
    public string Email { get; set; }
    public string Phone { get; set; }
    public int SurveyId { get; set; }
    public string SurveyName { get; set; }
    public int RespondentId { get; set; }

    /// <summary>
    /// Only the parameterless constructor keeps this default; mapping overwrites it from the item.
    /// </summary>
    public bool Active { get; set; } = true;

    //audit fields
    public int? CreatedById { get; set; }
    public string CreatedBy { get; set; }
    public DateTime? CreatedOn { get; set; }
    public int? ModifiedById { get; set; }
    public string ModifiedBy { get; set; }
    public DateTime? ModifiedOn { get; set; }

    public ExclusionListCustomFieldDTO[] CustomFields { get; set; }
  }
}
