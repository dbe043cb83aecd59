/*
 * Declares deletion and lookup of panelist filters by id, a per-panel drop-down list, and lookup
 * of the filter id for a sample.
 */
using System.Collections.Generic;
using Evsano.API.DTO;
using Torrira.A4Panel.Core.DTO;

namespace Torrira.A4Panel.Services
{
    public interface IPanelistFilterService
    {
        void DeletePanelistFilter(int id);
        PanelistFilterDTO GetPanelistFilter(int id);
        IEnumerable<ValueLabelDTO<int>> GetPanelistFiltersForDropDown(int panelId);
        int GetSampleFilterId(int sampleId);
    }
}
