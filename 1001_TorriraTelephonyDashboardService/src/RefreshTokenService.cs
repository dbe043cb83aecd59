/*
 * Issues and checks refresh tokens held in an in-memory dictionary keyed by the token string. Each
 * token is bound to a user name and to an expiry taken from options.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Model;
using Torrira.Telephony.Dashboard.Core.Model.Security;

namespace Torrira.Telephony.Dashboard.Services;

public class RefreshTokenService : IRefreshTokenService
{
    private ILogger<AuthenticationHelper> logger;
    private DashboardOptions options;
    /// <summary>
    /// This dictionary is the only store of issued tokens and lives as long as this instance, so
    /// tokens are lost when the instance is recreated.
    /// </summary>
    private IDictionary<string, RefreshTokenInfo> refreshTokens;

    public RefreshTokenService(
        ILogger<AuthenticationHelper> logger,
        IOptions<DashboardOptions> options)
    {
        this.logger = logger;
        this.options = options.Value;
        this.refreshTokens = new Dictionary<string, RefreshTokenInfo>();
    }

    /// <summary>
    /// The token is 32 random bytes encoded as Base64, which is 44 characters. Expiry is
    /// RefreshTokenLifetimeMinutes from now in UTC, matching the UTC comparison in IsValid.
    /// </summary>
    public string CreateToken(string userName)
    {
        var randomNumber = new byte[32];
        using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
        {
            rng.GetBytes(randomNumber);
            var refreshToken = Convert.ToBase64String(randomNumber);
            var expires = DateTime.UtcNow.AddMinutes(this.options.RefreshTokenLifetimeMinutes);
            this.refreshTokens.Add(refreshToken, new RefreshTokenInfo
            {
                RefreshToken = refreshToken,
                UserName = userName,
                Expires = expires
            });

            this.logger.LogInformation("New refresh token generated to {userName} valid until {expires}", userName, expires);

            return refreshToken;
        }
    }

    /// <summary>
    /// Removing a token that is not stored does nothing.
    /// </summary>
    public void Remove(string token)
    {
        this.refreshTokens.Remove(token);
    }

    /// <summary>
    /// A token passes only if it is stored, its user name matches by ordinal comparison, and it has
    /// not expired. Expired entries stay stored until Remove is called.
    /// </summary>
    public bool IsValid(string token, string userName)
    {
        return this.refreshTokens.TryGetValue(token, out var refreshInfo) && refreshInfo.UserName == userName && refreshInfo.Expires > DateTime.UtcNow;
    }
}
