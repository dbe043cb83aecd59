/*
 * Returns all client items as the base Item type, so row kinds can be mixed.
 */
using System.Collections.Generic;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel;

namespace Torrira.Telephony.Dashboard.Core.Interfaces
{
    public interface IItemsAggregator
    {
        IEnumerable<Item> GetAll();
    }
}
