/*
 * Values one to six pair each item kind with its folder kind.
 */
namespace CommandCenter.API.Enums
{
    public enum ReportPublishItemType
    {
        Report = 1,
        ReportFolder = 2,
        Survey = 3,
        SurveyFolder = 4,
        Project = 5,
        ProjectFolder = 6
    }
}
