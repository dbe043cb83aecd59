/*
 * Passes each call on unchanged to the filter repository given to the constructor, keyed by a
 * filter, panel or sample id, and adds no checks of its own.
 */
using System.Collections.Generic;
using Evsano.API.DTO;
using Torrira.A4Panel.Core.DTO;
using Torrira.A4Panel.Core.Interfaces;

namespace Torrira.A4Panel.Services
{
    /// <summary>
    /// The panel's saved panelist filters, read and deleted through the filter repository.
    /// </summary>
    public class PanelistFilterService : IPanelistFilterService
    {
        /// <summary>
        /// Set only by the constructor and used by every method below.
        /// </summary>
        private IPanelistFilterRepository panelistFilterRepository;

        public PanelistFilterService(IPanelistFilterRepository repository)
        {
            this.panelistFilterRepository = repository;
        }

        public void DeletePanelistFilter(int id)
        {
            this.panelistFilterRepository.DeletePanelistFilter(id);
        }

        public PanelistFilterDTO GetPanelistFilter(int id)
        {
            return this.panelistFilterRepository.GetPanelistFilter(id);
        }

        /// <summary>
        /// The repository's value/label pairs are returned as they come, with no sorting here.
        /// </summary>
        public IEnumerable<ValueLabelDTO<int>> GetPanelistFiltersForDropDown(int panelId)
        {
            return this.panelistFilterRepository.GetPanelistFiltersForDropDown(panelId);
        }

        /// <summary>
        /// Takes a sample's id, not a filter's, and returns the repository's answer as is.
        /// </summary>
        public int GetSampleFilterId(int sampleId)
        {
            return this.panelistFilterRepository.GetSampleFilterId(sampleId);
        }
    }
}
