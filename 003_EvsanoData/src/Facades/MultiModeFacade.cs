/*
 * Base for facades that take client id, context name, user id, token and command center proxy from
 * the IMultiModeContext given at construction, which only the constructor can set.
 */
using System.Web.Script.Serialization;

namespace Evsano.Data.Facades
{
    public abstract class MultiModeFacade
    {
        protected IMultiModeContext Context { get; private set; }

        protected int ClientId => Context.ClientId;
        protected string ContextName => Context.Context;
        protected int UserId => Context.UserId;
        protected string Token => Context.Token;
        protected ICommandCenterProxy CommandCenterProxy => Context.CommandCenterProxy;

        public MultiModeFacade(IMultiModeContext context)
        {
            Context = context;
        }
    }
}
