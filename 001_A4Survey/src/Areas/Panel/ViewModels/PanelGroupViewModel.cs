/*
 * Edits a panel group's name and description. Name is required, and the DTO constructor copies the
 * id, name and description.
 */
using System.ComponentModel.DataAnnotations;

using Evsano.API.Panel;

namespace A4Survey.Areas.Panel.ViewModels
{
    public class PanelGroupViewModel
    {
        public PanelGroupViewModel()
        {
        }

        public PanelGroupViewModel(PanelGroupDTO group)
        {
            Id = group.Id;
            Name = group.Name;
            Description = group.Description;
        }

        public int Id { get; set; }

        [Required]
        public string Name { get; set; }

        public string Description { get; set; }
    }
}
