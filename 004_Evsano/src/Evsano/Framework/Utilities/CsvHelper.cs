/*
 * Converts between CSV text and in-memory data in both directions. The export overloads write a
 * header line and then one line per DataTable row, SqlDataReader record or typed object, passing
 * every cell through EscapeCSVField. The typed export picks its columns from public properties,
 * CsvMapping attributes and CsvHelperExportOptions, and can translate headers, enums and booleans
 * through resources. The import methods read a StreamReader line by line: ParseCSV<T> maps header
 * titles to properties and converts values with type converters while collecting error messages,
 * and the non-generic ParseCSV builds value/label pairs. GetCsvDataReader hands the stream to the
 * LumenWorks reader as an IDataReader.
 */
using Evsano.API.DTO;
using Evsano.Utilities;
using ICSharpCode.SharpZipLib.Zip;
using LumenWorks.Framework.IO.Csv;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using CsvReader = LumenWorks.Framework.IO.Csv.CsvReader;
using Regex = System.Text.RegularExpressions.Regex;

namespace Evsano.Framework.Utilities
{
    /// <summary>
    /// Holds no state; every member is static and works only on its arguments and the resource
    /// classes.
    /// </summary>
    public class CsvHelper
    {
        /// <summary>
        /// Makes one value fit for a CSV field. With removeLineBreaks, CR and LF become spaces,
        /// then every quote is doubled, and the result is wrapped in quotes if it still holds a
        /// comma, quote, CR or LF. Example: a"b becomes a""b and then "a""b", while abc comes back
        /// unchanged. The field must not be null.
        /// </summary>
        public static string EscapeCSVField(string field, bool removeLineBreaks = true)
        {
            var quote = "\"";
            var replacement = "\"\"";
            var endsWithComma = new Char[] {
                ',',
                '"',
                '\n',
                '\r'
            };
            // Replacing line breaks first keeps each record on one physical line, which
            // ParseCSV<T> needs because it reads records with ReadLine.
            if (removeLineBreaks)
                field = field.Replace("\n", " ").Replace("\r", " ");

            // Quotes are doubled before wrapping, so the added outer quotes are not doubled
            // themselves.
            if (field.Contains(quote))
                field = field.Replace(quote, replacement);

            if (field.IndexOfAny(endsWithComma) > -1)
                field = quote + field + quote;

            return field;
        }

        /// <summary>
        /// Reverses EscapeCSVField for one split field. Only a value that both starts and ends with
        /// a quote is unwrapped, and then each doubled quote inside becomes a single one: "a""b"
        /// gives a""b and then a"b. A value without surrounding quotes is returned as is, doubled
        /// quotes included. Line breaks turned into spaces are not restored.
        /// </summary>
        public static string UnescapeCSVField(string field)
        {
            var quote = "\"";
            var replacement = "\"\"";
            if (field.StartsWith(quote) && field.EndsWith(quote)) {
                field = field.Substring(1, field.Length - 2);
                if (field.Contains(replacement))
                    field = field.Replace(replacement, quote);
            }
            return field;
        }

        /// <summary>
        /// Writes a header of column captions, then one line per row, ending each line with the
        /// writer's NewLine. DBNull cells become empty fields but still get their separator, so
        /// every line has the same number of separators. The writer is flushed but not closed, so
        /// the caller can keep using it.
        /// </summary>
        public static void GenerateCSV(DataTable table, TextWriter textWriter, string separator = ",")
        {
            var columnCount = table.Columns.Count;
            for (int i = 0; i < columnCount; i++) {
                var columnName = table.Columns[i].Caption ?? table.Columns[i].ColumnName;
                textWriter.Write(EscapeCSVField(columnName));

                // The separator goes between columns only, never after the last one.
                if (i < columnCount - 1)
                    textWriter.Write(separator);
            }
            textWriter.Write(textWriter.NewLine);

            foreach (DataRow row in table.Rows) {
                for (int i = 0; i < columnCount; i++) {
                    if (!Convert.IsDBNull(row[i]))
                        textWriter.Write(EscapeCSVField(row[i].ToString()));

                    if (i < columnCount - 1)
                        textWriter.Write(separator);
                }
                textWriter.Write(textWriter.NewLine);
            }
            textWriter.Flush();
        }

