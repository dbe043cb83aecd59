/*
 * Reads the primary SQL server's parent id from the directory server and writes SQL Server
 * connection settings for one server entry.
 */
using CommandCenter.API.Definition.System;
using DirectoryServer;
using Torrira.Service;

namespace CommandCenter.WebAPI
{
    public static class SystemSettingsHelper
    {
        /// <summary>
        /// Settings class id passed with every SQL Server setting written below.
        /// </summary>
        private const uint SqlServerSettingsClass = 10012;

        public static uint GetSqlServerRootId()
        {
            // Returns the ParentID of the primary SQL server item, not the server's own id.
            return DirectoryServerService.Instance.GetSystemDirectoryServer().GetPrimarySqlServer().ParentID;
        }

        public static void UpdateSqlServer(DirectoryServerClient dsc, uint serverId, SqlServer dto)
        {
            var srv = dsc.GetServerById(serverId);
            try
            {
                // Every write sits between StartModification and StopModification; the finally
                // block ends the modification even when a write throws.
                dsc.StartModification(srv.ID);
                dsc.WriteServerSettings(srv.ID, SqlServerSettingsClass, "UserName", dto.UserName);
                dsc.WriteServerSettings(srv.ID, SqlServerSettingsClass, "SystemDatabaseName", dto.SystemDatabaseName);
                dsc.WriteServerSettings(srv.ID, SqlServerSettingsClass, "ServerHostName", dto.ServerHostName);
                dsc.WriteServerSettings(srv.ID, SqlServerSettingsClass, "Password", dto.Password);
                dsc.WriteServerSettings(srv.ID, SqlServerSettingsClass, "NamedInstance", dto.NamedInstance);
                // SrvNo and PortNumber are written under the keys ServerId and Port.
                dsc.WriteServerSettings(srv.ID, SqlServerSettingsClass, "ServerId", dto.SrvNo);
                dsc.WriteServerSettings(srv.ID, SqlServerSettingsClass, "Port", dto.PortNumber);
                dsc.WriteServerSettings(srv.ID, SqlServerSettingsClass, "WindowsAuthenticaton", (dto.IsWindowsAuthentication ? "0" : "1"));
            }
            finally
            {
                dsc.StopModification(srv.ID);
            }
        }
    }
}
