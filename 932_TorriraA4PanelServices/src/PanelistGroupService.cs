using System.Collections.Generic;
using Evsano.API.Panel;
using Torrira.A4Panel.Core.Interfaces;

namespace Torrira.A4Panel.Services
{
    /// <summary>
    /// The groups a panelist belongs to, read through the panelist group repository.
    /// </summary>
    public class PanelistGroupService
    {
        private IPanelistGroupRepository panelistGroupRepository;

        public PanelistGroupService(IPanelistGroupRepository repository)
        {
            this.panelistGroupRepository = repository;
        }

        public IEnumerable<PanelGroupDTO> GetPanelistGroups(int panelistId)
        {
            return this.panelistGroupRepository.GetPanelistGroups(panelistId);
        }
    }
}
