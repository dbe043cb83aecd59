/*
 * Flags for the reports page: the root folder id, plus whether the user may manage permissions,
 * create reports and reach each report type. ReportModel carries only the URL of a single report.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;

namespace A4Survey.Areas.Reporting.Models
{
  public class ReportsModel
  {
    public int RootFolderId { get; set; }

    public bool CanManagePermissions { get; set; }

    public bool CanCreateReports { get; set; }

    public bool HasAccessToCallInbound { get; set; }

    public bool HasAccessToCallResult { get; set; }

    public bool HasAccessToCapiTracking { get; set; }

    public bool HasAccessToCrossTab { get; set; }

    public bool HasAccessToMonitoring { get; set; }

    public bool HasAccessToOpenEnd { get; set; }

    public bool HasAccessToPauseTime { get; set; }

    public bool HasAccessToProductivity { get; set; }

    public bool HasAccessToQuestionnaire { get; set; }

    public bool HasAccessToQuotas { get; set; }
  }

  public class ReportModel
  {
    public string URL { get; set; }
  }
}
