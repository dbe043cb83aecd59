/*
 * Holds process-wide context, context-info and session providers, which Initialize sets. A null
 * argument is replaced with an in-memory provider, and each call replaces all three. Before the
 * first call every property is null.
 */
using Torrira.StateManagement;

namespace Evsano.Framework
{
    public static class ApplicationStateProvider
    {
        public static IStateProvider Context { get; private set; }
        public static IContextInfoProvider ContextInfo { get; private set; }
        public static IStateProvider Session { get; private set; }

        public static void Initialize(IStateProvider contextProvider, IContextInfoProvider contextInfoProvider, IStateProvider sessionProvider)
        {
            Context = contextProvider ?? new InMemoryCacheProvider();
            ContextInfo = contextInfoProvider ?? new InMemoryContextInfoProvider();
            Session = sessionProvider ?? new InMemoryCacheProvider();
        }
    }
}
