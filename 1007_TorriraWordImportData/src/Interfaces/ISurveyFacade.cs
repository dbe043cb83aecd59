/*
 * Contract for posting question data to the survey import API.
 */
namespace Torrira.WordImport.Data.Interfaces
{
    public interface ISurveyFacade
    {
        void ImportQuestions(object questionData);
    }
}
