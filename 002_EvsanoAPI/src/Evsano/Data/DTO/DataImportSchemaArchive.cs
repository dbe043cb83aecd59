/*
 * Column schema entry for a data import: name, type, flags stored as strings, and ordinal
 * position.
 */
namespace Evsano.Data.DTO {
    public class DataImportSchemaArchive {
        public string ColumnName { get; set; }

        public string DataType { get; set; }

        public string AllowDBNull { get; set; }

        public string IsReadOnly { get; set; }

        public int ColumnOrdinal { get; set; }

    }
}
