/*
 * Defines two attributes: one holds spreadsheet or CSV export settings, the other maps a property
 * to an export column.
 */
using System;

namespace Evsano.API.DTO
{
    public class ExcelExportConfig : Attribute
    {
        public int ProjectId { get; set; }

        public string[] Columns { get; set; }

        public string SheetName { get; set; }
        
        public string LabelPrefix { get; set; }

        public bool IsCSV { get; set; } 

        public bool ExportExtraColumns { get; set; }

        public TimeZoneInfo TimeZone { get; set; }
    }

    public class CsvMapping : Attribute
    {
        /// <summary>
        /// Export starts true, so a property marked CsvMapping is exported unless it sets Export to
        /// false.
        /// </summary>
        public bool Export { get; set; } = true;

        public string Column { get; set; }
    }
}
