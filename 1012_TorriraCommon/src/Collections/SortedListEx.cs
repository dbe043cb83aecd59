/*
 * A SortedList whose two-argument indexers and Get methods return a caller-supplied default when a
 * key has no usable value. The overload is chosen by the static type of the default: object, int
 * or string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torrira.Common.Collections
{
    [Serializable, ClassInterface(ClassInterfaceType.None)]
    public class SortedListEx : SortedList, ISortedListEx
    {
        public object this[object key, object defaultvalue]
        {
            get { return this[key] ?? defaultvalue; }
        }

        public int this[object key, int defaultvalue]
        {
            get
            {
                if (this[key] == null)
                    return defaultvalue;
                int result;
                // Parsing goes through ToString, so a stored "42" or 42 gives 42, while "4.2" or
                // "abc" gives the default.
                if (int.TryParse(this[key].ToString(), out result))
                    return result;
                return defaultvalue;
            }
        }

        public string this[object key, string defaultvalue]
        {
            get
            {
                if (this[key] == null)
                    return defaultvalue;
                try
                {
                    // A value of any other type, such as an int, fails the cast and falls through
                    // to the default instead of being converted.
                    return (string)this[key];
                }
                catch
                {
                    return defaultvalue;
                }
            }
        }

        /// <summary>
        /// A key that is absent or maps to null yields the default.
        /// </summary>
        public object GetValue(object key, object defaultvalue)
        {
            return this[key, defaultvalue];
        }

        public int GetIntValue(object key, int defaultvalue)
        {
            // Non-integer text yields the default.
            return this[key, defaultvalue];
        }

        public string GetStringValue(object key, string defaultvalue)
        {
            // A non-string value yields the default.
            return this[key, defaultvalue];
        }
    }
}
