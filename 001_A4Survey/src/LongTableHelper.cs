/*
 * Reads two-column code/label lists from Access databases, CSV files and Excel workbooks into
 * DataTables. It also lists the tables, worksheets and columns a user can choose from. For Access
 * and Excel the caller names the source columns holding the code and the label. GetColumnsMaping
 * renames those two to "Code" and "Label" and gives every other column a name that does not clash
 * with them. ValidateRowFieldValue then trims the values of both columns and strips their quotes.
 * Access is read through the ACE OLE DB provider and Excel through Aspose.Cells.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;
using A4Survey.Areas.Settings.Models;
using Aspose.Cells;

namespace A4Survey
{
    public static class LongTableHelper
    {

        /// <summary>
        /// Retrive tables from Access file, by filepath
        /// </summary>
        /// <param name="sourceName"></param>
        public static IEnumerable<LtTablesModel> GetAccessTableList(string sourceName)
        {
            // The Select lambda assigns ids in schema row order starting at 0, and ToList runs it
            // once, so the ids are fixed before the method returns.
            int tempId = 0;

            DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.OleDb");
            DataTable dTable = null;

            // Open connection
            using (DbConnection connection = factory.CreateConnection())
            {
                // Specify connection info
                OleDbConnectionStringBuilder csb = new OleDbConnectionStringBuilder();
                // Each backslash in the trimmed path is doubled before it goes into the connection
                // string, e.g. C:\data\list.accdb is stored as C:\\data\\list.accdb; the two
                // column-reading methods below do the same.
                csb.DataSource = sourceName.Trim().Replace(@"\", @"\\");
                csb.Provider = "Microsoft.ACE.OLEDB.12.0";
                connection.ConnectionString = csb.ConnectionString;

                // Retrieve schema for tables
                string[] aRestrictions = { null, null, null, "Table" };
                connection.Open();
                // GetSchema restrictions are catalog, schema, table name and table type, in that
                // order; only the type is set, so every table of that type is listed.
                dTable = connection.GetSchema("Tables", aRestrictions);
            }

            // Validate and return result
            if (dTable == null)
            {
                return null;
            }

            return dTable.Rows.Cast<DataRow>().Select(row => new LtTablesModel { Id = tempId++, Name = row.Field<string>("TABLE_NAME") }).ToList();

        }

        /// <summary>
        /// Retrive column list from Access file table
        /// </summary>
        /// <param name="sourceName"></param>
        /// <param name="tableName"></param>
        public static IEnumerable<LtTableColumnsModel> GetAccessFileTableColumns(string sourceName, string tableName)
        {
            DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.OleDb");
            DataTable dTable = null;

            using (DbConnection connection = factory.CreateConnection())
            {

                OleDbConnectionStringBuilder csb = new OleDbConnectionStringBuilder();
                csb.Provider = "Microsoft.ACE.OLEDB.12.0";
                csb.DataSource = sourceName.Trim().ToString().Replace(@"\", @"\\");
                connection.ConnectionString = csb.ConnectionString;


                // Only the table name is restricted, so the schema rows describe the columns of
                // that one table.
                string[] aRestrictions = { null, null, tableName, null };
                connection.Open();
                dTable = connection.GetSchema("Columns", aRestrictions);
            }

            // Validate and return result
            if (dTable == null)
            {
                return null;
            }

            // Unlike the table and worksheet lists, the Id here is the column's ordinal position
            // from the schema, not a running counter.
            return dTable.Rows.Cast<DataRow>().Select(row => new LtTableColumnsModel() { Id = Convert.ToInt32(row["ORDINAL_POSITION"]), Name = row.Field<string>("COLUMN_NAME") }).ToList();

        }

        /// <summary>
        /// Retrive table rows from Access table 
        /// </summary>
        /// <param name="sourceName"></param>
        /// <param name="tableName"></param>
        /// <param name="code"></param>
        /// <param name="label"></param>
        public static DataTable GetAccessData(string sourceName, string tableName, string code, string label)
        {
            DataTable returnDataTable = new DataTable();
            // Specify connection info

            OleDbConnectionStringBuilder csb = new OleDbConnectionStringBuilder();
            csb.DataSource = sourceName.Trim().Replace(@"\", @"\\");
            csb.Provider = "Microsoft.ACE.OLEDB.12.0";

            using (OleDbConnection cnn = new OleDbConnection(csb.ConnectionString))
            {
                cnn.Open();

                string[] aRestrictions = { null, null, tableName, null };

                // The real column names are read first so GetColumnsMaping can find the chosen
                // code and label columns; if none come back, the list is empty and that lookup
                // throws.
                DataTable columns = cnn.GetSchema("Columns", aRestrictions);
                string[] orginalColumnList = columns != null ? columns.Rows.Cast<DataRow>().Select(row => row.Field<string>("COLUMN_NAME")).ToArray() : new string[0];

                // Every column is selected and aliased. With source columns Num, Text and ID, code
                // Num and label Text, the list is [Num] as [Code],[Text] as [Label],[ID] as [ID1],
                // so the result always has Code and Label.
                OleDbDataAdapter dAdapter = new OleDbDataAdapter(new OleDbCommand($"SELECT {GetColumnsSelect(orginalColumnList, code, label)} from [{tableName}]", cnn));

                dAdapter.Fill(returnDataTable);

                foreach (DataRow row in returnDataTable.Rows)
                {
                    // A DBNull cell becomes an empty string here, because its ToString is empty.
                    row["Code"] = ValidateRowFieldValue(row["Code"].ToString());
                    row["Label"] = ValidateRowFieldValue(row["Label"].ToString());
                }
                // Commits the cleanup edits so the returned rows show as unchanged rather than
                // modified.
                returnDataTable.AcceptChanges();

                return returnDataTable;
            }
        }

        /// <summary>
        /// Joins the mapping into a comma-separated select list, wrapping each source name and
        /// alias in square brackets.
        /// </summary>
        private static string GetColumnsSelect(string[] originalColumnList, string code, string label)
        {
            StringBuilder select = new StringBuilder();

            foreach (KeyValuePair<string, string> KeyValue in GetColumnsMaping(originalColumnList, code, label))
            {
                if (select.Length > 0)
                    select.Append(",");
                select.AppendFormat("[{0}] as [{1}]", KeyValue.Key, KeyValue.Value);
            }

            return select.ToString();
        }

        /// <summary>
        /// Retrive table rows from CSV file
        /// </summary>
        /// <param name="sourceName"></param>
        /// <param name="delimitor"></param>
        /// <param name="encoding"></param>
        public static DataTable GetCsvData(string sourceName, string delimitor, Encoding encoding)
        {
            DataTable csvDataTable = null;

            using (StreamReader sr = new StreamReader(sourceName, encoding))
            {
                csvDataTable = new DataTable("LongTable");
                // The table always has just these two string columns, and no header line is
                // recognised, so a header line is read as data.
                csvDataTable.Columns.Add("Code"); csvDataTable.Columns.Add("Label");

                // Special cases
                delimitor = delimitor.Replace("\\t", "\t");
                // With the line above, a delimiter given as the text \t becomes a tab and %20
                // becomes a space.
                delimitor = delimitor.Replace("%20", " ");

                string originalRow = string.Empty;
                // Reading stops at end of file or at the first line that is blank after trimming
                // and quote removal, so rows after an empty line are ignored; an empty file gives
                // an empty table.
                do
                {
                    if (sr.EndOfStream == false)
                    {
                        // Remove quote.
                        originalRow = sr.ReadLine().Trim();
                        // If the line holds a doubled quote, each pair becomes one quote and lone
                        // quotes stay; otherwise every quote is removed. E.g. "A",Apple becomes
                        // A,Apple and 5,Screen 6"" wide becomes 5,Screen 6" wide.
                        originalRow = originalRow.IndexOf("\"" + "\"") >= 0 ? originalRow.Replace("\"" + "\"", "\"") : originalRow.Replace("\"", "");

                        if (!string.IsNullOrWhiteSpace(originalRow))
                        {
                            // Only the first delimiter splits the line, so later ones stay in the
                            // label: 1,Red, dark gives Code 1 and Label Red, dark.
                            int index = originalRow.IndexOf(delimitor);

                            // A single non-blank line without the delimiter aborts the whole read.
                            if (index == -1)
                                throw new InvalidDataException(Resources.ErrorMessages.LongTableWrongDelimitor);

                            DataRow row = csvDataTable.NewRow();
                            row["Code"] = originalRow.Substring(0, index);
                            // A line that ends right after the delimiter, such as 7, gets a DBNull
                            // label.
                            if (originalRow.Length > index + 1)
                                row["Label"] = originalRow.Substring(index + 1);
                            else
                                row["Label"] = DBNull.Value;

                            csvDataTable.Rows.Add(row);
                        }
                    }
                }
                while (!string.IsNullOrWhiteSpace(originalRow) && !sr.EndOfStream);

            }
            return csvDataTable;
        }

        /// <summary>
        /// Retrive table rows from Excel worksheet
        /// </summary>
        /// <param name="sourceName"></param>
        /// <param name="worksheet"></param>
        /// <param name="useFirstLineAsColumnHeader"></param>
        /// <param name="code"></param>
        /// <param name="label"></param>
        public static DataTable GetExcelData(string sourceName, string worksheet, bool useFirstLineAsColumnHeader, string code, string label)
        {
            // Set the license
            License license = new License();
            // Each Excel method sets the Aspose licence from this file name before it loads a
            // workbook.
            license.SetLicense("Aspose.Cells.lic");

            string inputFilePath = sourceName;

            // A name ending in .xlsx loads as Xlsx, and any other name loads as the Excel 97–2003
            // format.
            LoadOptions loadOptions = new LoadOptions(sourceName.EndsWith(".xlsx") ? LoadFormat.Xlsx : LoadFormat.Excel97To2003);
            // Explicitly saying you want to load everything has no negative impact when you know you need to.
            loadOptions.LoadFilter = new LoadFilter(LoadDataFilterOptions.All);

            Workbook workbook = new Workbook(inputFilePath, loadOptions);

            // The sheet is found by name, and its range from the first cell to the last used row
            // and column is exported as strings. MaxRow and MaxColumn are zero-based, hence the
            // +1. Header text, if any, is still in the first data row.
            Worksheet targetWorksheet = workbook.Worksheets[worksheet];
            // Load worksheet data in data table
            DataTable worksheetData = targetWorksheet.Cells.ExportDataTableAsString(0, 0, targetWorksheet.Cells.MaxRow + 1, targetWorksheet.Cells.MaxColumn + 1);

            List<LtTableColumnsModel> columns = new List<LtTableColumnsModel>();
            Dictionary<string, string> colsMapping;
            // Each column is named by its trimmed first-row text or by its letter (index 0 gives
            // A, 1 gives B). GetExcelColumnNames uses the same rule, so names picked from that
            // list match here.
            if (worksheetData.Rows.Count > 0)
            {
                DataRow firstRow = worksheetData.Rows[0];
                for (int i = 0; i < worksheetData.Columns.Count; i++)
                {
                    columns.Add(new LtTableColumnsModel()
                    {
                        Id = i,
                        Name = useFirstLineAsColumnHeader ? firstRow[i].ToString().Trim() : CellsHelper.ColumnIndexToName(i)
                    });
                }
            }

            // This runs even when no rows were exported; the name list is then empty and the code
            // lookup throws, so an empty worksheet raises an exception instead of returning an
            // empty table.
            colsMapping = GetColumnsMaping(columns.Select(x => x.Name).ToArray(), code, label);
            // Table definition
            if (worksheetData.Rows.Count > 0)
            {
                DataRow firstRow = worksheetData.Rows[0];
                for (int i = 0; i < worksheetData.Columns.Count; i++)
                {
                    // Each column's name is rebuilt and looked up in the mapping, so the chosen
                    // columns become Code and Label and the rest get their mapped names.
                    worksheetData.Columns[i].ColumnName = colsMapping[useFirstLineAsColumnHeader ? firstRow[i].ToString().Trim() : CellsHelper.ColumnIndexToName(i)];
                }
                // A header row is deleted so it is not returned as data.
                if (useFirstLineAsColumnHeader)
                    firstRow.Delete();

                foreach (DataRow row in worksheetData.Rows)
                {
                    row["Code"] = ValidateRowFieldValue(row["Code"].ToString());
                    row["Label"] = ValidateRowFieldValue(row["Label"].ToString());
                }
                worksheetData.AcceptChanges();
            }

            return worksheetData;
        }

        /// <summary>
        /// Retrive column list from Excel worksheet
        /// </summary>
        /// <param name="sourceName"></param>
        /// <param name="worksheet"></param>
        /// <param name="useFirstLineAsColumnHeader"></param>
        public static IEnumerable<LtTableColumnsModel> GetExcelColumnNames(string sourceName, string worksheet, bool useFirstLineAsColumnHeader)
        {
            // Set the license
            License license = new License();
            license.SetLicense("Aspose.Cells.lic");

            string inputFilePath = sourceName;

            LoadOptions loadOptions = new LoadOptions(sourceName.EndsWith(".xlsx") ? LoadFormat.Xlsx : LoadFormat.Excel97To2003);
            // Explicitly saying you want to load everything has no negative impact when you know you need to.
            loadOptions.LoadFilter = new LoadFilter(LoadDataFilterOptions.All);

            Workbook workbook = new Workbook(inputFilePath, loadOptions);
            Worksheet targetWorksheet = workbook.Worksheets[worksheet];

            // Load first worksheet row and returns this info
            DataTable worksheetData = targetWorksheet.Cells.ExportDataTableAsString(0, 0, 1, targetWorksheet.Cells.MaxColumn + 1);

            // Ids are zero-based column indexes and names follow the same header-or-letter rule as
            // GetExcelData; only the first row is exported, which is all the names need.
            List<LtTableColumnsModel> columns = new List<LtTableColumnsModel>();
            if (worksheetData.Rows.Count > 0)
            {
                DataRow firstRow = worksheetData.Rows[0];
                for (int i = 0; i < worksheetData.Columns.Count; i++)
                {
                    columns.Add(new LtTableColumnsModel()
                    {
                        Id = i,
                        Name = useFirstLineAsColumnHeader ? firstRow[i].ToString().Trim() : CellsHelper.ColumnIndexToName(i)
                    });
                }
                firstRow.Delete();
            }

            return columns;
        }

        /// <summary>
        /// Retrive worksheet list from excel file
        /// </summary>
        /// <param name="sourceName"></param>
        /// <returns></returns>
        public static IEnumerable<LtTablesModel> GetExcelWorksheetNames(string sourceName)
        {
            // Set the license
            License license = new License();
            license.SetLicense("Aspose.Cells.lic");

            string inputFilePath = sourceName;

            LoadOptions loadOptions = new LoadOptions(sourceName.EndsWith(".xlsx") ? LoadFormat.Xlsx : LoadFormat.Excel97To2003);
            // Explicitly saying you want to load everything has no negative impact when you know you need to.
            loadOptions.LoadFilter = new LoadFilter(LoadDataFilterOptions.All);
            Workbook workbook = new Workbook(inputFilePath, loadOptions);

            int tmpId = 0;
            // Worksheets are numbered from 0 in workbook order; their names are what GetExcelData
            // expects as its worksheet argument.
            return workbook.Worksheets.Select(worksheet => new LtTablesModel()
            {
                Id = tmpId++,
                Name = worksheet.Name
            }).ToList();
        }

        /// <summary>
        /// Create keyvalue pair where key is actual column name
        /// and value is name that will be used inside datatable object.
        /// In this method code column name for table will be "Code" and label column will be "Label"
        /// </summary>
        /// <param name="originalColumnlist"></param>
        private static Dictionary<string, string> GetColumnsMaping(string[] originalColumnlist, string code, string label)
        {
            // A code or label not in the list (matched exactly, with case) indexes with -1 and
            // throws ArgumentOutOfRangeException. A code equal to the label, or a repeated source
            // name, throws on the duplicate dictionary key.
            Dictionary<string, string> colManagerDictionary = new Dictionary<string, string>();
            string updatedColumnName = string.Empty;

            List<string> originalColumnlistGeneric = new List<string>(originalColumnlist);

            colManagerDictionary.Add(originalColumnlistGeneric[originalColumnlistGeneric.IndexOf(code)], "Code");
            colManagerDictionary.Add(originalColumnlistGeneric[originalColumnlistGeneric.IndexOf(label)], "Label");
            originalColumnlistGeneric.Remove(code);
            originalColumnlistGeneric.Remove(label);

            // Other columns keep their names, with two exceptions. id or rownum, in any case, gets
            // suffix 1. A name equal, ignoring case, to a value already assigned gets the next
            // suffix. With Key→Code and Text→Label, a column Code becomes Code1 and Id becomes
            // Id1.
            foreach (string orgColumn in originalColumnlistGeneric)
            {
                updatedColumnName = orgColumn;
                int increment = 1;
                if (orgColumn.Equals("id", StringComparison.OrdinalIgnoreCase) || orgColumn.Equals("rownum", StringComparison.OrdinalIgnoreCase))
                {
                    updatedColumnName = orgColumn + increment;
                    increment = increment + 1;
                }

                foreach (KeyValuePair<string, string> keyvalue in colManagerDictionary)
                {
                    if (updatedColumnName.Equals(keyvalue.Value, StringComparison.OrdinalIgnoreCase))
                    {
                        updatedColumnName = orgColumn + increment;
                        increment = increment + 1;
                    }
                }

                colManagerDictionary.Add(orgColumn, updatedColumnName);
            }

            return colManagerDictionary;
        }

        /// <summary>
        /// Trims the value and applies the CSV quote rule: "Red" becomes Red, and 6"" wide becomes
        /// 6" wide. A blank value comes back as an empty string.
        /// </summary>
        private static string ValidateRowFieldValue(string originalValue)
        {
            string updatedValue = originalValue.Trim();
            if (!string.IsNullOrEmpty(updatedValue))
            {
                updatedValue = updatedValue.IndexOf("\"" + "\"") > -1 ? updatedValue.Replace("\"" + "\"", "\"") : updatedValue.Replace("\"", "");
            }

            return updatedValue;
        }
    }
}
