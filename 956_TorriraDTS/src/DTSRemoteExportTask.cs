/*
 * Runs an export in up to three steps that share one output folder and one base file name: an
 * optional XML pivot file through the XML adaptor, an optional note file through the Note adaptor,
 * and then the main adaptor's own output. Each side export reports to its own observer. Its
 * outcome is copied onto the main task observer, and a failure or abort ends ExecuteTask before
 * any later step runs. While the pivot export runs, a one-second timer watches the main observer
 * and passes an abort on to the pivot observer. CreateTask must run before ExecuteTask, because it
 * decides whether a main adaptor exists at all.
 */
using System;
using System.IO;
using System.Timers;
using Torrira.DTS.Adaptor;
using Torrira.DTS.Configuration;

namespace Torrira.DTS
{
    /// <summary>
    /// This class implements the DTSTask interface.
    /// It provides a remote implementation of the DTS Export Task
    /// </summary>
    [Serializable]
    public class DTSRemoteExportTask : DTSRemoteTask
    {
        /// <summary>
        /// Main export adaptor built by CreateTask; it stays null when the adaptor name is empty or
        /// names the XML adaptor, and then only the side exports run.
        /// </summary>
        private IDTSExportTask task;
        /// <summary>
        /// Format names are compared against the adaptor's SupportedFormat after upper-casing it,
        /// so these constants are kept in upper case.
        /// </summary>
        private const string accessAdaptorSupportedFormat = "ACCESS";
        private const string commandCenterAdaptorSupportedFormat = "COMMANDCENTER";
        /// <summary>
        /// Adaptor names handed to DTSTaskFactory for the side exports; the XML one is also checked
        /// in CreateTask so the pivot adaptor is never used as the main task.
        /// </summary>
        private const string xmlAdaptorString = "Torrira.DTS.Adaptor.XML";
        private const string noteAdaptorString = "Torrira.DTS.Adaptor.Note";

        /// <summary>
        /// DTSTaskObserver Class to handle additional pivot file task logging for export task.
        /// </summary>
        private DTSTaskObserver xmlTaskObserver;

        /// <summary>
        /// DTSTaskObserver Class to handle additional note file task logging for export task.
        /// </summary>
        private DTSTaskObserver noteTaskObserver;

        #region Constructors
        public DTSRemoteExportTask(string _adaptorName, DTSTaskConfiguration _config, string _taskName, bool _isWebApi = false) : base(_adaptorName, _config, _taskName , _isWebApi)
        {
        }

        /// <summary>
        /// This constructor is used with task to share the same task id
        /// from Adaptor, TaskExecutionQueue
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="_adaptorName"></param>
        /// <param name="_config"></param>
        /// <param name="_taskName"></param>
        public DTSRemoteExportTask(Guid taskId, string _adaptorName, DTSTaskConfiguration _config, string _taskName, bool _isWebApi = false) : base(taskId, _adaptorName, _config, _taskName, _isWebApi)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Casts the shared config on every read, so any config that is not a
        /// DTSBaseExportTaskConfiguration throws InvalidCastException here.
        /// </summary>
        private DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            get
            {
                return (DTSBaseExportTaskConfiguration)this.config;
            }
        }

        #endregion

        #region Override methods
        protected override void CreateTask()
        {
            base.CreateTask();
            // An empty name or the XML adaptor name leaves no main task, because the XML pivot
            // output is produced separately in ExecuteTask.
            if (adaptorName.Length == 0 || adaptorName == xmlAdaptorString)
            {
                this.task = null;
                return;
            }
            this.task = DTSTaskFactory.CreateExportTask(adaptorName);
        }

