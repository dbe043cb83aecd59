/*
 * Loads delimited text from a stream into a string-typed DataTable and collects per-row error
 * messages instead of stopping at the first bad row. CsvReader builds the columns from the header
 * line, then reads each record, checks mandatory columns and runs the CsvColumnValidator
 * registered for that column. Only rows that pass every check are added to the table. The header
 * pass fills the fieldNames list, and both row loops read it by index, so the header must be read
 * before any records. The StreamReader closes the source stream when it is disposed, so each
 * instance can read the stream only once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LumenWorks.Framework.IO.Csv;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Evsano.Framework.Utilities;
using Evsano.Resources;

namespace Torrira.Util
{
    /// <summary>
    /// Base column validator used by csv reader to validate csv content.
    /// Inherit this class to implement a new column validator.
    /// </summary>
    public class CsvColumnValidator
    {
        /// <summary>
        /// Base behaviour accepts every value. A validator returns true to let the value be stored
        /// in the row, and false to record an "invalid" error and drop the row.
        /// </summary>
        public virtual bool ValidateContent(string _columnContent)
        {
            return true;
        }
    }

    /// <summary>
    /// Language column validator used by csv reader to validate csv content.
    /// </summary>
    public class LanguageColumnValidator : CsvColumnValidator
    {
        public override bool ValidateContent(string _csvContent)
        {
            // The comparison ignores case, so "en", "Fr" and "FR" all pass. Any other value fails,
            // including null and empty.
            return string.Compare(_csvContent, "EN", true) == 0 || string.Compare(_csvContent, "FR", true) == 0;
        }
    }

    /// <summary>
    /// Rejects null or empty values before trying the pattern, so an empty email cell always counts
    /// as invalid.
    /// </summary>
    public class EmailColumnValidator : CsvColumnValidator
    {
        public override bool ValidateContent(string _csvContent)
        {
            if (string.IsNullOrEmpty(_csvContent))
            {
                return false;
            }

            // The pattern takes a local part of word characters, dots and hyphens, then "@". The
            // domain is either a bracketed three-octet IP prefix or one or more dot-terminated
            // labels. It must end in 2–4 letters or 1–3 digits, with an optional closing bracket.
            if (Regex.IsMatch(_csvContent, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$"))
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Accepts a value when it resolves to a system time zone, either directly as a zone id or
    /// through a positive numeric index into TimeZoneInfoHelper.TimeZoneMapping.
    /// </summary>
    public class TimeZoneColumnValidator : CsvColumnValidator
    {
        public override bool ValidateContent(string _csvContent)
        {
            if (string.IsNullOrEmpty(_csvContent))
            {
                return false;
            }

            try
            {
                string id = _csvContent;
                int index = 0;

                // Only positive integers go through the mapping. Text such as "UTC", or numbers
                // such as "0" or "-3", is passed to FindSystemTimeZoneById unchanged.
                if (int.TryParse(id, out index) && index > 0)
                {
                    TimeZoneInfoHelper.TimeZoneMapping.TryGetValue(index, out id);
                }

                // FindSystemTimeZoneById throws for an unknown id rather than returning null, so
                // the catch below is what turns an unknown zone into false.
                TimeZoneInfo timeZone = TimeZoneInfo.FindSystemTimeZoneById(id);

                if (timeZone != null)
                {
                    _csvContent = timeZone.Id;
                }

                return timeZone != null;
            }
            catch
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Instance state is filled as the stream is read: fieldNames by the header pass, and errors by
    /// the record loops. Create one instance per stream.
    /// </summary>
    public class CsvReader
    {
        /// <summary>
        /// Column names in header order, with exact duplicates left out. The row loops map a
        /// field's position to its column through this list.
        /// </summary>
        private readonly List<string> fieldNames = new List<string>();

        private Stream fileStream;
        private char delimiter;
        private List<string> mandatoryColumns;
        /// <summary>
        /// Keys take the form "record:n", for example "3:1" and "3:2" for two problems on the same
        /// record. Values are error messages or message tokens.
        /// </summary>
        private readonly Dictionary<string, string> errors = new Dictionary<string, string>();
        /// <summary>
        /// Looked up by the upper-cased column name (see ValidateContent). With the default
        /// comparer, keys must be upper case, for example "EMAIL".
        /// </summary>
        private Dictionary<string, CsvColumnValidator> columnValidators;

        public CsvReader(Stream _fileStream, char _delimiter, string[] _mandatoryColumns, Dictionary<string, CsvColumnValidator> _columnValidators)
        {
            this.fileStream = _fileStream;
            this.delimiter = _delimiter;
            if (_mandatoryColumns != null)
            {
                // Names are lowered here because the row loops compare them with the lowered
                // header names. This makes the mandatory match case-insensitive.
                this.mandatoryColumns = new List<string>(Array.ConvertAll<string, string>(_mandatoryColumns, _in => _in.ToLower()));
            }

            this.columnValidators = _columnValidators;
        }

        public Dictionary<string, string> Errors
        {
            get { return this.errors; }
        }

        /// <summary>
        /// Reads the header, then splits each remaining line itself with a quote-aware regex. Every
        /// non-blank value is trimmed and validated, including empty values, which are passed to
        /// the validator.
        /// </summary>
        public DataTable GetData(bool addHeaderRow = false)
        {
            // Disposing this reader also closes fileStream, so a second call on the same instance
            // cannot reread the data.
            using (StreamReader reader = new StreamReader(this.fileStream))
            {
                DataTable table = CreateDataTable(reader, addHeaderRow);

                // Splits only on delimiters followed by an even number of quotes, that is,
                // delimiters outside quoted text. With ',', the line a,"b,c",d gives three fields:
                // a, "b,c" and d.
                Regex regexObj = new Regex(this.delimiter.ToString() + @"(?=(?:[^""]*""[^""]*"")*(?![^""]*""))", RegexOptions.Compiled);

                //	now read in the data
                string record = reader.ReadLine();
                // Counts every line after the header, including blank ones. Messages report
                // recordCount + 1, so the first data line is row 1 and blank lines keep later row
                // numbers aligned with the file.
                int recordCount = 0;
                while (record != null)
                {
                    // Whitespace-only lines add no row and no error, but still advance recordCount
                    // below.
                    if (!string.IsNullOrEmpty(record.Trim()))
                    {
                        // Each split piece is passed through CsvHelper.UnescapeCSVField before the
                        // checks run.
                        string[] col = regexObj.Split(record).Select(f => CsvHelper.UnescapeCSVField(f)).ToArray();
                        bool valid = true;
                        DataRow row = table.NewRow();

                        int columnIndex = 0;
                        foreach (string value in col)
                        {
                            // A record with more fields than header columns is dropped without any
                            // error entry. A record with fewer fields leaves the remaining columns
                            // at their defaults.
                            if (columnIndex >= this.fieldNames.Count)
                            {
                                valid = false;
                                break;
                            }

                            // This check is not gated on valid, so one record can produce several
                            // "IsRequired" errors, one per empty mandatory column.
                            if (this.mandatoryColumns != null && this.mandatoryColumns.Contains(this.fieldNames[columnIndex].ToLower()) && string.IsNullOrEmpty(value.Trim()))
                            {
                                // Finds the first free suffix for this record. If "4:1" is taken,
                                // the entry becomes "4:2".
                                int pos = 1;
                                string errorPos = recordCount.ToString() + ":" + pos.ToString();
                                while (this.errors.ContainsKey(errorPos))
                                {
                                    pos++;
                                    errorPos = recordCount.ToString() + ":" + pos.ToString();
                                }
                                // Produces a token for later translation. For column Email on
                                // recordCount 4, this gives
                                // "##ErrorMessage_EmailIsRequiredForRowNumber##:5".
                                this.errors.Add(errorPos, "##ErrorMessage_" + this.fieldNames[columnIndex] + "IsRequiredForRowNumber##:" + (recordCount + 1).ToString());

                                valid = false;
                            }

                            // Once a record has failed, later columns are neither validated nor
                            // stored. Only mandatory emptiness is still reported.
                            if (valid)
                            {
                                // Unlike GetCsvData, empty optional values are still sent to the
                                // validator here, so an empty Email cell with an
                                // EmailColumnValidator is reported as invalid.
                                if (!this.ValidateContent(this.fieldNames[columnIndex], value.Trim()))
                                {
                                    int pos = 1;
                                    string errorPos = recordCount.ToString() + ":" + pos.ToString();
                                    while (this.errors.ContainsKey(errorPos))
                                    {
                                        pos++;
                                        errorPos = recordCount.ToString() + ":" + pos.ToString();
                                    }
                                    this.errors.Add(errorPos, "##ErrorMessage_" + this.fieldNames[columnIndex] + "IsInvalidForRowNumber##:" + (recordCount + 1).ToString());
                                    valid = false;
                                }
                                else
                                {
                                    row[this.fieldNames[columnIndex]] = value.Trim();
                                }
                            }

                            columnIndex++;
                        }

                        if (valid)
                        {
                            table.Rows.Add(row);
                        }
                    }
                    recordCount++;

                    record = reader.ReadLine();
                }
                return table;
            }
        }

        /// <summary>
        /// Returns true when there is no validator dictionary or no validator for the column.
        /// Otherwise the result of the registered validator decides.
        /// </summary>
        private bool ValidateContent(string _csvColumnName, string _csvContent)
        {
            _csvColumnName = _csvColumnName.ToUpper();

            return this.columnValidators == null || !this.columnValidators.ContainsKey(_csvColumnName) || this.columnValidators[_csvColumnName].ValidateContent(_csvContent);
        }

        #region Helper functions

        /// <summary>
        /// Precondition: the stream contains at least a header line. The header is split on the
        /// plain delimiter, so quoted header names are not handled.
        /// </summary>
        private DataTable CreateDataTable(StreamReader _reader, bool addHeaderRow = false)
        {
            string record = _reader.ReadLine();
            string[] fields = record.Split(this.delimiter);

            return this.CreateDataTable(fields, addHeaderRow);
        }

        /// <summary>
        /// Builds the schema, with one string column per header field, and records the column names
        /// in fieldNames. A field written as "Name=value" creates column Name with default value
        /// "value", which fills cells that a short record leaves unset.
        /// </summary>
        private DataTable CreateDataTable(string[] fields, bool addHeaderRow = false)
        {
            var table = new DataTable();
            Exception dupFieldException = null;

            foreach (string field in fields)
            {
                string[] splitedFields = field.Split('=');

                var columnName = splitedFields[0].Trim();

                // An exact-name duplicate is remembered rather than thrown straight away, so a
                // missing mandatory column is reported ahead of the duplicate.
                if (table.Columns.Contains(columnName) && table.Columns[columnName].ColumnName == columnName)
                {
                    dupFieldException = new ApplicationException(string.Format(ErrorMessages.DuplicatedColumn, columnName));
                }
                else
                {
                    DataColumn column = new DataColumn(columnName, Type.GetType("System.String"));

                    table.Columns.Add(column);
                    this.fieldNames.Add(column.ColumnName);

                    if (splitedFields.Length > 1)
                    {
                        column.DefaultValue = splitedFields[1];
                    }
                }
            }

            // Every configured mandatory column must appear in the header, or the whole read fails
            // before any record is read.
            if (this.mandatoryColumns != null)
            {
                foreach (string mandatoryColumn in this.mandatoryColumns)
                {
                    if (!table.Columns.Contains(mandatoryColumn))
                    {
                        throw new ApplicationException(string.Format(ErrorMessages.MandatoryColumn, mandatoryColumn));
                    }
                }
            }

            if (dupFieldException != null)
            {
                throw dupFieldException;
            }

            if (addHeaderRow)
            {
                // The header row is added as raw text, so a "Name=value" field appears with its
                // "=value" part.
                table.Rows.Add(fields);
            }

            return table;
        }


        /// <summary>
        /// Same schema and error rules as GetData, but records are parsed by the LumenWorks reader,
        /// and empty values skip validation. The header line is read first, so the library, created
        /// with hasHeaders false, sees only data records.
        /// </summary>
        public DataTable GetCsvData(bool addHeaderRow = false)
        {
            // The true argument lets the reader detect the encoding from a byte-order mark.
            using (StreamReader reader = new StreamReader(fileStream, true))
            {
                //	prepare the table structure
                var fields = reader.ReadLine().Split(delimiter);
                DataTable table = CreateDataTable(fields, addHeaderRow);
                // The loop below runs once per header field, so extra fields in a record are
                // ignored rather than causing the record to be dropped.
                var fieldsCount = fields.Count();
                using (var csvReader = new LumenWorks.Framework.IO.Csv.CsvReader(reader, false))
                {
                    //	now read in the data
                    int recordCount = 0;
                    while (csvReader.ReadNextRecord())
                    {
                        DataRow row = table.NewRow();
                        bool valid = true;
                        int columnIndex = 0;
                        for (int i = 0; i < fieldsCount; i++)
                        {
                            if (columnIndex >= this.fieldNames.Count)
                            {
                                valid = false;
                                break;
                            }

                            if (this.mandatoryColumns != null && this.mandatoryColumns.Contains(this.fieldNames[columnIndex].ToLower()) && string.IsNullOrEmpty(csvReader[i].Trim()))
                            {
                                int pos = 1;
                                string errorPos = recordCount.ToString() + ":" + pos.ToString();
                                while (this.errors.ContainsKey(errorPos))
                                {
                                    pos++;
                                    errorPos = recordCount.ToString() + ":" + pos.ToString();
                                }
                                // Messages come from the ErrorMessages resources, formatted with
                                // the 1-based row number and the column name, rather than the ##
                                // tokens used by GetData.
                                this.errors.Add(errorPos, string.Format(ErrorMessages.RowValueIsEmpty, recordCount + 1, this.fieldNames[columnIndex]));

                                valid = false;
                            }

                            if (valid)
                            {
                                // Upper-cased so that the validator lookup matches the upper-case
                                // keys. The same name is used to address the row column.
                                string columnName = this.fieldNames[columnIndex].ToUpper();
                                string value = csvReader[i].Trim();

                                // Empty or whitespace values pass without validation, and the
                                // trimmed value is stored as is.
                                if (!string.IsNullOrWhiteSpace(value))
                                {
                                    // For a time zone column, a positive numeric index that maps
                                    // in TimeZoneInfoHelper.TimeZoneMapping is replaced by its
                                    // zone id. The mapped id, not the number, is what gets
                                    // validated and stored.
                                    if (this.columnValidators != null && this.columnValidators.ContainsKey(columnName) && this.columnValidators[columnName] is TimeZoneColumnValidator)
                                    {
                                        string id = value;
                                        int index = 0;

                                        if (int.TryParse(value, out index) && index > 0 && TimeZoneInfoHelper.TimeZoneMapping.TryGetValue(index, out id))
                                        {
                                            value = id;
                                        }
                                    }

                                    if (!this.ValidateContent(columnName, value))
                                    {
                                        int pos = 1;
                                        string errorPos = recordCount.ToString() + ":" + pos.ToString();
                                        while (this.errors.ContainsKey(errorPos))
                                        {
                                            pos++;
                                            errorPos = recordCount.ToString() + ":" + pos.ToString();
                                        }
                                        this.errors.Add(errorPos, string.Format(ErrorMessages.RowValueIsInvalid, recordCount + 1, this.fieldNames[columnIndex]));
                                        valid = false;
                                    }
                                }

                                if (valid)
                                {
                                    row[columnName] = value;
                                }
                            }

                            columnIndex++;
                        }
                        if (valid)
                        {
                            table.Rows.Add(row);
                        }
                        // Counts records returned by the library. It feeds both the error keys and
                        // the 1-based row numbers in the messages.
                        recordCount++;
                    }
                    return table;
                }
            }
        }

        #endregion
    }
}
