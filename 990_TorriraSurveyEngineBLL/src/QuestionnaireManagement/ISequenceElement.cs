/*
 * Id and name that every sequence element carries.
 */
namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
	public interface ISequenceElement
	{
		int Id { get; set; }
		string Name { get; set; }
	}
}
