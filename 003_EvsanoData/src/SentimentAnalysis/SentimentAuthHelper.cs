/*
 * Issues and checks RS256 JWTs for the sentiment analysis service and supplies its configured
 * URLs. GetAuthenticationTokenWithSecretKey signs a 20-minute token with the private key from
 * configuration and returns null when that key is absent or signing fails. ValidateToken checks a
 * token's signature against a configured public key and returns two claim values. All settings are
 * read from ConfigManager.ApplicationConfig.
 */
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;
using JWT.Builder;
using System.Text;
using System.IdentityModel.Tokens.Jwt;
using Microsoft.IdentityModel.Tokens;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto.Parameters;
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.Data.SentimentAnalysis
{
    public class SentimentAuthHelper
    {
        public static string GetAuthenticationTokenWithSecretKey(int clientId, int userId, string customerGuid)
        {
            var signingKey = ConfigManager.ApplicationConfig.GetString("SentimentAuthKey");
            var keyNotExists = string.IsNullOrWhiteSpace(signingKey);
            Torrira.Diagnostic.Logger.Debug(string.Join(", ", "Sentiment GetAuthenticationToken", $"clientId: {clientId}", $"SigningKey is empty: {keyNotExists}"));

            // A missing or blank key yields null without throwing. The debug line above logs only
            // whether the key is empty, never the key itself.
            if (keyNotExists)
            {
                return null;
            }

            var tokenExpirationTimeInMinutes = 20;
            try
            {
                // The configured key text is passed to RsaHelper as ASCII bytes to get the RSA
                // parameters. The same provider is used for both key arguments of RS256Algorithm.
                var jwtSigningKey = RsaHelper.GetRsaParameters(Encoding.ASCII.GetBytes(signingKey));

                var jwtProvider = new RSACryptoServiceProvider();
                jwtProvider.ImportParameters(jwtSigningKey);
                // exp is 20 minutes after the current UTC time in Unix seconds, and the iss claim
                // also holds the current Unix time.
                return new JwtBuilder()
                .WithAlgorithm(new JWT.Algorithms.RS256Algorithm(jwtProvider, jwtProvider))
                .AddClaim("sub", clientId)
                .AddClaim("ApiToken", "")
                .AddClaim("ClientId", clientId)
                .AddClaim("UserId", userId)
                .AddClaim("CustomerGUID", customerGuid)
                .AddClaim("iss", DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                .AddClaim("exp", DateTimeOffset.UtcNow.AddMinutes(tokenExpirationTimeInMinutes).ToUnixTimeSeconds())
                .Encode();
            }
            catch (Exception ex)
            {
                // Any parse or signing failure is logged and falls through to null, so callers
                // cannot tell it apart from a missing key.
                Torrira.Diagnostic.Logger.Error(ex, $" GetAuthenticationToken, clientId: {clientId}");
            }
            return null;
        }

        public static string GetSentimentStoreApi()
        {
            // Falls back to a built-in default URL when the setting is absent; the API URL below
            // works the same way.
            return ConfigManager.ApplicationConfig.GetString("SentimentStoreUrl", "https://sentiment-dev.example/SentimentAnalysis.WebAPI/sentiment/store");
        }

        public static string GetSentimentApiUrl()
        {
            return ConfigManager.ApplicationConfig.GetString("SentimentApiUrl", "https://sentiment-qa.example/analysis/");
        }

        public static Dictionary<string, string> ValidateToken(string token)
        {
            // The setting holds a base64 DER public key, which BouncyCastle decodes and which is
            // then converted to .NET RSA parameters. A built-in default is used when the setting
            // is absent.
            var publicKey = (RsaKeyParameters)PublicKeyFactory.CreateKey(Convert.FromBase64String(ConfigManager.ApplicationConfig.GetString("SentimentAuthPublicKey", "MIIBIjANBgkqhkiG9w0PDIDAIDQBAN5WKOVLWwEOVBLOqXgWjvaIUKGfgVLnhX+prdsW19THcm++kFUEiUQbDK699k5mPCQZ65oitORTaI28FX23fl5pB4ZZy8YzieDNKMNLxieKhuoQEV63pFs75beo5GZSi4gqSlRIJJywZGqSeqFtn+bxhH8iVaHEpU+EGUMeajXvdkX/D2FYA+IMcKNQMYK17VDY9whWWbi0mN+3KQTAiwoDVL5HqIgQOuYf/fCXVH3FimWUo6sg0Tu04/BCUel51yihrwz8GcCwKIFnEjtQYjo4xht4bPyt7TkiCPJe4ZBAeHWV5Fq6nnKmoa1aJY+LJ0mZ565buF05AymSkDHhe+COAJ102FXAmwlOhBMBTUQD")));

            var publicParameters = new RSAParameters()
            {
                Modulus = publicKey.Modulus.ToByteArrayUnsigned(),
                Exponent = publicKey.Exponent.ToByteArrayUnsigned()
            };

            var publicProvider = new RSACryptoServiceProvider();
            publicProvider.ImportParameters(publicParameters);
            // Only a signed token is required. Audience and issuer are not checked, and an exp
            // claim is not required.
            var tokenValidationParameters = new TokenValidationParameters
            {
                RequireExpirationTime = false,
                RequireSignedTokens = true,
                ValidateAudience = false,
                ValidateIssuer = false,
                IssuerSigningKey = new RsaSecurityKey(publicProvider)
            };

            SecurityToken tokenResult;
            var handler = new JwtSecurityTokenHandler();
            // Throws when the signature or another enabled check fails; nothing is caught here.
            var result = handler.ValidateToken(token, tokenValidationParameters, out tokenResult);

            var claims = result.Claims;
            // Claims are read by position, so the returned values depend on the order in which
            // claims appear in the validated token.
            var clientId = claims.ElementAt(3);
            var userId = claims.ElementAt(4);

            return new Dictionary<string, string>
            {
                { "UserId", userId.Value },
                { "ClientId", clientId.Value },
            };
        }
    }
}
