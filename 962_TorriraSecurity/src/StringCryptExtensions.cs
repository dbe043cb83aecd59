
namespace Torrira.Security
{
    /// <summary>The string form of VxNetString's decryption that SecurityManager calls on stored passwords.</summary>
    internal static class StringCryptExtensions
    {
        public static string Decrypt(this string _value, bool _unicode)
        {
            return VxNetString.Util.Method_2(_value, _unicode);
        }
    }
}
