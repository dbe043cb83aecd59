/*
 * Sections of the question browser; All is 3, so the default is MyLibrary.
 */
namespace Evsano.API
{
    public enum QuestionBrowserSections
    {
        MyLibrary,
        PublicLibrary,
        Questionnaires,
        All,
        Blocks
    }
}
