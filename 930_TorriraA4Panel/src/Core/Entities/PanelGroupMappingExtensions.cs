using Evsano.API.Panel;

namespace Torrira.A4Panel.Core.Entities
{
    /// <summary>
    /// Panel group related extension methods
    /// </summary>
    public static class PanelGroupMappingExtensions
    {
        /// <summary>
        /// Map panel group to panel group DTO
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public static PanelGroupDTO ToDTO(this Group group)
        {
            // Only identity, name, description and modification date are exposed; creator, panel
            // and member collections stay on the entity.
            return new PanelGroupDTO
            {
                Id = group.Id,
                Name = group.Name,
                Description = group.Description,
                ModifiedOn = group.ModifiedOn
            };
        }
    }
}
