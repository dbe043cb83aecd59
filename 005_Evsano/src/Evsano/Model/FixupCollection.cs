/*
 * Observable collection that skips inserting an item it already holds and clears by removing items
 * one by one, so each removal raises its own change notification.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Evsano.Model
{
    public class FixupCollection<T> : ObservableCollection<T>
    {
        protected override void ClearItems()
        {
            // Enumerates a copy, because Remove changes the collection being walked.
            new List<T>(this).ForEach(t => Remove(t));
        }

        protected override void InsertItem(int index, T item)
        {
            if (!Contains(item))
            {
                base.InsertItem(index, item);
            }
        }
    }
}
