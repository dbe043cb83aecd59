/*
 * Holds a database version label of up to 100 characters, with an optional upgrade date and
 * comment.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
  /// <summary>
  /// Version information.
  /// </summary>
  public class TorriraDbVersion
  {
    [Required]
    public int VersionId { get; set; }

    [Required(AllowEmptyStrings = true)]
    [MaxLength(100)]
    [StringLength(100)]
    public string Version { get; set; }

    /// <summary>
    /// Nullable, so a version row may have no upgrade date.
    /// </summary>
    [DataType(DataType.DateTime)]
    public DateTime? UpgradeDate { get; set; }

    [MaxLength(255)]
    [StringLength(255)]
    public string Comment { get; set; }
  }
}
