/*
 * Task that runs the survey simulator as a separate hidden process. It builds the executable path
 * relative to the entry assembly and passes the client, simulation and user ids plus the project's
 * connection string as arguments. It logs everything the simulator writes to standard output and
 * reports progress through the observer and the system task store. A failure sets the observer to
 * Failed with the exception message and is logged, not rethrown.
 */
using Evsano.API.Enums;
using Evsano.API.SurveySimulator.DTO;
using Evsano.Data;


namespace Torrira.Task.Business
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using Torrira.Diagnostic;

    public class Simulation : Task
    {
        /// <summary>
        /// The executable name is appended to either the debug path or the deployed path.
        /// </summary>
        private const string SimulationAppName = "Torrira.SurveySimulator.exe";
        private int simulationId;
        private int userId;

        /// <summary>
        /// Only the simulation id and user id are taken from the config; the base Task keeps the
        /// remaining values.
        /// </summary>
        public Simulation(int clientId, int taskId, int projectId, string taskName, SimulationTaskDTO config, TaskObserver observer)
            : base(clientId, taskId, projectId, taskName, observer)
        {
            simulationId = config.SimulationId;
            userId = config.UserId;
        }
        #region Overridden

        protected override void ExecuteTask()
        {
            // Resets the observer so a rerun does not show an old message or old progress.
            observer.Message = string.Empty;
            observer.Status = TaskStatus.Running;
            observer.Progress = 0.0;

            try
            {
                // if simulation id was found, run simulation
                if (this.simulationId > 0)
                {
                    string filePath;
                    // With a debugger attached, the path climbs three folders to the simulator
                    // project's bin\debug folder. Otherwise it goes one folder up into a
                    // Torrira.SurveySimulator folder.
                    if (Debugger.IsAttached)
                    {
                        filePath = $@"{Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)}\..\..\..\Torrira.SurveySimulator\bin\debug\{SimulationAppName}";
                    }
                    else
                    {
                        filePath = $@"{Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)}\..\Torrira.SurveySimulator\{SimulationAppName}";
                    }

                    Process simulationProcess = new Process();
                    simulationProcess.StartInfo = new ProcessStartInfo
                    {
                        FileName = NeutralizeElement(filePath),
                        Arguments = NeutralizeElement(this.GetSimulationArguments()),
                        WindowStyle = ProcessWindowStyle.Hidden,
                        CreateNoWindow = true,
                        UseShellExecute = false,
                        RedirectStandardOutput = true
                    };
                    // PriorityClass can only be set once the process is running, so it is assigned
                    // after Start.
                    simulationProcess.Start();
                    simulationProcess.PriorityClass = ProcessPriorityClass.BelowNormal;
                    // ReadToEnd returns only when the simulator closes its output. Reading before
                    // WaitForExit keeps the child from blocking on a full output pipe.
                    Logger.Info(simulationProcess.StandardOutput.ReadToEnd());
                    simulationProcess.WaitForExit();
                }
                else
                {
                    // A simulation id of zero or less ends in the catch block, which marks the
                    // task Failed with this message.
                    throw new Exception("Invalid simulation configuration");
                }

                // Progress 100 is written both to the observer and to the stored task record, with
                // an empty message.
                observer.Progress = 100.0;
                observer.Status = TaskStatus.Completed;
                DataContext.SystemTask.UpdateTaskProgress(this.Id, this.ClientId, 100, "");
            }
            catch (Exception ex)
            {
                observer.Status = TaskStatus.Failed;
                observer.Message = ex.Message;

                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Removes CR and LF characters so the value stays on one line; for example "a\r\nb"
        /// becomes "ab".
        /// </summary>
        private string NeutralizeElement(string value)
        {
            return value.Replace("\r", "").Replace("\n", "");
        }
        /// <summary>
        /// Example: client 3, simulation 7, user 2 gives -clientid:3 -simulationid:7 -userid:2
        /// -connectionstring:"…". Double quotes are stripped from the connection string so it stays
        /// inside the single quoted argument.
        /// </summary>
        private string GetSimulationArguments()
        {
            return string.Format(
                "-clientid:{0} -simulationid:{1} -userid:{2} -connectionstring:\"{3}\"",
                base.ClientId, this.simulationId, this.userId, DataContext.Config.GetProjectDatabaseConnectionString(ClientId, ProjectId).Replace("\"", ""));
        }
        #endregion //Overridden
    }
}
