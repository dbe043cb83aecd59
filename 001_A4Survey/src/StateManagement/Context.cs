using System.Web.Mvc;
using Torrira.StateManagement;

namespace A4Survey.StateManagement
{
    /// <summary>
    /// The portal's state for the current request: the signed-in session, read through the state
    /// providers that EvsanoConfig hands in at start.
    /// </summary>
    public class Context
    {
        private static IStateProvider contextProvider;
        private static IStateProvider sessionProvider;

        public static void Initialize(IStateProvider context, IStateProvider session)
        {
            contextProvider = context;
            sessionProvider = session;
        }

        public static Context Current => new Context(sessionProvider);

        private Context(IStateProvider session)
        {
            Session = new Session(session);
        }

        public Session Session { get; private set; }
    }
}

namespace A4Survey
{
    public static class ControllerContextExtensions
    {
        /// <summary>The portal's state for the request that one of its controllers serves; null for other controllers.</summary>
        public static StateManagement.Context GetContext(this ControllerBase controller)
        {
            return (controller as Controllers.Controller)?.Context;
        }
    }
}