        protected override void ExecuteTask()
        {
            Timer WatchToStopExportXmlFileTimer = null;
            string _exportXmlPivotFileName = string.Empty;

            // Default folder comes from the working directory and the project id; in web API mode
            // a non-blank FileServerPath replaces it.
            string outputFileFolder = SystemConfiguration.ExportedFilesDirectoryForObject(this.workingDirectory,((DTSTaskConfiguration) ExportTaskConfiguration).ProjectId);                
            // A ProjectName set on the task wins; otherwise a blank config ProjectName is filled
            // from the export configuration view.
            if (!string.IsNullOrWhiteSpace(this.ProjectName))
            {
                this.config.ProjectName = this.ProjectName;
            }
            else if (string.IsNullOrWhiteSpace(this.config.ProjectName))
            {
                this.config.ProjectName = ((DTSTaskConfiguration)ExportTaskConfiguration).ProjectName;
            }
            // The base name comes from the OutputFileName parameter, or from the current tick
            // count when that parameter is absent, and then goes through ReplaceFileNameVariables;
            // a trailing "*" asks CreateUniqueFileName for a non-clashing name.
            var _outputFileName = this.config.ReplaceFileNameVariables(this.config.GetStringParameter("OutputFileName", DateTime.Now.Ticks.ToString()));            
            if (IsWebApi)
            {
                if (!string.IsNullOrWhiteSpace(this.ExportTaskConfiguration.FileServerPath))
                {
                    outputFileFolder = this.ExportTaskConfiguration.FileServerPath;
                }
                // Stores the resolved name back so that code reading OutputFileName later gets the
                // substituted value.
                this.config.SetParameter("OutputFileName", _outputFileName);
            }
            if (ExportTaskConfiguration.IsExportXmlPivotFileRequired)
            {
                // Start the timer to watch the status of the taskObserver and abort the
                // XML Pivot file export task.
                WatchToStopExportXmlFileTimer = new Timer(1000);
                // System.Timers raises Elapsed on a pool thread every 1000 ms until the timer is
                // disabled and disposed at one of the exits below.
                WatchToStopExportXmlFileTimer.Elapsed += new ElapsedEventHandler(WatchToStopExport_TimerElapsed);
                WatchToStopExportXmlFileTimer.Enabled = true;

                // XML Pivot file should have the same name as primary export file.
                _exportXmlPivotFileName = CreateUniqueFileName(outputFileFolder, _outputFileName, ".xml");

                IDTSExportTask xmlTask = DTSTaskFactory.CreateExportTask(DTSRemoteExportTask.xmlAdaptorString);
                FileStream xmlFileStream = null;
                // A separate observer lets the pivot export be aborted by the timer handler and
                // checked on its own after Execute returns.
                this.xmlTaskObserver = new DTSTaskObserver(string.Format("##ExportToXML## {0}", _exportXmlPivotFileName), this.config.UserId, this.config.ProjectId);

                try
                {
                    if (!Directory.Exists(outputFileFolder))
                    {
                        Directory.CreateDirectory(outputFileFolder);
                    }
                    
                    // Create the XML stream
                    xmlFileStream = new FileStream(outputFileFolder + @"\" + _exportXmlPivotFileName, FileMode.Create);

                    // Start the XML Pivot file task
                    xmlTask.Execute("", xmlFileStream, (DTSBaseExportTaskConfiguration)this.config, this.xmlTaskObserver);
                }
                catch (Exception ex)
                {
                    // Any exception from folder creation, stream creation or the adaptor is
                    // recorded on the pivot observer instead of being thrown, so the copy-back
                    // below treats it as a failed step.
                    xmlTaskObserver.Success = false;
                    xmlTaskObserver.Error = new DTSTaskException(ex.Message, ex);
                }
                finally
                {
                    if (xmlFileStream != null)
                    {
                        xmlFileStream.Close();
                    }
                }

                // Task aborted abort the main export task too
                if (xmlTaskObserver.Aborted)
                {
                    taskObserver.Abort();
                }
                else
                {
                    if (xmlTaskObserver.Success)
                    {
                        // Set the main task Success flag
                        taskObserver.Success = true;
                    }
                    else
                    {
                        taskObserver.Success = false;
                        taskObserver.Error = xmlTaskObserver.Error;
                    }
                }
                // A failed or aborted pivot export stops the timer and returns, so neither the
                // note export nor the main export runs.
                if (this.xmlTaskObserver.Success == false || this.xmlTaskObserver.Aborted == true)
                {
                    if (WatchToStopExportXmlFileTimer != null)
                    {
                        WatchToStopExportXmlFileTimer.Enabled = false;
                        WatchToStopExportXmlFileTimer.Dispose();
                    }
                    WatchToStopExportXmlFileTimer = null;
                    return;
                }
            }

            // The parameter defaults to true, so the note export runs unless IsExportNoteRequired
            // is explicitly false.
            if (((DTSTaskConfiguration)ExportTaskConfiguration).GetBoolParameter("IsExportNoteRequired", true))
            {
                //Export interviewer and respondent notes
                var _exportNoteFileName = this.CreateUniqueFileName(outputFileFolder, _outputFileName, ".not");
                IDTSExportTask noteTask = DTSTaskFactory.CreateExportTask(noteAdaptorString);
                FileStream noteTaskFileStream = null;
                this.noteTaskObserver = new DTSTaskObserver($"##ExportToNote## {_exportNoteFileName}", this.config.UserId, this.config.ProjectId);

                try
                {
                    if (!Directory.Exists(outputFileFolder))
                    {
                        Directory.CreateDirectory(outputFileFolder);
                    }
                    
                    // Create the Note stream
                    noteTaskFileStream = new FileStream($"{outputFileFolder}\\{_exportNoteFileName}", FileMode.Create);

                    // Start the Note file task
                    noteTask.Execute("", noteTaskFileStream, (DTSBaseExportTaskConfiguration)this.config, this.noteTaskObserver);
                }
                catch (Exception ex)
                {
                    noteTaskObserver.Success = false;
                    noteTaskObserver.Error = new DTSTaskException(ex.Message, ex);
                }
                finally
                {
                    noteTaskFileStream?.Close();
                }

                // Task aborted abort the main export task too
                if (noteTaskObserver.Aborted)
                {
                    // Handled like the pivot step: the outcome is copied to the main observer, and
                    // a failure or abort returns early after stopping the timer if it was started.
                    taskObserver.Abort();
                }
                else
                {
                    if (noteTaskObserver.Success)
                    {
                        // Set the main task Success flag
                        taskObserver.Success = true;
                    }
                    else
                    {
                        taskObserver.Success = false;
                        taskObserver.Error = noteTaskObserver.Error;
                    }
                }
                if (this.noteTaskObserver.Success == false || this.noteTaskObserver.Aborted == true)
                {
                    if (WatchToStopExportXmlFileTimer != null)
                    {
                        WatchToStopExportXmlFileTimer.Enabled = false;
                        WatchToStopExportXmlFileTimer.Dispose();
                    }
                    WatchToStopExportXmlFileTimer = null;
                    return;
                }
            }

            FileStream outputFileStream = null;

            if (this.task != null)
            {
                string outputFileExtension = String.Empty;
                var dbName = _outputFileName;
                // Chooses the extension: COMMANDCENTER gives ".xml" and appends "_structure" to
                // the base name so it is distinct from the pivot XML file, ACCESS gives ".mdb",
                // and any other format uses "." plus the format text as returned; for example,
                // format "csv" with base "Survey" gives "Survey.csv".
                if (this.task.SupportedFormat.ToUpper().Equals(commandCenterAdaptorSupportedFormat))
                {
                    outputFileExtension = ".xml";
                    dbName += "_structure";
                }
                else if (this.task.SupportedFormat.ToUpper().Equals(accessAdaptorSupportedFormat))
                {
                    outputFileExtension = ".mdb";
                }
                else
                {
                    outputFileExtension = $".{this.task.SupportedFormat}";
                }
                var outputFileName = this.CreateUniqueFileName(outputFileFolder, dbName, outputFileExtension);
              
                this.taskObserver.CreatedOn = DateTime.Now;

                // The final file name is appended to the observer title so the task listing shows
                // which file was written.
                this.taskObserver.Title += $" {outputFileName}";
                try
                {
                    if (ExportTaskConfiguration.IsExportGenerateOutputFile)
                    {
                        // For ACCESS no stream is opened; the full path goes through the
                        // OutputDBFile parameter and the adaptor creates the database itself.
                        if (this.task.SupportedFormat.ToUpper() != accessAdaptorSupportedFormat)
                        {
                            if (!Directory.Exists(outputFileFolder))
                            {
                                Directory.CreateDirectory(outputFileFolder);
                            }
                            outputFileStream = new FileStream($"{outputFileFolder}\\{outputFileName}", FileMode.Create);
                        }
                        else
                        {
                            this.config.SetParameter("OutputDBFile", $"{outputFileFolder}\\{outputFileName}");
                        }
                        this.config.SetParameter("OutputFileDir", outputFileFolder);
                        // When a pivot file was written, the path given to the adaptor is that XML
                        // file's path rather than the main output's name.
                        var _outputFileNamePath = String.IsNullOrWhiteSpace(_exportXmlPivotFileName) ? outputFileName : _exportXmlPivotFileName;
                        this.task.Execute($"{outputFileFolder}\\{_outputFileNamePath}", outputFileStream, (DTSBaseExportTaskConfiguration)this.config, this.taskObserver);
                    }
                    else
                    {
                        // Without file generation, the adaptor gets only the bare file name and a
                        // null stream.
                        this.task.Execute(outputFileName, null, (DTSBaseExportTaskConfiguration)this.config, this.taskObserver);
                    }
                    this.taskObserver.TerminatedOn = DateTime.Now;
                }
                catch (Exception ex)
                {
                    // Main adaptor errors are recorded on the observer, and TerminatedOn stays
                    // unset on this path.
                    this.taskObserver.Success = false;
                    this.taskObserver.Error = new DTSTaskException(ex.Message, ex);
                }
                finally
                {
                    outputFileStream?.Close();                  
                    // Clearing the task means a second ExecuteTask call without CreateTask skips
                    // the main export.
                    this.task = null;
                }
            }

            // Normal exit: the timer is stopped here, as on each early return, so the handler no
            // longer fires once the export steps are over.
            if (WatchToStopExportXmlFileTimer != null)
            {
                WatchToStopExportXmlFileTimer.Enabled = false;
                WatchToStopExportXmlFileTimer.Dispose();
            }

            WatchToStopExportXmlFileTimer = null;
        }
        #endregion

        /// <summary>
        /// If the supplied filename is the special case name ending
        /// with "*" creates a unique file name otherwise the supplied file name will be returned.
        /// If the supplied filename is empty uses the ticks as the base
        /// for file name.
        /// </summary>
        /// <param name="_dirname">Directory name</param>
        /// <param name="_filename">File name (may end with a "*"</param>
        /// <param name="_ext">Extention name of the file</param>
        /// <returns></returns>
        private string CreateUniqueFileName(string _dirname, string _filename, string _ext)
        {
            // An empty base name returns only the current tick count, with no directory and no
            // extension.
            if (_filename.Length == 0)
            {
                return DateTime.Now.Ticks.ToString();
            }
            // For a name ending in "*", the star is removed and "_1", "_2" and so on are tried
            // until no such file exists in the folder; for example, with "Survey*" and ".xml", if
            // Survey.xml and Survey_1.xml exist, the result is "Survey_2.xml".
            if (_filename.EndsWith("*"))
            {
                int counter = 0;
                string fnBase = _dirname + "\\" + _filename.Replace("*", "");
                string fn = fnBase;
                while (File.Exists(fn + _ext))
                {
                    counter++;
                    fn = fnBase + "_" + counter.ToString();
                }
                if (counter == 0)
                {
                    // The returned value is only a file name; callers join it to the folder
                    // themselves.
                    return _filename.Replace("*", "") + _ext;
                }
                else
                {
                    return Path.GetFileName(fn) + _ext;
                }
            }
            else
            {
                return _filename + _ext;
            }
        }

        /// <summary>
        /// Event handler of the timer used to watch for the task status. Aborts the export xml file task
        /// as soon as this class's task observer get aborted.
        /// </summary>
        /// <param name="sender">timer object</param>
        /// <param name="e"></param>
        private void WatchToStopExport_TimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Only the pivot observer is aborted from here, and only while the main observer
            // reports Aborted, which happens after a Stop call or after an earlier step was
            // aborted.
            if (this.xmlTaskObserver != null && this.taskObserver != null && this.taskObserver.Aborted) //if we are task cancellation(aborting the workflow)
            {
                this.xmlTaskObserver.Abort(); // cancel the export xml data task
            }
        }
    }
}
