/*
 * Writes panelists chosen by export options to a stream as CSV or Excel; each call returns an int.
 */
using System.IO;
using Evsano.API.DTO.Panel;

namespace Torrira.A4Panel.Core.Interfaces
{
  public interface IPanelistExportService
  {
    int ExportToCsv(Stream stream, PanelistExportOptions options);
    int ExportToExcel(Stream stream, PanelistExportOptions options);
  }
}
