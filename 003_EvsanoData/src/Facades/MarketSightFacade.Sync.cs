/*
 * Moves a dataset's extractions through their statuses against MarketSight in two steps.
 * PostDatasetToMarketSight takes the oldest Pending extraction and sends its file. It sets the
 * extraction to Processing with the returned job id, or to Failed.
 * UpdateProcessingExtractionStatus then asks about the job of each Processing extraction and moves
 * it to Succeeded or Failed once MarketSight reports an end. Each post call handles a single
 * extraction, so several pending files need several calls. Each call copies the status of the
 * extractions it touches into the dataset's ExtractionStatus.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Evsano.API.Enums;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades
{
    /// <summary>
    /// The synchronization of a dataset's extractions with MarketSight, run by the system task of
    /// the task server: the oldest pending extraction file is sent (the dataset made on MarketSight
    /// on its first file), then the MarketSight job that loads it is followed until it ends.
    /// </summary>
    public partial class MarketSightFacade
    {
        public void PostDatasetToMarketSight(int datasetId)
        {
            var db = DataContext.Config.GetEvsanoEntities();
            // First throws when the dataset id is not the current client's.
            var dataset = db.MarketSightDatasets.First(d => d.Id == datasetId && d.ClientId == ClientId);
            var extraction = db.MarketSightDatasetExtractions.Where(e => e.MarketSightDatasetId == datasetId && e.Status == (int)MarketSightSyncStatus.Pending)
                .OrderBy(e => e.CreationDate).FirstOrDefault();
            // With nothing pending, nothing is sent and nothing is saved.
            if (extraction == null)
            {
                return;
            }

            try
            {
                // The file is read from GetDatasetFilesDirectory plus the extraction's FileName,
                // so it must still be there when this runs.
                var data = new Dictionary<string, object>
                {
                    { "name", dataset.DatasetName },
                    { "folderPath", dataset.DatasetFolderPath },
                    { "extractionType", extraction.Type },
                    { "file", new MultipartFormFile { FilePath = Path.Combine(GetDatasetFilesDirectory(), extraction.FileName), FileName = extraction.FileName } }
                };
                // The first file, before MarketSight has given a dataset id, is a POST to
                // "datasets". Later files go as a PUT to "datasets/{DatasetId}".
                var job = string.IsNullOrEmpty(dataset.DatasetId)
                    ? Proxy.ExecuteMultiFormDataPostRequest<MarketSightDatasetJob>("datasets", GetToken(), data)
                    : Proxy.ExecuteMultiFormDataPutRequest<MarketSightDatasetJob>($"datasets/{dataset.DatasetId}", GetToken(), data);

                // A null job or a missing id keeps the dataset id already stored.
                dataset.DatasetId = job?.DatasetId ?? dataset.DatasetId;
                extraction.MarketSightJobId = job?.JobId;
                // The extraction moves to Processing whatever the response held, with JobId null
                // when no job came back.
                extraction.Status = (int)MarketSightSyncStatus.Processing;
            }
            catch (Exception ex)
            {
                // Any failure in the try block, such as reading the file, getting the token or the
                // request, marks only this extraction Failed. It is logged and not rethrown, so
                // the save below still runs.
                Logger.Error(ex, "MarketSight dataset {0}: extraction {1} could not be sent", datasetId, extraction.Id);
                extraction.Status = (int)MarketSightSyncStatus.Failed;
            }
            // The dataset's status copies the extraction's final status for this call.
            dataset.ExtractionStatus = extraction.Status;
            db.SaveChanges();
        }

        public void UpdateProcessingExtractionStatus(int datasetId)
        {
            var db = DataContext.Config.GetEvsanoEntities();
            var dataset = db.MarketSightDatasets.First(d => d.Id == datasetId && d.ClientId == ClientId);
            foreach (var extraction in db.MarketSightDatasetExtractions.Where(e => e.MarketSightDatasetId == datasetId && e.Status == (int)MarketSightSyncStatus.Processing).ToList())
            {
                // One GET per Processing extraction, each getting a fresh token through GetToken.
                var job = Proxy.ExecuteGetRequest<MarketSightDatasetJob>($"jobs/{extraction.MarketSightJobId}", GetToken());
                // The status strings are matched exactly. A null job or any other status leaves
                // the extraction Processing, so a later call asks again.
                if (job != null && job.Status == "Succeeded")
                {
                    extraction.Status = (int)MarketSightSyncStatus.Succeeded;
                }
                else if (job != null && job.Status == "Failed")
                {
                    extraction.Status = (int)MarketSightSyncStatus.Failed;
                }
                // The dataset takes each extraction's status in turn, so it ends with the last one
                // in the unordered query's results.
                dataset.ExtractionStatus = extraction.Status;
            }
            // A single save after the loop: a request that throws midway leaves this call's
            // earlier status changes unsaved.
            db.SaveChanges();
        }

        /// <summary>
        /// The MarketSight job that loads a dataset file, as its dataset and jobs routes return it.
        /// </summary>
        [DataContract]
        private class MarketSightDatasetJob
        {
            /// <summary>
            /// The DataMember names are the JSON keys of the MarketSight response.
            /// </summary>
            [DataMember(Name = "datasetId")]
            public string DatasetId { get; set; }

            [DataMember(Name = "jobId")]
            public string JobId { get; set; }

            [DataMember(Name = "status")]
            public string Status { get; set; }
        }
    }
}
