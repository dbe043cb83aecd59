/*
 * A small quota entry with an id, a name and a HasStrata flag.
 */
namespace Evsano.API.Projects.DTO
{
    public class ProjectDashboardQuotaDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool HasStrata { get; set; }

    }
}
