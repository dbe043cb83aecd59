using System;
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Core.Interfaces
{
  /// <summary>
  /// Panel-level operations, including the steps that link a sample to a survey.
  /// </summary>
  public interface IPanelRepository
  {
    /// <summary>
    /// First step of linking; the sample starts as Processed unless another status is given.
    /// </summary>
    void CreateLinkSampleToSurvey(int panelId, int sampleId, int surveyId, string surveyName, SampleStatus status = SampleStatus.Processed);
    int CreatePanel(string name, string description, bool enableModificationTracking, int requiredFields, ImportAutoResolveOptions autoResolveOptions, ImportDuplicateOptions importDuplicationOptions, bool enableVersioning);
    void DeletePanels(int[] ids);
    /// <summary>
    /// Completes the link; size is optional and left unset when null.
    /// </summary>
    void FinalizeLinkSampleToSurvey(int panelId, int sampleId, int surveyId, string surveyName, int? size = null);
    PanelDTO GetPanel(string panelName);
    PanelDTO GetPanel(int panelId);
    /// <summary>
    /// return an object with a set of properties that are usefull when having a panel id
    /// </summary>
    PanelPropertiesDTO GetPanelProperties(int panelId);

    /// <summary>
    /// Return an object with a set of properties that are usefull when having a panel name
    /// </summary>
    PanelPropertiesDTO GetPanelProperties(string panelName);
    PanelPropertiesDTO GetLastModifiedPanelProperties();
    /// <summary>
    /// Survey ids listed in surveysInRecycleBin are passed so those surveys can be left out.
    /// </summary>
    int[] GetPanelistRespondentSurveyIds(int panelId, IEnumerable<int> surveysInRecycleBin);
    int GetPanelsCount();
    /// <summary>
    /// Unconfirmed panels are included unless includeUnconfirmed is false.
    /// </summary>
    IEnumerable<PanelDTO> GetPanels(bool includeUnconfirmed = true);
    IEnumerable<PanelNameDTO> GetPanelNames();
    string[] GetRequiredFields(int panelId);
    IEnumerable<int> GetSampleSurveyIds(int panelId);
    DataTableResultDTO GetPanelPerformance(int panelId, DataTableParamsDTO tableParams);
    /// <summary>
    /// Returns performance data limited to the fromDate to toDate range.
    /// </summary>
    DataTableResultDTO SetPanelPerformanceCustomDateFilter(int panelId, DateTime fromDate, DateTime toDate, DataTableParamsDTO tableParams);
    /// <summary>
    /// Checks ahead of linking whether it would create duplicates; when raiseException is true it
    /// may throw rather than only return true.
    /// </summary>
    bool LinkingSampleWillCreateDuplicates(int clientId, int panelId, int sampleId, int destinationSurveyId, bool autoGeneratePIN, string pinSource, bool raiseException = true);
    /// <summary>
    /// Processes one slice of the sample starting at currentIndex with batchSize rows, so the
    /// caller loops until every panelist is covered; with updateOnly set, existing links are
    /// updated.
    /// </summary>
    void LinkSampleToSurveyBatch(int clientId, int panelId, int sampleId, int destinationSurveyId, bool doPanelistDataTransfer, bool doSurveyDataCopy, int sourceSurveyId, bool autoGeneratePIN, string pinSource, int currentIndex, int batchSize, bool updateOnly = false);
    void UpdatePanel(int panelId, string name, string description, bool enableModificationTracking, int requiredFields, ImportAutoResolveOptions autoResolveOptions, ImportDuplicateOptions importDuplicationOptions, bool enableVersioning);
    int GetPanelRequiredFields(int panelId);
    /// <summary>
    /// Removes the panel together with its panelists, which DeletePanels does not say it does.
    /// </summary>
    void DeletePanelAndPanelists(int panelId);

    bool PanelExists(int panelId);

    void UpdatePanelistFilterExpandStatus(int panelId, bool expandStatus);
  }
}
