/*
 * A platform user as the panel model holds it: id, user name and names, each length-limited.
 */
using System.ComponentModel.DataAnnotations;

namespace Evsano.Model.Panel
{
  public class User
  {

    [Required]
    public int Id { get; set; }

    /// <summary>
    /// An empty user name passes validation; only null fails.
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    [MaxLength(256)]
    [StringLength(256)]
    public string UserName { get; set; }

    [MaxLength(256)]
    [StringLength(256)]
    public string FirstName { get; set; }

    [MaxLength(256)]
    [StringLength(256)]
    public string LastName { get; set; }

    [MaxLength(513)]
    [StringLength(513)]
    public string DisplayName { get; set; }
    
  }
}
