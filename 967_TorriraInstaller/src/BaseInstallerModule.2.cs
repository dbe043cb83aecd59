/*
 * Provides the shared end stages of a module's install and uninstall: zipping an installed folder
 * before uninstall, extracting the module zip with retries, finalizing install or uninstall,
 * stopping and starting IIS application pools through ADSI, editing XML config files, and keeping
 * the module's root directory and version in the registry. Every step reports through the
 * DoVerboseStep overloads. These set the module's LastProcessState, raise but never lower
 * LastHealthState, log to NLog and the console, raise the new-log-step event, and may insert a row
 * into an Install_Log table. A step logged with an Error process state sets completedWithErrors,
 * which the finalizers then read or overwrite. DoInstallationDone decides from the
 * LastProcessState left by earlier steps whether to write registry data, and it always signals
 * installationDoneEvent. The application pool methods serialize their ADSI work on
 * directoryEntryObjLock.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Web.Administration;
using Microsoft.Win32;
using NLog;
using Torrira.Installer.EnvironmentConfig;
using Torrira.Installer.SharpZipWrapper;
using VxNetString;

namespace Torrira.Installer
{
    public partial class BaseInstallerModule : IInstallerModule
    {
        /// <summary>
        /// Zips every file under path, except log-like files and folders, into a timestamped
        /// archive before the module is removed. The archive goes to BackupFolder when set,
        /// otherwise to ZipExtractDestination. Creating that folder happens before the try, so a
        /// failure there reaches the caller. Failures inside the try delete any partial zip and are
        /// logged with an Error state, which sets completedWithErrors, instead of throwing.
        /// </summary>
        public void CreateBackupPreUninstallModule(string path)
        {
            DoVerboseStep(this, "Backup of module " + ModuleName + " in path " + path + " before uninstall started!", InstallationProcessState.Processing, InstallationHealthState.Good, true);
            // With module "Web", the final name is BKP_<installer version>_Web_<stamp>.zip, where
            // the stamp ends in a time such as 14h05m09s. The escaped h, m and s letters keep
            // colons out of the file name.
            string folderBackupPrefix = string.Format("BKP_{0}_", TorriraInstaller.Default.InstallerVersion);
            string folderBackupSufix = "_" + DateTime.Now.ToString("yyyy-MM-ddTHH\\hmm\\mss\\s");
            // fileExtractPath keeps ZipExtractDestination even when BackupFolder overrides the
            // destination folder, and it is what AddFilesToZip receives as its second argument.
            string folderBackup = ZipExtractDestination;
            string fileExtractPath = ZipExtractDestination;
            if (!string.IsNullOrEmpty(BackupFolder))
            {
                folderBackup = BackupFolder;
            }
            if (!Directory.Exists(folderBackup))
            {
                Directory.CreateDirectory(folderBackup);
            }
            string destZipPath = folderBackup + "\\" + folderBackupPrefix + ModuleName + folderBackupSufix + ".zip";
            try
            {
                // Extensions are matched with EndsWith, ignoring case, so "app.LOG" is skipped but
                // "app.log.bak" is kept.
                string[] exclusionFiles = new string[] { ".log", ".que", ".err", ".trace" };
                // Folder patterns carry backslashes on both sides and are searched anywhere in the
                // full path, ignoring case. "C:\App\Logs\a.txt" is skipped, while
                // "C:\App\catalog\a.txt" is kept because "\log\" needs a backslash before "log".
                string[] exclusionFolders = new string[] {
                "\\log\\"
                , "\\logs\\"
                , "\\DTS\\ExportedFiles\\"
                , "\\DTS\\ImportedFiles\\"
                };
                List<string> lstFiles = new List<string>();
                foreach (var _file in Directory.EnumerateFiles(path, "*.*", SearchOption.AllDirectories))
                {
                    if (!exclusionFiles.Any(_exclusionfile => _file.EndsWith(_exclusionfile, StringComparison.InvariantCultureIgnoreCase)) &&
                        !exclusionFolders.Any(_exclusionFolder => _file.IndexOf(_exclusionFolder, StringComparison.InvariantCultureIgnoreCase) >= 0)
                        )
                    {
                        lstFiles.Add(_file);
                    }
                }
                ZipHelper zipHelper = new ZipHelper();
                zipHelper.AddFilesToZip(destZipPath, fileExtractPath, lstFiles, null, true, null);
                DoVerboseStep(this, "Backup of module " + ModuleName + " before uninstall completed!", InstallationProcessState.Processing, InstallationHealthState.Good, true);
            }
            catch (Exception ex)
            {
                // Removes a partly written archive so that a failed backup leaves no zip that
                // looks complete.
                if (File.Exists(destZipPath))
                {
                    File.Delete(destZipPath);
                }
                DoVerboseStep(this, "Error during Backup of module " + ModuleName + " before uninstall.", ex, InstallationProcessState.Error, InstallationHealthState.Error, true);
            }
        }
        /// <summary>
        /// Finishes a module install. It relies on LastProcessState left by earlier DoVerboseStep
        /// calls: any Error state skips the registry writes and the completion message. The finally
        /// block always sets completedWithErrors from the final state and signals
        /// installationDoneEvent, so code waiting on that event is released even when this method
        /// fails.
        /// </summary>
        public virtual void DoInstallationDone()
        {

            try
            {

                if (LastProcessState != InstallationProcessState.Error)
                {
                    DoVerboseStep(this, "Finalizing installation...", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                    // UpdateRootDirInRegistry logs its own failures with an Error state, which
                    // switches LastProcessState to Error and so skips the version block below.
                    UpdateRootDirInRegistry();
                }


                // A null NewVersionToInstall skips the version block entirely. A blank one is
                // treated as a repair: the stored version is left as it is and only reported.
                if (LastProcessState != InstallationProcessState.Error && NewVersionToInstall != null)
                {
                    if (NewVersionToInstall.Trim() != "")
                    {
                        UpdateModuleVersionInRegistry(NewVersionToInstall);
                    }

                    string version = NewVersionToInstall;

                    // For a repair with stored version "3.2", the completion text is "3.2
                    // (Repair)". When no version is stored, ReadModuleVersionInRegistry yields
                    // "-1", giving "-1 (Repair)".
                    if (version.Trim() == "")
                        version = ReadModuleVersionInRegistry() + " (Repair)";

                    DoVerboseStepInternal("[" + DateTime.Now.ToString() + "] Completed : " + version, InstallationProcessState.Done);
                }
            }
            catch (Exception ex)
            {
                DoVerboseStep(this, "Finalizing installation exception", ex, InstallationProcessState.Error, InstallationHealthState.Error, true);
            }
            finally
            {
                if (LastProcessState != InstallationProcessState.Error)
                {
                    // Only client installations report a final Done here. Other installations
                    // report that the first phase is over, because further modules still have to
                    // run.
                    if (IsClientInstallation)
                        DoVerboseStep(this, "Done", InstallationProcessState.Done, InstallationHealthState.Good, true);
                    else
                        DoVerboseStep(this, "First phase completed. Waiting for other modules...", InstallationProcessState.Done, InstallationHealthState.Good, true);

                    // This overwrites any true value that DoVerboseStep set earlier. An error step
                    // followed later by non-error steps therefore ends with completedWithErrors
                    // false.
                    completedWithErrors = false;
                    
                }
                else
                {
                    completedWithErrors = true;
                }
                if (LastProcessState != InstallationProcessState.Error)
                {
                    DoVerboseStep(this, "Installed.", InstallationProcessState.Done, InstallationHealthState.Good, true);
                }
                // Set unconditionally, including after an exception, so anything waiting for this
                // module never blocks forever.
                installationDoneEvent.Set();
            }
        }

        /// <summary>
        /// Stops the named IIS application pool and waits up to 60 seconds for it to report
        /// Stopped. Nothing is attempted when the W3SVC service is stopped or stopping; only the
        /// opening message is logged. Problems are logged rather than thrown. A pool that is
        /// missing or times out is logged with Warning or Good health, and an unknown state with
        /// Error health but a Processing state, so none of these set completedWithErrors.
        /// </summary>
        public void StopApplicationPool(string _applicationPoolName)
        {
            try
            {
                // The same lock guards StartApplicationPool, so stop and start requests for pools
                // never interleave their DirectoryEntry work.
                lock (directoryEntryObjLock)
                {
                    DoVerboseStep(this, "Stop Application Pool " + _applicationPoolName + "...", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                    ServiceController w3svcCtrl = new ServiceController("W3SVC");
                    if (!w3svcCtrl.Status.Equals(ServiceControllerStatus.Stopped))
                    {
                        if (!w3svcCtrl.Status.Equals(ServiceControllerStatus.StopPending))
                        {
                            DoVerboseStep(this, "GetApplicationPool ", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                            DirectoryEntry newApplicationPool = GetApplicationPool(_applicationPoolName);
                            if (newApplicationPool == null)
                            {
                                DoVerboseStep(this, "Application Pool not found!!!, it cannot be stopped:  " + _applicationPoolName + "...", InstallationProcessState.Processing, InstallationHealthState.Warning, true);
                            }
                            else
                            {

                                AppPoolState appPoolState = AppPoolState.Unknow;
                                // The raw state is checked with Enum.IsDefined before use, so any
                                // value outside AppPoolState is handled as Unknow instead of as a
                                // meaningless enum value.
                                object appPoolStateObj = newApplicationPool.InvokeGet("AppPoolState");
                                if (Enum.IsDefined(typeof(AppPoolState), appPoolStateObj))
                                {
                                    appPoolState = (AppPoolState)appPoolStateObj;
                                }
                                else
                                {
                                    appPoolState = AppPoolState.Unknow;
                                }
                                if (appPoolState == AppPoolState.Started)
                                {
                                    DoVerboseStep(this, "Invoke(\"Stop\") ", InstallationProcessState.Processing, InstallationHealthState.Good);
                                    newApplicationPool.Invoke("Stop");

                                    DoVerboseStep(this, "CommitChanges() ", InstallationProcessState.Processing, InstallationHealthState.Good);
                                    // CommitChanges is called after the Stop invoke, and the entry
                                    // is then disposed and fetched again so that the state read
                                    // next is current rather than cached.
                                    newApplicationPool.CommitChanges();

                                    DoVerboseStep(this, "Dispose() ", InstallationProcessState.Processing, InstallationHealthState.Good);
                                    newApplicationPool.Dispose();

                                    DoVerboseStep(this, "GetApplicationPool ", InstallationProcessState.Processing, InstallationHealthState.Good);
                                    newApplicationPool = GetApplicationPool(_applicationPoolName);
                                    DoVerboseStep(this, "InvokeGet(\"AppPoolState\") ", InstallationProcessState.Processing, InstallationHealthState.Good);
                                    appPoolStateObj = (AppPoolState)newApplicationPool.InvokeGet("AppPoolState");
                                    if (Enum.IsDefined(typeof(AppPoolState), appPoolStateObj))
                                    {
                                        appPoolState = (AppPoolState)appPoolStateObj;
                                    }
                                    else
                                    {
                                        appPoolState = AppPoolState.Unknow;
                                    }

                                    // The timeout example: the loop starts at t and dtTimeOut is
                                    // t+60 s. Each pass sleeps 1 s and reloads the entry, so about
                                    // 60 polls happen before timedOut turns true.
                                    int secondsTimeOut = 60; // Seconds timeout waiting for app pool to stop
                                    DateTime dtNow = DateTime.Now;
                                    DateTime dtTimeOut = dtNow.AddSeconds(secondsTimeOut);
                                    bool timedOut = false;
                                    DoVerboseStep(this, "Loop until Stopped or Timed out ", InstallationProcessState.Processing, InstallationHealthState.Good);
                                    // The state is read before timedOut is computed. A pool that
                                    // reaches Stopped on the last pass therefore exits with both
                                    // conditions true and logs the timed-out message followed by
                                    // "stopped".
                                    while (appPoolState != AppPoolState.Stopped && !timedOut)
                                    {
                                        Thread.Sleep(1000);
                                        // Each pass disposes the previous DirectoryEntry and
                                        // fetches a new one, because a reused entry could keep
                                        // returning its cached AppPoolState.
                                        newApplicationPool.Dispose();
                                        newApplicationPool = GetApplicationPool(_applicationPoolName);

                                        appPoolStateObj = (AppPoolState)newApplicationPool.InvokeGet("AppPoolState");
                                        if (Enum.IsDefined(typeof(AppPoolState), appPoolStateObj))
                                        {
                                            appPoolState = (AppPoolState)appPoolStateObj;
                                        }
                                        else
                                        {
                                            appPoolState = AppPoolState.Unknow;
                                        }

                                        timedOut = DateTime.Now > dtTimeOut;
                                    }
                                    DoVerboseStep(this, "Dispose() ", InstallationProcessState.Processing, InstallationHealthState.Good);
                                    newApplicationPool.Dispose();

                                    // A timeout is logged with Good health and a Processing state,
                                    // so it neither raises LastHealthState nor marks the install
                                    // as failed.
                                    if (timedOut)
                                    {
                                        DoVerboseStep(this, "Application Pool " + _applicationPoolName + " timed out trying to stop after " + secondsTimeOut.ToString() + " Seconds,  AppPool Status= " + appPoolState.ToString() + " . Please verify IIS App Pool...", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                                    }

                                    DoVerboseStep(this, "Application Pool " + _applicationPoolName + " Status: " + appPoolState.ToString(), InstallationProcessState.Processing, InstallationHealthState.Good, true);
                                    switch (appPoolState)
                                    {
                                        case AppPoolState.Started:
                                            DoVerboseStep(this, "Application Pool " + _applicationPoolName + " still running...", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                                            break;
                                        case AppPoolState.Stopped:
                                            DoVerboseStep(this, "Application Pool " + _applicationPoolName + " stopped...", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                                            break;
                                        case AppPoolState.Stoping:
                                            DoVerboseStep(this, "Application Pool " + _applicationPoolName + " stopping...", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                                            break;
                                        default:
                                            DoVerboseStep(this, "Application Pool " + _applicationPoolName + " unknown status...", InstallationProcessState.Processing, InstallationHealthState.Error, true);
                                            break;
                                    }
                                }
                                else
                                {
                                    // Any state other than Started or Stopped, such as Stoping,
                                    // lands here and is reported as unknown with Error health.
                                    if (appPoolState == AppPoolState.Stopped)
                                    {
                                        DoVerboseStep(this, "Application Pool " + _applicationPoolName + " already stopped...", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                                    }
                                    else
                                    {
                                        DoVerboseStep(this, "Application Pool " + _applicationPoolName + " unknown status...", InstallationProcessState.Processing, InstallationHealthState.Error, true);
                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DoVerboseStep(this, "Exception Error in StopApplicationPool(" + _applicationPoolName + ")!!!:  " + ex.Message, ex, InstallationProcessState.Error, InstallationHealthState.Error, true);
            }
        }

        /// <summary>
        /// Starts the named application pool with a single Start invoke, without reading its
        /// current state or waiting for it to come up. As with stopping, nothing happens while
        /// W3SVC is stopped or stopping. A pool that is not found is logged with an Error process
        /// state, which sets completedWithErrors; stopping a missing pool only warns.
        /// </summary>
        public void StartApplicationPool(string _applicationPoolName)
        {
            try
            {
                lock (directoryEntryObjLock)
                {
                    DoVerboseStep(this, "Start Application Pool " + _applicationPoolName + "...", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                    ServiceController w3svcCtrl = new ServiceController("W3SVC");
                    if (!w3svcCtrl.Status.Equals(ServiceControllerStatus.Stopped))
                    {
                        if (!w3svcCtrl.Status.Equals(ServiceControllerStatus.StopPending))
                        {
                            DirectoryEntry newApplicationPool = GetApplicationPool(_applicationPoolName);
                            if (newApplicationPool == null)
                            {
                                DoVerboseStep(this, "Application Pool not found!!!, it cannot be started:  " + _applicationPoolName + "...", InstallationProcessState.Error, InstallationHealthState.Error, true);
                            }
                            else
                            {
                                newApplicationPool.Invoke("Start");
                                newApplicationPool.CommitChanges();
                                DoVerboseStep(this, "Application Pool " + _applicationPoolName + " started...", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DoVerboseStep(this, "Exception Error in StartApplicationPool(" + _applicationPoolName + ")!!!:  " + ex.Message, ex, InstallationProcessState.Error, InstallationHealthState.Error, true);
            }
        }

        public DirectoryEntry GetApplicationPool(string _applicationPoolName)
        {
            try
            {
                string appPoolsPath = "IIS://localhost/W3SVC/AppPools";
                string siteName = appPoolsPath + "/" + _applicationPoolName;
                if (DirectoryEntry.Exists(appPoolsPath) && DirectoryEntry.Exists(siteName))
                {
                    DirectoryEntry newApplicationPool = new DirectoryEntry(siteName);
                    return newApplicationPool;
                }
                return null;
            }
            catch (Exception ex)
            {
                DoVerboseStep(this, "Exception Error in GetApplicationPool(" + _applicationPoolName + ")!!!:  " + ex.Message, ex, InstallationProcessState.Error, InstallationHealthState.Error, true);
                return null;
            }
        }

        /// <summary>
        /// Finishes an uninstall. It cleans the registry, removes shortcut folders from the deepest
        /// one up to the top-level folder, and reports success or failure based on
        /// completedWithErrors. CleanRegistry rethrows its errors, so a registry failure skips the
        /// shortcut removal and the final message and is logged in the catch. The finally block
        /// resets completedWithErrors so the next run starts clean.
        /// </summary>
        public virtual void DoUninstallationDone()
        {
            try
            {
                CleanRegistry();
                // The base folder is whatever BaseTools returns for SpecialFolder.Programs. The
                // three nested shortcut folders are removed before their parent folders.
                string folderProgramFiles = BaseTools.GetFolderPath(Environment.SpecialFolder.Programs);
                string folderName = folderProgramFiles + @"\Torrira\Command Center\System";
                DeleteShortcutFolder(folderName);
                folderName = folderProgramFiles + @"\Torrira\Command Center\Pronto Server";
                DeleteShortcutFolder(folderName);
                folderName = folderProgramFiles + @"\Torrira\Command Center";
                DeleteShortcutFolder(folderName);
                folderName = folderProgramFiles + @"\Torrira";
                DeleteShortcutFolder(folderName);

                // completedWithErrors is true when any earlier step of this module was logged with
                // an Error process state.
                if (completedWithErrors)
                {
                    DoVerboseStep(this, "Module uninstalled with errors. Check the logfile for details.", InstallationProcessState.Error, InstallationHealthState.Error, true);
                }
                else
                {
                    DoVerboseStep(this, "Module uninstalled.", InstallationProcessState.Done, InstallationHealthState.Good, true);
                }

            }
            catch (Exception ex)
            {
                DoVerboseStep(this, "Finalizing uninstallation exception : ", ex, InstallationProcessState.Error, InstallationHealthState.Error, true);
            }
            finally
            {
                completedWithErrors = false;
            }
        }


        /// <summary>
        /// Virtual so derived modules can supply their own start behaviour. The base version does
        /// nothing visible.
        /// </summary>
        public virtual void StartModule()
        {
            DoStartModuleDone();

        }

        private void DoStartModuleDone()
        {
        }

        internal void DoVerboseStepInternal(string _text, InstallationProcessState _processState)
        {
        }

        /// <summary>
        /// Records a step for a module that has an exception. It sets the module's LastProcessState
        /// to the given state and raises LastHealthState only when the new health is higher in enum
        /// order. The log line then carries that highest health rather than the value passed in. An
        /// inner exception, one level deep only, is logged as a second step with its own message.
        /// </summary>
        public void DoVerboseStep(BaseInstallerModule _module, string _message, Exception _exception, InstallationProcessState _processState, InstallationHealthState _healthState, bool _isPublicMessage = false)
        {
            _module.LastProcessState = _processState;
            if (_module.LastHealthState < _healthState)
            {
                _module.LastHealthState = _healthState;
            }
            DoVerboseStep(_module.ModuleName, _message, _exception, _processState, _module.LastHealthState, _isPublicMessage);
            if (_exception != null && _exception.InnerException != null)
            {
                DoVerboseStep(_module.ModuleName, _exception.InnerException.Message, _exception.InnerException, _processState, _module.LastHealthState, _isPublicMessage);
            }
        }

        /// <summary>
        /// Same bookkeeping as the exception overload, without an exception. For example, if
        /// LastHealthState is Warning and this call passes Good, the state stays Warning and the
        /// log row is written with Warning.
        /// </summary>
        public void DoVerboseStep(BaseInstallerModule _module, string _message,  InstallationProcessState _processState, InstallationHealthState _healthState, bool _isPublicMessage = false)
        {
            _module.LastProcessState = _processState;
            if (_module.LastHealthState < _healthState)
            {
                _module.LastHealthState = _healthState;
            }
            DoVerboseStep(_module.ModuleName, _message, null, _processState, _module.LastHealthState, _isPublicMessage);
        }

        /// <summary>
        /// Writes one step to the "TorriraInstaller" NLog logger and the console, then raises
        /// OnModuleNewLogStep, then optionally inserts it into SQL. An Error process state logs at
        /// error level and sets completedWithErrors on this instance, even when the step belongs to
        /// another module. WriteLogToSQL rethrows its failures, so this method can throw, including
        /// when it is called from a caller's catch block.
        /// </summary>
        public void DoVerboseStep(string _moduleName, string _message, Exception _exception, InstallationProcessState _processState, InstallationHealthState _healthState, bool _isPublicMessage = false)
        {
            if (_processState == InstallationProcessState.Error)
            {
                if (_exception == null)
                {
                    Logger logger = LogManager.GetLogger("TorriraInstaller");
                    logger.Error("InstallId: " + BaseTools.CurrentInstallId.ToString() + " Module: " + _moduleName + "  Install Error. " + _message);
                }
                else
                {
                    Logger logger = LogManager.GetLogger("TorriraInstaller");
                    logger.Error(_exception, "InstallId: " + BaseTools.CurrentInstallId.ToString() + " Module: " + _moduleName + "  Install Error. " + _message);
                }
                Console.WriteLine("InstallId: " + BaseTools.CurrentInstallId.ToString() + " Module: " + _moduleName + "  Install Error. " + _message);
                completedWithErrors = true;
            }
            else
            {
                if (_exception == null)
                {
                    Logger logger = LogManager.GetLogger("TorriraInstaller");
                    logger.Info("InstallId: " + BaseTools.CurrentInstallId.ToString() + " Module: " + _moduleName + ": " + _message + " ... " + _processState.ToString());
                }
                else
                {
                    Logger logger = LogManager.GetLogger("TorriraInstaller");
                    logger.Info(_exception, "InstallId: " + BaseTools.CurrentInstallId.ToString() + " Module: " + _moduleName + ": " + _message + " ... " + _processState.ToString());
                }
                Console.WriteLine("InstallId: " + BaseTools.CurrentInstallId.ToString() + " Module: " + _moduleName + ": " + _message + " ... " + _processState.ToString());
            }
            // The event carries only the message and process state; health and exception details
            // go only to the logs and SQL.
            OnModuleNewLogStep(new LogStepEventArgs(_message, _processState));

            // Null or empty exception parts become empty strings, so the SQL parameters always
            // receive a string.
            string exMessage = "";
            string exStackTrace = "";
            if (_exception != null)
            {
                if (!string.IsNullOrEmpty(_exception.Message))
                {
                    exMessage = _exception.Message;
                }
                if (!string.IsNullOrEmpty(_exception.StackTrace))
                {
                    exStackTrace = _exception.StackTrace;
                }
            }
            // Rows are stored only for install id -1 or a positive id. Zero and other negative ids
            // skip the database and are logged only to NLog and the console.
            if (BaseTools.CurrentInstallId == -1 || BaseTools.CurrentInstallId > 0)
            {
                WriteLogToSQL(_moduleName, _message, exMessage, exStackTrace, _processState, _healthState, _isPublicMessage);
            }
        }

        public void DoVerboseStep(string _moduleName, string _message, InstallationProcessState _processState, InstallationHealthState _healthState, bool _isPublicMessage = false)
        {
            DoVerboseStep(_moduleName, _message, null, _processState, _healthState, _isPublicMessage);
        }

        /// <summary>
        /// Inserts one row into the Install_Log table of the environment database through the
        /// connection string in BaseTools. Each call first increments the shared
        /// CurrentVerboseSequence, so rows can be ordered within an install. A failed insert still
        /// consumes a number, leaving a gap. Any failure is logged to NLog and rethrown as a new
        /// Exception that keeps only the original message.
        /// </summary>
        public void WriteLogToSQL(string _moduleName, string _message, string _exMessage, string _exStackTrace, InstallationProcessState _processState, InstallationHealthState _healthState, bool _isPublicMessage = false)
        {
            try
            {
                BaseTools.CurrentVerboseSequence++;
                using (SqlConnection cnn = new SqlConnection(BaseTools.ConnectionString))
                {
                    // The USE prefix switches the connection to the environment database
                    // regardless of the catalog in the connection string. ModifiedDate comes from
                    // the server's UTC clock, not the installer machine's.
                    string _sqlCommand = "USE TorriraEnvironment; " +
                                         "   INSERT INTO Install_Log ([InstallId], [ServerGuid], [ServerAddress], [ModuleName], [VerboseSequence], [Message], [ExceptionMessage], [StackTrace], [ProcessState], [HealthState], [IsPublic], [ModifiedDate]) " +
                                         "   SELECT [InstallId] = @InstallId, [ServerGuid] = @ServerGuid, [ServerAddress] = @ServerAddress, [ModuleName] = @ModuleName, [VerboseSequence] = @VerboseSequence, " +
                                         "          [Message] = @Message, [ExceptionMessage] = @ExceptionMessage, [StackTrace] = @StackTrace, [ProcessState] = @ProcessState, " +
                                         "          [HealthState] = @HealthState, [IsPublic] = @IsPublic, [ModifiedDate] = GETUTCDATE() ";
                    using (SqlCommand cmd = new SqlCommand(_sqlCommand, cnn))
                    {
                        cmd.Parameters.AddWithValue("@InstallId", BaseTools.CurrentInstallId);
                        cmd.Parameters.AddWithValue("@ServerGuid", BaseTools.CurrentServerGuid);
                        cmd.Parameters.AddWithValue("@ServerAddress", BaseTools.CurrentServerAddress);
                        // When no module name is given, the server address is stored in the
                        // ModuleName column instead.
                        cmd.Parameters.AddWithValue("@ModuleName", _moduleName ?? BaseTools.CurrentServerAddress);
                        cmd.Parameters.AddWithValue("@VerboseSequence", BaseTools.CurrentVerboseSequence);
                        cmd.Parameters.AddWithValue("@Message", _message);
                        cmd.Parameters.AddWithValue("@ExceptionMessage", _exMessage);
                        cmd.Parameters.AddWithValue("@StackTrace", _exStackTrace);
                        cmd.Parameters.AddWithValue("@ProcessState", _processState.ToString());
                        cmd.Parameters.AddWithValue("@HealthState", _healthState.ToString());
                        cmd.Parameters.AddWithValue("@IsPublic", _isPublicMessage);
                        cnn.Open();
                        cmd.ExecuteNonQuery();
                        if (cnn.State == System.Data.ConnectionState.Open)
                        {
                            cnn.Close();
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                string exMessage = "Torrira.Installer.BaseInstallerModule.WriteLogToSQL: Error during WriteLogToSQL. " + _ex.Message;
                Logger logger = LogManager.GetLogger("TorriraInstaller");
                logger.Error(_ex, exMessage);
                throw new Exception(exMessage);
            }
        }

        /// <summary>
        /// The base module reports that no service is running; derived modules override this.
        /// </summary>
        public virtual bool IsServiceStarted()
        {
            return (false);
        }
        /// <summary>
        /// Extracts the module's own zip, ZipFileName, using the retrying fast path.
        /// </summary>
        public virtual bool ExtractFilesFromZip()
        {
            return this.FastExtractFromZip(ZipFileName);
        }

        /// <summary>
        /// Extracts TorriraFilesDirectory + _zipFile into ZipExtractDestination, with up to four
        /// attempts 4 s apart, and returns true on success. The path is a plain concatenation, so
        /// TorriraFilesDirectory must already end with a separator. All failure messages use a
        /// Processing state and Good health, so a failed extraction does not set
        /// completedWithErrors; callers learn of it only from the false return value.
        /// </summary>
        public virtual bool FastExtractFromZip(string _zipFile)
        {
            DoVerboseStep(this, "Unzip file " + _zipFile + " to folder " + ZipExtractDestination, InstallationProcessState.Processing, InstallationHealthState.Good, true);
            ZipHelper myZipHelper = new ZipHelper();
            bool reIntento = false;
            bool extractionError = false;
            int cantDeIntentos = 0;
            List<Exception> lstErrors = new List<Exception>();
            // The loop runs until the helper succeeds or the attempt counter reaches 4. Four
            // failures mean 4 attempts, 4 sleeps and about 16 s of waiting before giving up.
            while (!reIntento)
            {
                extractionError = false;
                reIntento = myZipHelper.FastExtractFromZip(TorriraFilesDirectory + _zipFile, ZipExtractDestination, lstErrors);
                if (!reIntento)
                {
                    // Only the first failure shows its most recent error right away. lstErrors is
                    // never cleared, so it collects errors from every attempt and all of them are
                    // logged once retries run out.
                    if(cantDeIntentos == 0 && lstErrors.Count>0)
                    {
                        DoVerboseStep(this, "Extract Zip File Error. Message : " + lstErrors.Last().Message, InstallationProcessState.Processing, InstallationHealthState.Good, true);
                    }
                    System.Threading.Thread.Sleep(4000);
                    cantDeIntentos++;
                    DoVerboseStep(this, "Extract Zip File : Try #" + cantDeIntentos, InstallationProcessState.Processing, InstallationHealthState.Good, true);
                    // This flag ends the loop both on success and after the fourth failed attempt.
                    // extractionError tells the two cases apart.
                    reIntento = cantDeIntentos >= 4 ? true : false;
                    if (reIntento)
                    {
                        DoVerboseStep(this, "Extract Zip File error.", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                        foreach (var item in lstErrors)
                        {
                            DoVerboseStep(this, item.Message, item, InstallationProcessState.Processing, InstallationHealthState.Good, true);
                        }
                        extractionError = true;
                    }
                }
            }

            DoVerboseStep(this, "DONE Unzip file " + _zipFile + " extractError=" + extractionError, InstallationProcessState.Processing, InstallationHealthState.Good, true);
            return !extractionError;
        }


        /// <summary>
        /// Unzips all files in the .xml module zip file.
        /// </summary>
        /// <returns>boolean</returns>
        public virtual bool ExtractFilesFromZip(string _zipFile)
        {
            DoVerboseStep(this, "Unzip file" + _zipFile + " to folder " + ZipExtractDestination, InstallationProcessState.Processing, InstallationHealthState.Good, true);
            ZipHelper myZipHelper = new ZipHelper();
            bool reIntento = false;
            bool extractionError = false;
            int cantDeIntentos = 0;
            List<string> lstErrors = new List<string>();
            while (!reIntento)
            {
                extractionError = false;
                lstErrors.Clear();
                reIntento = myZipHelper.ExtractFilesFromZip(TorriraFilesDirectory + _zipFile, ZipExtractDestination, "", lstErrors);
                if (!reIntento)
                {
                    System.Threading.Thread.Sleep(4000);
                    cantDeIntentos++;
                    DoVerboseStep(this, "Extract Zip File : Try #" + cantDeIntentos, InstallationProcessState.Processing, InstallationHealthState.Good, true);
                    reIntento = cantDeIntentos >= 4 ? true : false;
                    if (reIntento)
                    {
                        DoVerboseStep(this, "Extract Zip File error.", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                        for (int i = 0; i < lstErrors.Count; i++)
                        {
                            string error = lstErrors[i];
                            if (error.Length > 0)
                            {
                                // Splitting on both '\r' and '\n' leaves empty entries between CR
                                // and LF. The TrimEnd length check below drops those blank pieces,
                                // so each non-empty line is logged as its own step.
                                string[] lines1 = error.Split("\r\n".ToCharArray());
                                for (int j = 0; j < lines1.Length; j++)
                                {
                                    if (lines1[j].TrimEnd().Length > 0)
                                    {
                                        DoVerboseStep(this, lines1[j], InstallationProcessState.Processing, InstallationHealthState.Good, true);
                                    }
                                }
                            }
                        }

                        extractionError = true;
                    }
                }
            }

            DoVerboseStep(this, "DONE Unzip file " + _zipFile + " extractError=" + extractionError, InstallationProcessState.Processing, InstallationHealthState.Good, true);
            return !extractionError;
        }


        /// <summary>
        /// updates the websites web.config file to turn debug=false,
        /// now that the installation is finished.
        /// </summary>
        public virtual void UpdateTorriraWebConfig()
        {

            string torriraWebConfigPath = applicationDirectory + @"\Web.config";
            XmlDocument _XmlDocument = new XmlDocument();
            // With a null resolver, external resources the document refers to, such as a DTD, are
            // not fetched while loading.
            _XmlDocument.XmlResolver = null;
            _XmlDocument.Load(torriraWebConfigPath);

            XmlNamespaceManager _XmlNamespaceManager = new XmlNamespaceManager(_XmlDocument.NameTable);
            _XmlNamespaceManager.AddNamespace("x", "http://schemas.microsoft.com/.NetConfiguration/v2.0");

            XmlNode rootNode = _XmlDocument.SelectSingleNode("x:configuration/x:system.web/x:compilation", _XmlNamespaceManager);

            if (rootNode != null)
            {
                foreach (XmlAttribute att in rootNode.Attributes)
                {
                    if (att.Name == "debug")
                    {
                        att.InnerText = "false";
                    }
                }
            }

            _XmlDocument.Save(torriraWebConfigPath);
        }

        /// <summary>
        /// removes comments from the connectionStrings section of the xml config file
        /// provided as input to this method.
        /// </summary>
        /// <returns>boolean</returns>
        public virtual bool RemoveCommentsFromConnectionStringsSection(string _configFileName)
        {
            string strUpdateConfigError = string.Empty;
            try
            {
                if (File.Exists(_configFileName))
                {
                    XmlDocument _XmlDocument = new XmlDocument();
                    _XmlDocument.XmlResolver = null;
                    _XmlDocument.Load(_configFileName);

                    // The XPath uses no namespace prefix, so it only matches files whose
                    // configuration element has no default xmlns.
                    strUpdateConfigError = "/configuration/connectionStrings/comment()";
                    XmlNodeList list = _XmlDocument.SelectNodes(strUpdateConfigError);
                    if ((list != null) && (list.Count > 0))
                    {
                        RemoveNodes(list);
                        _XmlDocument.Save(_configFileName);
                    }
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception _exception)
            {
                DoVerboseStep(this, "Module Installation Fatal Exception Error ", _exception, InstallationProcessState.Error, InstallationHealthState.Error, true);
                return false;
            }

        }

        /// <summary>
        /// Detaches each listed node from its own parent, so the nodes may come from different
        /// places in one document.
        /// </summary>
        public virtual void RemoveNodes(XmlNodeList _commentsNodelist)
        {
            foreach (XmlNode item in _commentsNodelist)
            {
                item.ParentNode.RemoveChild(item);
            }
        }

        /// <summary>
        /// Reads a registry value as a string. A null key, a missing value or any exception all
        /// give "". Non-string values are converted with Convert.ToString, so a DWORD of 5 becomes
        /// "5". When useDecrypt is true, the text is passed through VxMethod2. If that reports
        /// failure, the raw text is returned unchanged, because VxMethod2 copies its input to the
        /// output on failure.
        /// </summary>
        public string ReadRegistryKeyValue(RegistryKey baseKey, string propertyName, bool useDecrypt)
        {
            string readValue = "";
            string tempValue = "";

            try
            {
                if (baseKey != null)
                {
                    object propertyObj = baseKey.GetValue(propertyName, "");
                    if (propertyObj != null)
                    {
                        tempValue = Convert.ToString(propertyObj);
                        if (useDecrypt)
                        {
                            VxMethod2(tempValue, out readValue);
                        }
                        else
                        {
                            readValue = tempValue;
                        }
                    }
                }

            }
            catch (Exception)
            {
                readValue = "";
            }
            return readValue;
        }
        /// <summary>
        /// VxMethod1 to VxMethod6 share one pattern: call the matching Util method, return its
        /// result with true, or, when it returns null, hand back the input unchanged with false.
        /// Callers always get a usable string. Only VxMethod1 and VxMethod2 pass false as a second
        /// argument to Util.
        /// </summary>
        public static bool VxMethod1(string sIn, out string sOut)
        {
            string tem = Util.Method_1(sIn, false);
            if (tem == null)
            {
                sOut = sIn;
                return false;
            }
            sOut = tem;
            return true;
        }
        public static bool VxMethod2(string sIn, out string sOut)
        {
            string tem = Util.Method_2(sIn, false);
            if (tem == null)
            {
                sOut = sIn;
                return false;
            }
            sOut = tem;
            return true;
        }

        public static bool VxMethod3(string sIn, out string sOut)
        {
            string tem = Util.Method_3(sIn);
            if (tem == null)
            {
                sOut = sIn;
                return false;
            }
            sOut = tem;
            return true;
        }

        public static bool VxMethod4(string sIn, out string sOut)
        {
            string tem = Util.Method_4(sIn);
            if (tem == null)
            {
                sOut = sIn;
                return false;
            }
            sOut = tem;
            return true;
        }

        public static bool VxMethod5(string sIn, out string sOut)
        {
            string tem = Util.Method_5(sIn);
            if (tem == null)
            {
                sOut = sIn;
                return false;
            }
            sOut = tem;
            return true;
        }

        public static bool VxMethod6(string sIn, out string sOut)
        {
            string tem = Util.Method_6(sIn);
            if (tem == null)
            {
                sOut = sIn;
                return false;
            }
            sOut = tem;
            return true;
        }



        /// <summary>
        /// Stores ApplicationDirectory as RootDir under the module's installer subkey, creating the
        /// subkey under HKLM when GetRegistryKey finds none. A null or blank ModuleName skips the
        /// write. Errors are logged with an Error state rather than thrown, and DoInstallationDone
        /// relies on that state to skip the version update. The key is closed in the finally block
        /// in every case.
        /// </summary>
        private void UpdateRootDirInRegistry()
        {
            if (ModuleName == null)
            {
                return;
            }
            if (ModuleName.Trim() == "")
            {
                return;
            }
            string subKeyName = "Software\\Torrira\\Torrira.Installer\\" + ModuleName;

            RegistryKey regKey = null;
            try
            {
                // Open or create the sub key with write permissions.
                regKey = GetRegistryKey(subKeyName, true);
                if (regKey == null)
                {
                    regKey = Registry.LocalMachine.CreateSubKey(subKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                regKey.SetValue("RootDir", ApplicationDirectory);

            }
            catch (Exception _ex)
            {
                DoVerboseStep(this, "Error when updating root dir in registry.", _ex, InstallationProcessState.Error, InstallationHealthState.Error, true);
            }
            finally
            {
                if (regKey != null)
                {
                    regKey.Close();
                    regKey = null;
                }
            }
        }

        /// <summary>
        /// Removes this module's installer subkey, then tidies shared keys based on what remains.
        /// With one module left and the framework module's subkey present, the InstallationPath
        /// value is deleted from the vendor key. With no modules left, the whole vendor tree under
        /// HKLM is deleted. Under HKCU, the vendor key is deleted when it has no subkeys and
        /// exactly one value. Errors are logged with an Error state and rethrown to
        /// DoUninstallationDone.
        /// </summary>
        private void CleanRegistry()
        {
            string subKeyName = null;
            RegistryKey regKey = null;
            try
            {
                DoVerboseStep(this, "Cleaning registry...", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                if (ModuleName != null)
                {
                    if (ModuleName.Trim() != "")
                    {
                        subKeyName = "Software\\Torrira\\Torrira.Installer\\" + ModuleName;
                        regKey = GetRegistryKey(subKeyName, true);
                        if (regKey != null)
                        {
                            // The whole subtree is deleted through Registry.LocalMachine, and the
                            // handle from GetRegistryKey is only closed afterwards.
                            Registry.LocalMachine.DeleteSubKeyTree(subKeyName);
                            regKey.Close();
                        }
                    }
                }

                subKeyName = "Software\\Torrira\\Torrira.Installer";
                regKey = GetRegistryKey(subKeyName, true);
                if (regKey != null)
                {
                    // SubKeyCount is read after this module's subkey has been deleted. A count of
                    // 1 means one other module still has an entry.
                    if (regKey.SubKeyCount == 1)
                    {
                        //There is only one module left, we clean up this module too
                        regKey.Close();
                        subKeyName = "Software\\Torrira\\Torrira.Installer\\Torrira.Framework";
                        regKey = GetRegistryKey(subKeyName, true);
                        if (regKey != null)
                        {
                            regKey.Close();
                            subKeyName = @"Software\Torrira";
                            regKey = GetRegistryKey(subKeyName, true);
                            if (regKey != null)
                            {
                                // RegistryKey.DeleteValue throws when the value does not exist.
                                // That exception is caught below, logged and rethrown.
                                regKey.DeleteValue("InstallationPath");
                            }
                            regKey.Close();
                        }
                    }
                    else if (regKey.SubKeyCount == 0)
                    {
                        //Everything is clean. We remove empty node
                        regKey.Close();
                        subKeyName = "Software\\Torrira";
                        Registry.LocalMachine.DeleteSubKeyTree(subKeyName);
                    }
                    else
                    {
                        regKey.Close();
                    }
                }
                subKeyName = @"Software\Torrira";
                regKey = Registry.CurrentUser.OpenSubKey(subKeyName, true);
                if (regKey != null)
                {
                    if ((regKey.SubKeyCount == 0) && (regKey.ValueCount == 1))
                    {
                        //Everything is clean. We remove empty node
                        Registry.CurrentUser.DeleteSubKeyTree(subKeyName);
                    }
                    regKey.Close();
                }
            }
            catch (Exception _ex)
            {
                DoVerboseStep(this, "Error when cleaning registry.", _ex, InstallationProcessState.Error, InstallationHealthState.Error, true);
                throw;
            }
            finally
            {
                // Closes whichever key variable is still open when leaving, including after the
                // rethrow.
                if (regKey != null)
                {
                    regKey.Close();
                    regKey = null;
                }
            }
        }

        /// <summary>
        /// Updates the version number for this module in the Registry
        /// when installing or uninstalling.
        /// Notes - this can be read in from module XML
        /// and used anywhere after setting.
        /// </summary>
        public void UpdateModuleVersionInRegistry(string version)
        {
            try
            {
                if (ModuleName != null)
                {
                    string subKeyName = "Software\\Torrira\\Torrira.Installer\\" + ModuleName + "\\";
                    // Open or create the sub key with write permissions.

                    RegistryKey regKey = GetRegistryKey(subKeyName, true);
                    if (regKey == null)
                    {
                        regKey = Registry.LocalMachine.CreateSubKey(subKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree);
                    }

                    regKey.SetValue("CurrentVersion", version);
                }
            }
            catch (Exception _ex)
            {
                DoVerboseStep(this, "Error when updating module version in registry.", _ex, InstallationProcessState.Error, InstallationHealthState.Error, true);
            }
        }

        /// <summary>
        /// returns the version number for this module, as currently stored in the registry.
        /// </summary>
        /// <returns></returns>
        public string ReadModuleVersionInRegistry()
        {
            string versionValue = "-1";

            try
            {
                if (ModuleName != null)
                {
                    string subKeyName = "Software\\Torrira\\Torrira.Installer\\" + ModuleName + "\\";

                    RegistryKey regKey = GetRegistryKey(subKeyName, true);
                    if (regKey != null)
                    {
                        string tVersionValue = (string)regKey.GetValue("CurrentVersion", "");
                        if (!tVersionValue.Equals(String.Empty))
                            versionValue = tVersionValue;
                    }
                }
            }
            catch (Exception)
            {
                versionValue = "-1";
            }

            return (versionValue);
        }

        /// <summary>
        /// Convenience overload that fills in this module's ModuleName as the third argument of the
        /// four-parameter UnInstallNetService.
        /// </summary>
        public void UnInstallNetService(string _serviceName, string _exePath, string _versionNumber)
        {
            UnInstallNetService(_serviceName, _exePath, ModuleName, _versionNumber);
        }
    }
}
