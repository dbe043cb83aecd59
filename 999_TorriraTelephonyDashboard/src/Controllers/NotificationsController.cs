/*
 * Lets Bearer-authenticated callers post a plain string as a notification; it is stamped with
 * local server time and added to the notification cache, which NotificationsDispatcher later
 * broadcasts to hub clients.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Interfaces.Caching;

namespace Torrira.Telephony.Dashboard.Controllers;

[Route("api/[controller]")]
[ApiController]
[Authorize(AuthenticationSchemes = "Bearer")]
public class NotificationsController : ControllerBase
{
    private ICache<NotificationData> cache;
    public NotificationsController(ICache<NotificationData> cache)
    {
        this.cache = cache;
    }

    [HttpPost]
    public void Post([FromBody] string value)
    {
        cache.Add(new NotificationData() { Message = value, Created = DateTime.Now });
    }
}
