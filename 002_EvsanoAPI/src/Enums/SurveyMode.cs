/*
 * Survey modes in a byte, where Preview is 0 and Test is 1, unlike ProjectMode where Test is 0.
 */
namespace Evsano.API.Enums
{
    public enum SurveyMode : byte
    {
        Preview = 0,
        Test = 1
    }
}
