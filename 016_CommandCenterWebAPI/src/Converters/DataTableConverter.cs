/*
 * Maps between ADO.NET tables or rows and plain objects by reflection over public instance
 * properties. Each property is tied to the name from its Column attribute, or else to its own
 * name. On reading, the match is case-insensitive under the current culture, and one
 * name-to-property map serves every row of a table. Writing creates one typed column per property
 * and one row per item. ConvertToDataRow builds a one-row table from a single item and returns
 * that row.
 */
using CommandCenter.API.Attributes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace CommandCenter.WebAPI.Converters
{
    public class DataTableConverter
    {
        /// <summary>
        /// Dictionary.Add throws ArgumentException when two properties resolve to the same name
        /// ignoring case, for example a property "Id" next to one marked [Column("ID")].
        /// </summary>
        private static Dictionary<string, PropertyInfo> GetColumnPropertiesMapping(Type type)
        {
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            var propertiesMapping = new Dictionary<string, PropertyInfo>(StringComparer.CurrentCultureIgnoreCase);

            foreach (var property in properties)
            {
                var columnAttribute = property.GetCustomAttribute(typeof(ColumnAttribute)) as ColumnAttribute;

                var columnName = columnAttribute?.Name ?? property.Name;
                propertiesMapping.Add(columnName, property);
            }

            return propertiesMapping;
        }


        /// <summary>
        /// Only the first table is read; a null set or one with no tables gives an empty sequence.
        /// </summary>
        public static IEnumerable<T> Convert<T>(DataSet ds) where T : new()
        {
            var list = Enumerable.Empty<T>();
            if (ds != null && ds.Tables.Count > 0)
                list = Convert<T>(ds.Tables[0]);
            return list;
        }

        private static T Convert<T>(Dictionary<string, PropertyInfo> propertiesMapping, DataRow row)
             where T : new()
        {
            T obj = new T();
            foreach (DataColumn column in row.Table.Columns)
            {
                // Columns with no matching property and DBNull cells are skipped, so those
                // properties keep the values that new T() gave them.
                if (propertiesMapping.ContainsKey(column.ColumnName) && row[column.ColumnName] != DBNull.Value)
                {
                    PropertyInfo prop = propertiesMapping[column.ColumnName];

                    // Nullable types are unwrapped because Convert.ChangeType cannot target
                    // Nullable<T>; an int? property is converted as int.
                    Type propType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;

                    // ChangeType throws when the cell cannot become the property type, such as the
                    // text "abc" for an int property, and the exception ends the whole conversion.
                    var value = row[column.ColumnName] == null ? null : System.Convert.ChangeType(row[column.ColumnName], propType);
                    prop.SetValue(obj, value);
                }
            }
            return obj;
        }

        public static IEnumerable<T> Convert<T>(DataTable dt) where T : new()
        {
            IList<T> list = new List<T>();

            // A null or rowless table returns an empty list; otherwise the map is built once,
            // outside the row loop.
            if (dt == null || dt.Rows.Count == 0) return list;

            var propertiesMapping = GetColumnPropertiesMapping(typeof(T));
            foreach (DataRow row in dt.Rows)
            {
                var item = Convert<T>(propertiesMapping, row);
                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// The map is rebuilt on every call, so converting many rows one at a time repeats the
        /// reflection work each time.
        /// </summary>
        public static T Convert<T>(DataRow row) where T : new()
        {
            var propertiesMapping = GetColumnPropertiesMapping(typeof(T));
            return Convert<T>(propertiesMapping, row);
        }

        public static DataTable ConvertToDataTable<T>(IEnumerable<T> items)
        {
            var dt = new DataTable(typeof(T).Name);
            var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            // Keyed by property name, with the column name as value, so each value can be written
            // to the column chosen for its property.
            var propertiesMapping = new Dictionary<string, string>();

            foreach (var property in properties)
            {
                var columnAttribute = property.GetCustomAttribute(typeof(ColumnAttribute)) as ColumnAttribute;
                var columnName = columnAttribute?.Name ?? property.Name;

                Type propType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                // DataTable throws DuplicateNameException if two properties resolve to the same
                // column name.
                dt.Columns.Add(columnName, propType);

                propertiesMapping.Add(property.Name, columnName);
            }

            foreach (var item in items)
            {
                var row = dt.NewRow();
                foreach (var prop in properties)
                    if (propertiesMapping.ContainsKey(prop.Name))
                        row[propertiesMapping[prop.Name]] = prop.GetValue(item, null) ?? DBNull.Value;
                dt.Rows.Add(row);
            }

            return dt;
        }

        public static DataRow ConvertToDataRow<T>(T item, bool acceptChanges = true)
        {
            var dt = ConvertToDataTable<T>(new T[] { item });
            // AcceptChanges moves the new row from Added to Unchanged; pass false to keep it
            // marked Added.
            if (acceptChanges)
                dt.AcceptChanges();
            return dt.Rows[0];
        }


    }
}
