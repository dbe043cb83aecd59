/*
 * Mirrors the history repository call but also takes a CultureInfo for the result; cancellation
 * stays optional.
 */
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Evsano.API.DTO;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Core.Interfaces
{
  public interface IPanelistHistoryService
  {
    Task<DataTableResultDTO<PanelistHistoryDTO>> GetPanelistHistoryAsync(int panelistId, DataTableParamsDTO tableParams, CultureInfo culture, CancellationToken cancellationToken = default);
  }
}
