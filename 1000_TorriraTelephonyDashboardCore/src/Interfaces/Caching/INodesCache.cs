using System.Collections.Specialized;
using Torrira.Telephony.Dashboard.Core.Model.API;

namespace Torrira.Telephony.Dashboard.Core.Interfaces.Caching
{
    /// <summary>
    /// Cache of the Command Center folder/project/module tree; it raises CollectionChanged when a
    /// new tree is stored.
    /// </summary>
    public interface INodesCache : ICommandCenterCache<Node>, INotifyCollectionChanged
    {
    }
}
