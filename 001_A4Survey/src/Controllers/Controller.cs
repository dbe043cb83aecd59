namespace A4Survey.Controllers
{
    /// <summary>
    /// The base of the portal's controllers: their Context and Session are the signed-in user's
    /// portal state (A4Survey.StateManagement), not the raw HTTP session.
    /// </summary>
    public class Controller : System.Web.Mvc.Controller
    {
        public StateManagement.Context Context => StateManagement.Context.Current;

        public new StateManagement.Session Session => Context.Session;
    }
}
