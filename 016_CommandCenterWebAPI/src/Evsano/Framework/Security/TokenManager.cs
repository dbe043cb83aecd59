/*
 * Turns authorization tickets into bearer strings and back, in two formats. The first is a
 * semicolon-joined record encrypted by Encrypter that carries a marker and a UTC expiry. The
 * second is a JWT signed with HMAC-SHA256, using the Base64-decoded "CriptoKey" setting as the
 * key. ParseToken rebuilds an AuthorizationTicket, while ParseJWTToken returns the validated
 * principal.
 */
using System;
using System.Globalization;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Principal;
using System.Text;
using Evsano.Framework.Security;
using Microsoft.IdentityModel.Tokens;
using Torrira.Service;

namespace Evsano.Framework.Security
{
    public static class TokenManager
    {
        public static string GenerateToken(AuthorizationTicket ticket)
        {
            // Holds eight fields whose positions ParseToken depends on: context id, context, user
            // id, user name, restore id, expiry, the "WebAPI" marker and the session timeout. A
            // ';' inside any text field shifts these positions and makes the token unreadable.
            string restoreString = "{0};{1};{2};{3};{4};{5};{6};{7}";
            return Encrypter.Encrypt(string.Format(restoreString, ticket.ContextId, ticket.Context, ticket.UserId, ticket.UserName, ticket.RestoreId, DateTime.UtcNow.AddDays(2).ToString(CultureInfo.InvariantCulture), "WebAPI",ticket.SessionTimeOut));
        }

        public static AuthorizationTicket ParseToken(string token)
        {
            int contextId;
            string context;
            int userId;
            string username;
            string restoreId;
            DateTime expiry;
            int sessionTimeOut;

            // Decryption errors from bad Base64 or a wrong key are thrown from here and are not
            // turned into the "Invalid System Ticket" exception.
            var data = Encrypter.Decrypt(token);
            var fields = data.Split(';');
            // A token is accepted only with exactly eight fields and "WebAPI" in the seventh. For
            // example, "5;Acme;12;bob;r1;<expiry>;WebAPI;20" passes.
            if (fields.Length == 8 && fields[6].Equals("WebAPI"))
            {
                // TryParse results are ignored, so a non-numeric id or timeout silently becomes 0.
                int.TryParse(fields[0], out contextId);
                context = fields[1];
                int.TryParse(fields[2], out userId);
                username = fields[3];
                restoreId = fields[4];
                int.TryParse(fields[7], out sessionTimeOut);

                // The expiry is parsed with the invariant culture, the same culture used to write
                // it, and the token counts as expired once the current UTC time reaches it, which
                // is two days after it was generated.
                if (DateTime.TryParse(fields[5], CultureInfo.InvariantCulture, DateTimeStyles.None, out expiry) &&
                    DateTime.UtcNow < expiry)
                {
                    return new AuthorizationTicket(contextId, context, userId, username, restoreId, sessionTimeOut);
                }
            }

            throw new ApplicationException("Invalid System Ticket");
        }
        /// <summary>
        /// The user name is written twice, as the standard name claim and as "UserName", and both
        /// ids are typed as integer claims; the ticket's roles, working context and session timeout
        /// are not included.
        /// </summary>
        public static string GenerateJWTToken(AuthorizationTicket ticket)
        {
            Claim[] claims = new[]
            {
                new Claim(ClaimsIdentity.DefaultNameClaimType,ticket.UserName),
                new Claim("ContextId", Convert.ToString(ticket.ContextId),ClaimValueTypes.Integer),
                new Claim("Context", ticket.Context),
                new Claim("UserId", Convert.ToString(ticket.UserId),ClaimValueTypes.Integer),
                new Claim("UserName", ticket.UserName),
                new Claim("RestoreId", ticket.RestoreId)
            };
            var key = new Microsoft.IdentityModel.Tokens.SymmetricSecurityKey(Convert.FromBase64String(((Torrira.Service.IConfiguration)ConfigService.Instance).GetString("CriptoKey", "")));
            var signingCredentials = new SigningCredentials(key, SecurityAlgorithms.HmacSha256Signature);
            
            // The token has no issuer or audience, which is why ParseJWTToken turns those checks
            // off; it expires two days from the local time.
            var token = new JwtSecurityToken(
                claims: claims,
                expires: DateTime.Now.AddDays(2),
                signingCredentials: signingCredentials);

            return new JwtSecurityTokenHandler().WriteToken(token);
        }
        public static IPrincipal ParseJWTToken(string token)
        {
            IPrincipal principal = null;

            try
            {
                var key = Convert.FromBase64String(((Torrira.Service.IConfiguration)ConfigService.Instance).GetString("CriptoKey", ""));
                var tokenHandler = new JwtSecurityTokenHandler();
                // A token that can be read but is not a JwtSecurityToken returns null here, rather
                // than throwing.
                var handlerToken = tokenHandler.ReadToken(token) as JwtSecurityToken;
                if (handlerToken == null)
                    return null;

                var validationParameters = new TokenValidationParameters
                {
                    RequireExpirationTime = true,
                    ValidateIssuer = false,
                    ValidateAudience = false,
                    IssuerSigningKey = new SymmetricSecurityKey(key)
                };

                // Checks the HMAC signature against the same configured key and, because the
                // handler checks lifetime by default, rejects expired tokens or tokens with no
                // expiry.
                principal = tokenHandler.ValidateToken(token, validationParameters, out SecurityToken tokenOut);
            }
            catch (Exception)
            {
                // Any failure, including unreadable text, a bad signature or expiry, becomes the
                // same ApplicationException and the original exception is not attached.
                throw new ApplicationException("Invalid token");
            }

            return principal;
        }
    }
}
