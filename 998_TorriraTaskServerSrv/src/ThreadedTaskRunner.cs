/*
 * Runs one ITask on its own background thread, which the constructor starts, and cleans up after
 * it. ExecuteTask logs the caller's passport and calls Start on the task. For Web API tasks it
 * then adds the produced output file name to the stored extraction configuration XML, through the
 * parent TaskManager. Next it records the outcome with TaskLogger, writes an OK or ERR line with
 * the run time, drops its references and removes itself from the parent by task id. The serializer
 * helpers convert configuration DTOs to and from XML with DataContractSerializer.
 */
using System;
using System.IO;
using System.Threading;
using System.Runtime.Serialization;
using Torrira.Task.BaseLib;
using Torrira.DTS.Adaptor;
using Evsano.API.Projects.DTO;
using Torrira.Common.Logging;

namespace Torrira.Task.ServerSrv
{
    /// <summary>
    /// Executes and manages a <see cref="ITask"/> in a separate <see cref="Thread"/>.
    /// </summary>
	internal class ThreadedTaskRunner
	{
        /// <summary>Creates a new instance of the <see cref="ThreadedTaskRunner"/> class.</summary>
        /// <param name="_passport">The <see cref="ITaskPassport"/> describing the calling machine, application, project and user</param>
        /// <param name="_taskToRun">The <see cref="ITask"/> instance to execute</param>
        /// <param name="_parentProceess">The reference to the parent <see cref="TaskManager"/> </param>
        internal ThreadedTaskRunner(ITaskPassport _passport, ITask _taskToRun, TaskManager _parentProceess)
        {
            // The id gets its own field because task is set to null when the run ends, while
            // RemoveTask still needs the id at that point.
            this.taskId = _taskToRun.Id;
            this.task = _taskToRun;
            this.parentProceess = _parentProceess;
            this.passport = _passport;
            this.createdOn = DateTime.Now;

            // The thread is started last, after every field is set, because ExecuteTask reads them
            // right away; as a background thread it does not keep the process alive.
            this.threadTaskExecuter = new Thread(new ThreadStart(ExecuteTask));
            this.threadTaskExecuter.IsBackground = true;
            // Name example: a task named Export gets ThreadedTaskRunner::Export followed by its
            // Guid in parentheses.
            this.threadTaskExecuter.Name = "ThreadedTaskRunner::" + task.Name + "(" + this.taskId + ")";
            this.threadTaskExecuter.Start();
        }

        #region "Private members"
        private TaskManager parentProceess;
        /// <summary>The Execution Thread</summary>
        private Thread threadTaskExecuter;
        private Guid taskId;
        private ITaskPassport passport;
        DateTime createdOn;
        private ITask task;
        #endregion

