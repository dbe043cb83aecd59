/*
 * Builds the web API view of a panelist from a panel-layer DTO, turning gender into text and
 * status into an Active flag. Attributes are converted only when requested. Each converted
 * attribute is then given the panelist's id, and the panelist's last modification time when it has
 * none of its own.
 */
using Evsano.API.Panel;
using Evsano.API.WebAPI.Definition.Panel.Panelist;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.WebAPI.Converters.Panel
{
	public class PanelistWithAttributesConverter
	{
		public static PanelistWithAttributes Convert(PanelistDTO panelist, bool includeAttributes = true)
		{
			PanelistWithAttributes panelistWithAttributes = new PanelistWithAttributes
			{
				Id = panelist.Id,
				Username = panelist.UserName,
				FirstName = panelist.FirstName,
				LastName = panelist.LastName,
				DateOfBirth = panelist.DateOfBirth,
				Gender = panelist.Gender.ToString(),
				Active = panelist.Status == API.Panel.PanelistStatus.Active,
				Email = panelist.Email,
				Phone = panelist.Phone,
				Language = panelist.Language,
				TimeZone = panelist.TimeZone,
				PanelId = panelist.PanelId,
				LastModification = panelist.LastModification,
				CreatedOn = panelist.CreatedOn,
				ConfirmedOn = panelist.ConfirmedOn,
				Attributes = includeAttributes ? PanelistAttributeConverter.Convert(panelist.PanelistAttributes).ToList() : new List<PanelistAttribute>(0)
			};

			foreach (var attribute in panelistWithAttributes.Attributes)
			{
				attribute.PanelistId = panelist.Id;
				// An attribute's own timestamp wins; the panelist's is only a fallback.
				if (!attribute.LastModification.HasValue)
				{
					attribute.LastModification = panelist.LastModification;
				}
			}

			return panelistWithAttributes;
		}
	}
}
