using System;
using System.Diagnostics;
using System.IO;
using Torrira.SurveySimulator;
using Xunit;

namespace S2.Tests
{
    public class SurveySimulatorTests
    {
        [Fact]
        public void StartedAsTheTaskServerStartsItTheSimulatorConfiguresAndReportsTheRunItCannotReadWithoutTheDatabase()
        {
            // 996's Simulation task starts the exe with these arguments and logs what it prints; no Evsano database
            // answers here, so the run ends in its own failure report and the process still ends normally.
            string exe = Path.Combine(Path.GetDirectoryName(typeof(ProgramArguments).Assembly.Location), "Torrira.SurveySimulator.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" -clientid:3 -simulationid:7 -userid:12 -connectionstring:\"Data Source=127.0.0.1;Initial Catalog=Client3\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };

            using (var process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                Assert.Contains("Configuring the service", output);
                Assert.Contains("Running simulation : 7", output);
                Assert.Contains("Simulation execution failed with error", output);
                Assert.Equal(0, process.ExitCode);
            }
        }

        [Fact]
        public void ArgumentsAreReadAsTheTaskServerWritesThem()
        {
            var arguments = new ProgramArguments(new[] { "-clientid:3", "-simulationid:7", "-userid:12", "-connectionstring:\"Data Source=127.0.0.1;Initial Catalog=Client3\"" });

            Assert.False(arguments.IsDebug);
            Assert.Equal(3, arguments.ClientId);
            Assert.Equal(7, arguments.SimulationId);
            Assert.Equal(12, arguments.UserId);
            Assert.Equal("Data Source=127.0.0.1;Initial Catalog=Client3", arguments.ConnectionString);

            // "debug" reads nothing else; a missing or non-numeric id is refused.
            Assert.True(new ProgramArguments(new[] { "debug" }).IsDebug);
            Assert.Throws<ArgumentException>(() => new ProgramArguments(new[] { "-clientid:3", "-simulationid:7", "-connectionstring:x" }));
            Assert.Throws<ArgumentException>(() => new ProgramArguments(new[] { "-clientid:three", "-simulationid:7", "-userid:12", "-connectionstring:x" }));
        }
    }
}
