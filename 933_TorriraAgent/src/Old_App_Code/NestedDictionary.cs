/*
 * Tree of dictionaries in which reading a missing key creates an empty child, so d[a][b].Value = v
 * builds each level; reads add keys too.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torrira.Agent.Old_App_Code
{
    public class NestedDictionary<TK, TV> : Dictionary<TK, NestedDictionary<TK, TV>>
    {
        public TV Value { get; set; }

        /// <summary>
        /// The new modifier hides the base indexer rather than overriding it, so through a
        /// Dictionary-typed reference a missing key throws instead of creating a child.
        /// </summary>
        public new NestedDictionary<TK, TV> this[TK _key]
        {
            get
            {
                if (!Keys.Contains(_key))
                {
                    base[_key] = new NestedDictionary<TK, TV>();
                }
                return base[_key];
            }
            set { base[_key] = value; }
        }
    }
}
