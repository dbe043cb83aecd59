/*
 * Checks how DatabaseUpdater reads the DbVersion.xml control file into ordered version steps and
 * mandatory scripts, picks the step where a new database starts, substitutes script parameters and
 * rejects missing input. Each test gets its own temporary script folder holding the control file,
 * which Dispose deletes. The private methods GetStartIndex and ParseParametersInScriptLine are
 * reached by reflection, so renaming them or changing their parameters breaks these tests at run
 * time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Torrira.Installer;
using Xunit;

namespace Installer.Tests
{
    public class DatabaseUpdaterTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps each test's folder apart from other tests and earlier
        /// runs.
        /// </summary>
        private readonly string scriptFolder = Path.Combine(Path.GetTempPath(), "installer-scripts-" + Guid.NewGuid().ToString("N"));

        public DatabaseUpdaterTests()
        {
            Directory.CreateDirectory(scriptFolder);
            // Within a step the update script is listed before the create script, and one step
            // has only updates; the updater runs create scripts first.
            File.WriteAllText(Path.Combine(scriptFolder, "DbVersion.xml"),
                @"<Database><Name>Torrira_Sample</Name>
                    <Step version=""1"" comment=""first""><Script type=""update"">v1_update.sql</Script><Script type=""create"">v1_create.sql</Script></Step>
                    <Step version=""2""><Script type=""update"">v2_update.sql</Script></Step>
                    <Step version=""3""><Script type=""Always"">v3_always.sql</Script><Script type=""update"">v3_b.sql</Script><Script type=""update"">v3_a.sql</Script><Script type=""create"">v3_create.sql</Script></Step>
                    <MandatoryStep>grants.sql</MandatoryStep><MandatoryStep>cleanup.sql</MandatoryStep>
                  </Database>");
        }

        public void Dispose()
        {
            Directory.Delete(scriptFolder, true);
        }

        private static int StartIndex(List<VersionStep> _steps, bool _isNewDatabase)
        {
            MethodInfo method = typeof(DatabaseUpdater).GetMethod("GetStartIndex", BindingFlags.Instance | BindingFlags.NonPublic);
            // GetStartIndex takes three arguments: the first is passed as null, followed by the
            // step list and the new-database flag.
            return (int)method.Invoke(new DatabaseUpdater(), new object[] { null, _steps, _isNewDatabase });
        }

        [Fact]
        public void Control_file_gives_the_versioned_scripts_in_run_order()
        {
            UpdateSteps steps = DatabaseUpdater.ParseControlFile(scriptFolder);

            Assert.Equal("Torrira_Sample", steps.DatabaseName);
            Assert.Equal(new[] { 1, 2, 3 }, steps.VersionsSteps.Select(s => s.Version));
            Assert.Equal("first", steps.VersionsSteps[0].Comment);
            // Step 1 lists its update script before its create script, yet the create script comes
            // first.
            Assert.Equal(new[] { "v1_create.sql", "v1_update.sql" }, steps.VersionsSteps[0].Scripts.Select(s => s.FileName));
            // Create, then updates in file order, then Always.
            Assert.Equal(new[] { "v3_create.sql", "v3_b.sql", "v3_a.sql", "v3_always.sql" }, steps.VersionsSteps[2].Scripts.Select(s => s.FileName));
            // Mandatory steps keep their file order and are all typed Mandatory.
            Assert.Equal(new[] { "grants.sql", "cleanup.sql" }, steps.MandatoryScripts.Select(s => s.FileName));
            Assert.All(steps.MandatoryScripts, s => Assert.Equal(ScriptType.Mandatory, s.ScriptType));
        }

        [Fact]
        public void New_database_starts_at_the_last_step_holding_a_create_script()
        {
            UpdateSteps steps = DatabaseUpdater.ParseControlFile(scriptFolder);

            // Of steps 1, 2 and 3, the last one holding a create script is step 3, at index 2.
            Assert.Equal(2, StartIndex(steps.VersionsSteps, true));
            steps.VersionsSteps.RemoveAt(2);
            // With step 3 removed, only step 1 has a create script, so the index is 0.
            Assert.Equal(0, StartIndex(steps.VersionsSteps, true));
            steps.VersionsSteps.RemoveAt(0);
            // Only step 2 remains, it has no create script, and -99 comes back.
            Assert.Equal(-99, StartIndex(steps.VersionsSteps, true));
        }

        [Fact]
        public void Missing_control_file_gives_no_steps()
        {
            // A folder without a control file yields empty lists rather than an error.
            UpdateSteps steps = DatabaseUpdater.ParseControlFile(Path.Combine(scriptFolder, "none"));

            Assert.Empty(steps.VersionsSteps);
            Assert.Empty(steps.MandatoryScripts);
        }

        [Fact]
        public void Script_parameters_replace_the_first_match_of_each_key_in_any_case()
        {
            MethodInfo method = typeof(DatabaseUpdater).GetMethod("ParseParametersInScriptLine", BindingFlags.Static | BindingFlags.NonPublic);
            Hashtable parameters = new Hashtable { { "#DBNAME#", "Torrira_Project_7" } };

            string line = (string)method.Invoke(null, new object[] { "USE #dbname#; -- #DBNAME#", parameters });

            // The key matches lowercase text regardless of case, and only its first occurrence is
            // replaced, so the second, in the key's own case, stays.
            Assert.Equal("USE Torrira_Project_7; -- #DBNAME#", line);
        }

        [Fact]
        public void Update_refuses_missing_input()
        {
            DatabaseUpdater updater = new DatabaseUpdater();
            DBCredentials credentials = new DBCredentials { DataSource = "127.0.0.1", UserName = "sa", UserPassword = "x" };

            Exception noCredentials = Assert.Throws<Exception>(() => updater.UpdateDatabase(null, "Torrira_Sample", scriptFolder));
            Exception noFolder = Assert.Throws<Exception>(() => updater.UpdateDatabase(credentials, "Torrira_Sample", ""));

            // Null credentials and an empty folder both fail with a plain Exception carrying the
            // same message.
            Assert.Equal("Update database: invalid input parameters", noCredentials.Message);
            Assert.Equal("Update database: invalid input parameters", noFolder.Message);
        }
    }
}
