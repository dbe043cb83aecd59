/*
 * Defines the data sources for a panelist export. Each reader call takes a connection from
 * CreateDbConnection and an export uid with the export options, and FinalizeExport takes that same
 * uid.
 */
using System;
using System.Data;
using Evsano.API.DTO.Panel;

namespace Torrira.A4Panel.Core.Interfaces
{
  public interface IPanelistExportRepository
  {
    IDbConnection CreateDbConnection();

    /// <summary>
    /// Only the panelist reader takes lastPanelistId, a panelist id to read from.
    /// </summary>
    IDataReader GetPanelistDataReader(IDbConnection connection, Guid uid, PanelistExportOptions options, int lastPanelistId);

    IDataReader GetPanelistAttributeDataReader(IDbConnection connection, Guid uid, PanelistExportOptions options);

    IDataReader GetAttributeDataReader(IDbConnection connection, Guid uid, PanelistExportOptions options);

    void FinalizeExport(Guid uid);
  }
}
