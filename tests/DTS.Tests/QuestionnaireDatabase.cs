/*
 * Test bodies run in a second application domain that reads the test assembly's configuration
 * file. Run creates a fresh folder, stores it as the domain's "DataDirectory" data, and asks a
 * Runner in that domain to build the database from Questionnaire.sql plus Data before calling the
 * body by name with the folder. The folder is deleted when the body returns or throws. Because the
 * one domain and its DataDirectory are shared by every run, the assembly attribute disables
 * parallel test runs so that runs cannot overwrite each other's folder.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Linq;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DTS.Tests
{
    /// <summary>
    /// Runs a test body in an application domain that reads this test assembly's configuration,
    /// whose "TorriraSystem" connection is a SQLite file holding questionnaire 1 of project 7:
    /// LANG (01), Q1 single answer (codes 1-3), Q2 up to 3 answers of width 2 with open-ends,
    /// Q3 a matrix of 2 rows.
    /// </summary>
    public static class QuestionnaireDatabase
    {
        /// <summary>
        /// This matches the Project row inserted by Data.
        /// </summary>
        public const int ProjectId = 7;

        // One domain serves every run: unloading a domain under Mono can hang the runner.
        private static readonly Lazy<AppDomain> domain = new Lazy<AppDomain>(() =>
        {
            string bin = Path.GetDirectoryName(typeof(QuestionnaireDatabase).Assembly.Location);
            // ApplicationBase is the test bin folder, so the domain loads the same assemblies. Its
            // configuration file is the test assembly's path plus ".config".
            return AppDomain.CreateDomain("dts-tests", null, new AppDomainSetup
            {
                ApplicationBase = bin,
                ConfigurationFile = typeof(QuestionnaireDatabase).Assembly.Location + ".config"
            });
        });

        /// <summary>
        /// Only the body's declaring type name and method name cross into the other domain, so the
        /// body must be a named static method that takes the folder. Its result crosses back, so it
        /// must be serializable; strings and string arrays are used here.
        /// </summary>
        public static T Run<T>(Func<string, T> _body)
        {
            string folder = Path.Combine(Path.GetTempPath(), "dts-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // This is set on the shared domain before the runner is created, and it replaces
                // the previous run's folder.
                domain.Value.SetData("DataDirectory", folder);
                // Runner derives from MarshalByRefObject, so this returns a proxy, and Run
                // executes in the other domain.
                var runner = (Runner)domain.Value.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
                return (T)runner.Run(_body.Method.DeclaringType.AssemblyQualifiedName, _body.Method.Name, folder);
            }
            finally
            {
                // The folder is deleted recursively even when the body throws.
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Calls a static test body by name inside the other domain, after creating the database.
        /// </summary>
        private class Runner : MarshalByRefObject
        {
            public object Run(string _type, string _method, string _folder)
            {
                // The database is built again on every run, in the fresh folder, before the body
                // runs.
                Create();
                // NonPublic is included because the bodies are private static methods.
                return Type.GetType(_type).GetMethod(_method, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                    .Invoke(null, new object[] { _folder });
            }
        }

        private static void Create()
        {
            // The connection and its provider name come from the other domain's configuration
            // file.
            var settings = System.Configuration.ConfigurationManager.ConnectionStrings["TorriraSystem"];
            DbProviderFactory factory = DbProviderFactories.GetFactory(settings.ProviderName);
            using (DbConnection connection = factory.CreateConnection())
            {
                connection.ConnectionString = settings.ConnectionString;
                connection.Open();
                string bin = Path.GetDirectoryName(typeof(QuestionnaireDatabase).Assembly.Location);
                string schema = File.ReadAllText(Path.Combine(bin, "Questionnaire.sql"));
                // Lines starting with "--" (after leading spaces) are dropped before the text is
                // split on every ';', so no literal in the schema or Data may contain a ';'.
                string sql = string.Join("\n", (schema + "\n" + Data).Split('\n').Where(line => !line.TrimStart().StartsWith("--")));
                foreach (string statement in sql.Split(';'))
                {
                    // Pieces holding only whitespace, such as the one after the last ';', are
                    // skipped.
                    if (statement.Trim().Length > 0)
                    {
                        using (DbCommand command = connection.CreateCommand())
                        {
                            command.CommandText = statement;
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The tests rely on these rows: code labels 11–13 give Q1 the labels Yes, No and Maybe
        /// used by the CSVeX export, question labels 1–3 appear in the SEQ definition, and the
        /// interruption code order 01, 02, 03, 10 drives the result-code range in the lot converter
        /// test.
        /// </summary>
        private const string Data = @"
INSERT INTO Project VALUES (7, 1);
INSERT INTO Questionnaire VALUES (1, 'Poll');
INSERT INTO Question (Questionnaire, Alias, Position, Mask, MaxAnswers, CodeWidth, HasOpenEnd, MatrixLength, LongLabel) VALUES (1, 'LANG', 1, 'X', 1, 2, 0, 0, NULL);
INSERT INTO Question (Questionnaire, Alias, Position, Mask, MaxAnswers, CodeWidth, HasOpenEnd, MatrixLength, LongLabel) VALUES (1, 'Q1', 2, 'X', 1, 1, 0, 0, 1);
INSERT INTO Question (Questionnaire, Alias, Position, Mask, MaxAnswers, CodeWidth, HasOpenEnd, MatrixLength, LongLabel) VALUES (1, 'Q2', 3, 'X', 3, 2, 1, 0, 2);
INSERT INTO Question (Questionnaire, Alias, Position, Mask, MaxAnswers, CodeWidth, HasOpenEnd, MatrixLength, LongLabel) VALUES (1, 'Q3', 4, 'X', 1, 1, 0, 2, 3);
INSERT INTO QuestionCode VALUES (1, 'LANG', '01', 1, NULL, 0);
INSERT INTO QuestionCode VALUES (1, 'Q1', '1', 1, 11, 0);
INSERT INTO QuestionCode VALUES (1, 'Q1', '2', 2, 12, 0);
INSERT INTO QuestionCode VALUES (1, 'Q1', '3', 3, 13, 0);
INSERT INTO QuestionCode VALUES (1, 'Q2', '01', 1, NULL, 0);
INSERT INTO QuestionCode VALUES (1, 'Q2', '02', 2, NULL, 0);
INSERT INTO QuestionCode VALUES (1, 'Q2', '03', 3, NULL, 0);
INSERT INTO QuestionCode VALUES (1, 'Q3', '1', 1, NULL, 0);
INSERT INTO QuestionCode VALUES (1, 'Q3', '2', 2, NULL, 0);
INSERT INTO InterruptionCode VALUES (1, '01', 1);
INSERT INTO InterruptionCode VALUES (1, '02', 2);
INSERT INTO InterruptionCode VALUES (1, '03', 3);
INSERT INTO InterruptionCode VALUES (1, '10', 4);
INSERT INTO LabelContent VALUES (1, 1, '01', 'Satisfied?');
INSERT INTO LabelContent VALUES (1, 2, '01', 'Why?');
INSERT INTO LabelContent VALUES (1, 3, '01', 'Rate each');
INSERT INTO LabelContent VALUES (1, 11, '01', 'Yes');
INSERT INTO LabelContent VALUES (1, 12, '01', 'No');
INSERT INTO LabelContent VALUES (1, 13, '01', 'Maybe');
";
    }
}
