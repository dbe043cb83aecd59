/*
 * Provides the shared installer steps that module classes build on: changing IIS application pools
 * through the ADSI DirectoryEntry provider, installing, stopping, starting and removing Windows
 * services, registering COM DLLs with regsvr32, creating Start menu shortcuts, running MSI
 * packages, deleting module folders and stopping or starting IIS with iisreset. Most methods catch
 * their own exceptions and report progress and failures through DoVerboseStep instead of throwing.
 * Callers chain steps by testing LastProcessState against Error after each one. ProcessWithOutput
 * is the common runner that RunInstallUtil and StartStopIIS use to launch a tool and log its
 * console output. InstallNetService and UnInstallNetService are built from StopWindowsService,
 * StartWindowsService and RunInstallUtil, and removal always stops the service before calling
 * InstallUtil with /u.
 */
using System;
using System.Collections;
using System.ServiceProcess;
using System.Diagnostics;
using System.DirectoryServices;
using System.Diagnostics.Eventing.Reader;
using System.Threading;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel; // Need for component.win32exception message
using System.Collections.Generic;
using System.Security.Principal;
using WinForms = System.Windows.Forms;
using Microsoft.Win32;

namespace Torrira.Installer
{
    /// <summary>
    ///  This is the base installer module class
    //   all installer module classes must extend this base class
    // </summary>
    public partial class BaseInstallerModule : IInstallerModule
    {
        #region Registry Management

        //Function to Force Application Pool Pipeline Mode From Package
        public void ForceAppPoolFramework(string _poolName, string _virtualFolderName, string _webSiteRelativePath, string _framework
            ,bool _integratedMode, string _identityType = "", int _idleTimeout=0, bool _pingEnabled=false)
        {

            // All DirectoryEntry work for the pool runs under directoryEntryObjLock, so two
            // callers that share this lock never commit pool changes at the same time.
            lock (directoryEntryObjLock)
            {
                string entPath = null;
                try
                {
                    // The pool is changed only on Vista, Win2008 and Win7. Any other platform
                    // falls through and returns without logging anything.
                    WinPlatForm PlatForm = BaseTools.GetPlatForm();

                    if ((PlatForm == WinPlatForm.Vista || PlatForm == WinPlatForm.Win2008 || PlatForm == WinPlatForm.Win7))
                    {

                        // This is the ADSI path of the application pool container on the local
                        // IIS. Each pool is a child entry at this path plus "/" plus its name.
                        entPath = "IIS://localhost/W3SVC/AppPools";
                        if (!DirectoryEntry.Exists(entPath))
                        {
                            // A missing container is logged as an error. A missing named pool
                            // under an existing container is skipped silently and nothing is
                            // written.
                            DoVerboseStep(this, "No Application Pools", InstallationProcessState.Error,
                                InstallationHealthState.Error, true);
                            return;
                        }
                        if (DirectoryEntry.Exists(entPath + "/" + _poolName))
                        {
                            DirectoryEntry ent = GetDirectoryEntry(entPath + "/" + _poolName);

                            // The runtime version is written only when the entry already lists the
                            // managedRuntimeVersion property. The _framework string is stored
                            // exactly as passed.
                            if (ent.Properties.Contains("managedRuntimeVersion"))
                                ent.Properties["managedRuntimeVersion"].Value = _framework;

                            // ManagedPipelineMode 0 means integrated. When _integratedMode is
                            // false, nothing is written and the pool keeps its current mode.
                            // Vista never gets the integrated value.
                            if (_integratedMode && PlatForm != WinPlatForm.Vista)
                            {
                                // Integrated managedPipelineMode
                                ent.InvokeSet("ManagedPipelineMode", 0);
                            }

                            // The comparison is ordinal and case-sensitive, so only the exact text
                            // "LocalService" sets identity type 1. The default empty string leaves
                            // the pool's identity unchanged.
                            if (String.CompareOrdinal(_identityType, "LocalService") == 0)
                            {
                                //Local Service
                                ent.InvokeSet("AppPoolIdentityType", 1);

                            }

                            // Zero, the default, or any negative value leaves the pool's idle
                            // timeout unchanged. A positive value such as 20 is written as given.
                            if (_idleTimeout>0)
                                ent.InvokeSet("idleTimeout", _idleTimeout);

                            // This can only switch pinging on. Passing false writes nothing, so it
                            // never turns pinging off.
                            if (_pingEnabled) 
                                ent.InvokeSet("pingingEnabled", true);


                            // InvokeSet and Properties changes stay pending until CommitChanges
                            // writes them to IIS. Close is reached only when the commit does not
                            // throw.
                            ent.CommitChanges();
                            ent.Close();


                        }
                    }
                }
                catch (Exception e)
                {


                    // Failures are logged as Error and not rethrown, so the caller learns of them
                    // only through the logged state.
                    DoVerboseStep(this, "Force Application Pool " + _poolName + " Exception ", e, InstallationProcessState.Error,
                        InstallationHealthState.Error, true);
                }

            }
        }

        #endregion

