/*
 * Records one version of a panelist, with a status byte and who created it and when; the captured
 * values sit in the child PanelistVersionData collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
  public class PanelistVersion
  {
    [Required]
    public int Id { get; set; }

    [Required]
    public int PanelistId { get; set; }

    [Required]
    public byte Status { get; set; }

    [Required]
    [DataType(DataType.DateTime)]
    public DateTime CreatedOn { get; set; }

    [Required]
    public int CreatedBy { get; set; }

    public virtual ICollection<PanelistVersionData> PanelistVersionDatas { get; set; }

    public virtual Panelist Panelist { get; set; }

    public PanelistVersion()
    {
      // Starting with an empty list lets a new version take data rows without a null check.
      PanelistVersionDatas = new List<PanelistVersionData>();
    }
  }
}
