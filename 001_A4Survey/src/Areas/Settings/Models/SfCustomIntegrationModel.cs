/*
 * Holds the connectivity status and the workflow list for the integration settings page.
 */
using System.Collections.Generic;
using Evsano.API.DTO.Integrations.SF_CustomIntegration;

namespace A4Survey.Areas.Settings.Models
{
    public class SfCustomIntegrationModel
    {
        public bool ConnectivityStatus { get; set; }
        public List<SfWorkflow> SfWorkflows { get; set; }
    }
}
