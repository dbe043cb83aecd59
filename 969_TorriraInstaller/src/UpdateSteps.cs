/*
 * Groups an update plan: the version steps, a separate list of mandatory scripts, and the target
 * database name.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Torrira.Installer
{
    public class UpdateSteps
    {
        public UpdateSteps()
        {
        }

        /// <summary>
        /// Both lists are created once and exposed by reference without setters, so callers fill
        /// them through the returned List.
        /// </summary>
        List<VersionStep> stepVersions = new List<VersionStep>();
        public List<VersionStep> VersionsSteps
        {
            get { return stepVersions; }
        }

        List<Script> mandatoryScripts = new List<Script>();
        public List<Script>  MandatoryScripts
        {
            get { return mandatoryScripts; }
        }

        string databaseName;
        public string DatabaseName
        {
            get { return databaseName; }
            set { databaseName = value; }
        }


    
    }
}
