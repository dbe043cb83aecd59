/*
 * Pairs one ProjectId with an int array Quotas, which stays null unless set.
 */
namespace Evsano.API.Projects.DTO
{
	public class ProjectQuotaDTO
    {
        public int ProjectId { get; set; }
        public int[] Quotas { get; set; }

    }
}
