using System.Linq;
using Evsano.API.Panel;
using Torrira.A4Panel.Core.Entities;

namespace Torrira.A4Panel.Data.Repository
{
    /// <summary>
    /// The queries that the custom export repository lists and pages its saved queries with.
    /// </summary>
    public partial class PanelCustomExportRepository
    {
        /// <summary>
        /// A query made for one panel is invalid once that panel is gone.
        /// </summary>
        private IQueryable<PanelCustomExportDTO> GetCustomExportQueriesQuery(IQueryable<CustomExportQuery> queries)
        {
            return queries.Select(report => new PanelCustomExportDTO
            {
                Id = report.Id,
                PanelId = report.PanelId,
                PanelName = report.Panel == null ? null : report.Panel.Name,
                Name = report.Name,
                Visible = report.Visible,
                IsInvalid = report.IsPanelSpecific == true && report.Panel == null
            });
        }
    }

    /// <summary>
    /// The query that the group repository lists and pages a panel's groups with.
    /// </summary>
    public partial class PanelGroupRepository
    {
        /// <summary>
        /// The panel's groups, with the name of the user who last changed each (none when that user is gone).
        /// </summary>
        private IQueryable<PanelGroupDTO> GetPanelGroupsQuery(int panelId)
        {
            return from g in context.Groups
                   where g.PanelId == panelId
                   join u in context.Users on g.ModifiedBy equals u.Id into modifiers
                   from modifiedBy in modifiers.DefaultIfEmpty()
                   select new PanelGroupDTO
                   {
                       Id = g.Id,
                       Name = g.Name,
                       Description = g.Description,
                       ModifiedBy = modifiedBy == null ? null : modifiedBy.UserName,
                       ModifiedOn = g.ModifiedOn
                   };
        }
    }

    /// <summary>
    /// The query that the panelist attribute repository lists and pages a panelist's attribute values with.
    /// </summary>
    public partial class PanelistAttributeRepository
    {
        private IQueryable<PanelistAttributeDTO> GetPanelistAttributesQuery(int panelistId)
        {
            return context.PanelistAttributes.Where(a => a.PanelistId == panelistId).Select(a => new PanelistAttributeDTO
            {
                PanelistId = a.PanelistId,
                AttributeDefinitionId = a.AttributeDefinitionId,
                Value = a.Value,
                ImportValue = a.ImportValue,
                Name = a.AttributeDefinition.Name,
                LastModification = a.ModifiedOn,
                IsAnonymizable = a.AttributeDefinition.IsAnonymizable
            });
        }
    }
}
