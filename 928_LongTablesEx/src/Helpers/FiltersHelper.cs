/*
 * Turns one grid search rule into a DataTable filter expression. GetCondition marks wildcards in
 * the rule's data as "[%]", and GetFormattedData picks the expression form from the column type.
 * SetValue writes LIKE tests on the column converted to string, and FormatSql doubles single
 * quotes.
 */
using System;

namespace LongTablesEx.Helpers
{
    public class FiltersHelper
    {
        public static string GetCondition(Rules _rule, Type _myType)
        {
            // A lone "%" matches everything, so no condition is returned and the caller skips it.
            if (_rule.data == "%")
                return "";

            // A leading "%" or "*" becomes a literal "%" and every other "%" or "*" becomes the
            // "[%]" marker. For example, "ab*cd" becomes "ab[%]cd" and "*ab" becomes "%ab", which
            // SetValue then matches as LIKE '%ab%'.
            string value = ((!_rule.data.StartsWith("%") && !_rule.data.StartsWith("*")) ? (_rule.data.Replace("%", "[%]").Replace("*", "[%]")) : ("%" + _rule.data.Substring(1, _rule.data.Length - 1).Replace("%", "[%]").Replace("*", "[%]")));

            return GetFormattedData(_myType, _rule.field, value);
        }

        private static string SetValue(string _value, string _field)
        {
            if (_value.Contains("[%]"))
            {
                // Example: "ab[%]cd" splits into "ab" and "cd" and gives
                // "(CONVERT(F,System.String) LIKE 'ab%' AND CONVERT(F,System.String) LIKE '%cd')".
                // The first piece is a prefix test and each later piece is a suffix test.
                String[] valuesWithLikes = _value.Split(new string[] { "[%]" }, StringSplitOptions.None);
                bool firstValue = true;
                bool beginsWithPercentage = false;
                string localLikeCondition = "";

                foreach (string item in valuesWithLikes)
                {
                    // An empty piece comes from a marker at either end or from two markers in a
                    // row; it only sets the flag.
                    if (string.IsNullOrEmpty(item))
                    {
                        beginsWithPercentage = true;
                        continue;
                    }

                    if (!string.IsNullOrEmpty(item))
                        localLikeCondition += ((firstValue) ? "(" : "") + "CONVERT(" + _field + ",System.String) LIKE " + ((firstValue) ? "'" : "'%") + FormatSql(item) + ((firstValue) ? "%'" : "'") + " AND ";

                    if (firstValue)
                        firstValue = false;
                }

                localLikeCondition = localLikeCondition.Substring(0, localLikeCondition.Length - 5);

                if (beginsWithPercentage)
                {
                    // The "%" goes just before the closing quote and bracket of the last LIKE
                    // pattern.
                    localLikeCondition = localLikeCondition.Insert(localLikeCondition.Length - 1, "%");
                    beginsWithPercentage = false;
                }

                localLikeCondition += ")";

                _value = localLikeCondition;
            }
            else
            {
                // Without a marker the value is a prefix match: "ab" gives LIKE 'ab%'.
                _value = "CONVERT(" + _field + ",System.String) LIKE '" + FormatSql(_value) + "%'";
            }

            return _value;
        }

        private static string GetFormattedData(Type _type, string _field, string _value)
        {
            // String and every type other than DateTime go through SetValue, so numbers are also
            // matched as text. DateTime becomes an equality test with a #value# literal, whose
            // value is not quote-escaped.
            switch (_type.Name.ToLower())
            {
                case "string":
                    _value = SetValue(_value, _field);
                    break;

                case "datetime":
                    _value = _field + "=#" + _value + "#";
                    break;

                default:
                    _value = SetValue(_value, _field);
                    break;
            }

            return _value;
        }

        private static string FormatSql(string value)
        {
            return value.Replace("'", "''");
        }
    }
}
