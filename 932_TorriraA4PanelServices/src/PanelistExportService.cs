/*
 * Writes panelists to a caller's stream as CSV or XLSX. Each method returns the count reported by
 * its CSV writer or cell provider.
 */
using Evsano.API.DTO;
using System.IO;
using Torrira.A4Panel.Core.Interfaces;
using Evsano.Data.Panel;
using Aspose.Cells;
using Evsano.API.DTO.Panel;

namespace Torrira.A4Panel.Services
{
    public class PanelistExportService : IPanelistExportService
    {
        readonly IPanelistExportRepository panelistExportRepository;

        public PanelistExportService(IPanelistExportRepository panelistExportRepository)
        {
            this.panelistExportRepository = panelistExportRepository;
        }

        public int ExportToCsv(Stream stream, PanelistExportOptions options)
        {
            // leaveOpen is true, so disposing the writer flushes it but leaves the caller's stream
            // open. The inner CSV writer is disposed first.
            using (var writer = new StreamWriter(stream, System.Text.Encoding.UTF8, 1024, true))
            {
                using (var csvWriter = new PanelistExportCsvWriter(writer, panelistExportRepository))
                {
                    return csvWriter.Write(options);
                }
            }
        }

        public int ExportToExcel(Stream stream, PanelistExportOptions options)
        {
            using (var cellProvider = new PanelistExportLightCellsDataProvider(panelistExportRepository, options))
            {
                // The Aspose licence is loaded from a file on every call, before the workbook is
                // created.
                var license = new License();
                license.SetLicense("Aspose.Cells.lic");

                using (var workbook = new Workbook())
                {
                    var saveOptions = new OoxmlSaveOptions(SaveFormat.Xlsx);
                    // The provider supplies the cells while Save runs, so the count is read only
                    // after saving.
                    saveOptions.LightCellsDataProvider = cellProvider;

                    workbook.Save(stream, saveOptions);                    
                }

                return cellProvider.Count;
            }                        
        }
    }
}
