/*
 * Pairs an API path with a workflow id, both strings.
 */
namespace Evsano.API.DTO.Integrations.SF_CustomIntegration
{
	public class SfVxApiWorkflowRelation
	{
		public string ApiPath { get; set; }
		public string WorkflowId { get; set; }
	}
}
