/*
 * Converts between a settings object and a key/value table whose rows hold a section, an ident and
 * a value string. Only properties marked with InstalationItem take part; that attribute supplies
 * the section and ident. Reading finds each property's row in the first table and parses its
 * string. Writing emits one row per scalar property and one row per array element, with the
 * element's ident followed by a bracketed index. Booleans travel as "1"/"0" and enums as their
 * integer value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using CommandCenter.API.Attributes;
using CommandCenter.API.Definition;
using CommandCenter.API.Enums;

namespace CommandCenter.WebAPI.Converters
{
    public class InstallationConverter
    {

        /// <summary>
        /// The section and ident pair is the primary key, so adding a second row with the same pair
        /// throws ConstraintException. projectId, modifiedBy and modified are never set in this
        /// class.
        /// </summary>
        private static DataTable CreateDataTable(string name)
        {
            DataTable dataTable = new System.Data.DataTable(name);
            dataTable.Columns.Add("INSSECTION", typeof(string));
            dataTable.Columns.Add("INSIDENT", typeof(string));
            dataTable.Columns.Add("INSVALUE", typeof(string));
            dataTable.Columns.Add("projectId", typeof(int));
            dataTable.Columns.Add("modifiedBy", typeof(int));
            dataTable.Columns.Add("modified", typeof(DateTime));

            dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns["INSSECTION"], dataTable.Columns["INSIDENT"] };

            return dataTable;
        }

        /// <summary>
        /// With no table or no rows, a freshly constructed T is returned unchanged.
        /// </summary>
        public static T Convert<T>(DataSet ds) where T : new()
        {
            var typeOfT = typeof(T);
            var result = new T();
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                var properties = typeOfT.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

                foreach (var pro in properties)
                {
                    var propertyType = Nullable.GetUnderlyingType(pro.PropertyType) ?? pro.PropertyType;
                    var converter = TypeDescriptor.GetConverter(propertyType);

                    var customAttribute = pro.GetCustomAttribute<InstalationItem>();

                    if (customAttribute == null) continue;

                    if (propertyType.IsArray)
                    {

                        // Matches every row whose ident starts with the attribute's ident, so
                        // "Phone" picks up "Phone[0]" and "Phone[1]", and also any ident such as
                        // "PhoneCode". The values are stored as a string array.
                        var rows = ds.Tables[0].Select($"INSSECTION='{customAttribute.Section}' AND INSIDENT LIKE '{customAttribute.Ident}*'");
                        pro.SetValue(result, rows.Select(r => r["INSVALUE"].ToString()).ToArray());
                    }
                    else
                    {
                        // Scalar properties need an exact ident match, and only the first matching
                        // row is used.
                        var row = ds.Tables[0].Select($"INSSECTION='{customAttribute.Section}' AND INSIDENT='{customAttribute.Ident}'").FirstOrDefault();
                        if (row != null)
                        {
                            var v = row["INSVALUE"].ToString();

                            object val = null;
                            if (Type.GetTypeCode(propertyType) == TypeCode.Boolean)
                            {
                                // Only the exact string "1" is true; "0", "true" or an empty value
                                // all give false.
                                val = v == "1";
                            }
                            else
                            {
                                // Blank strings and strings the converter rejects leave val null,
                                // so the property keeps its default from new T().
                                if (!string.IsNullOrWhiteSpace(v))
                                {
                                    try
                                    {
                                        val = converter.ConvertFromString(v);
                                    }
                                    catch (Exception)
                                    {

                                        val = null;
                                    }
                                }

                            }
                            if (val != null)
                            {
                                pro.SetValue(result, val);
                            }
                        }



                    }
                }
            }
            return result;
        }

        public static DataSet Convert<T>(T dto, string tableName)
        {
            var typeOfT = typeof(T);
            var properties = typeOfT.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            DataTable table = CreateDataTable(tableName);

            foreach (var pro in properties)
            {
                var customAttribute = pro.GetCustomAttribute<InstalationItem>();
                if (customAttribute == null) continue;

                var propertyType = Nullable.GetUnderlyingType(pro.PropertyType) ?? pro.PropertyType;
                var converter = TypeDescriptor.GetConverter(propertyType);

                var value = pro.GetValue(dto);
                // A null array takes the scalar branch and is written as one row under the bare
                // ident.
                if (propertyType.IsArray && value != null)
                {
                    var index = 0;

                    foreach (var item in value as IEnumerable)
                    {
                        var row = table.NewRow();

                        row["INSSECTION"] = customAttribute.Section;
                        // The index counts from zero per property: Ident "Phone" with two items
                        // yields "Phone[0]" and "Phone[1]", the form the reading side matches by
                        // prefix.
                        row["INSIDENT"] = $"{customAttribute.Ident}[{index++}]";
                        row["INSVALUE"] = converter.ConvertToString(item);
                        table.Rows.Add(row);
                    }
                }
                else
                {
                    var row = table.NewRow();

                    var val = string.Empty;

                    if (Type.GetTypeCode(propertyType) == TypeCode.Boolean)
                    {
                        val = ((bool)value) ? "1" : "0";
                    }
                    else if (propertyType.IsEnum)
                    {
                        // Enums are written as numbers, not as the names that the type converter
                        // would produce.
                        val = ((int)value).ToString();
                    }
                    else
                    {
                        val = converter.ConvertToString(value);
                    }
                    row["INSSECTION"] = customAttribute.Section;
                    row["INSIDENT"] = customAttribute.Ident;
                    row["INSVALUE"] = val;
                    table.Rows.Add(row);
                }
            }
            // The result is a DataSet holding just this table.
            return new DataSet { Tables = { table } };
        }


    }
}
