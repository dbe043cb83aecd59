/*
 * Describes a sample of panelists drawn from one Panel. It carries a current and a maximum size,
 * an optional survey, filter and linked task, a status byte and the last change. Member panelists
 * are held in a collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
  public class Sample
  {
    [Required]
    public int Id { get; set; }

    [Required(AllowEmptyStrings = true)]
    public string Name { get; set; }

    [Required]
    public int Size { get; set; }

    [Required]
    public int MaxSize { get; set; }

    /// <summary>
    /// SurveyId and SurveyName are nullable, so a sample can exist without a survey.
    /// </summary>
    public int? SurveyId { get; set; }

    public string SurveyName { get; set; }

    [Required]
    [DataType(DataType.DateTime)]
    public DateTime ModifiedOn { get; set; }

    [Required]
    public int ModifiedBy { get; set; }

    [Required]
    public bool Dynamic { get; set; }

    [Required]
    public int PanelId { get; set; }

    public int? PanelistFilterId { get; set; }

    [Required]
    public byte Status { get; set; }

    public int? LinkedTaskId { get; set; }

    public virtual ICollection<Panelist> Panelists { get; set; }

    public virtual Panel Panel { get; set; }

    public Sample()
    {
      // Setting Dynamic to false matches the bool default. An empty Panelists list lets members be
      // added at once.
      Dynamic = false;
      Panelists = new List<Panelist>();
    }
  }
}
