/*
 * Library browser modes; None is 0, so it is the default.
 */
namespace Evsano.API
{
    public enum LibraryBrowserMode
    {
        None,
        Question,
        Theme,
        Survey
    }
}
