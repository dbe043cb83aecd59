/*
 * Declares a contract, tagged with a fixed interop Guid, for creating a project database from
 * system and project connection strings, and for deleting one.
 */
using System;
using System.Runtime.InteropServices;

namespace Torrira.Installer
{
    [Guid("1E3CB932-59A1-408b-8A30-884558ECE5A0")]

    public interface IProjectDBCreator
    {

        /// <summary>
        /// Returns an int and passes any failure text back through _errMsg.
        /// </summary>
        int CreateNewProjectDatabase(string torriraSystemDatabaseName, string torriraSystemDBConnectionString, string projectDBConnectionString, int newProjectID, int _contextId, string directoryServerFolder, out string _errMsg);
        void DeleteProjectDatabase(string _torriraSystemDatabaseName, string _torriraSystemDbConnectionString, string _projectDbConnectionString);
    }

}
