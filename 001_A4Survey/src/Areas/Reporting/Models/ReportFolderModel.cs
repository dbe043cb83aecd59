/*
 * View model for a report folder. A new folder can be modified by default, and the DTO constructor
 * copies the folder fields while showing ModifiedOn in the current session's time zone.
 */
using Evsano.API.DTO;
using A4Survey.StateManagement;
using System;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Reporting.Models
{
  public class ReportFolderModel
  {
    #region Properties

    public int Id { get; set; }

    public int ParentId { get; set; }

    [Required]
    public string Name { get; set; }

    public bool CanModify { get; set; }

    public string CreatedBy { get; set; }

    public DateTime? CreatedOn { get; set; }

    public string ModifiedBy { get; set; }

    public DateTime? ModifiedOn { get; set; }

    #endregion Properties

    #region Constructors

    public ReportFolderModel()
    {
      CanModify = true;
    }

    /// <summary>
    /// CreatedBy and CreatedOn are not copied, so they stay null for folders loaded from a DTO.
    /// </summary>
    public ReportFolderModel(FolderDTO folder)
    {
      Id = folder.Id;
      ParentId = folder.ParentId;
      Name = folder.Name;
      CanModify = folder.CanBeModified;
      ModifiedBy = folder.ModifiedBy;
      if (folder.ModifiedOn != null)
        ModifiedOn = TimeZoneInfo.ConvertTimeFromUtc(folder.ModifiedOn.Value, Context.Current.Session.TimeZone);
    }
   #endregion Constructors
  }
}
