/*
 * Declares the shared project scope for facades: each implementation carries a settable ProjectId,
 * and IProjectContext returns a facade of type T for a given project id through either an indexer
 * or Get.
 */
using System.Collections.Concurrent;

namespace Evsano.Data.Facades.Project
{
    /// <summary>
    /// T must implement IProjectDataContextFacade, which gives every returned facade a ProjectId
    /// property.
    /// </summary>
    public interface IProjectContext<T> where T : IProjectDataContextFacade
    {
         /// <summary>
         /// The indexer and Get take the same projectId argument and return the same type.
         /// </summary>
         T this[int projectId] { get; }

        T Get(int projectId);
    }

    public interface IProjectDataContextFacade
    {
        /// <summary>
        /// Has both a setter and a getter, so a facade's project can be assigned after it is
        /// constructed.
        /// </summary>
        int ProjectId { set; get; }
    }
}
