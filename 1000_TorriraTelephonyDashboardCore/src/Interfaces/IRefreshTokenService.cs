/*
 * Issues refresh tokens for a user name, removes them, and checks a token against a user.
 */
namespace Torrira.Telephony.Dashboard.Core.Interfaces
{
    public interface IRefreshTokenService
    {
        string CreateToken(string userName);

        void Remove(string token);

        bool IsValid(string token, string userName);
    }
}
