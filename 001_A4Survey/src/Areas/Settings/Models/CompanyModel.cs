/*
 * Holds a company's name and contact details. Only Name is required, and Email is checked against
 * the EmailAddress format only when a value is given.
 */
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Settings.Models
{
    public class CompanyModel
    {
        public int Id { get; set; }
        [Required]
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        [EmailAddress]
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
    }
}
