/*
 * Holds one shared constant, a string of five asterisks, used as a placeholder.
 */
namespace CommandCenter.API.Constants
{
    public static class Security
    {
        public const string SecurePlaceHolder = "*****";
    }
}
