using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Evsano.API.DTO;
using Evsano.API.Panel;
using Evsano.Data.Facades.Licensing;
using Evsano.Data.Facades.Security;
using Evsano.Data.Facades.Survey;
using Torrira.A4Panel.Core.Interfaces;

namespace Torrira.A4Panel.Services
{
    /// <summary>
    /// Represents a service that retrieves the panelist history. 
    /// </summary>
    public class PanelistHistoryService : IPanelistHistoryService
    {
        private readonly IPanelistHistoryRepository _repository;

        public PanelistHistoryService(IPanelistHistoryRepository repository)
        {
            _repository = repository;
        }

        public async Task<DataTableResultDTO<PanelistHistoryDTO>> GetPanelistHistoryAsync(int panelistId, DataTableParamsDTO tableParams, CultureInfo culture, CancellationToken cancellationToken = default)
        {
            var result = await _repository.GetPanelistHistoryAsync(panelistId, tableParams, cancellationToken);

            // Show the newest record first.
            int index = result.TotalRecords - tableParams.PageStart;

            foreach (var item in result.TData)
            {
                // Cancellation is checked for each row, so a cancelled request returns a cancelled
                // task rather than a partly localized page.
                if (cancellationToken.IsCancellationRequested)
                {
                    return await Task.FromCanceled<DataTableResultDTO<PanelistHistoryDTO>>(cancellationToken);
                }

                item.Index = index--;

                // Resources.Types is an automatically generated ResourceManager class by Visual Studio as we have defined those values in a resource file.
                // The specified culture is used to discover and load the localized resources.
                if (item.DispositionCode.HasValue)
                {
                    // The resource key is built from the numeric value, for example
                    // "DispositionCode3". A missing key makes GetString return null, which leaves
                    // Event null.
                    item.Event = global::Resources.Types.ResourceManager.GetString(String.Format("DispositionCode{0}", item.DispositionCode.Value), culture);
                }
                else if (item.EmailInvitationStatus.HasValue)
                {
                    item.Event = global::Resources.Types.ResourceManager.GetString(String.Format("EmailInvitationStatus{0}", item.EmailInvitationStatus.Value), culture);
                }
                else if (item.SmsInvitationStatus.HasValue)
                {
                    item.Event = global::Resources.Types.ResourceManager.GetString(String.Format("SMSMessageStatus{0}", item.SmsInvitationStatus.Value), culture);
                }
            }

            return result;
        }
    }
}
