/*
 * Declares user authentication against a context given either by numeric id or by name.
 */
namespace Torrira.Security
{
    public interface ISecurityManager
    {
        int AuthenticateUser(string _userName, string _password, int _contextId);
        int AuthenticateUser(string _userName, string _password, string _contextName);
    }
}
