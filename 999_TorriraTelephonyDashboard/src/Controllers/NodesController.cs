/*
 * Serves the nodes cache to Bearer-authenticated clients; each request copies the cache into an
 * array, giving a snapshot taken at call time.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Interfaces.Caching;
using Torrira.Telephony.Dashboard.Core.Model.API;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel;

namespace Torrira.Telephony.Dashboard.Controllers;

[Route("api/[controller]")]
[ApiController]
[Authorize(AuthenticationSchemes = "Bearer")]
public class NodesController : ControllerBase
{
    private readonly INodesCache cache;

    public NodesController(INodesCache cache)
    {
        this.cache = cache;
    }

    [HttpGet]
    public async Task<ActionResult<IEnumerable<Node>>> GetNodes()
    {
        IEnumerable<Node> data = cache.GetAll();
        // The work is synchronous; the completed ValueTask only fits the async signature.
        return await ValueTask.FromResult(data.ToArray());
    }
}
