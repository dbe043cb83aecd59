/*
 * Reads and writes panel samples and their panelist filters through a data context, and returns
 * samples as DTOs joined to the user who last modified them. One PanelContext is created per
 * repository and reused by every context-based method, so entities it loads stay tracked across
 * calls on the same instance. Creating a sample first creates or updates its filter, so the new
 * sample can store the filter's Id. Bulk panelist work runs in stored procedures: deletion calls a
 * cleanup procedure for each sample before removing rows, and processing opens its own
 * SqlConnection with a configurable long timeout.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Evsano.API.Panel;
using Torrira.A4Panel.Core.DTO;
using Torrira.A4Panel.Core.Entities;
using Torrira.A4Panel.Core.Interfaces;
using Evsano.Framework.Configuration;

namespace Torrira.A4Panel.Data.Repository
{
    public class PanelSampleRepository : IPanelSampleRepository
    {
        /// <summary>
        /// Shared by all calls on this instance; anything one call loads or adds stays tracked for
        /// later calls.
        /// </summary>
        PanelContext panelContext;
        string connectionString; 
        /// <summary>
        /// Written into ModifiedBy when samples are created or updated.
        /// </summary>
        int userId;
        public PanelSampleRepository(string connectionString, int userId)
        {
            this.connectionString = connectionString;
            panelContext = new PanelContext(connectionString);
            this.userId = userId;
        }

        public IEnumerable<PanelSampleDTO> GetSamples(int? panelId = null)
        {
            // A null panelId makes the predicate true for every row, so all samples come back.
            // ToArray runs the query at once rather than leaving it deferred on the shared
            // context.
            return GetSamplesQuery(panelContext.Samples.Where(s => panelId == null || s.PanelId == panelId.Value)).ToArray();
        }

        public IEnumerable<PanelSampleDTO> GetSurveySamples(int surveyId)
        {
            return GetSamplesQuery(panelContext.Samples.Where(s => s.SurveyId == surveyId)).ToArray();
        }

        public IEnumerable<string> GetSamplesNames(IEnumerable<int> sampleIds)
        {
            // Names come back ordered by sample Id, not in the order of sampleIds. Ids with no
            // matching sample are skipped, so the result can be shorter than the input.
            return GetSamplesQuery(panelContext.Samples.Where(s => sampleIds.Contains(s.Id))).OrderBy(s => s.Id).Select(s => s.Name).ToArray();
        }

        public PanelSampleDTO GetById(int sampleId)
        {
            var sample = GetSampleEntity(sampleId);

            if (sample != null)
            {
                return sample.ToDTO();
            }

            return null;
        }

        public PanelSampleDTO GetByName(int panelId, string name)
        {
            // If several samples in the panel match, only the first one found is returned; with no
            // match the method returns null.
            var sample = panelContext.Samples.FirstOrDefault(s => s.PanelId == panelId && s.Name.Equals(name, StringComparison.OrdinalIgnoreCase));

            if (sample != null)
            {
                return sample.ToDTO();
            }

            return null;

        }


        public int CreateSample(int panelId, string name, int maxSize, bool dynamic, string configuration, SampleStatus status = SampleStatus.Processing)
        {
            // The filter name is the sample name plus "_SampleFilter", so "Q1" gives
            // "Q1_SampleFilter". A second sample with the same name in the same panel finds that
            // filter row and replaces its configuration.
            var filter = CreateOrUpdateFilter(panelId, $"{name}_SampleFilter", configuration);

            // New samples start with Size 0, and Status defaults to Processing unless the caller
            // passes another value.
            var entity = new Sample
            {
                PanelId = panelId,
                Name = name,
                Size = 0,
                MaxSize = maxSize,
                Dynamic = dynamic,
                PanelistFilterId = filter.Id,
                ModifiedBy = userId,
                ModifiedOn = DateTime.UtcNow,
                Status = (byte)status,
            };

            panelContext.Samples.Add(entity);

            panelContext.SaveChanges();

            // Read only after SaveChanges, so the returned value is the key the store assigned.
            return entity.Id;
        }

        public PanelistFilterDTO CreateOrUpdateFilter(int panelId, string name, string configuration)
        {
            // A filter is matched by panel and case-insensitive name; when one exists, only its
            // Configuration is replaced.
            var entity = panelContext.PanelistFilters.FirstOrDefault(f => f.PanelId == panelId && f.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));

            if (entity is null)
            {
                entity = new PanelistFilter
                {
                    Name = name,
                    PanelId = panelId,
                };
                panelContext.PanelistFilters.Add(entity);
            }

            entity.Configuration = configuration;

            // Saved right away so that a new filter has its Id before the DTO is built and before
            // CreateSample stores it.
            panelContext.SaveChanges();

            return new PanelistFilterDTO
            {
                Id = entity.Id,
                Name = entity.Name,
                Configuration = entity.Configuration,
            };
        }

        /// <summary>
        /// panelId is not used here: the sample is found by its id alone, and a missing sample is
        /// ignored without error.
        /// </summary>
        public void UpdateSample(int panelId, int sampleId, string name, int maxSize, bool dynamic, string configuration)
        {
            var sample = GetSampleEntity(sampleId);
            
            if (sample != null)
            {
                sample.Name = name;
                sample.MaxSize = maxSize;
                sample.Dynamic = dynamic;
                sample.ModifiedBy = userId;
                sample.ModifiedOn = DateTime.UtcNow;

                // The new configuration goes to the filter the sample already references.
                var filter = panelContext.PanelistFilters.FirstOrDefault(x => x.Id == sample.PanelistFilterId);

                if(filter != null)
                {
                    filter.Configuration = configuration;
                }
                else
                {
                    panelContext.PanelistFilters.Add(new PanelistFilter { Configuration = configuration });
                }
                                
                panelContext.SaveChanges();
            }
        }

        public PanelSampleDTO UpdateSampleStatus(int panelId, int sampleId, SampleStatus status, int? linkedTaskId = null)
        {
            var sample = GetSampleEntity(sampleId);

            if (sample != null)
            {
                sample.Status = (byte)status;
                // LinkedTaskId changes only when a value is given; passing null keeps the existing
                // link.
                if (linkedTaskId.HasValue)
                {
                    sample.LinkedTaskId = linkedTaskId.Value;
                }
                
                panelContext.SaveChanges();
            }

            return sample.ToDTO();
        }

        public void DeleteSamples(int panelId, int[] sampleIds)
        {
            // The panelId condition drops any requested ids that belong to other panels.
            var samplesToRemove = panelContext.Samples.Where(s => s.PanelId == panelId && sampleIds.Contains(s.Id)).ToArray();

            // Update Panelists Sample
            foreach (var sample in samplesToRemove)
            {
                // The procedure runs against the database immediately, ahead of the entity
                // removals, which are saved only at the end.
                CleanupSamplePanelists(sample.Id);

                if (sample.PanelistFilterId.HasValue)
                {
                    panelContext
                        .PanelistFilters
                        .Remove(panelContext.PanelistFilters.FirstOrDefault(x => x.Id == sample.PanelistFilterId));
                }
                panelContext.Samples.Remove(sample);
            }

            // A single SaveChanges removes all the collected filters and samples together.
            panelContext.SaveChanges();
        }

        private void CleanupSamplePanelists(int sampleId)
        {
            panelContext.Database.ExecuteSqlCommand("EXEC VX_sp_CleanupSamplePanelists @sampleId=@p0", sampleId);
        }


        public void ProcessPanelSample(int panelId, int sampleId, string filterQuery)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                using (var command = new SqlCommand("VX_sp_ProcessPanelSample", connection))
                {
                    // Uses the "SqlLongOperationTimeout" setting, or 900 seconds when that setting
                    // is absent.
                    command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@panelId", panelId);
                    command.Parameters.AddWithValue("@sampleId", sampleId);
                    // filterQuery reaches the procedure as a parameter value, not as text joined
                    // into the command.
                    command.Parameters.AddWithValue("@filter", filterQuery);
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
        }

        public void CleanupSurveyPanelists(int surveyId, int waveNo)
        {
            // Runs at once through the context's database connection and needs no SaveChanges.
            panelContext.Database.ExecuteSqlCommand("EXEC VX_sp_CleanupSurveyPanelists @surveyId=@p0, @waveNo=@p1", surveyId, waveNo);
        }


        public int GetSamplePanelistCount(int panelId, int sampleId)
        {
            // Pairs each sample with each of its panelists, keeps the pairs for this panel and
            // sample, and counts them. A sample in another panel, or one with no panelists, gives
            // 0.
            return panelContext.Samples.SelectMany(sample => sample.Panelists, (sample, panelist) => new { sample, panelist }).Where(x => x.sample.PanelId == panelId && x.sample.Id == sampleId).Select(x => x.panelist).Count();
        }

        #region Private Members

        private Sample GetSampleEntity(int sampleId)
        {
            return panelContext.Samples.Where(s => s.Id == sampleId).FirstOrDefault();
        }

        private IQueryable<PanelSampleDTO> GetSamplesQuery(IQueryable<Sample> query)
        {
            // GroupJoin followed by DefaultIfEmpty forms a left join on ModifiedBy, so samples
            // whose modifier has no user row still appear. The query stays deferred until the
            // caller materializes it.
            return query.GroupJoin(panelContext.Users, s => s.ModifiedBy, modifiedBy => modifiedBy.Id, (s, user) => new { s, user })
                .SelectMany(x => x.user.DefaultIfEmpty(), (x, modifiedBy) => new PanelSampleDTO 
                { 
                    Id = x.s.Id,
                    Name = x.s.Name,
                    Size = x.s.Size,
                    MaxSize = x.s.MaxSize,
                    Status = (SampleStatus)x.s.Status,
                    SurveyName = x.s.SurveyName,
                    LinkedSurveyId = x.s.SurveyId,
                    LinkedTaskId = x.s.LinkedTaskId,
                    PanelistFilterId = x.s.PanelistFilterId,
                    Dynamic = x.s.Dynamic,
                    ModifiedBy = modifiedBy.UserName,
                    ModifiedOn = x.s.ModifiedOn,

                });
        }


        #endregion
    }
}
