/*
 * Holds a project role for the edit form, with its users or groups flattened to one
 * comma-separated string. Name is required and also carries the DirectoryServerName check.
 */
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using A4Survey.ValidationAttributes;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;

namespace A4Survey.Areas.Project.Models
{
    public class RoleModel
    {
        public RoleModel()
        {
            this.Id = 0;
            this.Name = "";
            this.Category = "";
            this.UsersOrGroups = "";
        }

        public RoleModel(RoleDTO role)
        {
            this.Id = role.Id;
            this.Name = role.Name;
            this.Category = role.Category;
            // Joins with commas and no spaces, so admin and sales become admin,sales. ProjectId is
            // not set here and stays 0.
            this.UsersOrGroups = string.Join(",", role.UsersOrGroups);
        }

        public int Id { get; set; }

        [Required]
        [DirectoryServerName]
        public string Name { get; set; }

        public string Category { get; set; }

        public int ProjectId { get; set; }

        public string UsersOrGroups { get; set; }
    }
}
