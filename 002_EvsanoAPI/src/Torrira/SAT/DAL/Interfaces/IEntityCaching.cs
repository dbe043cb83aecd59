namespace Torrira.SAT.DAL.Interfaces
{
    /// <summary>
    /// For entities that keep a cache which callers can clear after changing data.
    /// </summary>
    public interface IEntityCaching
    {
        /// <summary>
        /// Invalidate the EntityCache!
        /// </summary>
        void InvalidateCache();
    }
}
