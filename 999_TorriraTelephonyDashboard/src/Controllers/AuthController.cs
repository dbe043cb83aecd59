/*
 * Exchanges an externally issued token for the dashboard's own token pair, and renews that pair on
 * request. GetAuthToken checks the incoming token and looks up its user through the command center
 * service. It requires the user's context to match the configured one and the user's permissions
 * to grant dashboard access. It then redirects into the app with the new tokens in the query
 * string, and every other outcome lands on the unauthorized page. RefreshAuthToken passes a posted
 * pair to the token manager and maps its failures to status codes.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using System.Net;
using System.Security.Claims;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Model;
using Torrira.Telephony.Dashboard.Core.Model.API;
using Torrira.Telephony.Dashboard.Core.Model.Security;

namespace Torrira.Telephony.Dashboard.Controllers;

[Route("api/[controller]")]
[ApiController]
public class AuthController : ControllerBase
{
    private readonly ILogger<AuthController> logger;
    private readonly DashboardOptions options;
    private readonly ICommandCenterService service;
    private readonly ITokenManager tokenManager;
    private readonly IAuthenticationHelper authenticationHelper;

    public AuthController(
        ILogger<AuthController> logger,
        IOptions<DashboardOptions> options,
        ICommandCenterService service,
        ITokenManager tokenManager,
        IAuthenticationHelper authenticationHelper)
    {
        this.logger = logger;
        this.options = options.Value;
        this.service = service;
        this.tokenManager = tokenManager;
        this.authenticationHelper = authenticationHelper;
    }

    /// <summary>
    /// Answers GET api/auth; lang is copied as given into the success redirect so the client keeps
    /// its language.
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> GetAuthToken(string lang, string token)
    {
        try
        {
            if (!string.IsNullOrWhiteSpace(token))
            {
                // The incoming token is validated as HMAC-signed under the name "Torrira.Acuity".
                // A token that fails validation throws and ends up at the unauthorized redirect.
                var principal = tokenManager.GetPrincipalFromToken(token, "Torrira.Acuity", isHMAC: true);
                if (principal != null)
                {
                    var claimsId = (ClaimsIdentity)principal.Identity;
                    var userIdClaim = claimsId.FindFirst(ClaimTypes.NameIdentifier);
                    // The NameIdentifier claim must parse as an integer user id; a missing or
                    // non-numeric claim falls through to the unauthorized redirect without any
                    // exception.
                    if (userIdClaim != null && int.TryParse(userIdClaim.Value, out var userId))
                    {
                        var user = await service.GetUser(userId);
                        // A user whose context differs from options.Context is refused even with a
                        // valid token; the comparison ignores case under the current culture, so
                        // "Support" matches "support".
                        if (user != null && user.Context.Equals(options.Context, StringComparison.CurrentCultureIgnoreCase))
                        {
                            logger.LogInformation("service.GetUserPermissions");
                            var permission = await service.GetUserPermissions(userId);
                            logger.LogInformation("service.GetUserPermissions completed");

                            if (authenticationHelper.HasDashboardAccess(permission))
                            {
                                var tokens = tokenManager.CreateToken(user);
                                // Both tokens are URL-encoded because they travel in the query
                                // string, where characters such as + or / would otherwise be
                                // misread.
                                var urlEncoded = WebUtility.UrlEncode(tokens.Token);
                                var refreshUrlEncoded = WebUtility.UrlEncode(tokens.RefreshToken);
                                return LocalRedirect(
                                    $"~/?lang={lang}&token={urlEncoded}" +
                                    $"&refreshToken={refreshUrlEncoded}");
                            }
                        }
                    }
                }
            }
        }
        catch (SecurityTokenException ex)
        {
            logger.LogError(ex, "Unauthorized user");
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error authenticating user");
        }
        // Every failed check and both catch blocks end here, so this endpoint answers with a
        // redirect rather than an error status.
        return LocalRedirect("~/unauthorized");
    }

    /// <summary>
    /// Answers POST api/auth with the current token pair in the body; the access token is checked
    /// only for being empty, the refresh token also for whitespace.
    /// </summary>
    [HttpPost]
    public ActionResult<TokenInfo> RefreshAuthToken([FromBody] TokenInfo tokens)
    {
        // do some basic validation first so that we don't waste resources 
        if (String.IsNullOrEmpty(tokens.Token) ||
            String.IsNullOrWhiteSpace(tokens.RefreshToken))
        {
            return BadRequest();
        }

        try
        {
            // On success the renewed TokenInfo from the token manager becomes the 200 response
            // body.
            return tokenManager.RenewToken(tokens);
        }
        catch (SecurityTokenValidationException ex)
        {
            this.logger.LogError(ex, ex.Message);
            // Validation failures map to 401 and any other exception to 500, each logged with its
            // message.
            return Unauthorized();
        }
        catch (Exception ex)
        {
            this.logger.LogError(ex, ex.Message);
            return StatusCode(500);
        }
    }
}
