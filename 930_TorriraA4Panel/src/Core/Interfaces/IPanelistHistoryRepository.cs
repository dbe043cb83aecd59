/*
 * Fetches a panelist's history asynchronously as one data-table page; the cancellation token is
 * optional.
 */
using System.Threading;
using System.Threading.Tasks;
using Evsano.API.DTO;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Core.Interfaces
{
  public interface IPanelistHistoryRepository
  {
    Task<DataTableResultDTO<PanelistHistoryDTO>> GetPanelistHistoryAsync(int panelistId, DataTableParamsDTO tableParams, CancellationToken cancellationToken = default);
  }
}
