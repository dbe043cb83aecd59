/*
 * Controls Windows services by name: it checks whether a service exists, starts and stops it,
 * installs and removes it, reads its status, display name and start mode, changes its start mode,
 * and reads or writes dependency, ImagePath and CORBA port entries under HKLM in the registry.
 * Most public methods call IsServiceInstalled first, and most report failure through a bool or
 * empty-list result plus an errMsg out string, catching exceptions instead of letting them escape.
 * Start and stop poll the service every 200 ms while it is pending and send each pending state to
 * m_serviceStatusHandler as text. The async variants run the matching synchronous method on a new
 * thread, passing an object array whose first element is the service name. Installation wraps
 * ServiceProcessInstaller and ServiceInstaller in a TransactedInstaller and then appends the
 * startup parameters to ImagePath.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Threading;

using System.Management;
using System.Configuration.Install;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Reflection;

namespace CallaBex.TorriraBase
{
    /// <summary>
    /// Keeps no per-service state between calls: each method opens its own ServiceController, WMI
    /// object or registry key and releases it, so one instance can handle any number of service
    /// names. The only member that callers can set is the public handler field, which the start,
    /// stop and SendServiceState code reads.
    /// </summary>
    public class TorriraWinServices
    {
        #region Variables

        private string m_serviceBaseName = string.Empty;
        /// <summary>
        /// Optional callback that receives status text such as "Running" or "Start Pending". Every
        /// use checks it for null first, so leaving it unset only silences progress reports. When a
        /// start or stop runs through an async method, the callback is invoked on that worker
        /// thread, not on the caller's thread.
        /// </summary>
        public ServiceStatusEventHandler m_serviceStatusHandler;

        #endregion

        #region Public Functions
        //---------------------------------------------------------------------------------
        /// <summary>
        /// check whether the service is installed or not
        /// </summary>
        /// <param name="serviceName"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        //---------------------------------------------------------------------------------
        public bool IsServiceInstalled(string serviceName, out string errMsg)
        {
            // Status is read only so that ServiceController queries the service manager, which
            // throws when the name cannot be resolved. The string itself is not used again.
            string tmpStatus = string.Empty;
            bool bRes = false;
            errMsg = string.Empty;

            try
            {
                ServiceController ctl = new ServiceController(serviceName);
                // Reaching the line after this read proves that the service exists, and that is
                // the only way bRes becomes true.
                tmpStatus = ctl.Status.ToString();
                bRes = true;
                ctl.Close();
            }
            catch (InvalidOperationException ex)
            {
                bRes = false;
                // The message depends on the exception's shape. With no inner exception, the
                // generic text is used. With an inner exception that is not a Win32Exception,
                // errMsg stays empty, and the result is false with no explanation.
                if (ex.InnerException != null)
                {
                    if (typeof(System.ComponentModel.Win32Exception) == ex.InnerException.GetType())   //test if the service is not found
                    {
                        System.ComponentModel.Win32Exception Win32ex = (System.ComponentModel.Win32Exception)ex.InnerException;
                        // Native code 1060 returns false with errMsg left empty, and any other
                        // Win32 code returns false with the code in errMsg. A caller that passes
                        // errMsg through, such as StartWinService, therefore also gets false with
                        // an empty message in the 1060 case.
                        if (Win32ex.NativeErrorCode != 1060)
                        {
                            errMsg = string.Format("Check service - Win32 error: {0}", Win32ex.NativeErrorCode);
                        }
                    }
                }
                else
                {
                    errMsg = string.Format("Check service - Invalid Operation Exception: {0}",ex.Message);
                }
            }
            catch (Exception ex)
            {
                // Any other exception type also yields false, with the exception message after the
                // prefix.
                errMsg = string.Format(" Check service exception: {0}",ex.Message);
            }
            return bRes;
        }

        //---------------------------------------------------------------------------------
        /// <summary>
        /// Start the windows service
        /// </summary>
        /// <param name="serviceName"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        //---------------------------------------------------------------------------------
        public bool StartWinService(string serviceName, out string errMsg)
        {
            // bRes stays false unless this call itself brings the service to Running.
            bool bRes = false;
            errMsg = string.Empty;

            try
            {
                // A null or empty name returns false with an empty errMsg, and no service call is
                // made.
                if (!string.IsNullOrEmpty(serviceName))
                {
                    // The existence check fills errMsg, so a lookup failure reaches the caller
                    // with that message, while a plainly absent service reaches it with an empty
                    // one.
                    if (IsServiceInstalled(serviceName, out errMsg))
                    {
                        bRes = false;
                        ServiceController serviceC = new ServiceController(serviceName);
                        // A service that is already running is reported to the handler as
                        // "Running", but the method still returns false, because bRes is set true
                        // only after a start that this call issued.
                        if (serviceC.Status == ServiceControllerStatus.Running)
                        {
                            serviceC.Close();
                            if (m_serviceStatusHandler != null)
                            {
                                m_serviceStatusHandler("Running");
                            }
                        }
                        else
                        {
                            // Start only sends the request. ServiceController caches Status until
                            // Refresh is called, which is why every check below is preceded by a
                            // Refresh.
                            serviceC.Start();
                            serviceC.Refresh();
                            // The loop has no upper bound and ends only when the status leaves
                            // StartPending. For example, a service that needs about one second to
                            // start runs about five passes, and the handler receives "Start
                            // Pending" five times. The caller's thread is blocked for the whole
                            // wait.
                            while (serviceC.Status == ServiceControllerStatus.StartPending)
                            {
                                SendServiceState(serviceC.Status);
                                Thread.Sleep(200);
                                serviceC.Refresh();
                            }

                            // Any state other than Running after the wait, such as Stopped when
                            // the service exits during startup, is returned as false, with the
                            // service name and final status in errMsg.
                            if (serviceC.Status != ServiceControllerStatus.Running)
                            {
                                bRes = false;
                                errMsg = string.Format("Error starting service '{0}' - Status = {1}", serviceName, serviceC.Status);
                            }
                            else
                            {
                                bRes = true;
                            }
                            serviceC.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from Start, Refresh or the status reads end up here and leave bRes
                // false.
                errMsg = string.Format("Error when starting service '{0}': {1} ",serviceName,ex.Message);
            }
            return bRes;
        }

        //---------------------------------------------------------------------------------
        /// <summary>
        /// Start the windows service (call an async function)
        /// </summary>
        /// <param name="serviceName"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        //---------------------------------------------------------------------------------
        public bool StartWinServiceAsync(string serviceName, out string errMsg)
        {
            // The existence check runs synchronously on the caller's thread, and only the start
            // itself moves to the new thread.
            bool bRes = false;
            errMsg = string.Empty;

            if (!string.IsNullOrEmpty(serviceName))
            {
                if (IsServiceInstalled(serviceName, out errMsg))
                {
                    // A new thread is created for each call. Thread objects are foreground by
                    // default, so the process does not exit until this start has finished.
                    Thread thdTumbling = new Thread(StartServiceThreadProc);
                    // Element 1 is a copy of errMsg at this point. StartServiceThreadProc reads
                    // only element 0, and no error from the worker is passed back through this
                    // array.
                    object[] parameters = new object[] { serviceName, errMsg };

                    thdTumbling.Start(parameters);
                    // true means only that the worker thread was launched, not that the service
                    // started. Progress reaches the caller only through m_serviceStatusHandler.
                    bRes = true;
                }
            }
            return bRes;
        }

        //---------------------------------------------------------------------------------
        /// <summary>
        /// Thread procedure that starts the service named in the first parameter
        /// </summary>
        /// <param name="parameters"></param>
        //---------------------------------------------------------------------------------
        private void StartServiceThreadProc(object parameters)
        {
            // Expects the object[] built by StartWinServiceAsync, with the service name string at
            // index 0. A null argument or an empty array does nothing.
            if (parameters != null)
            {
                string tmpErr = string.Empty;
                object[] parArray = (object[])parameters;
                if (parArray.Length >= 1)
                {
                    string tmpsrvName = (string)parArray[0];
                    // The result and tmpErr are dropped here, so a failed start from the async
                    // path is visible only through the status callback.
                    this.StartWinService(tmpsrvName, out tmpErr);
                }
            }
        }

        //---------------------------------------------------------------------------------
        /// <summary>
        /// Send the current status to the delegate function 
        /// </summary>
        /// <param name="srvCStatus">current service status</param>
        //---------------------------------------------------------------------------------
        private void SendServiceState(ServiceControllerStatus srvCStatus)
        {
            // Turns a ServiceControllerStatus into the text sent to the handler. The strings are
            // the same as those in GetServiceStatus except for ContinuePending, which is sent here
            // without a space. Values outside the listed cases send nothing.
            if (this.m_serviceStatusHandler != null)
            {
                switch (srvCStatus)
                {
                    case ServiceControllerStatus.Stopped:
                        m_serviceStatusHandler("Stopped");
                        break;
                    case ServiceControllerStatus.StopPending:
                        m_serviceStatusHandler("Stop Pending");
                        break;
                    case ServiceControllerStatus.Paused:
                        m_serviceStatusHandler("Paused");
                        break;
                    case ServiceControllerStatus.PausePending:
                        m_serviceStatusHandler("Pause Pending");
                        break;
                    case ServiceControllerStatus.StartPending:
                        m_serviceStatusHandler("Start Pending");
                        break;
                    case ServiceControllerStatus.ContinuePending:
                        m_serviceStatusHandler("ContinuePending");
                        break;
                    case ServiceControllerStatus.Running:
                        m_serviceStatusHandler("Running");
                        break;
                    default:
                        break;
                }
            }
        }

        //---------------------------------------------------------------------------------
        /// <summary>
        /// async call to stop windows service
        /// </summary>
        /// <param name="serviceName"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        //---------------------------------------------------------------------------------
        public bool StopWinServiceAsync(string serviceName, out string errMsg)
        {
            // Follows the same pattern as StartWinServiceAsync: the existence check runs on the
            // caller's thread, and the stop runs on a new foreground thread.
            bool bRes = false;
            errMsg = string.Empty;

            if (!string.IsNullOrEmpty(serviceName))
            {
                if (IsServiceInstalled(serviceName, out errMsg))
                {
                    //create an async call
                    Thread thdTumbling = new Thread(StopServiceThreadProc);
                    object[] parameters = new object[] { serviceName, errMsg };
                    thdTumbling.Start(parameters);
                    // true means only that the stop thread started. The outcome is not returned,
                    // and only the handler sees the StopPending states.
                    bRes = true;
                }
            }
            return bRes;
        }

        //---------------------------------------------------------------------------------
        /// <summary>
        /// Thread procedure that stops the service named in the first parameter
        /// </summary>
        /// <param name="parameters"></param>
        //---------------------------------------------------------------------------------
        private void StopServiceThreadProc(object parameters)
        {
            // Unpacks the same array layout as StartServiceThreadProc. Index 0 is the name, and
            // the error text from StopWinService is dropped.
            if (parameters != null)
            {
                string tmpErr = string.Empty;
                object[] parArray = (object[])parameters;
                if (parArray.Length >= 1)
                {
                    string tmpsrvName = (string)parArray[0];
                    this.StopWinService(tmpsrvName, out tmpErr);
                }
            }
        }


        //---------------------------------------------------------------------------------
        /// <summary>
        /// For a given service name, stop the service.
        /// If it is already stopped do nothing.
        /// </summary>
        /// <param name="serviceName"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        //---------------------------------------------------------------------------------
        public bool StopWinService(string serviceName, out string errMsg)
        {
            // A service that is already Stopped returns false with an empty errMsg, so false does
            // not always mean the stop failed.
            errMsg = string.Empty;
            bool bRes = false;

            try
            {
                if (!string.IsNullOrEmpty(serviceName))
                {
                    if (IsServiceInstalled(serviceName, out errMsg))
                    {
                        bRes = false;
                        ServiceController serviceC = new ServiceController(serviceName);
                        // The stop is attempted for any state other than Stopped, which includes
                        // Paused and the pending states, as long as CanStop allows it.
                        if (serviceC.Status != ServiceControllerStatus.Stopped)
                        {
                            //in case of windows class, .canStop returns false if the status of the service != running
                            //stop the service
                            if (serviceC.CanStop)
                            {
                                // Stop only sends the control request. Each Refresh below is
                                // needed because Status is cached between queries.
                                serviceC.Stop();
                                serviceC.Refresh();

                                // Each pass refreshes the status and then sleeps 200 ms, so the
                                // value tested on the next pass is the one read before the sleep.
                                // The loop has no upper bound and runs until the state is no
                                // longer StopPending.
                                while (serviceC.Status == ServiceControllerStatus.StopPending)
                                {
                                    SendServiceState(serviceC.Status);
                                    serviceC.Refresh();
                                    Thread.Sleep(200);
                                }
                                serviceC.Refresh();
                                // bRes becomes true once the state leaves StopPending, whatever
                                // that state is. The status from the final Refresh is not checked
                                // against Stopped.
                                bRes = true;
                            }
                            else
                            {
                                // In this branch bRes stays false, and errMsg names the service.
                                errMsg = "can not be stopped the service: " + serviceName;
                            }
                        }
                        serviceC.Close();
                    }
                }
            }
            catch (System.ComponentModel.Win32Exception Win32exp)
            {
                if (Win32exp.NativeErrorCode == 1072) //service Marked For Deletion
                {
                    errMsg = string.Format("Win32 Exception {0} - The specified service '{1}' has been marked for deletion: {2}", Win32exp.NativeErrorCode, serviceName, Win32exp.Message);
                }
                else
                {
                    // Each catch only fills errMsg. Because the handlers go from the Win32 type to
                    // the general Exception, the most specific matching message is used.
                    errMsg = string.Format("Win32 Exception {0} when stopping service '{1}': {2}", Win32exp.NativeErrorCode, serviceName, Win32exp.Message);
                }
            }
            catch (InvalidOperationException InvalidOpeExcept)
            {
                errMsg = string.Format("Invalid Operation Exception when stopping service '{0}': {1}", serviceName, InvalidOpeExcept.Message);
            }
            catch (Exception ex)
            {
                errMsg = string.Format("Got exception when stopping service '{0}': {1}", serviceName, ex.Message);
            }
            return bRes;
        }

        //---------------------------------------------------------------------------------
        /// <summary>
        /// change the startup mode of the given service
        /// </summary>
        /// <param name="serviceName">Service name to configure its startup mode</param>
        /// <param name="sStartMode">Automatic, Manual or Disabled</param>
        /// <param name="errMsg">if error, errMsg will be set to an error message description</param>
        /// <returns>The funcion result, true or fasle</returns>
        //---------------------------------------------------------------------------------
        public bool ChangeStartUpMode(string serviceName, string sStartMode, out string errMsg)
        {
            // The result is false for an empty name, a missing service, an invalid mode and any
            // exception. errMsg is empty only in the first two cases, and only when the lookup
            // itself gave no message.
            bool bRes = false;
            bRes = false;
            errMsg = string.Empty;

            try
            {
                if (!string.IsNullOrEmpty(serviceName))
                {
                    // The mode is checked only after the service is found, so a missing service
                    // returns false even when sStartMode is invalid too. The comparison is ordinal
                    // and case-sensitive, so only these three exact spellings pass; for example,
                    // "automatic" is rejected.
                    if (IsServiceInstalled(serviceName, out errMsg))
                    {
                        //check the StadedMode parameters
                        if ((sStartMode != "Automatic") && (sStartMode != "Manual") && (sStartMode != "Disabled"))
                        {
                            errMsg = "The valid values for the service statup mode are Automatic, Manual or Disabled.";
                        }
                        else
                        {
                            // Binds to the WMI Win32_Service instance keyed by Name. The service
                            // name is inserted between single quotes exactly as given.
                            ManagementObject managementService = new ManagementObject(new ManagementPath("Win32_Service.Name='" + serviceName + "'"));
                            object[] parameters = { (sStartMode) };
                            // ChangeStartMode receives the mode string as its only argument. bRes
                            // is set true once InvokeMethod returns without throwing, and the
                            // value WMI returns from the method is not read.
                            managementService.InvokeMethod("ChangeStartMode", parameters);
                            bRes = true;
                        }
                    }
                }
            }
            catch (System.ComponentModel.Win32Exception Win32exp)
            {
                if (Win32exp.NativeErrorCode == 1072) //service Marked For Deletion
                {
                    errMsg = string.Format("Win32 Exception {0} - The specified service '{1}' has been marked for deletion: {2}", Win32exp.NativeErrorCode, serviceName, Win32exp.Message);
                }
                else
                {
                    errMsg = string.Format("Win32 Exception {0} when changing service status'{1}': {2}", Win32exp.NativeErrorCode, serviceName, Win32exp.Message);
                }
            }
            catch (InvalidOperationException InvalidOpeExcept)
            {
                errMsg = string.Format("Invalid Operation Exception when changing service status '{0}': {1}", serviceName, InvalidOpeExcept.Message);
            }
            catch (Exception ex)
            {
                errMsg = string.Format("Got exception when changing service status'{0}': {1}", serviceName, ex.Message);
            }

            return bRes;
        }

        //---------------------------------------------------------------------------------
        /// <summary>
        /// Add service dependencies
        /// The presence of non-existent services in the dependence array generates the
        /// error of the syntax rule
        /// </summary>
        /// <param name="_ServiceName"></param>
        /// <param name="_dependencies"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        //---------------------------------------------------------------------------------
        public bool SetServiceDependencies(string _ServiceName, string[] _dependencies, out string errMsg)
        {
            // Writes DependOnService under the service's key in HKLM as a multi-string, replacing
            // any earlier list. It works directly on the registry and does not ask the service
            // manager whether the service exists.
            RegistryKey KeyServices = null;
            string[] KeyService_DependOn = null;
            Hashtable list = null;
            bool bRes = false;

            try
            {
                errMsg = string.Empty;
                // The Hashtable is used as a set to drop duplicates. For example, {"A","B","A"} is
                // written as two entries. Keys are compared case-sensitively, so "A" and "a" are
                // both kept, and the written order follows Hashtable enumeration rather than the
                // input order.
                list = new Hashtable();
                // The key is opened writable, so the caller needs write access to that HKLM key. A
                // missing key returns null rather than throwing, which leads to the else branch
                // below.
                KeyServices = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\" + _ServiceName, true);
                if (KeyServices != null)
                {
                    int i = 0;
                    // A null array, or a null element used as a key, throws here and is reported
                    // through the catch. An empty array writes an empty multi-string, which clears
                    // all dependencies.
                    for (i = 0; i < _dependencies.Length; i++)  //remove the duplicated entry
                    {
                        if (!list.ContainsKey(_dependencies[i]))
                        {
                            list.Add(_dependencies[i], null);
                        }
                    }

                    KeyService_DependOn = new string[(list.Count)];

                    i = 0;
                    //copy list items to the KeyService_DependsOn  
                    foreach (DictionaryEntry of in list)
                    {
                        KeyService_DependOn[i++] = of.Key.ToString();
                    }

                    // SetValue replaces the whole value, so any existing dependency that is not in
                    // _dependencies is removed.
                    KeyServices.SetValue("DependOnService", KeyService_DependOn, RegistryValueKind.MultiString);
                    KeyServices.Close();
                    // Setting the reference to null after Close stops the finally block from
                    // closing the key a second time.
                    KeyServices = null;
                    bRes = true;
                }
                else
                {
                    errMsg = string.Format("There is no entry in the registry for the service '{0}'", _ServiceName);
                }
            }
            catch (Exception e)
            {
                errMsg = string.Format("Set service dependencies for '{0}' - exception: {1}", _ServiceName, e.Message);
            }
            finally
            {
                // Releases the key when an exception is thrown between opening it and the normal
                // Close.
                if (KeyServices != null)
                {
                    KeyServices.Close();
                    KeyServices = null;
                }
            }
            return bRes;
        }

        ///---------------------------------------------------------------------------------
        /// <summary>
        /// return the list of dependencies for the given service
        /// </summary>
        /// <param name="_ServiceName"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        //---------------------------------------------------------------------------------
        public List<string> GetServiceDependencies(string _ServiceName, out string errMsg)
        {
            RegistryKey KeyServices = null;
            // The result is never null. It is empty when the key is missing (errMsg set), when the
            // value is missing (errMsg empty) or when an exception occurs (errMsg set).
            List<string> lsDependencies = new List<string>();

            try
            {
                errMsg = string.Empty;
                // The key is opened with writable set to true even though the method only reads. A
                // caller without write access gets an exception, which is caught below and leaves
                // the list empty.
                KeyServices = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\" + _ServiceName, true);

                if (KeyServices != null)
                {
                    object servDependencies = KeyServices.GetValue("DependOnService");
                    if (servDependencies != null)
                    {
                        // The cast expects a multi-string value. A value of another kind makes the
                        // cast throw before any name is added, so the caller gets an empty list
                        // and the message from the catch.
                        foreach (string servicename in ((string[])servDependencies))
                        {
                            lsDependencies.Add(servicename);
                        }
                    }
                    KeyServices.Close();
                    KeyServices = null;
                }
                else
                {
                    errMsg = string.Format("There is no entry in the registry for the service '{0}'", _ServiceName);
                }
            }
            catch (Exception e)
            {
                errMsg = string.Format("Set service dependencies for '{0}' - exception: {1}", _ServiceName, e.Message);
            }
            finally
            {
                // Closes the key only when an exception was thrown after it was opened, because
                // the normal path sets the reference to null.
                if (KeyServices != null)
                {
                    KeyServices.Close();
                    KeyServices = null;
                }
            }
            return lsDependencies;
        }


        ///---------------------------------------------------------------------------------
        /// <summary>
        /// Set the service params
        /// (appends them to the ImagePath of the service in the registry)
        /// </summary>
        /// <param name="ServName"></param>
        /// <param name="servParameters"></param>
        //---------------------------------------------------------------------------------
        private void SetServiceParameters(string ServName, string[] servParameters)
        {
            // Appends each parameter, preceded by a space, to the service's ImagePath after
            // trimming it. For example, "svc.exe " with {"-a","-b"} becomes "svc.exe -a -b".
            // Existing text is kept, so calling this twice repeats the arguments. There is no try
            // here, so registry exceptions go to the caller.
            if (servParameters != null)
            {
                if (servParameters.Length > 0)
                {
                    RegistryKey rk = Registry.LocalMachine;
                    // CreateSubKey opens the key if it exists and creates it otherwise. A newly
                    // created key has no ImagePath, in which case nothing is written.
                    RegistryKey kx = rk.CreateSubKey("SYSTEM\\CurrentControlSet\\Services\\" + ServName);
                    if (kx != null)
                    {
                        object sval = kx.GetValue("ImagePath");
                        if (sval != null)
                        {
                            string regData = sval.ToString();
                            if (regData != null)
                            {
                                regData = regData.Trim();
                                //Build options string
                                string Add_Data = string.Empty;
                                for (int i = 0; i < servParameters.Length; i++)
                                {
                                    // Builds the suffix by concatenation in input order. Null
                                    // elements add only the separating space.
                                    Add_Data += " " + servParameters[i];
                                }
                                regData += Add_Data;
                                kx.SetValue("ImagePath", regData);
                            }
                        }
                        kx.Close();
                        rk.Close();
                    }
                }
            }
        }

        //---------------------------------------------------------------------------------
        /// <summary>
        /// For a given windows service, it installs it in the system (as a service)
        /// </summary>
        /// <param name="serviceName">Service Name</param>
        /// <param name="displayName">Service Display Name</param>
        /// <param name="exePath">service Path</param>
        /// <param name="userLogin">user login</param>
        /// <param name="password">user password</param>
        /// <param name="servParameters">service parameters</param>
        /// <param name="errMsg">if some error, errMsg contains the error message</param>
        /// <returns>result of the function (true if it installs the service</returns>
        //---------------------------------------------------------------------------------
        public bool InstallWinService(string serviceName, string displayName, string exePath, string userLogin, string password, string[] servParameters, out string errMsg)
        {
            bool bRes = false;

            try
            {
                errMsg = string.Empty;
                bRes = false;
                // With an empty serviceName the existence check is skipped, and installation goes
                // ahead with that name. A lookup failure other than "not installed" also leads to
                // the install branch, with its text still in errMsg, so a true result can come
                // with a non-empty errMsg.
                if (!string.IsNullOrEmpty(serviceName) && IsServiceInstalled(serviceName, out errMsg))
                {
                    errMsg = "An instance of the service is already existed.";
                }
                else
                {
                    ServiceProcessInstaller processInstaller = new ServiceProcessInstaller();
                    // With no login, the service runs as LocalSystem. With a login, Username and
                    // Password are set and Account is left at the installer's default.
                    if (string.IsNullOrEmpty(userLogin))
                    {
                        //if no user
                        processInstaller.Account = ServiceAccount.LocalSystem;
                    }
                    else
                    {
                        processInstaller.Username = userLogin;
                        processInstaller.Password = password;
                    }


                    ServiceInstaller serviceInstaller = new ServiceInstaller();
                    //Set the service name
                    serviceInstaller.ServiceName = serviceName;
                    serviceInstaller.DisplayName = displayName;
                    serviceInstaller.Description = null;
                    // New services are always registered with Manual start and no description.
                    // ChangeStartUpMode can change the start mode afterwards.
                    serviceInstaller.StartType = ServiceStartMode.Manual;

                    // The plain Installer groups the process and service installers. The
                    // TransactedInstaller around it rolls back what was done if any step of
                    // Install fails.
                    Installer i = new Installer();
                    //add installer instances
                    i.Installers.Add(processInstaller);
                    i.Installers.Add(serviceInstaller);

                    TransactedInstaller ti = new TransactedInstaller();
                    ti.Installers.Add(i);
                    // Produces one context option, "/assemblypath=<exePath>", which
                    // ServiceInstaller reads as the executable to register. Splitting on ';' turns
                    // a path containing ';' into several options. For example, "a.exe" gives
                    // {"/assemblypath=a.exe"}.
                    string[] commandLineOptions = (string.Format("/assemblypath={0}", exePath).Split(new Char[] { ';' }));
                    // The first argument of InstallContext is the installer log file path.
                    InstallContext ic = new InstallContext(@".\", commandLineOptions);
                    ti.Context = ic;

                    //do the real installation
                    ti.Install(new Hashtable());

                    //define the service startup parameters
                    SetServiceParameters(serviceName, servParameters);

                    // bRes is set only after the ImagePath update. If SetServiceParameters throws,
                    // the service is already installed but this method returns false with the
                    // exception message.
                    bRes = true;
                }
            }
            catch (System.ComponentModel.Win32Exception win32ex)
            {
                // Each case only rewrites errMsg, and bRes stays false.
                switch (win32ex.NativeErrorCode)
                {
                    case 1073:  //object already exists
                        errMsg = string.Format("The specified service already exists.");
                        break;
                    case 1055:  //service database locked
                        errMsg = string.Format("The service database is locked.");
                        break;
                    case 1072:  //object marked for deletion
                        errMsg = string.Format("Win32 Exception {0} - The specified service '{1}' has been marked for deletion: {2}", win32ex.NativeErrorCode, serviceName, win32ex.Message);
                        break;
                    default:
                        errMsg = string.Format("Win32 Exception {0} when installing service '{1}': {2}", win32ex.NativeErrorCode, serviceName, win32ex.Message);
                        break;
                }                
            }
            catch (InvalidOperationException InvalidOpeExcept)
            {
                errMsg = string.Format("Invalid Operation Exception when installing the service '{0}': {1}", serviceName, InvalidOpeExcept.Message);
            }
            catch (Exception ex)
            {
                errMsg = string.Format("Got exception when installing the service '{0}': {1}", serviceName, ex.Message);
            }
            return bRes;
        }

        //---------------------------------------------------------------------------------
        /// <summary>
        /// For a given windows service, unistalls it (removes it as an windows service)
        /// </summary>
        /// <param name="serviceName">Service Name</param>
        /// <param name="displayName">Service Display Name</param>
        /// <param name="errMsg">if some error, errMsg contains the error message</param>
        /// <returns>result of the function (true if it removes the service</returns>
        //---------------------------------------------------------------------------------
        public bool UnInstallService(string serviceName, string displayName, out string errMsg)
        {
            // Removes a service by name. It stops the service first when that is possible and then
            // runs a TransactedInstaller Uninstall.
            bool bRes = false;
            try
            {
                errMsg = string.Empty;
                bRes = false;
                if (!string.IsNullOrEmpty(serviceName))
                {
                    if (IsServiceInstalled(serviceName, out errMsg))
                    {
                        ServiceController serviceLib = null;
                        TransactedInstaller ti = null;
                        ServiceProcessInstaller processInstallerLib = null;
                        ServiceInstaller serviceInstallerLib = null;

                        //Stop the service  
                        serviceLib = new ServiceController();
                        // The stop is only requested and not waited for. Refresh is called once
                        // with no polling loop, so the removal below can start while the service
                        // is still stopping.
                        serviceLib.ServiceName = serviceName;
                        if (serviceLib.CanStop)
                        {
                            serviceLib.Stop();
                            serviceLib.Refresh();
                            serviceLib.Close();
                        }

                        //Uninstall the service
                        processInstallerLib = new ServiceProcessInstaller();
                        processInstallerLib.Account = ServiceAccount.LocalSystem;
                        processInstallerLib.Username = null;
                        processInstallerLib.Password = null;

                        serviceInstallerLib = new ServiceInstaller();
                        // ServiceName is what tells ServiceInstaller which service to remove, and
                        // the display name passed in is carried along.
                        serviceInstallerLib.ServiceName = serviceName;
                        serviceInstallerLib.DisplayName = displayName;
                        serviceInstallerLib.Description = null;
                        serviceInstallerLib.StartType = ServiceStartMode.Automatic;

                        Installer i = new Installer();
                        //add installer instances
                        i.Installers.Add(processInstallerLib);
                        i.Installers.Add(serviceInstallerLib);
                        ti = new TransactedInstaller();
                        ti.Installers.Add(i);
                        // The assembly path comes from the assembly running this code, not from
                        // the service's own executable.
                        string[] commandLineOptions = (string.Format("/assemblypath={0}", Assembly.GetExecutingAssembly().Location)).Split(new Char[] { ';' });
                        InstallContext ic = new InstallContext("", commandLineOptions);
                        ti.Context = ic;

                        //remove the service
                        ti.Uninstall(null);
                        bRes = true;
                    }
                    else
                    {
                        // An absent service and an empty name (below) produce the same message.
                        errMsg = "The service not found.";
                    }
                }
                else
                {
                    errMsg = "The service not found.";
                }
            }
            catch (System.ComponentModel.Win32Exception win32ex)
            {
                // Each branch only sets errMsg, and bRes stays false.
                if (win32ex.NativeErrorCode == 1055)  //locked
                {
                    errMsg = string.Format("The service database is locked.");
                }
                else
                {
                    errMsg = string.Format("Win32 Exception {0} when removing service '{1}': {2}", win32ex.NativeErrorCode, serviceName, win32ex.Message);
                }
            }
            catch (InvalidOperationException InvalidOpeExcept)
            {
                errMsg = string.Format("Invalid Operation Exception when removing the service '{0}': {1}", serviceName, InvalidOpeExcept.Message);
            }
            catch (Exception ex)
            {
                errMsg = string.Format("Got exception when removing the service '{0}': {1}", serviceName, ex.Message);
            }
            return bRes;
        }

        //---------------------------------------------------------------------------------
        /// <summary>
        /// For a given windows service, unistalls it (removes it as an windows service)
        /// using an async funcion
        /// </summary>
        /// <param name="serviceName">Service Name</param>
        /// <param name="displayName">Service Display Name</param>
        /// <param name="errMsg">if some error, errMsg contains the error message</param>
        /// <returns>result of the function (true if it removes the service</returns>
        //---------------------------------------------------------------------------------
        public bool UnInstallServiceAsync(string serviceName, string displayName, out string errMsg)
        {
            // Runs UnInstallService on a new foreground thread after a synchronous existence
            // check. true means only that the thread was launched.
            bool bRes = false;
            errMsg = string.Empty;

            if (!string.IsNullOrEmpty(serviceName))
            {
                if (IsServiceInstalled(serviceName, out errMsg))
                {
                    Thread thdTumbling = new Thread(DeleteServiceThreadProc);
                    // Unlike the start and stop variants, index 1 carries the display name,
                    // because DeleteServiceThreadProc needs both elements.
                    object[] parameters = new object[] { serviceName, displayName};

                    thdTumbling.Start(parameters);
                    bRes = true;
                }
            }
            return bRes;
        }

        //---------------------------------------------------------------------------------
        /// <summary>
        /// Thread procedure that removes the service (name and display name as parameters)
        /// </summary>
        /// <param name="parameters"></param>
        //---------------------------------------------------------------------------------
        private void DeleteServiceThreadProc(object parameters)
        {
            if (parameters != null)
            {
                string tmpErr = string.Empty;
                object[] parArray = (object[])parameters;
                // An array with only one element does nothing, because both the name and the
                // display name are required. The removal result and tmpErr are dropped.
                if (parArray.Length > 1)
                {
                    string tmpsrvName = (string)parArray[0];
                    string tmpsrvDispName = (string)parArray[1];


                    this.UnInstallService(tmpsrvName, tmpsrvDispName, out tmpErr);
                }
            }
        }

        //---------------------------------------------------------------------------------
        /// <summary>
        /// For a given service name, returns the status of the service
        /// </summary>
        /// <param name="serviceName">service name</param>
        /// <param name="sServStatus">service status</param>
        /// <param name="errMsg">contains the message error if any</param>
        /// <returns></returns>
        //---------------------------------------------------------------------------------
        public bool GetServiceStatus(string serviceName, out string sServStatus, out string errMsg)
        {
            bool bRes = false;
            // Starts as "Unknow" so that every false path returns this text.
            sServStatus = "Unknow";
            try
            {
                errMsg = string.Empty;
                if (!string.IsNullOrEmpty(serviceName))
                {
                    if (IsServiceInstalled(serviceName, out errMsg))
                    {
                        // MachineName is set to this computer's name, so the query goes to the
                        // local service manager.
                        ServiceController controller = new ServiceController() {ServiceName = serviceName, MachineName = Environment.MachineName };
                        
                        // stNow is captured from this controller's first status query. The Refresh
                        // and Close that follow do not change the captured value.
                        ServiceControllerStatus stNow = controller.Status;
                        //refresh the status of the controller
                        controller.Refresh();
                        controller.Close();  //close the controller to avoid blocking situation

                        // Maps the state to display text. These strings match SendServiceState
                        // except "Continue Pending", which has a space here. Any unlisted value
                        // gives "Unknow" but still returns true.
                        switch (stNow)
                        {
                            case ServiceControllerStatus.Stopped:
                                sServStatus = "Stopped";
                                break;
                            case ServiceControllerStatus.Paused:
                                sServStatus = "Paused";
                                break;
                            case ServiceControllerStatus.StopPending:
                                sServStatus = "Stop Pending";
                                break;
                            case ServiceControllerStatus.PausePending:
                                sServStatus = "Pause Pending";
                                break;
                            case ServiceControllerStatus.StartPending:
                                sServStatus = "Start Pending";
                                break;
                            case ServiceControllerStatus.Running:
                                sServStatus = "Running";
                                break;
                            case ServiceControllerStatus.ContinuePending:
                                sServStatus = "Continue Pending";
                                break;
                            default:
                                sServStatus = "Unknow";
                                break;
                        }
                        bRes = true;
                    }
                    else
                    {
                        errMsg = string.Format("The service '{0}' not found.", serviceName);
                    }
                }
                else
                {
                    errMsg = string.Format("The service '{0}' not found.", serviceName);
                }
            }
            catch (InvalidOperationException InvalidOpeExcept)
            {
                errMsg = string.Format("Invalid Operation Exception when getting the status of the service '{0}': {1}", serviceName, InvalidOpeExcept.Message);
            }
            catch (Exception ex)
            {
                errMsg = string.Format("Got exception when getting the status of the service '{0}': {1}", serviceName, ex.Message);
            }
            return bRes;
        }

        //---------------------------------------------------------------------------------
        /// <summary>
        /// For a given service name, returns its start up mode (Automatic or manual)
        /// </summary>
        /// <param name="serviceName">service name</param>
        /// <param name="startMode">start up mode</param>
        /// <param name="errMsg">message error if any</param>
        /// <returns></returns>
        //---------------------------------------------------------------------------------
        public bool GetServiceStartUpMode(string serviceName, out string startMode, out string errMsg)
        {
            // startMode stays empty on every false path.
            startMode = string.Empty;
            bool bRes = false;
            try
            {
                errMsg = string.Empty;
                if (!string.IsNullOrEmpty(serviceName))
                {
                    if (IsServiceInstalled(serviceName, out errMsg))
                    {
                        // Binds to the WMI Win32_Service instance by name, the same way
                        // ChangeStartUpMode does.
                        ManagementObject collectorServices = new ManagementObject(new ManagementPath("Win32_Service.Name='" + serviceName + "'"));
                        // Win32_Service reports StartMode as text such as "Auto", "Manual" or
                        // "Disabled". Only text containing "Auto" becomes "Automatic", and
                        // everything else, "Disabled" included, is reported as "Manual". If the
                        // property is null, ToString throws and the catch sets errMsg.
                        startMode = collectorServices["StartMode"].ToString();
                        if (startMode.Contains("Auto"))
                        {
                            startMode = "Automatic";
                        }
                        else
                        {
                            startMode = "Manual";
                        }
                        bRes = true;
                    }
                    else
                    {
                        errMsg = string.Format("The service '{0}' not found.", serviceName);
                    }
                }
                else
                {
                    errMsg = string.Format("The service '{0}' not found.", serviceName);
                }
            }
            catch (InvalidOperationException InvalidOpeExcept)
            {
                errMsg = string.Format("Invalid Operation Exception when retrieving the start up mode of the service '{0}': {1}", serviceName, InvalidOpeExcept.Message);
            }
            catch (Exception ex)
            {
                errMsg = string.Format("Got exception when retrieving the start up mode of the service '{0}': {1}", serviceName, ex.Message);
            }
            return bRes;
        }

        //---------------------------------------------------------------------------------
        /// <summary>
        /// retrieve the service displayed name
        /// </summary>
        /// <param name="serviceName"></param>
        /// <param name="displayName"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        //---------------------------------------------------------------------------------
        public bool GetServiceDisplayName(string serviceName, out string displayName, out string errMsg)
        {
            errMsg = string.Empty;
            displayName = string.Empty;
            bool bRes = false;
            try
            {
                if (!string.IsNullOrEmpty(serviceName))
                {
                    if (IsServiceInstalled(serviceName, out errMsg))
                    {
                        // Reading DisplayName queries the service manager, and an exception from
                        // that query is handled by the catches below.
                        ServiceController controller = new ServiceController();
                        controller.ServiceName = serviceName;
                        displayName = controller.DisplayName;
                        controller.Close();  //close the controller to avoid blocking situation
                        bRes = true;
                    }
                    else
                    {
                        errMsg = string.Format("The service '{0}' not found.", serviceName);
                    }
                }
                else
                {
                    errMsg = string.Format("The service '{0}' not found.", serviceName);
                }
            }
            catch (InvalidOperationException InvalidOpeExcept)
            {
                errMsg = string.Format("Invalid Operation Exception when getting displayed name of the service '{0}': {1}", serviceName, InvalidOpeExcept.Message);
            }
            catch (Exception ex)
            {
                errMsg = string.Format("Got exception when getting displayed name of the service '{0}': {1}", serviceName, ex.Message);
            }
            return bRes;
        }

        //--------------------------------------------------------
        /// <summary>
        /// For a given corba port, service name writes the information into the registry
        /// see the omni-ORB de registry structure
        /// </summary>
        /// <param name="corbaPort"></param>
        /// <param name="serviceName"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        //--------------------------------------------------------
        public bool WriteServRegistryCorbaPort(int corbaPort, string serviceName, out string errMsg)
        {
            //example of registry
            //HKEY_LOCAL_MACHINE\SOFTWARE\TORRIRA\CORBA\OMNIORB280\SupervisorStarter-6432\BOAiiopPort REG_SZ 6432
            RegistryKey rk = Registry.LocalMachine;
            // bCreate is the return value. It becomes true once the Corba key has been created or
            // opened, even if the per-service write later does nothing.
            RegistryKey kx = null;
            string tmpStr = string.Empty;
            bool bCreate = false;
            errMsg = string.Empty;

            try
            {
                // Registry key names are case-insensitive, so this mixed-case path and the
                // upper-case example above refer to the same key.
                string tmpVar = @"Software\Torrira\Corba";
                // CreateSubKey creates any missing levels of the path in one call and returns the
                // key writable, or null when it fails. A null return leads to the attempt through
                // the parent key below.
                Microsoft.Win32.RegistryKey key = rk.CreateSubKey(tmpVar);
                if (key == null)
                {
                    key = rk.CreateSubKey(@"Software\Torrira");
                    if (key != null)
                    {
                        key.Close();
                        // If this second attempt also returns null, Close throws
                        // NullReferenceException, which the generic catch reports while bCreate is
                        // still false.
                        key = rk.CreateSubKey(@"Software\Torrira\Corba");
                        key.Close();
                        bCreate = true;
                    }
                }
                else
                {
                    bCreate = true;
                    key.Close();
                }

                if (bCreate)
                {
                    tmpVar = @"Software\Torrira\Corba\OmniOrb280";
                    // Creates or opens the OmniOrb280 level and releases it straight away, because
                    // only the per-service key below is written to.
                    Microsoft.Win32.RegistryKey retKey = rk.CreateSubKey(tmpVar);
                    if (retKey == null)
                    {
                        retKey = rk.CreateSubKey(@"Software\Torrira\Corba\OmniOrb280");
                        retKey.Close();
                    }
                    else
                    {
                        retKey.Close();
                    }

                    tmpVar = string.Format(@"Software\Torrira\Corba\OmniOrb280\{0}", serviceName);
                    // CreateSubKey opens the per-service key if it exists, so an existing
                    // BOAiiopPort value is overwritten rather than duplicated.
                    retKey = rk.CreateSubKey(tmpVar);
                    if (retKey == null)
                    {
                        retKey = rk.CreateSubKey(string.Format(@"Software\Torrira\Corba\OmniOrb280\{0}", serviceName));
                    }

                    if (retKey != null)
                    {
                        // The port is written as its decimal text through a string SetValue, and
                        // any int is accepted, including zero or a negative number.
                        retKey.SetValue("BOAiiopPort", corbaPort.ToString());
                        retKey.Close();
                    }
                    rk.Close();
                }
                else
                {
                    // Reached only when the Corba key could not be created even after the attempt
                    // through the parent key.
                    errMsg = string.Format("cannot open the corba registry for the service '{0}'", serviceName);
                }
            }
            catch (InvalidOperationException InvalidOpeExcept)
            {
                errMsg = string.Format("Invalid Operation Exception when trying to update the corba registry for the service '{0}': {1}", serviceName, InvalidOpeExcept.Message);
            }
            catch (Exception ex)
            {
                errMsg = string.Format("Got exception when trying to update the corba registry for the service '{0}': {1}", serviceName, ex.Message);
            }
            // Returns bCreate rather than a separate result flag. An exception thrown after
            // bCreate was set, for example during the per-service write, therefore returns true
            // together with a non-empty errMsg.
            return bCreate;
        }

        #endregion
    }
}