        /// <summary>This method executes the task by calling Start on it.
        /// After execution, the task result is logged and the runner is removed from the parent <see cref="TaskManager"/>.</summary>
        internal void ExecuteTask()
        {
            DateTime dtStart = System.DateTime.Now;
            bool taskCompletedSuccessfuly = false;

            try
            {
                DTSTaskConfiguration config = null;
                Guid tmpTaskId = task.Id;
                try
                {
                    VxLogger.Instance.LogMessage("[T+] " + task.GetType()?.ToString() + " Tid: " + task.Id + "\r\n" +
                        "      MachineId: " + passport.MachineId.ToString().PadRight(15) + " AppId : " + passport.ApplicationId + "\r\n" +
                        "      ProjectId: " + passport.ProjectId.ToString().PadRight(15) + " UserId: " + passport.UserId + "\r\n" +
                        "      StartTime: " + dtStart.ToLongDateString() + " " + dtStart.ToLongTimeString() + " Local Time");
                    Console.WriteLine("[T+] " + task.GetType()?.ToString() + " Tid: " + task.Id);
                    Console.WriteLine("      MachineId: " + passport.MachineId.ToString().PadRight(15) + " AppId : " + passport.ApplicationId);
                    Console.WriteLine("      ProjectId: " + passport.ProjectId.ToString().PadRight(15) + " UserId: " + passport.UserId);
                    Console.WriteLine("      StartTime: " + dtStart.ToLongDateString() + " " + dtStart.ToLongTimeString() + " Local Time");
                    // Start's result is cast to DTSTaskConfiguration; a failing cast lands in the
                    // catch below, just like an error raised by the task.
                    config = (DTSTaskConfiguration)task.Start();
                    // Only Web API tasks write their output file name back into the stored
                    // configuration.
                    if (task.IsWebApi)
                        ModifyTaskConfigXML(config);
                }
                catch (Exception ex)
                {
                    taskCompletedSuccessfuly = true;
                    TaskLogger.UpdateTaskLog(tmpTaskId, false, task.Progress == -99, ex.Message);
                    VxLogger.Instance.LogMessage("Error Executing Threaded Task: " + ex.Message, ex);
                }

                // We got our execution parameters back, now doing the data logging
                string successMessage = config != null ? config.GetStringParameter("SUCCESS_MESSAGE", string.Empty) : string.Empty;

                // This log update runs both on success and after a caught failure.
                TaskLogger.UpdateTaskLog(task, successMessage);
            }
            finally
            {
                TimeSpan tsExection = System.DateTime.Now - dtStart;

                // A LastException reported by the task takes precedence; without one, the flag set
                // in the catch above selects the ERR line, and only a run with neither logs OK.
                if (task.LastException != null)
                {
                    VxLogger.Instance.LogError("[T-]ERR Tid: " + task.Id + " Exec Time: " + tsExection.ToString() + "\r\n" +
                        "Tid:" + task.Id.ToString() + " Terminated with an exception: " + task.LastException.Message + "\r\n" +
                        task.LastException.StackTrace, task.LastException);

                    // Inner exceptions are logged by RecurseException, starting at level 1.
                    if (task.LastException.InnerException != null)
                        RecurseException(task.LastException.InnerException, 1);

                    Console.WriteLine("[T-]ERR Tid: " + task.Id + " Exec Time: " + tsExection.ToString());
                }
                else if (taskCompletedSuccessfuly)
                {
                    VxLogger.Instance.LogMessage("[T-]ERR Tid: " + task.Id + " Exec Time: " + tsExection.ToString());
                    Console.WriteLine("[T-]ERR Tid: " + task.Id + " Exec Time: " + tsExection.ToString());
                }
                else
                {
                    VxLogger.Instance.LogMessage("[T-]OK Tid: " + task.Id + " Exec Time: " + tsExection.ToString());
                    Console.WriteLine("[T-]OK Tid: " + task.Id + " Exec Time: " + tsExection.ToString());
                }

                // This cleanup sits in the finally, so a thread ended by AbortThread also removes
                // itself from the parent; RemoveTask must run before parentProceess is cleared.
                this.task = null;
                this.passport = null;
                this.parentProceess.RemoveTask(taskId);
                this.parentProceess = null;
                this.threadTaskExecuter = null;
            }
        }

        private string GetTaskConfigXML(Guid taskId)
        {
            // Once the run has ended the parent reference is gone, and the empty result makes
            // ModifyTaskConfigXML skip its update.
            if (this.parentProceess == null)
                return string.Empty;
            else
                return this.parentProceess.LoadTaskXml(taskId.ToString());
        }

        private void ModifyTaskConfigXML(DTSTaskConfiguration config)
        {
            // The configuration is looked up under the id TaskLogger maps this task to, and it is
            // saved back under that same id.
            var tmpTaskId = TaskLogger.GetReferenceTaskId(taskId);
            var xml = GetTaskConfigXML(tmpTaskId);

            if (config != null && !string.IsNullOrWhiteSpace(xml))
            {
                var outputFile = config.GetStringParameter("OutputFileName", string.Empty);
                // Only extraction configurations are changed, recognised by the text
                // ExtractionTaskConfiguration appearing anywhere in the XML.
                if (!string.IsNullOrWhiteSpace(outputFile) && xml.IndexOf("ExtractionTaskConfiguration") > -1)
                {
                    // This local task is the deserialized DTO and hides the task field within this
                    // block.
                    var task = DeserializeExtractionXmlConfig(xml);

                    var currentOutput = task.ExportedFileNames;
                    // ExportedFileNames is a comma-separated list. With output b.csv, an empty
                    // list becomes b.csv and a.csv becomes a.csv,b.csv. The list stays as it is
                    // when b.csv already occurs in it as a substring.
                    if (string.IsNullOrWhiteSpace(currentOutput))
                        task.ExportedFileNames = outputFile;
                    else if (currentOutput.IndexOf(outputFile) == -1)
                        task.ExportedFileNames = currentOutput + "," + outputFile;

                    this.parentProceess.SaveTaskConfigXML(tmpTaskId, SerializeExtractionXmlConfig(task));
                }
            }
        }