        /// <summary>
        /// Streams a SqlDataReader to CSV and returns the number of data lines written, header
        /// excluded. One fields array is reused: first for the escaped column names, then refilled
        /// by GetValues for each record. Unlike the other export overloads, this one closes the
        /// writer when it finishes, so the caller cannot write to it afterwards.
        /// </summary>
        public static int GenerateCSV(SqlDataReader dataReader, TextWriter writer, string separator = ",", bool addHeader = true)
        {
            int totalLines = 0;
            var fieldCount = dataReader.FieldCount;
            object[] fields = new object[fieldCount];

            if (addHeader) {
                for (int i = 0; i < fieldCount; i++)
                {
                    fields[i] = EscapeCSVField(dataReader.GetName(i));
                }
                writer.Write(string.Join(separator, fields));
                writer.Write(writer.NewLine);
            }

            while (dataReader.Read())
            {
                // GetValues overwrites the array with the current record's raw values, and each is
                // replaced in place by its escaped text. DBNull values become empty fields because
                // DBNull.ToString returns an empty string.
                dataReader.GetValues(fields);
                for (int i = 0; i < fieldCount; i++) {
                    fields[i] = EscapeCSVField(Convert.ToString(fields.GetValue(i).ToString()));
                }

                writer.Write(string.Join(separator, fields));
                writer.Write(writer.NewLine);

                // Counts only records read in the loop; the header line is not included.
                totalLines++;
            }

            writer.Close();
            return totalLines;
        }

        /// <summary>
        /// Uses the default options: comma separator, no column mapping and no translation.
        /// </summary>
        public static void GenerateCSV<T>(IEnumerable<T> items, TextWriter writer) where T : new()
        {
            GenerateCSV(items, writer, new CsvHelperExportOptions());
        }

        /// <summary>
        /// Writes objects as CSV by reflection. Columns are the public instance properties, minus
        /// those with a CsvMapping whose Export is false. The header is always written, then one
        /// line per item with options.Separator between fields.
        /// </summary>
        public static void GenerateCSV<T>(IEnumerable<T> items, TextWriter writer, CsvHelperExportOptions options) where T : new()
        {
            var attrs = typeof(T).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).Where(prop =>
            {
                var mapping = prop.GetCustomAttribute<CsvMapping>();
                return mapping == null || mapping.Export;
            }).ToArray();

            // With a mapping, only properties named by its keys are kept, in the keys' enumeration
            // order rather than declaration order; keys naming no exported property are dropped.
            if (options.ColumnsMapping != null) {
                // Filter out not requested columns
                var newAttrs = new List<System.Reflection.PropertyInfo>();
                foreach (string column in options.ColumnsMapping.Keys)
                {
                    var prop = attrs.SingleOrDefault(p => p.Name == column);
                    if (prop != null)
                    {
                        newAttrs.Add(prop);
                    }
                }
                attrs = newAttrs.ToArray();
            }

            int count = attrs.Count();
            var titles = new string[count];

            for (int i = 0; i < count; i++)
            {
                var prop = attrs[i];
                var mapping = prop.GetCustomAttribute<CsvMapping>();
                string title = null;

                // If a mapping for the column is not found, 
                // falls back to mapping in parameter 'options',
                // then to the csv mapping annotation in the Field DTO
                // and then to the field name
                if (options.ColumnsMapping != null)
                {
                    // The key always exists here because the column list was built from the same
                    // keys; a null value stored under it falls through to the attribute's Column
                    // and then to the property name.
                    title = options.ColumnsMapping[prop.Name];
                }

                if (title == null && mapping != null && !string.IsNullOrEmpty(mapping.Column))
                {
                    title = mapping.Column;
                }

                if (title == null)
                {
                    title = prop.Name;
                }

                // The chosen title is used as a resource key, looked up in Labels first and then
                // in Titles; when neither has it, the title itself stays.
                if (options.Translate)
                {
                    title = Labels.ResourceManager.GetString(title) ??
                            Titles.ResourceManager.GetString(title) ??
                            title;
                }

                titles[i] = EscapeCSVField(title);
            }

            writer.Write(string.Join(options.Separator, titles));
            writer.Write(writer.NewLine);

            // Null or empty items give a header-only output. Count() walks the sequence once
            // before the foreach walks it again, so a lazily computed sequence is enumerated
            // twice.
            if (items != null && items.Count() > 0)
            {
                foreach (var item in items)
                {
                    for (int i = 0; i < count; i++)
                    {
                        // Convert.ToString turns a null property value into an empty string, so
                        // null becomes an empty field.
                        object value = attrs[i].GetValue(item);
                        if (options.Translate)
                        {
                            // Enum translation
                            if (value is Enum)
                            {
                                value = TypeTranslator.Translate<object>(value);
                            }
                            else if (value is bool)
                            {
                                // Booleans become the localized Yes/No labels only when
                                // translating; otherwise Convert.ToString writes True or False.
                                value = ((bool)value) ? Labels.Yes : Labels.No;
                            }
                        }
                        // The titles array is reused as the row buffer now that the header is
                        // written.
                        titles[i] = EscapeCSVField(Convert.ToString(value));
                    }
                    writer.Write(string.Join(options.Separator, titles));
                    writer.Write(writer.NewLine);
                }
            }
            // Flushed but not closed, leaving the writer to the caller.
            writer.Flush();
        }

