// Stand-in for ADOX (ADO Extensions for DDL, Windows only): a catalog of tables and columns kept in
// memory, with the members the DTS code calls. Create makes the empty database file named by the
// connection string's Data Source; no Jet/ACE engine stands behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ADOX
{
    public enum DataTypeEnum
    {
        adInteger = 3,
        adBoolean = 11,
        adVarWChar = 202,
        adLongVarWChar = 203
    }

    public class Column
    {
        public string Name { get; set; }
        public DataTypeEnum Type { get; set; }
        public int DefinedSize { get; set; }
    }

    public class Columns : IEnumerable
    {
        private readonly List<Column> columns = new List<Column>();

        public int Count
        {
            get { return columns.Count; }
        }

        public Column this[object Item]
        {
            // A missing name makes First throw InvalidOperationException, where ADOX raises an
            // item-not-found error.
            get { return Item is int index ? columns[index] : columns.First(column => column.Name == (string)Item); }
        }

        public void Append(object Item, DataTypeEnum Type = DataTypeEnum.adVarWChar, int DefinedSize = 0)
        {
            columns.Add(Item as Column ?? new Column { Name = (string)Item, Type = Type, DefinedSize = DefinedSize });
        }

        public IEnumerator GetEnumerator()
        {
            return columns.GetEnumerator();
        }
    }

    public class Table
    {
        public string Name { get; set; }
        public Columns Columns { get; } = new Columns();
    }

    public class TableClass : Table
    {
    }

    public class Tables : IEnumerable
    {
        private readonly List<Table> tables = new List<Table>();

        public int Count
        {
            get { return tables.Count; }
        }

        public Table this[object Item]
        {
            get { return Item is int index ? tables[index] : tables.First(table => table.Name == (string)Item); }
        }

        public void Append(object Item)
        {
            tables.Add((Table)Item);
        }

        public IEnumerator GetEnumerator()
        {
            return tables.GetEnumerator();
        }
    }

    public class Catalog
    {
        public Tables Tables { get; } = new Tables();

        public object ActiveConnection { get; set; }

        /// <summary>
        /// Creates the empty database file and opens the catalog's connection on it.
        /// </summary>
        public object Create(string ConnectString)
        {
            string dataSource = ConnectString.Split(';')
                .Select(part => part.Split(new[] { '=' }, 2))
                .Where(pair => pair.Length == 2 && pair[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                .Select(pair => pair[1].Trim()).FirstOrDefault();
            if (dataSource != null)
            {
                // Any file already at that path is emptied, whereas ADOX's Create fails when the
                // database file already exists.
                File.WriteAllBytes(dataSource, new byte[0]);
            }
            var connection = new ADODB.ConnectionClass();
            connection.Open(ConnectString);
            ActiveConnection = connection;
            return connection;
        }
    }

    public class CatalogClass : Catalog
    {
    }
}
