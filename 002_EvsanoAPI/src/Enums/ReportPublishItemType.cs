/*
 * Publishable item kinds numbered 1 to 6, with each item followed by its folder.
 */
namespace Evsano.API.Enums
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
