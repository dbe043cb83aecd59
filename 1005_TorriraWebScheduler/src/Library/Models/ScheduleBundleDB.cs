/*
 * Pairs a schedule with the name of its project.
 */
namespace Torrira.WebScheduler.Library.Models
{
    public class ScheduleBundleDB
    {
        public string ProjectName { get; set; }
        public Schedule Schedule { get; set; }
    }
}
