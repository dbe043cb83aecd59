namespace Evsano.Framework.StateManagement
{
    /// <summary>
    /// How ContextCacheStateProvider expires what it caches: after DefaultCachingAbsoluteExpiration
    /// minutes, after DefaultCachingSlidingExpiration idle minutes, or neither (Medium).
    /// </summary>
    public enum ContextCacheStateProviderExpiration
    {
        Absolute,
        Sliding,
        Medium
    }
}