        private void RecurseException(Exception _err, int _level)
        {
            // ExecuteTask starts the level at 1, so at most 19 nested inner exceptions are logged.
            if (_err != null && _level < 20)
            {
                VxLogger.Instance.LogError("\r\n\r\n Tid:" + task.Id + " INNER EXCEPTION(LEVEL#" + _level + ")", _err);
                if (_err.InnerException != null)
                    RecurseException(_err.InnerException, _level + 1);
            }
        }

		/// <summary>
		/// Built fresh on each read; task and passport are already null once ExecuteTask has
		/// finished.
		/// </summary>
		internal TaskInfo TaskInfo
		{
			get { return new TaskInfo(this.task, this.passport, this.createdOn); }
		}

        /// <summary>
        /// Progress and Name read the task directly, so they need the run to still be active, while
        /// task is not null.
        /// </summary>
        internal int Progress { get { return this.task.Progress; } }
        internal string Name { get { return this.task.Name; } }

		internal void AbortThread()
		{
            VxLogger.Instance.LogMessage("--- Aborting thread for task " + this.task.Name + "(" + this.taskId + ")");
			// Abort raises ThreadAbortException in the runner thread; the finally in ExecuteTask
			// still does the cleanup and the removal.
			this.threadTaskExecuter.Abort();
		}

        internal void Stop()
        {
            VxLogger.Instance.LogMessage("--- Stopping task " + this.task.Name + "(" + this.taskId + ")");
            // Stopping is left to the task; the thread ends only after the task's Start call
            // returns and ExecuteTask finishes.
            this.task.Stop();
        }

		internal ITaskPassport Passport
		{
			get { return this.passport; }
		}

        internal DateTime CreatedOn
        {
            get { return this.createdOn; }
        }

        #region Class Serializer Helpers

        #region Extraction

        internal string SerializeExtractionXmlConfig(ExtractionTaskConfigurationDTO configurationDto)
        {
            // These wrappers return empty or null once the run has ended and parentProceess has
            // been cleared.
            if (this.parentProceess == null)
                return string.Empty;
            else
                return this.SerializeXmlConfig<ExtractionTaskConfigurationDTO>(configurationDto);
        }

        internal ExtractionTaskConfigurationDTO DeserializeExtractionXmlConfig(string configuration)
        {
            if (this.parentProceess == null)
                return null;
            else
                return this.DeserializeXmlConfig<ExtractionTaskConfigurationDTO>(configuration);
        }

        #endregion

        #region Importation

        internal string SerializeImportationXmlConfig(ImportTaskConfigurationDTO configurationDto)
        {
            if (this.parentProceess == null)
                return string.Empty;
            else
                return this.SerializeXmlConfig<ImportTaskConfigurationDTO>(configurationDto);
        }

        internal ImportTaskConfigurationDTO DeserializeImportationXmlConfig(string configuration)
        {
            if (this.parentProceess == null)
                return null;
            else
                return this.DeserializeXmlConfig<ImportTaskConfigurationDTO>(configuration);
        }
        #endregion

        /// <summary>
        /// Serializes the config to xml.
        /// </summary>
        /// <typeparam name="T">Dto type</typeparam>
        /// <param name="configurationDto">The configuration dto.</param>
        /// <returns>Xml Config</returns>
        private string SerializeXmlConfig<T>(T configurationDto)
        {
            // WriteObject leaves the stream positioned at its end, so it is rewound before the XML
            // is read back as text.
            using (var stream = new MemoryStream())
            {
                var serializer = new DataContractSerializer(typeof(T));
                serializer.WriteObject(stream, configurationDto);
                stream.Seek(0, SeekOrigin.Begin);
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Deserializes the XML to a config dto.
        /// </summary>
        /// <typeparam name="T">Dto type</typeparam>
        /// <param name="configuration">The configuration.</param>
        /// <returns>Dto Config type</returns>
        private T DeserializeXmlConfig<T>(string configuration)
        {
            T retVal = default(T);

            // Null, empty or whitespace input yields default(T), which is null for reference
            // types.
            if (!string.IsNullOrWhiteSpace(configuration))
            {
                using (var stream = new MemoryStream())
                {
                    // The text is encoded as UTF-8 and the stream is rewound to 0 so that
                    // ReadObject parses from the start.
                    byte[] temp = System.Text.Encoding.UTF8.GetBytes(configuration);
                    stream.Write(temp, 0, temp.Length);
                    stream.Position = 0;
                    var serializer = new DataContractSerializer(typeof(T));
                    retVal = (T)serializer.ReadObject(stream);
                }
            }
            return retVal;
        }
        #endregion
    }
}
