/*
 * Declares an empty internal class with no members in the Analyze namespace.
 */
namespace Evsano.Data.Analyze
{
    class AnalyzeHelper
    {
    }
}
