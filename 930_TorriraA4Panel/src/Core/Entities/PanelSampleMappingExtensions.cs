/*
 * Copies a Sample entity's fields into the PanelSampleDTO of the panel API as a stateless
 * extension method, so callers can write sample.ToDTO() with no database access.
 */
using Evsano.API.Panel;

namespace Torrira.A4Panel.Core.Entities
{
    /// <summary>
    /// Panel sample related extension methods
    /// </summary>
    public static class PanelSampleMappingExtensions
    {
        /// <summary>
        /// Map panel sample to sample dto
        /// </summary>
        /// <param name="sample"></param>
        /// <returns></returns>
        public static PanelSampleDTO ToDTO(this Sample sample)
        {
            // Status is cast from the stored number to SampleStatus and keeps its numeric value.
            // SurveyId is sent as LinkedSurveyId.
            return new PanelSampleDTO
            {
                Id = sample.Id,
                Name = sample.Name,
                Size = sample.Size,
                MaxSize = sample.MaxSize,
                Status = (SampleStatus)sample.Status,
                SurveyName = sample.SurveyName,
                LinkedSurveyId = sample.SurveyId,
                LinkedTaskId = sample.LinkedTaskId,
                PanelistFilterId = sample.PanelistFilterId,
                Dynamic = sample.Dynamic,
                ModifiedOn = sample.ModifiedOn
            };
        }
    }
}
