using Evsano.Resources;
using Aspose.Cells;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;

namespace Evsano.Utilities
{
    public static class FileImport
    {
        /// <summary>
        /// Generates and returns a .tmp file file of an uploaded HttpPostedFileBase
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>
        /// A .tmp file of an uploaded HttpPostedFileBase
        /// </returns>
        public static string GenerateFile(HttpPostedFileBase file)
        {
            // The GUID prefix keeps two uploads with the same file name from overwriting each
            // other; GetFileName drops any client-side folder path, so "C:\docs\list.xlsx" is
            // saved as "<temp>f<guid>_list.xlsx".
            var path = string.Format("{0}f{1}_{2}", System.IO.Path.GetTempPath(), Guid.NewGuid(), System.IO.Path.GetFileName(file.FileName));
            file.SaveAs(path);

            return path;
        }

        /// <summary>
        /// Loads the excel spreadsheet.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="deleteHeaderRow">If true, the top row of data will be deleted before the datatable is returned. Otherwise, the top row will not be deleted.</param>
        /// <returns>
        /// DataTable of the uploaded Excel spreadsheet
        /// </returns>
        public static DataTable LoadExcelSpreadsheet(string path, bool deleteHeaderRow = false)
        {
            try
            {
                // Loading a .csv fails due to the DataTable's handling of languages in column headinds.
                LoadOptions options = new LoadOptions(path.EndsWith(".xlsx")
                    ? LoadFormat.Xlsx
                    : LoadFormat.Excel97To2003);
                // Only the first worksheet is read; any other sheets in the workbook are ignored.
                Worksheet ws = new Workbook(path, options).Worksheets[0];

                // MaxRow and MaxColumn are zero-based, so +1 turns them into counts; a sheet whose
                // last cell is at row 9, column 3 exports 10 rows by 4 columns.
                var excel = ws.Cells.ExportDataTable(0, 0, ws.Cells.MaxRow + 1, ws.Cells.MaxColumn + 1);

                // An empty export keeps the default column names and is returned as is.
                if (excel.Rows.Count > 0)
                {
                    var header = excel.Rows[0];
                    for (int i = 0; i < excel.Columns.Count; i++)
                    {
                        // The first row's trimmed text becomes the column names, so callers can
                        // look cells up by heading; two identical headings make the DataTable
                        // throw, which lands in the catch and returns null.
                        excel.Columns[i].ColumnName = header[i].ToString().Trim();
                    }

                    if (deleteHeaderRow)
                    {
                        // Delete only marks the row as deleted; it is still counted in Rows until
                        // AcceptChanges is called.
                        header.Delete();
                    }
                }

                return excel;
            }
            catch (Exception ex)
            {

                Torrira.Diagnostic.Logger.Error(ex);
                // Callers must treat null as "file could not be read", not as an empty sheet.
                return null;  //returning null on exception so that a user friendly message can be displayed
            }
        }

        /// <summary>
        /// Validates the header order and values imported from excel spreadsheet.
        /// </summary>
        /// <param name="header">The header.</param>
        /// <param name="mappings">The mappings.</param>
        /// <param name="outOfOrderStartIndex">Starting index to validate out of ordered columns from. </param>
        /// <returns>True if the headers were imported from the correct position and otherwise valid. Otherwise false.</returns>
        public static bool ValidHeaderRow(DataRow header, string[] mappings, int? outOfOrderStartIndex = null)
        {
            // A header with fewer cells than mappings fails at once and the loop never runs, which
            // also keeps ElementAt in range.
            bool columnsFound = header.ItemArray.Count() >= mappings.Count();
            string value = string.Empty;
            string mapping = string.Empty;
            var headerArray = header.ItemArray.Select(i => i.ToString()).ToArray();

            // The loop keeps going only while every column so far has matched; the first mismatch
            // ends it with false.
            for (int i = 0; columnsFound && i != mappings.Count(); i++)
            {
                mapping = mappings[i].Trim();
                value = headerArray.ElementAt(i).ToString();

                // not found column inside header so we skip it
                if (!string.IsNullOrEmpty(value))
                {
                    // From outOfOrderStartIndex on, a mapping that appears anywhere in the header
                    // passes without checking its position; before that index, or when the mapping
                    // is absent, the cell at position i must equal the mapping, ignoring case.
                    columnsFound = !(outOfOrderStartIndex != null && outOfOrderStartIndex <= i && headerArray.Contains(mapping, StringComparer.OrdinalIgnoreCase))
                                    ? mapping.Equals(value, StringComparison.OrdinalIgnoreCase)
                                    : true;
                }
            }

            return columnsFound;
        }

        /// <summary>
        /// Cleans the temporary file.
        /// </summary>
        /// <param name="path">The path.</param>
        public static void CleanTemporaryFile(string path)
        {
            try
            {
                // A missing file is not an error, so this can be called more than once for the
                // same path.
                if (System.IO.File.Exists(path))
                {
                    // File.Delete refuses to remove a read-only file, so the attribute is cleared
                    // first.
                    EnsureFileIsNotReadOnly(path);

                    System.IO.File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, so a leftover temp file never breaks the request that
                // called this.
                Torrira.Diagnostic.Logger.Warning(ex.Message);
            }
        }

        /// <summary>
        /// Checks if the file is read only, if it is, the read only attribute is removed.
        /// </summary>
        /// <param name="path">Full path to the file we want to check.</param>
        private static void EnsureFileIsNotReadOnly(string path)
        {
            var attr = System.IO.File.GetAttributes(path);

            // Only the ReadOnly flag is cleared; every other attribute is kept.
            if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                System.IO.File.SetAttributes(path, attr & ~FileAttributes.ReadOnly);
        }
    }
}
