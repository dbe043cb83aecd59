/*
 * Creates and checks the dashboard's JWTs. CreateToken signs a token with the in-memory RSA key
 * and pairs it with a refresh token from the refresh-token service. RenewToken validates an
 * expired token without checking its lifetime, then checks and consumes the refresh token. It then
 * calls CreateToken again with the claims read back from the old token. GetPrincipalFromToken
 * validates a token against GetValidationParameters, which picks the HMAC or RSA key by the isHMAC
 * flag.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Model;
using Torrira.Telephony.Dashboard.Core.Model.API;
using Torrira.Telephony.Dashboard.Core.Model.Security;

namespace Torrira.Telephony.Dashboard.Services;

/// <summary>
/// Issues the dashboard's own bearer tokens (RSA-signed with a key made per process, so they end
/// with it, like the refresh tokens) and reads the portal's HMAC token, signed with the Command
/// Center crypto key and vector joined end to end.
/// </summary>
public class TokenManager : ITokenManager
{
    public const string Issuer = "Torrira.Telephony.Dashboard";
    public const string Audience = "Torrira.Telephony.Dashboard";

    private readonly DashboardOptions options;
    private readonly IRefreshTokenService refreshTokenService;
    private readonly SymmetricSecurityKey hmacKey;
    private readonly RsaSecurityKey signingKey;
    private readonly JwtSecurityTokenHandler handler = new JwtSecurityTokenHandler();

    public TokenManager(IOptions<DashboardOptions> options, IRefreshTokenService refreshTokenService)
    {
        this.options = options.Value;
        this.refreshTokenService = refreshTokenService;
        // The key bytes are the ASCII encoding of the two settings joined end to end, so both must
        // match what the other side signed with. Any non-ASCII character is encoded as '?'.
        hmacKey = new SymmetricSecurityKey(Encoding.ASCII.GetBytes(this.options.CommandCenterCryptoKey + this.options.CommandCenterCryptoVector));
        signingKey = new RsaSecurityKey(RSA.Create(2048));
    }

    /// <summary>
    /// The issuer is a parameter, so the same checks serve this dashboard's own tokens and
    /// HMAC-signed ones. The audience is always this dashboard's, and ClockSkew widens the expiry
    /// check by the configured number of seconds.
    /// </summary>
    public TokenValidationParameters GetValidationParameters(string issuer, bool validateLifetime = true, bool isHMAC = false)
    {
        return new TokenValidationParameters
        {
            ValidIssuer = issuer,
            ValidAudience = Audience,
            IssuerSigningKey = isHMAC ? hmacKey : signingKey,
            ValidateLifetime = validateLifetime,
            ClockSkew = TimeSpan.FromSeconds(options.TokenValidationClockSkewSeconds)
        };
    }

    public TokenInfo CreateToken(User user)
    {
        var descriptor = new SecurityTokenDescriptor
        {
            Subject = new ClaimsIdentity(new[]
            {
                new Claim(ClaimTypes.NameIdentifier, user.Id.ToString()),
                new Claim(ClaimTypes.Name, user.UserName ?? string.Empty),
                new Claim("Context", user.Context ?? string.Empty)
            }),
            Issuer = Issuer,
            Audience = Audience,
            Expires = DateTime.UtcNow.AddMinutes(options.TokenLifetimeMinutes),
            SigningCredentials = new SigningCredentials(signingKey, SecurityAlgorithms.RsaSha256)
        };

        return new TokenInfo
        {
            Token = handler.WriteToken(handler.CreateToken(descriptor)),
            RefreshToken = refreshTokenService.CreateToken(user.UserName)
        };
    }

    /// <summary>
    /// The expired token must still be this dashboard's and carry a live refresh token of the same
    /// user; the refresh token is used up.
    /// </summary>
    public TokenInfo RenewToken(TokenInfo expiredToken)
    {
        var principal = GetPrincipalFromToken(expiredToken.Token, Issuer, validateLifetime: false);
        var userName = principal.Identity.Name;
        // Validation above has already thrown for a token this dashboard did not sign. A refresh
        // token the service rejects for this user name ends the renewal with an exception.
        if (!refreshTokenService.IsValid(expiredToken.RefreshToken, userName))
        {
            throw new SecurityTokenValidationException("Invalid refresh token");
        }

        // The refresh token is removed before the new pair is made, so each renewal consumes the
        // token it was granted with. The new pair carries its own refresh token from CreateToken.
        refreshTokenService.Remove(expiredToken.RefreshToken);
        return CreateToken(new User
        {
            Id = int.Parse(principal.FindFirst(ClaimTypes.NameIdentifier).Value),
            UserName = userName,
            Context = principal.FindFirst("Context")?.Value
        });
    }

    public ClaimsPrincipal GetPrincipalFromToken(string token, string issuer, bool validateLifetime = true, bool isHMAC = false)
    {
        // ValidateToken throws on a bad signature, issuer or audience, and on an expired lifetime
        // when that is checked. Callers therefore get a principal or an exception.
        return handler.ValidateToken(token, GetValidationParameters(issuer, validateLifetime, isHMAC), out _);
    }
}
