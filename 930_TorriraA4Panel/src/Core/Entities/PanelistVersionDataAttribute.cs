/*
 * Stores one named value captured for a PanelistVersionData row; under validation Name and Value
 * may be empty but not null.
 */
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
  public class PanelistVersionDataAttribute
  {
    [Required]
    public int Id { get; set; }

    [Required]
    public int PanelistVersionDataId { get; set; }

    [Required(AllowEmptyStrings = true)]
    public string Name { get; set; }

    [Required(AllowEmptyStrings = true)]
    public string Value { get; set; }

    public virtual PanelistVersionData PanelistVersionData { get; set; }
  }
}
