/*
 * Records one applied database upgrade: its id and number, the date it was applied and an optional
 * comment of up to 255 characters.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
  /// <summary>
  /// Upgrade information.
  /// </summary>
  public class TorriraDbUpgrade
  {
    [Required]
    public int UpgradeId { get; set; }

    [Required]
    public int UpgradeNumber { get; set; }

    [Required]
    [DataType(DataType.DateTime)]
    public DateTime UpgradeDate { get; set; }

    [MaxLength(255)]
    [StringLength(255)]
    public string UpgradeComment { get; set; }
  }
}