        /// <summary>
        /// Requires no fields and drops the collected error messages, so invalid or ignored values
        /// go unreported and only the parsed items come back.
        /// </summary>
        public static IEnumerable<T> ParseCSV<T>(StreamReader csvStream, char separator) where T : new()
        {
            IList<string> errors;
            return ParseCSV<T>(csvStream, separator, null, out errors);
        }

        /// <summary>
        /// Parses CSV whose first line names the target properties. Each later non-blank line
        /// becomes a new T: values are matched to header columns by position, converted and
        /// assigned, and problems are added to errors as formatted messages instead of thrown. A
        /// row is returned only when every required field got a non-blank value. Rows with invalid
        /// or ignored values are still returned, and the affected properties keep the values new
        /// T() gave them.
        /// </summary>
        public static IEnumerable<T> ParseCSV<T>(StreamReader csvStream, char separator, IEnumerable<string> requiredFields, out IList<string> errors) where T : new()
        {
            // Splits on the separator only where the rest of the line holds an even number of
            // quotes, which means the separator lies outside quoted text. With a comma, in
            // a,"b,c",d the first comma is followed by two quotes and splits, while the comma
            // inside the quotes is followed by one and does not. Regex.Escape lets characters such
            // as | or . act as literal separators.
            Regex CSVParser = new Regex(
              Regex.Escape(separator.ToString()) + "(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))",
            RegexOptions.Compiled);

            Type type = typeof(T);
            IList<T> retList = new List<T>();
            IList<System.Reflection.PropertyInfo> attrs = new List<System.Reflection.PropertyInfo>();
            errors = new List<string>();
            try
            {
                // Required names are compared ignoring case, and a null list means nothing is
                // required.
                var required = new HashSet<string>(requiredFields ?? new string[0], StringComparer.InvariantCultureIgnoreCase);
                var line = csvStream.ReadLine();
                if (!string.IsNullOrWhiteSpace(line))
                {
                    var titles = CSVParser.Split(line).Select(f => UnescapeCSVField(f)).ToArray();
                    foreach (string title in titles)
                    {
                        // Titles match public instance properties ignoring case. An unknown title
                        // adds an error and a null placeholder, so attrs stays aligned with column
                        // positions and that column's values are later reported as ignored.
                        var attr = type.GetProperty(title, System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                        if (attr == null)
                        {
                            errors.Add(string.Format(ErrorMessages.CSVInvalidField, title));
                        }
                        // At this point the removal only checks that each required column appears
                        // in the header.
                        required.Remove(title);
                        attrs.Add(attr);
                    }
                }
                
			    // A required column missing from the header stops the parse, and the result is
			    // empty. If no header column maps to a property, nothing is parsed either, and no
			    // extra error is added.
			    if (required.Count > 0)
				{
                    var error = required.Count == 1 ? ErrorMessages.CSVRequiredFieldMissing : ErrorMessages.CSVRequiredFieldsMissing;
                    errors.Add(string.Format(error, string.Join(",", required)));
				}
			    else if (attrs.Count > 0 && attrs.Any(p => p != null))
                {
                    var ignored = new List<string>();
                    // rowIndex is 1 for the header and is incremented before each data line, blank
                    // ones included, so messages give the file line number: the first data line is
                    // row 2.
                    int rowIndex = 1;
                    while (!csvStream.EndOfStream)
                    {
                        // The set is rebuilt for each row because it now tracks which required
                        // properties got a non-blank value in this row.
                        required = new HashSet<string>(requiredFields ?? new string[0], StringComparer.InvariantCultureIgnoreCase);
                        ignored.Clear();
                        line = csvStream.ReadLine();
                        rowIndex++;
                        if (!System.String.IsNullOrWhiteSpace(line))
                        {
                            var values = CSVParser.Split(line).Select(f => UnescapeCSVField(f)).ToArray();
                            var count = values.Count();
                            
                            var item = new T();
                            int i;
                            // The loop stops at the shorter of the values and the columns, and
                            // afterwards i holds that length, which the ignored-values step below
                            // relies on.
                            for (i = 0; i < count && i < attrs.Count; i++)
                            {
                                var attr = attrs[i];
                                var value = values[i];
                                try
                                {
                                    if (attr != null)
                                    {
                                        var attrType = attr.PropertyType;
                                        // Booleans use CustomBooleanConverter; every other type
                                        // uses TypeDescriptor's converter for the property type.
                                        var converter = Type.GetTypeCode(attrType) == TypeCode.Boolean ? (TypeConverter) new CustomBooleanConverter() : TypeDescriptor.GetConverter(attrType);
                                        // IsValid checks the text before conversion, so an
                                        // unconvertible value becomes an error message and the
                                        // property keeps its initial value.
                                        if (converter.IsValid(value))
                                        {
                                            attr.SetValue(item, converter.ConvertFromString(value));
                                            // value may be empty. In that case we expect it to be set to null
                                            // if the property is nullable.
                                            if (!string.IsNullOrWhiteSpace(value))
                                            {
                                                required.Remove(attr.Name);
                                            }
                                        }
                                        else
                                        {
                                            errors.Add(string.Format(ErrorMessages.CSVInvalidFieldValue, rowIndex, value, attr.Name));
                                        }
                                    }
                                    else
                                    {
                                        // Values under unknown header columns are reported as
                                        // ignored and not converted.
                                        ignored.Add(value);
                                    }
                                }
                                catch (Exception)
                                {
                                    // Add error to the list
                                    errors.Add(string.Format(ErrorMessages.CSVInvalidFieldValue, rowIndex, value, attr.Name));
                                }
                            }
                            // Values beyond the last header column are also reported as ignored.
                            // With fewer values than columns, Skip(i) yields nothing and the
                            // remaining properties keep their initial values.
                            if (values.Count() != attrs.Count)
                            {
                                ignored.AddRange(values.Skip(i));
                            }
                            if (ignored.Count > 0)
                            {
                                ((List<string>)errors).AddRange(ignored.Select(v => string.Format(ErrorMessages.CSVIgnoredValue, rowIndex, v)));
                            }

                            // A row missing any required value is dropped with one message listing
                            // the missing names.
                            if (required.Count > 0)
                            {
                                errors.Add(string.Format(ErrorMessages.CSVRequiredFieldsValuesMissing, rowIndex, string.Join(",", required)));
                            }
                            else
                            {
                                retList.Add(item);
                            }
                        }
                    }
                }
                // Closes the stream after a completed parse, so the caller cannot read from it
                // afterwards.
                csvStream.Close();
            }
            catch (Exception)
            {
                // Any exception in the parse, such as a read failure or a message format error, is
                // replaced by an ApplicationException carrying only the generic message, without
                // the original exception as inner exception. The stream is not closed on this
                // path.
                throw new ApplicationException(ErrorMessages.UnexpectedError);
            }
            
            return retList;
        }

        /// <summary>
        /// Reads each non-empty line as one value/label pair. If the line has at least two
        /// non-empty comma-separated parts, the first is the value, the second is the label, and
        /// any further parts are dropped. Otherwise the value is the next number after initialCode
        /// and the label is the whole line. Example with initialCode 5: Red gives (6, Red), 1,Red,x
        /// gives (1, Red), and ,Red gives (7, ,Red).
        /// </summary>
        public static List<ValueLabelDTO<string>> ParseCSV(StreamReader csvStream, bool overwrite = false, int initialCode = 0)
        {
            var list = new List<ValueLabelDTO<string>>();
            var line = string.Empty;
            var uneededHtml = "<[^>]+>|&nbsp;";

            if (overwrite)
            {
                // In case of overwite there's not a reference value to continue from, 
                // so it's initialized to '0'
                initialCode = 0;
            }
            while (!csvStream.EndOfStream)
            {
                line = csvStream.ReadLine();

                if (!String.IsNullOrEmpty(line))
                {
                    // Remove html from the string if invalid
                    if (!Validator.IsHtmlFragmentValid(ref line))
                    {
                        // Strips tags and &nbsp; only when the HTML validator rejects the line.
                        line = Regex.Replace(line, uneededHtml, string.Empty).Trim();
                    }

                    // Quotes are not treated specially here, and empty parts are removed, so a
                    // leading comma leaves a single part and the line is auto-numbered.
                    var options = line.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                    if (options.Count() < 2)
                    {
                        // The counter advances only for auto-numbered lines; lines with an
                        // explicit value leave it unchanged.
                        list.Add(new ValueLabelDTO<string>((++initialCode).ToString(), line));
                    }
                    else
                    {
                        list.Add(new ValueLabelDTO<string>(options[0], options[1]));
                    }
                }
            }
            
            return list;
        }

        /// <summary>
        /// Passes false for hasHeaders, so the reader returns the first line as data and does not
        /// use it as column names. The reader is returned undisposed, and the caller must dispose
        /// it.
        /// </summary>
        public static IDataReader GetCsvDataReader(StreamReader streamReader)
        {
            var csv = new CsvReader(streamReader, false);
            return csv;
        }
    }

    /// <summary>
    /// Settings for the typed GenerateCSV overload. ColumnsMapping maps property names to header
    /// titles and both selects and orders the exported columns. Translate turns on resource lookup
    /// for headers, enums and booleans.
    /// </summary>
    public class CsvHelperExportOptions
    {
        public string Separator { get; set; } = ",";
        public Dictionary<string, string> ColumnsMapping { get; set; }
        public bool AddHeader { get; set; }
        public bool Translate { get; set; }
    }
}
