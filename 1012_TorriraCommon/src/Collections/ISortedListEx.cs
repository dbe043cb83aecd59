using System;
using System.Collections;

namespace Torrira.Common.Collections
{
    /// <summary>
    /// A sorted key/value list whose reads fall back to a default value; implemented by SortedListEx.
    /// </summary>
    public interface ISortedListEx : IDictionary, ICloneable
    {
        object this[object key, object defaultvalue] { get; }
        int this[object key, int defaultvalue] { get; }
        string this[object key, string defaultvalue] { get; }
        object GetValue(object key, object defaultvalue);
        int GetIntValue(object key, int defaultvalue);
        string GetStringValue(object key, string defaultvalue);
        int IndexOfKey(object key);
        void SetByIndex(int index, object value);
    }
}
