/*
 * Holds a synchronization session's details and its log identifier, both kept as strings.
 */
namespace A4Survey.Areas.Project.Models;

public class SynchronizationLogDetails
{
    public string synchSessionDetails { get; set; }
    public string SynchLogID { get; set; }
}
