/*
 * Keeps the current client's MarketSight dataset records in the Evsano entities, each method
 * opening its own context. A survey or project finds its dataset by client, item id and IsProject,
 * taking the first match. An export run calls CreateDatasetExtraction, which reuses or makes that
 * dataset and adds a pending extraction, then passes the returned id to
 * AddDatasetExtractionRespondents. GetDatasetRespondentIds later gathers those respondents so a
 * new run can leave them out. The remaining queries read extraction statuses and dates by the
 * dataset's row id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.Framework.Configuration;
using Evsano.Model.EvsanoDatabase;

namespace Evsano.Data.Facades
{
    /// <summary>
    /// The dataset records that the MarketSight export keeps for a survey or a project of the
    /// client: one dataset per item, one extraction per export run (its file, type and status) and
    /// the respondents each extraction sent, so that the next run can skip them.
    /// </summary>
    public partial class MarketSightFacade
    {
        /// <summary>
        /// Returns null when the item has no dataset for this client.
        /// </summary>
        public MarketSightDatasetInfoDTO GetDatasetInfo(int itemId, bool isProject)
        {
            var db = DataContext.Config.GetEvsanoEntities();
            var dataset = db.MarketSightDatasets.FirstOrDefault(d => d.ClientId == ClientId && d.ItemId == itemId && d.IsProject == isProject);
            if (dataset == null)
            {
                return null;
            }

            // The metadata bytes are not copied; GetDatasetMetaData reads them on their own. The
            // stored int status is cast back to the enum.
            return new MarketSightDatasetInfoDTO
            {
                Id = dataset.Id,
                ClientId = dataset.ClientId,
                ItemId = dataset.ItemId,
                IsProject = dataset.IsProject,
                DatasetId = dataset.DatasetId,
                DatasetName = dataset.DatasetName,
                DatasetFolderPath = dataset.DatasetFolderPath,
                CreationDate = dataset.CreationDate,
                ExtractionStatus = (MarketSightSyncStatus)dataset.ExtractionStatus
            };
        }

        public byte[] GetDatasetMetaData(int datasetId)
        {
            var db = DataContext.Config.GetEvsanoEntities();
            // The key is the dataset's row Id, not the MarketSight DatasetId string; the result is
            // null when no row matches.
            return db.MarketSightDatasets.Where(d => d.Id == datasetId).Select(d => d.DatasetMetaData).FirstOrDefault();
        }

        public string GetDatasetFilesDirectory()
        {
            // Falls back to a "MarketSight" folder under the system temp path. The sync step joins
            // this folder with each extraction's FileName to find the file it sends.
            return ConfigManager.ApplicationConfig.GetString("MarketSightDatasetFilesDirectory", Path.Combine(Path.GetTempPath(), "MarketSight"));
        }

        public DateTime? GetLastSucceededSyncDate(int datasetId)
        {
            return GetLastExtractionDate(datasetId, MarketSightSyncStatus.Succeeded);
        }

        public DateTime? GetLastFailedSyncDate(int datasetId)
        {
            return GetLastExtractionDate(datasetId, MarketSightSyncStatus.Failed);
        }

        /// <summary>
        /// Projecting to DateTime? before FirstOrDefault makes "no extraction with that status"
        /// come back as null rather than DateTime.MinValue.
        /// </summary>
        private DateTime? GetLastExtractionDate(int datasetId, MarketSightSyncStatus status)
        {
            var db = DataContext.Config.GetEvsanoEntities();
            return db.MarketSightDatasetExtractions.Where(e => e.MarketSightDatasetId == datasetId && e.Status == (int)status)
                .Select(e => (DateTime?)e.CreationDate).OrderByDescending(date => date).FirstOrDefault();
        }

        /// <summary>
        /// True while any extraction of the item's dataset is still Pending or Processing, whatever
        /// the status of the others.
        /// </summary>
        public bool HasProcessingOrPendingExtractions(int itemId, bool isProject)
        {
            var db = DataContext.Config.GetEvsanoEntities();
            return db.MarketSightDatasetExtractions.Any(e => e.MarketSightDataset.ClientId == ClientId && e.MarketSightDataset.ItemId == itemId && e.MarketSightDataset.IsProject == isProject
                && (e.Status == (int)MarketSightSyncStatus.Pending || e.Status == (int)MarketSightSyncStatus.Processing));
        }

        public IEnumerable<int> GetDatasetRespondentIds(int datasetId)
        {
            var db = DataContext.Config.GetEvsanoEntities();
            // Extraction status is not filtered, so respondents sent by failed runs count as well;
            // Distinct collapses a respondent sent by several runs into one id.
            return db.MarketSightDatasetExtractionRespondents.Where(r => r.MarketSightDatasetExtraction.MarketSightDatasetId == datasetId)
                .Select(r => r.RespondentId).Distinct().ToList();
        }

        /// <summary>
        /// Records an export run: the item's dataset (made on its first run) takes the name and
        /// folder given and waits for MarketSight, and the run's file is kept as a pending
        /// extraction. Returns the extraction's id.
        /// </summary>
        public int CreateDatasetExtraction(int itemId, bool isProject, string datasetName, string datasetFolderPath, string fileName, MarketSightExtractionType extractionType)
        {
            var db = DataContext.Config.GetEvsanoEntities();
            var dataset = db.MarketSightDatasets.FirstOrDefault(d => d.ClientId == ClientId && d.ItemId == itemId && d.IsProject == isProject);
            if (dataset == null)
            {
                // CreationDate is set only when the dataset is first made; later runs keep it.
                dataset = new Evsano.Model.EvsanoDatabase.MarketSightDataset { ClientId = ClientId, ItemId = itemId, IsProject = isProject, CreationDate = DateTime.UtcNow };
                db.MarketSightDatasets.Add(dataset);
            }
            // On every run the name and folder are overwritten and the dataset goes back to
            // Pending, whatever status it had.
            dataset.DatasetName = datasetName;
            dataset.DatasetFolderPath = datasetFolderPath;
            dataset.ExtractionStatus = (int)MarketSightSyncStatus.Pending;

            // The extraction is linked through the navigation property, so a new dataset without
            // an Id yet still gets its key filled in on save.
            var extraction = new MarketSightDatasetExtraction
            {
                MarketSightDataset = dataset,
                FileName = fileName,
                CreationDate = DateTime.UtcNow,
                Status = (int)MarketSightSyncStatus.Pending,
                Type = (int)extractionType
            };
            db.MarketSightDatasetExtractions.Add(extraction);
            // One SaveChanges writes the dataset and the extraction together; extraction.Id is
            // only known after it.
            db.SaveChanges();
            return extraction.Id;
        }

        public void AddDatasetExtractionRespondents(int extractionId, IEnumerable<int> respondentIds)
        {
            var db = DataContext.Config.GetEvsanoEntities();
            // Distinct keeps a duplicated id in one call to a single row, but calling again with
            // the same ids adds them again.
            foreach (int respondentId in respondentIds.Distinct())
            {
                db.MarketSightDatasetExtractionRespondents.Add(new MarketSightDatasetExtractionRespondent { MarketSightDatasetExtractionId = extractionId, RespondentId = respondentId });
            }
            db.SaveChanges();
        }
    }
}
