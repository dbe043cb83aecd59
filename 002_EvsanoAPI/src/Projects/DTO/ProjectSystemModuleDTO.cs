/*
 * Plain id-and-name pair for a module, with no data contract attributes.
 */
namespace Evsano.API.Projects.DTO
{
    public class ProjectSystemModuleDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
