/*
 * Int-backed log kinds: Browse (0) and CallbackAssignment (1).
 */
namespace Evsano.API.Enums
{
    public enum ModifLogTypeEnum : int
    {
        Browse = 0,
        CallbackAssignment = 1
    }
}
