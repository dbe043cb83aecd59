/*
 * Carries publishing rights for the reporting area, plus the form data for one item published to a
 * portal for a subscriber. The portal, item and subscriber names are required, while their ids and
 * types are not validated.
 */
using Evsano.API.Enums;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Reporting.Models
{
  public class PublishModel
  {
    public bool CanPublishReports { get; set; }

    public bool CanPublishSurveys { get; set; }
  }

  public class PublishItemModel
  {
    public int PortalId { get; set; }

    [Required]
    public string PortalName { get; set; }

    public ReportPublishItemType ItemType { get; set; }

    public int ItemId { get; set; }

    [Required]
    public string ItemName { get; set; }

    public ReportPublishSubscriberType SubscriberType { get; set; }

    public int SubscriberId { get; set; }

    [Required]
    public string SubscriberName { get; set; }
  }
}
