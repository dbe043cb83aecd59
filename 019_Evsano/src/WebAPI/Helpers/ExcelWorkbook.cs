using System;
using System.Data;
using System.IO;
using System.Linq;
using Aspose.Cells;

namespace Evsano.WebAPI.Helpers
{
    /// <summary>
    /// An uploaded Excel workbook (xlsx) whose sheets the survey import reads by name: each sheet as a
    /// table of its cells, the first row (the headings) included, named after the sheet.
    /// </summary>
    public class ExcelWorkbook
    {
        private readonly Workbook workbook;

        public ExcelWorkbook(Stream stream)
        {
            // The workbook is read from a file, as FileImport reads the portal's uploads.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            try
            {
                using (var file = File.Create(path))
                {
                    stream.CopyTo(file);
                }
                workbook = new Workbook(path, new LoadOptions(LoadFormat.Xlsx));
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>The sheet's cells; null when the workbook has no sheet of that name.</summary>
        public DataTable GetData(string sheetName)
        {
            Worksheet sheet = workbook.Worksheets.FirstOrDefault(ws => string.Equals(ws.Name, sheetName, StringComparison.OrdinalIgnoreCase));
            if (sheet == null)
            {
                return null;
            }
            DataTable data = sheet.Cells.ExportDataTable(0, 0, sheet.Cells.MaxRow + 1, sheet.Cells.MaxColumn + 1);
            data.TableName = sheet.Name;
            return data;
        }
    }
}
