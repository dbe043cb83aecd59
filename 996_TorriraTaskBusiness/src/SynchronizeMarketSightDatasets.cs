/*
 * Synchronizes MarketSight datasets in two phases. First it posts pending datasets, then it
 * refreshes the extraction status of datasets already processing. Each phase runs in parallel,
 * capped by the MaxConcurrentTasks setting (default 5). Parallel.ForEach blocks until its phase
 * ends, so status updates start only after all posts finish. Failures in either phase arrive as
 * one aggregated exception that is only logged, and a failure while posting skips the status
 * phase.
 */
using Evsano.API.DTO;
using Evsano.Data;
using Torrira.Diagnostic;
using Evsano.Framework.Configuration;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Torrira.Task.Business
{
    public class SynchronizeMarketSightDatasets : ICancellableTask
    {
        public void Start(CancellationToken executingTask)
        {
            try
            {
                int maxConcurrentTask = ConfigManager.ApplicationConfig.GetInt("MaxConcurrentTasks", 5);
                ParallelOptions options = new ParallelOptions() { MaxDegreeOfParallelism = maxConcurrentTask };

                //PreProcessing Queue
                Parallel.ForEach(DataContext.System.GetPendingMarketSightDatasets(), options, dataset =>
                {
                    PostDatasetToMarketSight(dataset);
                });

                //Processing Queue
                Parallel.ForEach(DataContext.System.GetProcessingMarketSightDatasets(), options, dataset =>
                {
                    UpdateProcessingExtractionStatus(dataset);
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SynchronizeMarketSightDataset task error");
            }
        }

        /// <summary>
        /// Resolves the data context for the dataset's own client, so parallel items from different
        /// clients use separate contexts.
        /// </summary>
        private void PostDatasetToMarketSight(MarketSightDatasetInfoDTO dataset)
        {
            DataContext.Get(dataset.ClientId).MarketSight.PostDatasetToMarketSight(dataset.Id);
        }

        private void UpdateProcessingExtractionStatus(MarketSightDatasetInfoDTO dataset)
        {
            DataContext.Get(dataset.ClientId).MarketSight.UpdateProcessingExtractionStatus(dataset.Id);
        }

        public void Cancel()
        {
        }
    }
}
