/*
 * Pairs a reporting portal with a portal user for the reports view.
 */
using Evsano.API.Enums;
using Evsano.API.Reporting;
using A4Survey.Helpers;

namespace A4Survey.Areas.Portal.Models
{
  public class MyReportsModel
  {
    public PortalDTO Portal { get; set; }

    public PortalUserDTO User { get; set; }
  }
}
