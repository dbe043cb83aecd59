/*
 * Tells the view whether distribution lists may be modified.
 */
namespace A4Survey.Areas.Settings.Models
{
    public class DistributionListsModel
    {
        public bool CanModify { get; set; }
    }
}
