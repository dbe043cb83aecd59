/*
 * Declares a web space folders controller that has no actions.
 */
namespace CommandCenter.WebAPI.Controllers.Webspaces
{
    public class WebSpaceFoldersController : BaseApiController
    {
    }
}
