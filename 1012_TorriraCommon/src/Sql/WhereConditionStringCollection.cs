using System;
using System.Collections.Generic;
using System.Linq;

namespace Torrira.Common.Sql
{
    /// <summary>
    /// The values a filter accepts for one field (interviewer ids, result codes, languages). With no
    /// value the field is not filtered: All is true and no condition is built.
    /// </summary>
    [Serializable]
    public class WhereConditionStringCollection : IEnumerable<string>
    {
        private readonly List<string> values = new List<string>();

        public bool All { get { return values.Count == 0; } }

        public List<string> Values { get { return values; } }

        public void Add(string _value)
        {
            if (_value != null && !values.Contains(_value))
                values.Add(_value);
        }

        public void Add(int _value)
        {
            Add(_value.ToString());
        }

        public bool Contains(string _value) { return values.Contains(_value); }

        public int Count() { return values.Count; }

        public void Clear() { values.Clear(); }

        /// <summary>"field = v" for one value, "field in (v1,v2)" for several, "" for none.</summary>
        public string BuildSqlCondition(string _fieldName, bool _useSingleQuotes)
        {
            if (values.Count == 0)
                return string.Empty;
            if (values.Count == 1)
                return _fieldName + "=" + Format(values[0], _useSingleQuotes);
            return _fieldName + " in " + BuildSqlInClause(_useSingleQuotes);
        }

        /// <summary>The values as a SQL list, e.g. ('a','b'); quotes inside a value are doubled.</summary>
        public string BuildSqlInClause(bool _useSingleQuotes)
        {
            return "(" + string.Join(",", values.Select(v => Format(v, _useSingleQuotes)).ToArray()) + ")";
        }

        private static string Format(string _value, bool _useSingleQuotes)
        {
            return _useSingleQuotes ? "'" + _value.Replace("'", "''") + "'" : _value;
        }

        public IEnumerator<string> GetEnumerator() { return values.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return values.GetEnumerator(); }
    }
}
