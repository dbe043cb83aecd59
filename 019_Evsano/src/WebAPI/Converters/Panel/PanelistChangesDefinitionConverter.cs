/*
 * Copies a panelist change request into the panel layer's DTO, keeping client, panel, command and
 * platform as they are and reducing each panelist to its id and email.
 */
using Evsano.API.Panel;
using Evsano.API.WebAPI.Definition.System;
using System.Linq;

namespace Evsano.WebAPI.Converters.Panel
{
	public class PanelistChangesDefinitionConverter
	{
		public static PanelistChangesDefinitionDTO Convert(PanelistChangesDefinition changes)
		{
			// ToList runs the projection at once, so the DTO holds a finished list rather than a
			// deferred query.
			var panelistData = changes.Panelists.Select(p => new PanelistDataDTO
			{
				PanelistId = p.PanelistId,
				Email = p.Email,
			}).ToList();

			var dto = new PanelistChangesDefinitionDTO
			{
				ClientId = changes.ClientId,
				Command = changes.Command,
				PanelId = changes.PanelId,
				Panelists = panelistData,
				Platform = changes.Platform
			};

			return dto;
		}
	}
}
