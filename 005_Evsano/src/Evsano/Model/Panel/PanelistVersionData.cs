/*
 * Holds one panelist's personal data as kept in a panelist version, with that version's attribute
 * values in a child collection; the annotations set which fields validation requires and the
 * length limits of the text and byte fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Evsano.Model.Panel
{
  public class PanelistVersionData
  {
    [Required]
    public int Id { get; set; }

    public string UserName { get; set; }

    /// <summary>
    /// Required with AllowEmptyStrings lets an empty name pass validation; only null fails, as for
    /// LastName and Email below.
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    public string FirstName { get; set; }

    [Required(AllowEmptyStrings = true)]
    public string LastName { get; set; }

    [Required(AllowEmptyStrings = true)]
    public string Email { get; set; }

    [Required]
    public byte Gender { get; set; }

    [DataType(DataType.DateTime)]
    public DateTime? DateOfBirth { get; set; }

    [MaxLength(10)]
    [StringLength(10)]
    public string Language { get; set; }

    public string TimeZone { get; set; }

    [Required]
    public bool IsAnonymized { get; set; }

    [Required]
    public byte Status { get; set; }

    public string Groups { get; set; }

    [Required]
    public int PanelistVersionPanelistId { get; set; }

    [Required]
    public int PanelistVersionId { get; set; }

    [MaxLength(32)]
    [StringLength(32)]
    public string Phone { get; set; }

    [MaxLength(64)]
    public byte[] Salt { get; set; }

    [MaxLength(64)]
    public byte[] PasswordHash { get; set; }

    public virtual ICollection<PanelistVersionDataAttribute> PanelistVersionDataAttributes { get; set; }

    public virtual PanelistVersion PanelistVersion { get; set; }

    public PanelistVersionData()
    {
      // The collection starts as an empty list, so attribute rows can be added to new data without
      // a null check.
      PanelistVersionDataAttributes = new List<PanelistVersionDataAttribute>();
    }
  }
}
