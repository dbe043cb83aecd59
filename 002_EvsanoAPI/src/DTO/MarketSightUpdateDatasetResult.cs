/*
 * Reports the outcome of a MarketSight dataset update. One constructor records success and carries
 * the dataset, and the other records a not-found failure from an ItemNotFoundException with the
 * exception's message.
 */
using Evsano.API.Exceptions;

namespace Evsano.API.DTO
{
    public class MarketSightUpdateDatasetResult
    {
        /// <summary>
        /// On success ErrorMessage is empty rather than null, and IsNotFound stays false.
        /// </summary>
        public MarketSightUpdateDatasetResult(MarketSightDataset dataset)
        {
            this.IsSuccess = true;
            this.ErrorMessage = string.Empty;
            this.Dataset = dataset;
        }

        /// <summary>
        /// On failure Dataset is null, so callers should check IsSuccess or IsNotFound before using
        /// it.
        /// </summary>
        public MarketSightUpdateDatasetResult(ItemNotFoundException exception)
        {
            this.IsSuccess = false;
            this.IsNotFound = true;
            this.ErrorMessage = exception.Message;
            this.Dataset = null;
        }

        public bool IsSuccess { get; }

        public bool IsNotFound { get; }

        public string ErrorMessage { get; }

        public MarketSightDataset Dataset { get; }
    }
}
