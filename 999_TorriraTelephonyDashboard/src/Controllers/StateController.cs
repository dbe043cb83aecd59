/*
 * Returns the dashboard's current Items, gathered by the items aggregator, to Bearer-authenticated
 * clients as an array; EventsDispatcher pushes later Item updates over the hub.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel;

namespace Torrira.Telephony.Dashboard.Controllers;

[Route("api/[controller]")]
[ApiController]
[Authorize(AuthenticationSchemes = "Bearer")]
public class StateController : ControllerBase
{
    private readonly IItemsAggregator itemsAggregator;

    public StateController(IItemsAggregator itemsAggregator)
    {
        this.itemsAggregator = itemsAggregator;
    }

    [HttpGet]
    public async Task<ActionResult<IEnumerable<Item>>> GetInitialState()
    {
        return await ValueTask.FromResult(itemsAggregator.GetAll().ToArray());
    }
}
