/*
 * Holds synchronization report text, marked for display as multi-line text.
 */
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models
{
  public class ViewSynchronizationReportModel
  {
    [DataType(DataType.MultilineText)]
    public string ReportText { get; set; }
  }
}
