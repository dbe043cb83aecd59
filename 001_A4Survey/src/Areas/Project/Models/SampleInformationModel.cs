/*
 * Carries a project's sample distribution and availability counts for display.
 */
namespace A4Survey.Areas.Project.Models;

public class SampleInformationModel
{
    public int ProjectId { get; set; }
    public int CountSampleDistribution { get; set; }
    public int CountSampleAvailability { get; set; }
}
