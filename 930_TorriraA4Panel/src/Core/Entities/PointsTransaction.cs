/*
 * Records one points movement for a panelist: an amount, a source byte with its source id, an
 * operation byte, a message, and who created it when.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
  public class PointsTransaction
  {
    [Required]
    public int Id { get; set; }

    /// <summary>
    /// Source and Operation are single bytes, so each holds a value from 0 to 255.
    /// </summary>
    [Required]
    public byte Source { get; set; }

    [Required]
    public int SourceId { get; set; }

    [Required]
    public byte Operation { get; set; }

    [Required]
    public int Amount { get; set; }

    [Required(AllowEmptyStrings = true)]
    public string Message { get; set; }

    [Required]
    public int CreatedBy { get; set; }

    [Required]
    [DataType(DataType.DateTime)]
    public DateTime CreatedOn { get; set; }

    [Required]
    public int PanelistId { get; set; }

    public virtual Panelist Panelist { get; set; }
  }
}
