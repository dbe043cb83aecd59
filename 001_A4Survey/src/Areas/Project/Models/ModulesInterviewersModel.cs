/*
 * Pairs an optional module id with an optional interviewer id; either may be null.
 */
namespace A4Survey.Areas.Project.Models;
public class ModulesInterviewersModel
{
    public int? ModuleId { get; set; }
    public int? InterviewerId { get; set; }
}
