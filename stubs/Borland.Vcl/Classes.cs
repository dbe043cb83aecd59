// Stand-in for the Delphi for .NET VCL (Borland.Vcl.dll), which no registry serves.
// Only the Classes types that uLegacyParser uses: TList, TStrings/TStringList and the
// TComponent/TPersistent helpers that a Delphi component calls on System.ComponentModel.Component.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Borland.Vcl
{
    public enum TOperation
    {
        opInsert,
        opRemove
    }

    public delegate void TGetChildProc(Component child);

    public interface IDesignerNotify
    {
    }

    public class TBasicAction : Component
    {
    }

    public class TFiler
    {
    }

    public class TReader : TFiler
    {
    }

    public class TWriter : TFiler
    {
    }

    /// <summary>A list of objects with Delphi's TList calls.</summary>
    public class TList : IDisposable
    {
        private readonly List<object> items = new List<object>();

        public int Count
        {
            get { return items.Count; }
        }

        public object this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public object get_Items(int index)
        {
            return items[index];
        }

        public void set_Items(int index, object value)
        {
            items[index] = value;
        }

        public int Add(object item)
        {
            items.Add(item);
            return items.Count - 1;
        }

        public void Delete(int index)
        {
            items.RemoveAt(index);
        }

        public virtual void Clear()
        {
            items.Clear();
        }

        public void Free()
        {
            Dispose();
        }

        public virtual void Dispose()
        {
            Clear();
        }
    }

    /// <summary>Strings, each with an attached object.</summary>
    public abstract class TStrings : IDisposable
    {
        public abstract int Count { get; }
        public abstract string get_Strings(int index);
        public abstract object get_Objects(int index);
        public abstract void set_Objects(int index, object value);
        public abstract int AddObject(string s, object value);
        public abstract int IndexOf(string s);

        public string this[int index]
        {
            get { return get_Strings(index); }
        }

        public int Add(string s)
        {
            return AddObject(s, null);
        }

        /// <summary>The value part of the first "name=value" line whose name matches, else "".</summary>
        public string get_Values(string name)
        {
            for (int i = 0; i < Count; i++)
            {
                string line = get_Strings(i);
                int separator = line.IndexOf('=');
                if (separator >= 0 && string.Equals(line.Substring(0, separator), name, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(separator + 1);
            }
            return "";
        }

        public void Free()
        {
            Dispose();
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>
    /// Delphi's TStringList: case-insensitive lookups; once Sorted, entries are kept in order,
    /// duplicates are ignored and IndexOf searches by halves.
    /// </summary>
    public class TStringList : TStrings
    {
        private readonly List<KeyValuePair<string, object>> entries = new List<KeyValuePair<string, object>>();
        private bool sorted;

        public override int Count
        {
            get { return entries.Count; }
        }

        public bool Sorted
        {
            get { return sorted; }
            set
            {
                if (value && !sorted)
                    Sort();
                sorted = value;
            }
        }

        public override string get_Strings(int index)
        {
            return entries[index].Key;
        }

        public override object get_Objects(int index)
        {
            return entries[index].Value;
        }

        public override void set_Objects(int index, object value)
        {
            entries[index] = new KeyValuePair<string, object>(entries[index].Key, value);
        }

        public override int AddObject(string s, object value)
        {
            if (!sorted)
            {
                entries.Add(new KeyValuePair<string, object>(s, value));
                return entries.Count - 1;
            }
            int index;
            if (Find(s, out index))
                return index;
            entries.Insert(index, new KeyValuePair<string, object>(s, value));
            return index;
        }

        public override int IndexOf(string s)
        {
            if (sorted)
            {
                int index;
                return Find(s, out index) ? index : -1;
            }
            for (int i = 0; i < entries.Count; i++)
                if (Compare(entries[i].Key, s) == 0)
                    return i;
            return -1;
        }

        public void Delete(int index)
        {
            // A bad index throws ArgumentOutOfRangeException from List here, where Delphi's
            // TStringList raises EStringListError.
            entries.RemoveAt(index);
        }

        public virtual void Clear()
        {
            entries.Clear();
        }

        /// <summary>
        /// Delphi's TStringList.Sort uses a quicksort, which is not stable, so there entries that
        /// compare equal can change order.
        /// </summary>
        public virtual void Sort()
        {
            // OrderBy is a stable sort, so entries that compare equal keep their order.
            List<KeyValuePair<string, object>> ordered = entries.OrderBy(entry => entry.Key, StringComparer.OrdinalIgnoreCase).ToList();
            entries.Clear();
            entries.AddRange(ordered);
        }

        private bool Find(string s, out int index)
        {
            int low = 0, high = entries.Count - 1;
            while (low <= high)
            {
                int middle = (low + high) / 2;
                int comparison = Compare(entries[middle].Key, s);
                if (comparison == 0)
                {
                    index = middle;
                    return true;
                }
                if (comparison < 0)
                    low = middle + 1;
                else
                    high = middle - 1;
            }
            index = low;
            return false;
        }

        /// <summary>
        /// This is an ordinal comparison that ignores case. Delphi's TStringList compares with
        /// AnsiCompareText by default, which follows the user's locale, so non-ASCII keys may sort
        /// and match differently here.
        /// </summary>
        private static int Compare(string left, string right)
        {
            return string.Compare(left, right, StringComparison.OrdinalIgnoreCase);
        }
    }
}
