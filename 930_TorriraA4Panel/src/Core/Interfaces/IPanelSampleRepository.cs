/*
 * Defines storage for a panel's samples. It covers creating, updating and deleting them, and
 * lookups by id, name, panel or survey. It also runs a sample against a filter query and sets its
 * status and linked task.
 */
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.Panel;
using Torrira.A4Panel.Core.DTO;

namespace Torrira.A4Panel.Core.Interfaces
{
  public interface IPanelSampleRepository
  {
    /// <summary>
    /// Works from a survey id and wave number rather than a sample id.
    /// </summary>
    void CleanupSurveyPanelists(int surveyId, int waveNo);
    /// <summary>
    /// Returns the filter DTO whether the filter was created or updated.
    /// </summary>
    PanelistFilterDTO CreateOrUpdateFilter(int panelId, string name, string configuration);
    /// <summary>
    /// A new sample takes the Processing status unless another is given.
    /// </summary>
    int CreateSample(int panelId, string name, int maxSize, bool dynamic, string configuration, SampleStatus status = SampleStatus.Processing);
    void DeleteSamples(int panelId, int[] sampleIds);
    int GetSamplePanelistCount(int panelId, int sampleId);
    /// <summary>
    /// panelId is optional and defaults to null.
    /// </summary>
    IEnumerable<PanelSampleDTO> GetSamples(int? panelId = null);
    /// <summary>
    /// Resolves names for several sample ids in one call.
    /// </summary>
    IEnumerable<string> GetSamplesNames(IEnumerable<int> sampleIds);
    PanelSampleDTO GetById(int sampleId);
    PanelSampleDTO GetByName(int panelId, string name);
    IEnumerable<PanelSampleDTO> GetSurveySamples(int surveyId);
    void ProcessPanelSample(int panelId, int sampleId, string filterQuery);
    void UpdateSample(int panelId, int sampleId, string name, int maxSize, bool dynamic, string configuration);

    /// <summary>
    /// Update the status of a sample.
    /// </summary>
    PanelSampleDTO UpdateSampleStatus(int panelId, int sampleId, SampleStatus status, int? linkedTaskId = null);
  }
}