        #region Service Management
        /// <summary>
        /// When the service already exists, it is only stopped: InstallUtil is not run and the
        /// service is not restarted. Otherwise InstallUtil registers the executable and the service
        /// list is checked again to confirm the install. With a null _serviceName both existence
        /// checks are skipped, so the install branch runs and then always reports "not found".
        /// </summary>
        public void InstallNetService(string _serviceName, string _exePath, bool _bStartAfterInstall, string _moduleName,string _versionFolder)
        {
            try
            {
                DoVerboseStep(this, "Installing Service '" + _serviceName + "'...", 
                    InstallationProcessState.Processing, InstallationHealthState.Good, true);
                if (_serviceName != null && CheckIfServiceExists(_serviceName))
                {
                    DoVerboseStep(this, "Service '" + _serviceName + "' exists.Stopping...", InstallationProcessState.Processing,
                                       InstallationHealthState.Good, true);
                    StopWindowsService(_serviceName);
                }
                else
                {
                    // InstallUtil runs only if no earlier step left LastProcessState at Error, so
                    // a failed earlier step blocks the install.
                    if (LastProcessState != InstallationProcessState.Error)
                    {
                        // Passing true makes RunInstallUtil install rather than uninstall. The log
                        // file is named after _moduleName.
                        RunInstallUtil(_exePath, true, _moduleName,_versionFolder);
                        // RunInstallUtil reports failures through DoVerboseStep instead of
                        // returning a value, so success is judged from LastProcessState here.
                        if (LastProcessState != InstallationProcessState.Error)
                        {
                            // An exit code of 0 from InstallUtil is not taken as proof. The
                            // service must actually appear in the service list before it counts as
                            // installed.
                            if (_serviceName != null && CheckIfServiceExists(_serviceName))
                            {
                                DoVerboseStep(this, "Service '" + _serviceName + "' installed.", InstallationProcessState.Processing,
                                    InstallationHealthState.Good, true);
                                if (_bStartAfterInstall)
                                {
                                    StartWindowsService(_serviceName);
                                }
                            }
                            else
                            {
                                // The service was not found after the install ran, so this case is
                                // logged as Error.
                                DoVerboseStep(this, "Service '" + _serviceName + "' failed to install (not found).", InstallationProcessState.Error,
                                    InstallationHealthState.Error, true);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DoVerboseStep(this, "Installing service '" + _serviceName + "' . Exception: ", e, InstallationProcessState.Error,
                     InstallationHealthState.Error, true);
            }
        }

        /// <summary>
        /// Runs InstallUtil.exe from the chosen .NET Framework folder against _exePath. For
        /// example, module "Agent" with C:\App\agent.exe gives the arguments
        /// /LogFile="Agent.InstallLog" "C:\App\agent.exe" for an install, and /u is put before the
        /// quoted path for an uninstall.
        /// </summary>
        protected void RunInstallUtil(String _exePath, bool _bInstall, string _moduleName, string _versionFolder)
        {
            String dFrameworkFolder = null;
            String args;
            try
            {
                // _versionFolder chooses which framework folder supplies InstallUtil.exe. A null
                // result means no such folder was found, and the run stops with an error.
                dFrameworkFolder = BaseTools.GetDotNetFrameWorkDir(_versionFolder);
                if (dFrameworkFolder == null)
                {
                    DoVerboseStep(this, "Could not locate .Net Framework.", InstallationProcessState.Error,
                        InstallationHealthState.Error, true);
                }
                else
                {
                    // The service executable must exist before InstallUtil starts. A missing file
                    // is logged as an error instead of being passed on to the tool.
                    if (File.Exists(_exePath))
                    {
                        args = String.Format("/LogFile=\"{0}.InstallLog\" ", _moduleName);
                        if (_bInstall)
                        {
                            args = args + "\"" + _exePath + "\"";
                        }
                        else
                        {
                            args = args + "/u \"" + _exePath + "\"";
                        }
                        // Any non-zero exit code counts as failure, including 99, which
                        // ProcessWithOutput returns when it catches an exception. The arguments
                        // are logged first so the failing command line appears just before the
                        // error.
                        if (ProcessWithOutput(dFrameworkFolder + @"\InstallUtil.exe", args) != 0)
                        {
                            DoVerboseStep(this, "Call InstallUtil " + args, InstallationProcessState.Processing,
                                InstallationHealthState.Good, true);
                            DoVerboseStep(this, "InstallUtil failed. ", InstallationProcessState.Error,
                                InstallationHealthState.Error, true);
                        }
                    }
                    else
                    {
                        DoVerboseStep(this, "Could not find service executable '" + _exePath + ".", InstallationProcessState.Error,
                            InstallationHealthState.Error, true);

                    }
                }
            }
            catch (Exception e)
            {
                DoVerboseStep(this, "Running InstallUtil exception: ", e, InstallationProcessState.Error,
                     InstallationHealthState.Error, true);
            }
        }

        /// <summary>
        /// The order matters: the service is stopped first, and InstallUtil /u runs only when
        /// LastProcessState is not Error afterwards. StopWindowsService logs a missing service as
        /// Error, so when that state is carried in LastProcessState, the uninstall step is skipped.
        /// </summary>
        public void UnInstallNetService(string _serviceName, String _exePath, string _moduleName, string _versionFolder)
        {
            try
            {
                StopWindowsService(_serviceName);
                if (LastProcessState != InstallationProcessState.Error)
                {
                    DoVerboseStep(this, "Uninstalling Service " + _serviceName + "...", InstallationProcessState.Processing,
                        InstallationHealthState.Good, true);
                    // Passing false makes RunInstallUtil add /u, so InstallUtil removes the
                    // service instead of installing it.
                    RunInstallUtil(_exePath, false, _moduleName,_versionFolder);
                    if (LastProcessState != InstallationProcessState.Error)
                    {
                        DoVerboseStep(this, "Service " + _serviceName + " removed.", InstallationProcessState.Processing,
                            InstallationHealthState.Good, true);
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged as Error and swallowed, so the caller continues unless it
                // checks LastProcessState.
                DoVerboseStep(this, "uninstalling service " + _serviceName + " . Exception: ", e, InstallationProcessState.Error, InstallationHealthState.Error, true);
            }
        }

        //Function to Stop service 
        public void StopWindowsService(string _serviceName)
        {
            // The stop runs in two phases. The first phase asks the Service Control Manager to
            // stop the service and waits. The second phase, below, kills same-named processes if
            // the service is still not Stopped. The early returns, for "already stopped" and
            // "cannot be stopped", leave the method before the second phase.
            try
            {
                // This function is used to stop a Windows service incase service is running


                if (_serviceName != null && CheckIfServiceExists(_serviceName))
                {
                    //Get the service
                    ServiceController ImpersonationService = new ServiceController(_serviceName);

                    //Check if Deactivation Service is running, if yes,Stop service
                    DoVerboseStep(this, "Stopping Service " + _serviceName + "...", InstallationProcessState.Processing, InstallationHealthState.Good, true);

                    // ServiceController caches Status, so Refresh is called before each read to
                    // get the current state from the Service Control Manager.
                    ImpersonationService.Refresh();
                    if (ImpersonationService.Status == ServiceControllerStatus.Stopped)
                    {
                        DoVerboseStep(this, "Service '" + _serviceName + "' already stopped", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                        return;
                    }
                    else
                    {
                        ImpersonationService.Refresh();
                        if (ImpersonationService.Status == ServiceControllerStatus.StopPending)
                        {
                            // A stop is already in progress, so no new Stop request is sent and
                            // the code only waits for it to finish.
                            DoVerboseStep(this, "Service '" + _serviceName + "' is stopping, waiting for its stopped ", InstallationProcessState.Processing, InstallationHealthState.Good, true);

                            // WaitForStatus waits up to 5 minutes and throws a TimeoutException if
                            // the service has not stopped by then. The general handler below logs
                            // that as a Warning, and the kill phase still runs.
                            ImpersonationService.WaitForStatus(ServiceControllerStatus.Stopped, System.TimeSpan.FromMinutes(5));

                        }
                        else
                        {
                            ImpersonationService.Refresh();
                            // check if Service can stop 
                            if (!ImpersonationService.CanStop)
                            {
                                // A service that does not accept stop requests is reported as
                                // Error. The kill phase is skipped because of the return.
                                DoVerboseStep(this, "Service '" + _serviceName + "' indicates that it can not be stopped.", InstallationProcessState.Error, InstallationHealthState.Error, true);
                                return;
                            }
                            else
                            {

                                ImpersonationService.Refresh();
                                // Only a Running service is sent Stop. States such as Paused or
                                // StartPending get no request here and go straight to the final
                                // check and then the kill phase.
                                if (ImpersonationService.Status == ServiceControllerStatus.Running)
                                {

                                    DoVerboseStep(this, "Sending Stop Message to  Service " + _serviceName + "... Current Status is:" + ImpersonationService.Status.ToString(), InstallationProcessState.Processing, InstallationHealthState.Good, true);

                                    try
                                    {
                                        // Errors from Stop are swallowed on purpose, and the wait
                                        // below still runs. If the service never stops, the wait
                                        // times out and the kill phase handles it.
                                        ImpersonationService.Stop();
                                    }
                                    catch (Exception)
                                    {
                                        // ignore if service cant be stoped, going forward, this purposly will not stop MSSQLSERVER
                                    }
                                    ImpersonationService.Refresh();
                                    DoVerboseStep(this, "Waiting for " + _serviceName + "... to Stop:  Current Status is:" + ImpersonationService.Status.ToString(), InstallationProcessState.Processing, InstallationHealthState.Good, true);
                                    ImpersonationService.WaitForStatus(ServiceControllerStatus.Stopped, System.TimeSpan.FromMinutes(5));
                                }
                            }
                        }
                        // This final check only logs success. A service that is still running is
                        // handled by the kill phase that follows.
                        ImpersonationService.Refresh();
                        if (ImpersonationService.Status == ServiceControllerStatus.Stopped)
                        {
                            DoVerboseStep(this, "Service '" + _serviceName + "' stopped.", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                        }

                    }
                }
                else
                {
                    // A null or unknown service name is logged as Error. LastProcessState-based
                    // callers such as UnInstallNetService rely on this.
                    DoVerboseStep(this, "Service not found [" + _serviceName + "] ...", InstallationProcessState.Error, InstallationHealthState.Error, true);
                }

            }

            catch (Win32Exception ex)
            {
                // Both Win32 cases are logged with Processing state and Warning health, not Error,
                // so the method goes on to the kill phase.
                if (ex.NativeErrorCode == 1072)
                {

                    // 1072 - The specified service has been marked for deletion
                    DoVerboseStep(this, string.Format("Win32 Exception {0} - The specified service has been marked for deletion when stopping service '{1}': {2}", ex.NativeErrorCode, _serviceName, ex.Message), ex, InstallationProcessState.Processing, InstallationHealthState.Warning, true);
                }
                else
                {
                    DoVerboseStep(this, string.Format("Win32 Exception {0} when stopping service '{1}': {2}", ex.NativeErrorCode, _serviceName, ex.Message), ex, InstallationProcessState.Processing, InstallationHealthState.Warning, true);
                }
            }

            catch (System.InvalidOperationException ex)
            {
                // An InvalidOperationException is also downgraded to a Warning so that the kill
                // phase still runs.
                DoVerboseStep(this, string.Format("Invalid Operation Exception when stopping service '{0}': {1} the service is currently Stopping", _serviceName, ex.Message), InstallationProcessState.Processing, InstallationHealthState.Warning, true);
            }

            catch (Exception ex)
            {
                DoVerboseStep(this, "Exception when stopping service '" + _serviceName + "': ", ex, InstallationProcessState.Processing
                     , InstallationHealthState.Warning, true);
            }

            try
            {
                // This phase runs after every outcome of the first phase except the two early
                // returns, including after any of the exceptions above.
                if (_serviceName != null && CheckIfServiceExists(_serviceName))
                {
                    //Get the service
                    ServiceController ImpersonationService = new ServiceController(_serviceName);

                    //Check if Deactivation Service is running, if not return true
                    DoVerboseStep(this, "Verify if service " + _serviceName + " is stopped...", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                    ImpersonationService.Refresh();
                    if (ImpersonationService.Status != ServiceControllerStatus.Stopped)
                    {
                        DoVerboseStep(this, "Service " + _serviceName + " is not stopped, killing service process...", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                        // Processes are matched by a name equal to the service name. For example,
                        // service "Agent" matches Agent.exe. If the executable has a different
                        // name, nothing is found and nothing is killed.
                        Process[] sProcArray = Process.GetProcessesByName(_serviceName);

                        foreach (Process p in sProcArray)
                        {
                            // KillRunningProcess receives the process name, not the Process
                            // object. With several same-named processes it is called once per
                            // match, always with the same name.
                            KillRunningProcess(p.ProcessName);
                        }
                        DoVerboseStep(this, "Processes killed for service " + _serviceName + "...", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                    }
                }

            }
            catch (Exception ex)
            {
                // Only this kill phase logs its exceptions as Error. Failures in the stop phase
                // above are logged as Warning.
                DoVerboseStep(this, "Exception when killing processes for service '" + _serviceName + "': ", ex, InstallationProcessState.Error, InstallationHealthState.Error, true);
            }

        }

        //This method starts a service
        public void StartWindowsService(String serviceName)
        {
            try
            {
                //Check that the service exists
                if (serviceName != null && CheckIfServiceExists(serviceName))
                {
                    //Get a ServiceController that represents our service
                    ServiceController ImpersonationService = new ServiceController(serviceName);

                    //Check if service is running
                    if (ImpersonationService.Status != ServiceControllerStatus.Running)
                    {
                        //If service is not running, start it
                        DoVerboseStep(this, "Starting Service " + serviceName + "...", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                        // Start throws if the service cannot be started. The outer handler catches
                        // that and logs it as Error.
                        ImpersonationService.Start();

                        //Wait for service to finish starting
                        ImpersonationService.Refresh();
                        // While the status stays StartPending, the status is polled once per
                        // second with no upper time limit.
                        while (ImpersonationService.Status == ServiceControllerStatus.StartPending)
                        {
                            Thread.Sleep(1000);
                            ImpersonationService.Refresh();
                        }
                        ImpersonationService.Refresh();
                    }

                    //Double check to see that it started
                    if (ImpersonationService.Status != ServiceControllerStatus.Running)
                    {
                        // Any status other than Running after the start, such as Stopped or
                        // Paused, is reported as Error together with that status.
                        DoVerboseStep(this, "Error starting service " + serviceName + "(Status = " + ImpersonationService.Status.ToString() + ").", InstallationProcessState.Error, InstallationHealthState.Error, true);
                    }
                }
                else
                {
                    // A null or unknown service name is reported as Error, the same way as in
                    // StopWindowsService.
                    DoVerboseStep(this, "Service not found [" + serviceName + "] ...", InstallationProcessState.Error, InstallationHealthState.Error, true);
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including a failed Start, are logged as Error and not rethrown.
                DoVerboseStep(this, "Error when starting service " + serviceName + ": ", ex, InstallationProcessState.Error, InstallationHealthState.Error, true);
            }
        }

        //Function Checks if service exists
        public bool CheckIfServiceExists(string _serviceName)
        {
            //Check if service exists & return
            //loop all the services and check if any service with the targeted service name
            return (ServiceController.GetServices().FirstOrDefault(_s => _s.ServiceName == _serviceName) != null);
        }

        #endregion

        // This function is intended to pass in an initialize Global Parameter table and adds
        // already created websites into the table so that a module knows of sites created
        // before thisc module has ever been created.
        protected void AddWebSitesToGlobals(ref Hashtable _globalParams)
        {
            // A null table is left as it is and nothing is computed.
            if (_globalParams == null)
                return;

            bool bHasIIS;
            // Keys that are already present are never overwritten, so the first module to set a
            // value decides it for all modules that share the table.
            if (_globalParams.ContainsKey("HasIIS"))
            {
                bHasIIS = Convert.ToBoolean(_globalParams["HasIIS"]);
            }
            else
            {
                // HasIIS is called only when the table has no cached answer, and the result is
                // stored so later modules reuse it.
                bHasIIS = HasIIS();
                _globalParams.Add("HasIIS", bHasIIS);
            }

            if (!_globalParams.ContainsKey("IsWin2003"))
            {
                // Starting here for Windows 2003 differences.
                WinPlatForm PlatForm = BaseTools.GetPlatForm();
                // The "IsWin2003" value is stored as true for Win2008, Win7 and Vista, and as
                // false for every other platform.
                bool bIsWin2003 = (PlatForm == WinPlatForm.Win2008 ||
                                    PlatForm == WinPlatForm.Win7 || PlatForm == WinPlatForm.Vista);
                _globalParams.Add("IsWin2003", bIsWin2003);
            }

        }

        /// <summary>
        /// Runs regsvr32 silently with /s, and with /u first when unregistering. For example,
        /// unregistering C:\App\x.dll runs: /u /s "C:\App\x.dll". regsvr32 is started at most
        /// twice: a run that passes the 3-minute limit is killed and retried once, and a second
        /// timeout is logged as an error.
        /// </summary>
        public void RegisterActiveX(String _dllPath, bool _bUnInstall)
        {
            Process objProcess = null;
            int exitCode = 0;
            String szCommand = null;
            System.IO.FileInfo info = null;
            int retries = 2;
            string szCurrentDirectory = null;


            try
            {
                // The current directory is saved here and restored in the finally block, so the
                // caller's current directory is the same after the method returns, whatever
                // happened.
                szCurrentDirectory = System.IO.Directory.GetCurrentDirectory();

                if (_bUnInstall)
                    szCommand = "Unregistering";
                else
                    szCommand = "Registering";

                // The FileInfo is used only to get the name for log messages and the folder that
                // becomes regsvr32's working directory. Whether the DLL exists is not checked
                // here.
                info = new FileInfo(_dllPath);

                DoVerboseStep(this, string.Format("{0} {1}...",
                    szCommand, info.Name), InstallationProcessState.Processing, InstallationHealthState.Good, true);




                while (retries > 0)
                {
                    objProcess = new Process();

                    // The child process runs in the DLL's own folder.
                    objProcess.StartInfo.WorkingDirectory = info.DirectoryName;

                    // regsvr32.exe is taken from the System special folder returned by
                    // BaseTools.GetFolderPath.
                    objProcess.StartInfo.FileName = BaseTools.GetFolderPath(Environment.SpecialFolder.System) + @"\regsvr32.exe";
                    objProcess.StartInfo.Arguments = String.Empty;

                    if (_bUnInstall)
                        objProcess.StartInfo.Arguments = "/u ";
                    objProcess.StartInfo.Arguments += "/s " + "\"" + _dllPath + "\"";

                    objProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                    // 3 * 60 * 1000 is 180000 ms, so each attempt gets 3 minutes. The else branch
                    // runs when the process finished within that time or when Start returned
                    // false.
                    if (objProcess.Start() && !objProcess.WaitForExit(3 * 60 * 1000))
                    {
                        objProcess.Kill();
                        // The first timeout brings retries from 2 to 1, and the loop runs regsvr32
                        // again. The second timeout brings it to 0, which is logged before
                        // returning.
                        retries--;
                        if (retries == 0)
                        {
                            DoVerboseStep(this, string.Format("{0} {1} : Timed out", szCommand, info.Name), InstallationProcessState.Error, InstallationHealthState.Error, true);
                            return;
                        }
                    }
                    else
                    {
                        // A run that finished ends the loop. A non-zero exit code is logged as
                        // Error and is not retried.
                        retries = 0;
                        exitCode = objProcess.ExitCode;
                        if (exitCode != 0)
                        {
                            DoVerboseStep(this, "Error in RegisterActiveX/COM exit Code=" + exitCode, InstallationProcessState.Error, InstallationHealthState.Error, true);
                        }
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged as Error. The finally block below still restores the saved
                // current directory.
                DoVerboseStep(this, "Exception Error in RegisterActiveX", e, InstallationProcessState.Error
                     , InstallationHealthState.Error, true);
            }
            finally
            {
                if (szCurrentDirectory != null)
                {
                    System.IO.Directory.SetCurrentDirectory(szCurrentDirectory);
                }
            }


        }


        /// <summary>
        /// Creates a .lnk in the all-users Start menu Programs folder, below each
        /// backslash-separated part of _shortCutFolder. For example, "Torrira\Tools\" gives
        /// ...\Programs\Torrira\Tools\&lt;_linkName&gt;.lnk, and empty or blank parts are skipped.
        /// </summary>
        public void CreateShortcut(String _shortCutFolder, String _linkName, String _pathToExe, String _description)
        {

            //This method will create shortcut for the specified link.

            try
            {
                DoVerboseStep(this, string.Format("Creating shortcut {0}...", _linkName), InstallationProcessState.Processing, InstallationHealthState.Good, true);

                FileInfo info = new FileInfo(_pathToExe);
                // The base folder is always the all-users (common) Start menu, never the current
                // user's own Start menu.
                String shortCutFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), "Programs");

                //Do each subfolder one at a time
                foreach (string sSubFolder in _shortCutFolder.Split('\\'))
                {
                    // Parts made only of whitespace are dropped, so "A\\ \B" builds the same path
                    // as "A\B".
                    if (!string.IsNullOrEmpty(sSubFolder.Trim()))
                    {
                        shortCutFolder = System.IO.Path.Combine(shortCutFolder, sSubFolder);
                    }
                }
                if (!Directory.Exists(shortCutFolder))
                {
                    // CreateDirectory also creates any missing parent folders, so nested
                    // subfolders need no separate calls.
                    Directory.CreateDirectory(shortCutFolder);
                }

                String sShortCutPath = System.IO.Path.Combine(shortCutFolder, _linkName + ".lnk");

                // The shortcut is written through the Windows Script Host COM object. The working
                // directory is set to the folder that holds the target executable.
                IWshRuntimeLibrary.WshShell wsh = new IWshRuntimeLibrary.WshShell();
                IWshRuntimeLibrary.IWshShortcut shortCut = (IWshRuntimeLibrary.IWshShortcut)wsh.CreateShortcut(sShortCutPath);
                shortCut.Description = _description;
                shortCut.WorkingDirectory = info.DirectoryName;
                shortCut.TargetPath = _pathToExe;
                shortCut.Save();
                //Done!
            }
            catch (Exception e)
            {
                // Any failure, including a null _shortCutFolder, is logged as Error and not
                // rethrown.
                DoVerboseStep(this, string.Format("Creating shortcut {0} : Exception ", _linkName), e, InstallationProcessState.Error
                    , InstallationHealthState.Error, true);
            }
        }

        //This section if for MSI installs
        public void InstallMsi(String _msiPath, Boolean _bInstall)
        {
            InstallMsi(_msiPath, _bInstall, null);
        }

        /// <summary>
        /// Starts _msiPath itself as the process, with the caller's _arguments unchanged. No
        /// msiexec command line is built here. Failures in this overload are logged as Error. The
        /// bool overload logs its failures only as Warning.
        /// </summary>
        public void InstallMsi(String _msiPath, string _arguments, string _msg)
        {
            Process objProcess = null;
            FileInfo info = null;
            string szCurrentDirectory = null;

            try
            {
                // The current directory is saved so that the finally block can restore it after
                // the run.
                szCurrentDirectory = System.IO.Directory.GetCurrentDirectory();
                info = new FileInfo(_msiPath);
                // A caller-supplied _msg replaces the default "Running <name>..." progress text.
                if (_msg == null) DoVerboseStep(this, "Running " + info.Name + "...", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                else DoVerboseStep(this, _msg, InstallationProcessState.Processing, InstallationHealthState.Good, true);

                //Check if path exists
                if (!System.IO.File.Exists(_msiPath))
                {
                    DoVerboseStep(this, "File not found: " + info.Name, InstallationProcessState.Error,
                        InstallationHealthState.Error, true);
                    return;
                }

                //Setup process infor block
                objProcess = new Process();
                // The process starts in the folder that holds the file it runs.
                objProcess.StartInfo.WorkingDirectory = info.DirectoryName;
                objProcess.StartInfo.FileName = _msiPath;

                if (!File.Exists(objProcess.StartInfo.FileName))
                {
                    DoVerboseStep(this, "File not found: msiexec.exe", InstallationProcessState.Error,
                        InstallationHealthState.Error, true);
                    return;
                }

                // _arguments is used exactly as given: nothing is added or quoted, and nothing is
                // checked.
                objProcess.StartInfo.Arguments = _arguments;

                //Start process
                objProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // If Start returns false, the method ends without logging anything further.
                if (objProcess.Start())
                {
                    // 5 minutes for each flow
                    if (!objProcess.WaitForExit(300000))
                    {
                        // 300000 ms is 5 minutes. A process that is still running then is killed
                        // and reported as timed out.
                        objProcess.Kill();
                        DoVerboseStep(this, string.Format("Running msiexec {0} : Timed out", info.Name), InstallationProcessState.Error,
                            InstallationHealthState.Error, true);
                    }
                    else
                    {
                        //Check results
                        if (objProcess.ExitCode != 0)
                        {
                            // Every non-zero exit code is an error here, with no exception for
                            // 1605. The bool overload accepts that code when removing.
                            DoVerboseStep(this, info.Name + ": Exit Code = " + objProcess.ExitCode.ToString(), InstallationProcessState.Error, InstallationHealthState.Error, true);
                        }
                        else
                        {
                            DoVerboseStep(this, info.Name + ": Done.", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The message uses info.Name to identify the package. The finally block still
                // restores the current directory.
                DoVerboseStep(this, string.Format("Exception Error InstallMsi file {0} ", info.Name), e, InstallationProcessState.Error
                    , InstallationHealthState.Error, true);
            }
            finally
            {
                if (szCurrentDirectory != null)
                {
                    System.IO.Directory.SetCurrentDirectory(szCurrentDirectory);
                }
            }
        }

        /// <summary>
        /// Runs the System folder's msiexec.exe on _msiPath, installing with /qn /i"path" when
        /// _bInstall is true and removing with /q /x"path" otherwise. Unlike the other overload,
        /// every failure here (missing file, missing msiexec, timeout, bad exit code or exception)
        /// is logged with Processing state and Warning health, never Error.
        /// </summary>
        public void InstallMsi(String _msiPath, bool _bInstall, String _msg)
        {
            Process objProcess = null;
            FileInfo info = null;
            string szCurrentDirectory = null;

            try
            {
                szCurrentDirectory = System.IO.Directory.GetCurrentDirectory();
                info = new FileInfo(_msiPath);
                if (_msg == null) DoVerboseStep(this, "Running " + info.Name + "...", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                else DoVerboseStep(this, _msg, InstallationProcessState.Processing, InstallationHealthState.Good, true);

                //Check if path exists
                if (!System.IO.File.Exists(_msiPath))
                {
                    // A missing package is only a warning, so a removal whose MSI is already gone
                    // does not raise an error.
                    DoVerboseStep(this, "File not found: " + info.Name, InstallationProcessState.Processing,
                        InstallationHealthState.Warning, true);
                    return;
                }

                //Setup process infor block
                objProcess = new Process();
                objProcess.StartInfo.WorkingDirectory = info.DirectoryName;
                // msiexec.exe is taken from the System special folder. The package path becomes
                // its argument, not the program to run.
                objProcess.StartInfo.FileName = BaseTools.GetFolderPath(Environment.SpecialFolder.System) + @"\msiexec.exe";

                if (!File.Exists(objProcess.StartInfo.FileName))
                {
                    DoVerboseStep(this, "File not found: msiexec.exe", InstallationProcessState.Processing,
                        InstallationHealthState.Warning, true);
                    return;
                }

                //Setup the On and Off args
                if (_bInstall)
                    objProcess.StartInfo.Arguments = "/qn /i\"" + _msiPath + "\"";
                else
                    objProcess.StartInfo.Arguments = "/q /x\"" + _msiPath + "\"";

                //Start process
                objProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // If Start returns false, nothing more is logged.
                if (objProcess.Start())
                {
                    // 5 minutes for each flow
                    if (!objProcess.WaitForExit(300000))
                    {
                        // After 300000 ms, which is 5 minutes, msiexec is killed and the timeout
                        // is logged as a warning.
                        objProcess.Kill();
                        DoVerboseStep(this, string.Format("Running msiexec {0} : Timed out", info.Name), InstallationProcessState.Processing,
                            InstallationHealthState.Warning, true);
                    }
                    else
                    {
                        //Check results
                        if (objProcess.ExitCode == 0 || ((_bInstall == false) && objProcess.ExitCode == 1605))
                        {
                            //0 = Success, 1605 = Uninstalling thats not installed
                            DoVerboseStep(this, info.Name + ": Done.", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                        }
                        else
                        {
                            // Any other exit code, including 1605 during an install, is logged
                            // only as a warning with the numeric code.
                            DoVerboseStep(this, info.Name + ": Exit Code = " + objProcess.ExitCode.ToString(), InstallationProcessState.Processing,
                                InstallationHealthState.Warning, true);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DoVerboseStep(this, string.Format("Exception Error InstallMsi file {0} ", info.Name), e, InstallationProcessState.Processing
                    , InstallationHealthState.Warning, true);
            }
            finally
            {
                if (szCurrentDirectory != null)
                {
                    System.IO.Directory.SetCurrentDirectory(szCurrentDirectory);
                }
            }
        }

        /// <summary>
        /// Deletes _path only when it has no subfolders and no files. A missing or non-empty folder
        /// is left alone. Unlike most methods here, an exception is logged and then thrown again to
        /// the caller.
        /// </summary>
        private void DeleteShortcutFolder(String _path)
        {
            try
            {
                if (Directory.Exists(_path))
                {
                    if (Directory.GetDirectories(_path).Length == 0 && Directory.GetFiles(_path).Length == 0)
                    {
                        Directory.Delete(_path);
                    }
                }
            }
            catch (Exception e)
            {
                DoVerboseStep(this, "DeleteShortcutFolder Exception Error when deleting shortcut: " + _path, e, InstallationProcessState.Error
                    , InstallationHealthState.Error, true);
                throw e;
            }
        }

        protected void DeleteModuleFiles()
        {
            // Removes the module's ApplicationDirectory and then cleans up the shared Torrira
            // folders if they are empty.
            DeleteModuleFiles(ApplicationDirectory, true);
        }

        /// <summary>
        /// Deletes _path recursively and then, when _cleanEmptyDirectory is true, tidies the shared
        /// folders under InstallationFolder\Torrira. The cleanup runs even when _path did not exist
        /// and even in dev mode.
        /// </summary>
        protected void DeleteModuleFiles(String _path, bool _cleanEmptyDirectory = true)
        {
            if (Directory.Exists(_path))
            {
                DoVerboseStep(this, "Removing files... Path : " + _path, InstallationProcessState.Processing, InstallationHealthState.Good, true);
                // In dev mode nothing is deleted. The method only pauses for 3000 ms, which is 3
                // seconds.
                if (InDevMode)
                {
                    Thread.Sleep(3000);
                }
                else
                {
                    // A failed recursive delete is logged as Error and the method goes on to the
                    // cleanup step.
                    try { Directory.Delete(_path, true); }
                    catch (Exception e)
                    {
                        DoVerboseStep(this, "Exception when deleting files: ", e, InstallationProcessState.Error, InstallationHealthState.Error, true);
                        //ignore for now
                    }
                }
            }

            if (_cleanEmptyDirectory)
            {
                string sDirToDel = InstallationFolder + @"\Torrira";

                if (Directory.Exists(sDirToDel))
                {
                    // "Command Center" is deleted when it has no subfolders. Because the delete is
                    // recursive, any loose files inside it are removed too.
                    string CCRoot = sDirToDel + @"\Command Center";
                    if (Directory.Exists(CCRoot) && Directory.GetDirectories(sDirToDel + @"\Command Center").Length == 0)
                    {
                        try { Directory.Delete(CCRoot, true); }
                        catch (Exception e)
                        {
                            DoVerboseStep(this, "Exception when deleting files: ", e, InstallationProcessState.Error, InstallationHealthState.Error, true);
                        }
                    }
                    // Torrira is deleted only when it has no subfolders left. It is checked after
                    // Command Center so that removing that folder can leave it empty, and any
                    // loose files directly inside it are deleted with it.
                    if (Directory.GetDirectories(sDirToDel).Length == 0)
                    {
                        try { Directory.Delete(sDirToDel, true); }
                        catch (Exception e)
                        {
                            DoVerboseStep(this, "Exception when deleting files: ", e, InstallationProcessState.Error, InstallationHealthState.Error, true);
                        }
                    }


                }
            }



        }

        //"Clean dir" Recursively remove IIS "readonly" attribute to web application files
        //so they can be removed
        protected void RemoveReadOnlyAttribute(string _path, bool _recursive)
        {
            // Depth-first: every subfolder is cleared before this folder's own files and the
            // folder itself.
            if (_recursive)
            {
                String[] dir = Directory.GetDirectories(_path);
                for (int i = 0; i < dir.Length; i++)
                {
                    String path = dir[i];
                    RemoveReadOnlyAttribute(path, _recursive);
                }
            }

            String[] files = Directory.GetFiles(_path);
            for (int i = 0; i < files.Length; i++)
            {
                String file = files[i];
                try
                {
                    FileAttributes fa = File.GetAttributes(file);
                    // The bit is flipped with XOR only after the check shows it is set, so the XOR
                    // always clears it and never sets it.
                    if ((fa & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        // Remove the read-only attribute.
                        File.SetAttributes(file, fa ^ FileAttributes.ReadOnly);
                    }
                }
                catch
                { /*don't care*/ }
            }

            // Clear read only on Directory.
            DirectoryInfo di = new DirectoryInfo(_path);
            // The folder's own read-only flag is cleared last. Errors here, and from
            // GetDirectories or GetFiles, are not caught and go to the caller.
            di.Attributes &= ~FileAttributes.ReadOnly;
        }

        /// <summary>
        /// Deletes every file directly inside _sDir. Subfolders and their contents are not touched.
        /// A missing folder is a no-op. Any failed delete throws to the caller, and the files after
        /// it are left in place.
        /// </summary>
        protected void CleanVicWebDirectory(string _sDir)
        {
            if (Directory.Exists(_sDir))
            {
                DirectoryInfo di = new DirectoryInfo(_sDir);
                FileInfo[] files = di.GetFiles("*.*");

                if (files != null && files.Length > 0)
                {
                    //Force all files to be deleted.
                    for (int i = 0; i < files.Length; i++)
                    {
                        // The read-only flag is cleared first because FileInfo.Delete throws on a
                        // read-only file.
                        files[i].IsReadOnly = false;
                        files[i].Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Deletes from the top level of _sDir only the files that match three patterns: names
        /// starting with "Infragistics2.", names starting with "App_Web_", and App_Code.dll. All
        /// other files and all subfolders stay. Exceptions are not caught.
        /// </summary>
        protected void CleanWebDirectory(string _sDir)
        {
            if (Directory.Exists(_sDir))
            {
                DirectoryInfo di = new DirectoryInfo(_sDir);
                FileInfo[] cpFiles = di.GetFiles("Infragistics2.*");

                if (cpFiles != null && cpFiles.Length > 0)
                {
                    //Force all files to be deleted.
                    for (int i = 0; i < cpFiles.Length; i++)
                    {
                        // Each file's read-only flag is cleared before deleting, the same as in
                        // CleanVicWebDirectory.
                        cpFiles[i].IsReadOnly = false;
                        cpFiles[i].Delete();
                    }
                }

                cpFiles = di.GetFiles("App_Web_*");
                if (cpFiles != null && cpFiles.Length > 0)
                {
                    for (int i = 0; i < cpFiles.Length; i++)
                    {
                        cpFiles[i].IsReadOnly = false;
                        cpFiles[i].Delete();
                    }
                }

                cpFiles = di.GetFiles("App_Code.dll");
                if (cpFiles != null && cpFiles.Length > 0)
                {
                    for (int i = 0; i < cpFiles.Length; i++)
                    {
                        cpFiles[i].IsReadOnly = false;
                        cpFiles[i].Delete();
                    }
                }

            }
        }

        public bool HasIIS()
        {
            // Creating the controller does not contact the Service Control Manager. Reading Status
            // does, and it throws when W3SVC is not installed.
            ServiceController ImpersonationService = new ServiceController("W3SVC");
            try
            {
                ServiceControllerStatus stat = ImpersonationService.Status;
                // true means only that the W3SVC service is installed. It is returned even when
                // the service is stopped.
                return true;
            }
            catch
            {
                // Any exception, not only "service not found", is treated as "no IIS".
                return false;
            }
            finally
            {
                // The controller is closed and disposed on both paths because the finally block
                // runs after either return.
                ImpersonationService.Close();
                ImpersonationService.Dispose();
            }

        }

        public void StopWorldWideWebPublishingService()
        {
            // Passing true stops IIS. The success line is logged only when StartStopIIS left no
            // Error in LastProcessState.
            StartStopIIS(true);

            if (LastProcessState != InstallationProcessState.Error)
            {
                DoVerboseStep(this, "WWW stopped.", InstallationProcessState.Processing, InstallationHealthState.Good, true);
            }
        }

        public void StartWorldWideWebPublishingService()
        {
            // Passing false starts IIS. Success is logged on the same LastProcessState condition
            // as in StopWorldWideWebPublishingService.
            StartStopIIS(false);

            if (LastProcessState != InstallationProcessState.Error)
            {
                DoVerboseStep(this, "WWW started.", InstallationProcessState.Processing, InstallationHealthState.Good, true);
            }
        }

        public void StartStopIIS(bool _bStop)
        {
            try
            {
                DoVerboseStep(this, String.Format("{0} IIS...", (_bStop ? "Stopping" : "Starting")), InstallationProcessState.Processing,
                    InstallationHealthState.Good, true);

                // The inetinfo kill happens only when stopping, and only when
                // BaseTools.IsAdministrator is true. Starting never kills anything.
                if (_bStop && BaseTools.IsAdministrator())
                {
                    try
                    {
                        //Note: This is a work-around for .Net 1.1 bug that causes w3svc to hang on shutdown cycle.
                        Process[] pArray = Process.GetProcesses();
                        for (int i = 0; i < pArray.Length; i++)
                        {
                            // The name comparison ignores case, and the loop ends after killing
                            // the first matching process.
                            if (String.Compare(pArray[i].ProcessName, "inetinfo", true) == 0)
                            {
                                pArray[i].Kill();
                                break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        //Ignore for now
                        DoVerboseStep(this, "Could not kill inetinfo: " + e.Message, e, InstallationProcessState.Processing,
                            InstallationHealthState.Warning, true);
                    }
                }

                // iisreset.exe comes from the System folder and is run with /STOP or /START. Its
                // output is logged through ProcessWithOutput.
                int iExitCode = ProcessWithOutput(BaseTools.GetFolderPath(Environment.SpecialFolder.System) + @"\iisreset.exe", (_bStop ? "/STOP" : "/START"));

                // A non-zero exit code, including the 99 that ProcessWithOutput returns after an
                // exception, is reported as Error.
                if (iExitCode != 0)
                {
                    DoVerboseStep(this, "ProcessWithOutput Error Exit Code = " + iExitCode.ToString(), InstallationProcessState.Error,
                        InstallationHealthState.Error, true);
                }


            }
            catch (Exception e)
            {
                // Exceptions are logged as Error and not rethrown, so
                // StopWorldWideWebPublishingService and StartWorldWideWebPublishingService find
                // the failure only through LastProcessState.
                DoVerboseStep(this, "Start/Stop IIS Exception: ", e, InstallationProcessState.Error,
                     InstallationHealthState.Error, true);
            }


        }

        public int ProcessWithOutput(String _processPath, String _processArguments)
        {
            // Passes _ignoreError as false, so failures of the run are logged as Error.
            return ProcessWithOutput(_processPath, _processArguments, false);
        }

        /// <summary>
        /// return Exit Code
        /// </summary>
        public int ProcessWithOutput(String _processPath, String _processArguments, bool _ignoreError)
        {
            // Runs a program hidden, captures its standard output and standard error, logs each
            // output line, and returns the exit code. When the exit code is non-zero, the error
            // lines are logged as Error, or as Warning when _ignoreError is true. Any exception,
            // including the timeout, is logged the same way and the method returns 99 instead of
            // an exit code.
            DoVerboseStep(this, string.Format("BaseTools.ProcessWithOutput: {0} ", _processPath), InstallationProcessState.Processing, InstallationHealthState.Good, true);

            Process objProcess = null;
            try
            {
                objProcess = new Process();

                objProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                objProcess.StartInfo.CreateNoWindow = true;
                // UseShellExecute must be false for the output and error redirection set below to
                // work.
                objProcess.StartInfo.UseShellExecute = false;
                objProcess.EnableRaisingEvents = false;
                objProcess.StartInfo.FileName = _processPath;
                // A null or empty argument string leaves Arguments unset, so the program starts
                // with no arguments.
                if (_processArguments != null && _processArguments.Length > 0)
                {
                    objProcess.StartInfo.Arguments = _processArguments;
                }

                objProcess.StartInfo.RedirectStandardOutput = true;
                objProcess.StartInfo.RedirectStandardError = true;

                objProcess.Start();
                // Standard output is read to its end, and then standard error, before the wait.
                // The 5-minute limit therefore only starts counting after both streams have
                // closed.
                String sOutput = objProcess.StandardOutput.ReadToEnd();
                String sError = objProcess.StandardError.ReadToEnd();
                if (!objProcess.WaitForExit(300000)) // 5 mins timeout
                {
                    objProcess.Kill();
                    // The timed-out process is killed. The exception thrown here is caught below,
                    // and the method returns 99.
                    throw new Exception("Process timed out.");
                }

                List<string> sOutLst = null;
                // The captured output is split into the list, and each entry is logged as a
                // separate Good step.
                ParseProcessConsoleLines(sOutput, out sOutLst);
                // Display Output
                for (int i = 0; i < sOutLst.Count; i++)
                {
                    DoVerboseStep(this, sOutLst[i], InstallationProcessState.Processing, InstallationHealthState.Good, true);
                }

                // Standard error is logged only when the exit code is non-zero. Error text from a
                // run that exits with 0 is never shown.
                if (objProcess.ExitCode != 0)
                {
                    List<string> sErrLst = null;
                    ParseProcessConsoleLines(sError, out sErrLst);
                    // Display Error
                    if (sErrLst.Count > 0)
                    {
                        for (int i = 0; i < sErrLst.Count; i++)
                        {
                            // _ignoreError only lowers the logged state from Error to Processing
                            // with Warning health. The non-zero exit code is still returned.
                            if (_ignoreError)
                                DoVerboseStep(this, sErrLst[i], InstallationProcessState.Processing, InstallationHealthState.Warning, true);
                            else
                                DoVerboseStep(this, sErrLst[i], InstallationProcessState.Error, InstallationHealthState.Error, true);
                        }
                    }
                }

                return objProcess.ExitCode;

            }
            catch (Exception e)
            {
                if (_ignoreError)
                    DoVerboseStep(this, "ProcessWithOutput Exception", e, InstallationProcessState.Processing, InstallationHealthState.Warning, true);
                else
                    DoVerboseStep(this, "ProcessWithOutput Exception", e, InstallationProcessState.Error, InstallationHealthState.Error, true);
                // 99 is returned only from this handler. Callers that test for a non-zero result
                // treat it as a failure, the same as a failing exit code.
                return 99;
            }
        }
    }
}
