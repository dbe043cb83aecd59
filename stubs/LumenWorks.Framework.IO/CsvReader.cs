// Stand-in for LumenWorks.Framework.IO (the LumenWorksCsvReader package, not served): the CSV reader
// with the members the code calls. The parsing is handed to the CsvHelper package's CsvParser.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using CsvHelper;
using CsvHelper.Configuration;

namespace LumenWorks.Framework.IO.Csv
{
    /// <summary>
    /// Reads CSV records one at a time; the fields of the current record are read by index.
    /// With hasHeaders the first record names the fields.
    /// </summary>
    public class CsvReader : IDataReader
    {
        private readonly CsvParser parser;
        private readonly bool hasHeaders;
        private string[] headers;
        private string[] record;
        private bool closed;

        public CsvReader(TextReader reader, bool hasHeaders)
        {
            this.hasHeaders = hasHeaders;
            parser = new CsvParser(reader, new CsvConfiguration(CultureInfo.InvariantCulture) { HasHeaderRecord = hasHeaders, BadDataFound = null }, false);
        }

        /// <summary>Moves to the next record; false at the end of the data.</summary>
        public bool ReadNextRecord()
        {
            if (hasHeaders && headers == null)
            {
                if (!parser.Read())
                    return false;
                headers = parser.Record;
            }
            if (!parser.Read())
            {
                record = null;
                return false;
            }
            record = parser.Record;
            return true;
        }

        public string this[int field]
        {
            get
            {
                if (record == null)
                    throw new InvalidOperationException("No current record.");
                return field < record.Length ? record[field] : throw new ArgumentOutOfRangeException(nameof(field));
            }
        }

        public int FieldCount
        {
            // This follows the current record's length, so it can change from record to record and
            // is 0 before any read without headers; LumenWorks fixes the count from the first
            // record and reads that record if needed.
            get { return record != null ? record.Length : headers != null ? headers.Length : 0; }
        }

        /// <summary>
        /// Before the first ReadNextRecord call the header record has not been read, so this stub
        /// gives an empty array here, unlike LumenWorks, which reads the first record to get the
        /// headers.
        /// </summary>
        public string[] GetFieldHeaders()
        {
            return headers ?? new string[0];
        }

        #region IDataReader

        public bool Read()
        {
            return ReadNextRecord();
        }

        object IDataRecord.this[int i] => this[i];

        object IDataRecord.this[string name] => this[GetOrdinal(name)];

        public int Depth => 0;

        public bool IsClosed => closed;

        public int RecordsAffected => -1;

        public void Close()
        {
            closed = true;
            parser.Dispose();
        }

        public void Dispose()
        {
            Close();
        }

        public bool NextResult() => false;

        /// <summary>
        /// This stub gives null here; LumenWorks returns a DataTable describing the columns.
        /// </summary>
        public DataTable GetSchemaTable() => null;

        public string GetName(int i) => headers != null && i < headers.Length ? headers[i] : "Column" + i;

        public int GetOrdinal(string name)
        {
            int index = headers == null ? -1 : Array.FindIndex(headers, h => string.Equals(h, name, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                throw new IndexOutOfRangeException(name);
            return index;
        }

        public string GetDataTypeName(int i) => typeof(string).Name;

        public Type GetFieldType(int i) => typeof(string);

        public object GetValue(int i) => this[i];

        public int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
                values[i] = this[i];
            return count;
        }

        public string GetString(int i) => this[i];

        public bool IsDBNull(int i) => false;

        public bool GetBoolean(int i) => bool.Parse(this[i]);

        public byte GetByte(int i) => byte.Parse(this[i], CultureInfo.InvariantCulture);

        public char GetChar(int i) => this[i][0];

        public DateTime GetDateTime(int i) => DateTime.Parse(this[i], CultureInfo.InvariantCulture);

        public decimal GetDecimal(int i) => decimal.Parse(this[i], CultureInfo.InvariantCulture);

        public double GetDouble(int i) => double.Parse(this[i], CultureInfo.InvariantCulture);

        public float GetFloat(int i) => float.Parse(this[i], CultureInfo.InvariantCulture);

        public Guid GetGuid(int i) => Guid.Parse(this[i]);

        public short GetInt16(int i) => short.Parse(this[i], CultureInfo.InvariantCulture);

        public int GetInt32(int i) => int.Parse(this[i], CultureInfo.InvariantCulture);

        public long GetInt64(int i) => long.Parse(this[i], CultureInfo.InvariantCulture);

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) => throw new NotSupportedException();

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) => throw new NotSupportedException();

        public IDataReader GetData(int i) => throw new NotSupportedException();

        #endregion
    }
}
