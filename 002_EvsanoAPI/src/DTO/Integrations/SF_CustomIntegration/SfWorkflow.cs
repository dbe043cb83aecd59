/*
 * A workflow record whose IsActive flag also drives two CSS display strings.
 */
using System;

namespace Evsano.API.DTO.Integrations.SF_CustomIntegration
{
	public class SfWorkflow
	{
		public string Id { get; set; }

		public string Title { get; set; }

		public string Description { get; set; }

		public bool IsActive { get; set; }

		/// <summary>
		/// Gives block when active and none otherwise; WorkflowOffCssStyle gives the reverse, so
		/// exactly one element shows.
		/// </summary>
		public string WorkflowOnCssStyle
		{
			get
			{
				return (IsActive == false) ? "none" : "block";
			}
		}

		public string WorkflowOffCssStyle
		{
			get
			{
				return (IsActive == false) ? "block" : "none";
			}
		}

		public DateTime CreatedOn { get; set; }

		public DateTime ModifiedOn { get; set; }

	}
}
