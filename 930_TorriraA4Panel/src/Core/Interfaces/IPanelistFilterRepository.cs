/*
 * Defines storage for panelist filters: delete or fetch one by id, list a panel's filters for a
 * drop-down, and find a sample's filter id.
 */
using System.Collections.Generic;
using Evsano.API.DTO;
using Torrira.A4Panel.Core.DTO;

namespace Torrira.A4Panel.Core.Interfaces
{
  public interface IPanelistFilterRepository
  {
    void DeletePanelistFilter(int id);
    PanelistFilterDTO GetPanelistFilter(int id);
    IEnumerable<ValueLabelDTO<int>> GetPanelistFiltersForDropDown(int panelId);
    int GetSampleFilterId(int sampleId);
  }
}
