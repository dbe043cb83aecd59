/*
 * Reads and deletes saved panelist filters through one PanelContext that each repository instance
 * opens from the connection string passed to its constructor. Filters can be looked up by their
 * own id, listed for a panel as drop-down items, or found through the sample that points at them.
 * Only the delete writes changes back.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API.DTO;
using Torrira.A4Panel.Core.DTO;
using Torrira.A4Panel.Core.Entities;
using Torrira.A4Panel.Core.Interfaces;

namespace Torrira.A4Panel.Data.Repository
{
    public class PanelistFilterRepository : IPanelistFilterRepository
    {
        private PanelContext context;
        public PanelistFilterRepository(string connectionString)
        {
            context = new PanelContext(connectionString);
        }

        public PanelistFilterDTO GetPanelistFilter(int id)
        {
            // Only Id, Configuration and Name are copied into the DTO, and the result is null when
            // no filter has this id.
            return context.PanelistFilters.Where(f => f.Id == id).Select(f => new PanelistFilterDTO { Id = f.Id, Configuration = f.Configuration, Name = f.Name }).FirstOrDefault();
        }

        public void DeletePanelistFilter(int id)
        {
            // An unknown id is silently ignored, and SaveChanges runs only when a filter was
            // actually found and removed.
            PanelistFilter filter = context.PanelistFilters.Where(f => f.Id == id).FirstOrDefault();
            if (filter != null)
            {
                context.PanelistFilters.Remove(filter);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// The first ToArray loads the id/name pairs into memory, so the ValueLabelDTO constructor
        /// runs on the loaded rows rather than inside the database query.
        /// </summary>
        public IEnumerable<ValueLabelDTO<int>> GetPanelistFiltersForDropDown(int panelId)
        {
            // The panel's saved filters, by name, as the value/label pairs of a drop-down list.
            return context.PanelistFilters.Where(f => f.PanelId == panelId).OrderBy(f => f.Name)
                .Select(f => new { f.Id, f.Name }).ToArray()
                .Select(f => new ValueLabelDTO<int>(f.Id, f.Name)).ToArray();
        }

        public int GetSampleFilterId(int sampleId)
        {
            // Joins filters to samples on the sample's PanelistFilterId and keeps the requested
            // sample. FirstOrDefault yields 0 when the sample is missing or has no matching
            // filter, so callers get 0 to mean no filter.
            return context.PanelistFilters.Join(context.Samples, p => p.Id, s => s.PanelistFilterId, (p, s) => new { p, s })
                .Where(joined => joined.s.Id == sampleId)
                .Select(joined => joined.p.Id).FirstOrDefault();
        }
    }
}
