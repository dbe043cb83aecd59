using Microsoft.Web.Administration;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading;
using System.Web.Configuration;
using System.Xml;
using Torrira.Installer.EnvironmentConfig;

namespace Torrira.Installer

{
    public partial class BaseInstallerModule : IInstallerModule
    {
        /// <summary>
        /// Returns true when both names resolve to at least one common address; empty, null or
        /// "(local)" mean this machine. Any other failure is logged and reported as no match.
        /// </summary>
        public bool CompareMachinesAdresses(String _name1, String _name2)
        {
            IPHostEntry iph = null;
            Hashtable addresses = null;

            try
            {
                addresses = new Hashtable();
                if (_name1 == null || _name1.Length == 0)
                {
                    string localHostName = null;
                    try
                    {
                        localHostName = Dns.GetHostName();
                    }
                    catch
                    {
                        localHostName = null;
                    }

                    if (localHostName == null || localHostName.Length == 0)
                        localHostName = "127.0.0.1";

                    // The loopback address is stored explicitly because the host entry for the
                    // machine name may list only its network addresses.
                    addresses.Add("127.0.0.1", null);
                    iph = System.Net.Dns.GetHostEntry(localHostName);
                }
                else
                {
                    if (0 == String.Compare(_name1, "(local)", true))
                        _name1 = "127.0.0.1";

                    try
                    {
                        if (0 == String.Compare(_name1, "127.0.0.1", true))
                        {
                            addresses.Add("127.0.0.1", null);
                            iph = Dns.GetHostEntry(Dns.GetHostName());
                        }
                        else
                            iph = Dns.GetHostEntry(_name1);
                    }
                    catch (SocketException ex)
                    {
                        iph = null;
                        // 11001 is the socket error for an unknown host; the raw name is then kept
                        // as its own key so an identical unresolvable second name still matches.
                        if (ex.ErrorCode == 11001) //No such host is known
                            addresses.Add(_name1, null);
                        else
                            throw ex;
                    }
                }

                if (iph != null)
                    for (int i = 0; i < iph.AddressList.Length; i++)
                        if (!addresses.ContainsKey(iph.AddressList[i].ToString()))
                            addresses.Add(iph.AddressList[i].ToString(), null);


                if (_name2 == null || _name2.Length == 0)
                {
                    string localHostName = null;
                    try
                    {
                        localHostName = Dns.GetHostName();
                    }
                    catch
                    {
                        localHostName = null;
                    }

                    if (localHostName == null || localHostName.Length == 0)
                        localHostName = "127.0.0.1";

                    // The first name was already local, so an empty second name means the same
                    // machine and no second lookup is needed.
                    if (addresses.ContainsKey("127.0.0.1"))
                    {
                        return true;
                    }

                    // Unlike the first block, this looks up Dns.GetHostName() directly, so the
                    // fallback name computed above is never used here.
                    iph = System.Net.Dns.GetHostEntry(Dns.GetHostName());
                }
                else
                {
                    if (0 == String.Compare(_name2, "(local)", true))
                        _name2 = "127.0.0.1";

                    try
                    {
                        if (0 == String.Compare(_name2, "127.0.0.1", true))
                        {
                            if (addresses.ContainsKey("127.0.0.1"))
                            {
                                return true;
                            }
                            iph = System.Net.Dns.GetHostEntry(Dns.GetHostName());
                        }
                        else
                            iph = Dns.GetHostEntry(_name2);
                    }
                    catch (SocketException ex)
                    {
                        iph = null;
                        if (ex.ErrorCode == 11001) //No such host is known
                        {
                            // Both names failed to resolve, so they match only when the
                            // unresolvable text is the same as the one stored for the first name.
                            if (addresses.ContainsKey(_name2))
                                return true;
                        }
                        else
                            throw ex;
                    }
                }

                // Any shared address between the two lookups counts as the same machine; one
                // overlap is enough.
                if (iph != null)
                    for (int i = 0; i < iph.AddressList.Length; i++)
                        if (addresses.ContainsKey(iph.AddressList[i].ToString()))
                            return true;

                return false;
            }
            catch (Exception ex)
            {
                // All other exceptions, including lookup errors on the second name, end as false
                // rather than propagating.
                DoVerboseStep(this, "CompareMachinesAdresses exception: ", ex, InstallationProcessState.Processing, InstallationHealthState.Warning);
                return false;
            }
        }

        public virtual void LoadRegistry(string fromFile)
        {
            DoVerboseStep(this, "Pushing registry file " + fromFile + "...", InstallationProcessState.Processing, InstallationHealthState.Good);
            if (File.Exists(fromFile))
                ProcessWithOutput("regedit.exe", "/s \"" + fromFile + "\"");
            else
                DoVerboseStep(this, "Registry file " + fromFile + " does not exist.", InstallationProcessState.Error, InstallationHealthState.Error);
        }

        /* <param name="_ServiceName">Service name</param>
         * <param name="_dependencies">Service names dependencies array</param> */
        public void SetServiceDependencies(string _ServiceName, string[] _dependencies)
        {
            RegistryKey ServiceRegKey = null;

            string[] currentListOError = null;
            Hashtable hashDependencies = null;

            try
            {
                DoVerboseStep(this, "Setting dependencies for service " + _ServiceName, InstallationProcessState.Processing, InstallationHealthState.Good);

                hashDependencies = new Hashtable();

                ServiceRegKey = GetRegistryKey("SYSTEM\\CurrentControlSet\\Services\\" + _ServiceName, true);

                if (ServiceRegKey != null)
                {
                    int i = 0;
                    Object value = ServiceRegKey.GetValue("DependOnService");
                    if (value != null)
                    {
                        currentListOError = (string[])value;
                        for (i = 0; i < currentListOError.Length; i++)
                            if (!hashDependencies.ContainsKey(currentListOError[i]))
                                hashDependencies.Add(currentListOError[i], null);
                    }
                    // The Hashtable drops duplicates, so listing a dependency that is already
                    // present leaves it once; the written order follows hash order, not the
                    // original order.
                    for (i = 0; i < _dependencies.Length; i++)
                        if (!hashDependencies.ContainsKey(_dependencies[i]))
                            hashDependencies.Add(_dependencies[i], null);

                    currentListOError = new string[hashDependencies.Count];
                    i = 0;
                    foreach (DictionaryEntry dep in hashDependencies)
                        currentListOError[i++] = dep.Key.ToString();

                    // The whole merged list is rewritten as REG_MULTI_SZ, the type the service
                    // control manager reads for DependOnService.
                    ServiceRegKey.SetValue("DependOnService", currentListOError, RegistryValueKind.MultiString);
                    ServiceRegKey.Close();
                    ServiceRegKey = null;
                }
                else
                {
                    DoVerboseStep(this, "No entry in the registry for the service SYSTEM\\CurrentControlSet\\Services\\" + _ServiceName, InstallationProcessState.Error, InstallationHealthState.Error);
                }
            }
            catch (Exception ex)
            {
                DoVerboseStep(this, "Set service dependencies for " + _ServiceName + " - exception: ", ex, InstallationProcessState.Error, InstallationHealthState.Error);
            }
            finally
            {
                if (ServiceRegKey != null)
                {
                    ServiceRegKey.Close();
                    ServiceRegKey = null;
                }
            }
        }

        public void RemoveServiceDependencies(string _ServiceName, string[] _dependencies)
        {
            RegistryKey ServiceRegKey = null;

            string[] currentListOError = null;
            Hashtable hashDependencies = null;

            try
            {
                DoVerboseStep(this, "Setting dependencies for service " + _ServiceName, InstallationProcessState.Processing, InstallationHealthState.Good);

                hashDependencies = new Hashtable();

                ServiceRegKey = GetRegistryKey("SYSTEM\\CurrentControlSet\\Services\\" + _ServiceName, true);

                if (ServiceRegKey != null)
                {
                    int i = 0;
                    Object value = ServiceRegKey.GetValue("DependOnService");
                    if (value != null)
                    {
                        currentListOError = (string[])value;
                        for (i = 0; i < currentListOError.Length; i++)
                            if (!hashDependencies.ContainsKey(currentListOError[i]))
                                hashDependencies.Add(currentListOError[i], null);
                    }
                    // Names not currently listed are ignored; if everything is removed an empty
                    // multi-string is written rather than the value being deleted.
                    for (i = 0; i < _dependencies.Length; i++)
                        if (hashDependencies.ContainsKey(_dependencies[i]))
                            hashDependencies.Remove(_dependencies[i]);

                    currentListOError = new string[hashDependencies.Count];
                    i = 0;
                    foreach (DictionaryEntry dep in hashDependencies)
                        currentListOError[i++] = dep.Key.ToString();

                    ServiceRegKey.SetValue("DependOnService", currentListOError, RegistryValueKind.MultiString);
                    ServiceRegKey.Close();
                    ServiceRegKey = null;
                }
                else
                {
                    DoVerboseStep(this, "No entry in the registry for the service SYSTEM\\CurrentControlSet\\Services\\" + _ServiceName, InstallationProcessState.Error, InstallationHealthState.Error);
                }
            }
            catch (Exception ex)
            {
                DoVerboseStep(this, "Set service dependencies for " + _ServiceName + " - exception: ", ex, InstallationProcessState.Error, InstallationHealthState.Error);
            }
            finally
            {
                if (ServiceRegKey != null)
                {
                    ServiceRegKey.Close();
                    ServiceRegKey = null;
                }
            }
        }

        public bool SetRegistryValues(RegistryKey _hive, string _keyPath, object[,] _array)
        {
            RegistryKey rk = null; ;
            bool success = false;

            try
            {
                if (_hive == null || string.IsNullOrEmpty(_keyPath) || _array == null)
                    return false;

                // Leading backslashes are stripped because OpenSubKey expects a path relative to
                // the hive.
                while ((_keyPath.Length > 0 && '\\' == _keyPath[0]))
                    _keyPath = _keyPath.Substring(1);

                // A key that does not exist is not created; the method then returns false without
                // writing anything.
                rk = _hive.OpenSubKey(_keyPath, true);

                if (rk != null)
                {
                    // Each row is {name, RegistryValueKind, value}; column 1 is cast to the kind
                    // and column 2 is written, so a row like {"Port", RegistryValueKind.DWord, 80}
                    // sets Port to 80.
                    for (int ix = 0; ix < _array.GetLength(0); ix++)
                        rk.SetValue((_array[ix, 0]).ToString(), _array[ix, 2], (RegistryValueKind)(_array[ix, 1]));

                    success = true;
                }
            }
            catch
            {
                success = false;
            }
            finally
            {
                if (rk != null)
                {
                    rk.Close(); rk = null;
                }
            }
            return success;
        }

        public void SetRegistryKeyAccessRights(string keyName)
        {
            try
            {
                RegistryKey rk;
                rk = GetRegistryKey(keyName, true);
                if (rk != null)
                {
                    // A fresh RegistrySecurity holding only this rule replaces the key's access
                    // list, and the inherit flags carry it to subkeys and values.
                    RegistrySecurity rs = new RegistrySecurity();
                    SecurityIdentifier everyoneSI = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

                    InheritanceFlags iFlag = InheritanceFlags.ObjectInherit;
                    iFlag = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;

                    PropagationFlags pFlag = PropagationFlags.None;
                    pFlag = PropagationFlags.None;

                    RegistryAccessRule rar = new RegistryAccessRule(everyoneSI, RegistryRights.FullControl, iFlag, pFlag, AccessControlType.Allow);
                    rs.AddAccessRule(rar);

                    rk.SetAccessControl(rs);
                }
                else
                {
                    DoVerboseStep(this, "Key : " + keyName + " not found...", InstallationProcessState.Error, InstallationHealthState.Error);
                }
            }
            catch (Exception ex)
            {
                DoVerboseStep(this, "Error when setting registry security : ", ex, InstallationProcessState.Error, InstallationHealthState.Error);
            }
        }

        public void UpdateRegistryKeyValue(RegistryKey baseKey, string propertyName, string valueToSet, RegistryValueKind dataType, Boolean useEncrypt)
        {
            string encryptedValue;
            // The stored value is the output of VxMethod1 when encryption is requested, otherwise
            // the plain text.
            if (useEncrypt)
                VxMethod1(valueToSet, out encryptedValue);
            else
                encryptedValue = valueToSet;

            baseKey.SetValue(propertyName, encryptedValue, dataType);
        }


        public WinPlatForm GetPlatForm()
        {
            WinPlatForm returnW = WinPlatForm.Unknown;
            int major = 0, minor = 0, build = 0;
            GetOSVersion(out major, out minor, out build);

            // Only major versions 5 and 6 are mapped; anything newer stays Unknown.
            // Environment.OSVersion may also report an older version to processes without a
            // compatibility manifest.
            if (5 == major)
            {
                returnW = WinPlatForm.Win2000;
                if (minor == 0)
                    returnW = WinPlatForm.Win2000;
                else if (1 == minor)
                    returnW = WinPlatForm.Win2003;
                else if (2 == minor)
                    returnW = WinPlatForm.Win2003;
            }
            else if (6 == major)
            {
                returnW = WinPlatForm.Vista;
                if (minor == 0)
                    returnW = WinPlatForm.Vista;
                else if (1 == minor)
                    returnW = WinPlatForm.Win2008;
            }

            return returnW;
        }
        public void GetOSVersion(out int _Major, out int _Minor, out int _Build)
        {
            OperatingSystem os = Environment.OSVersion;

            _Major = os.Version.Major;
            _Minor = os.Version.Minor;
            _Build = os.Version.Build;
        }

        public virtual void RegisterWindowsServiceDependencies(string _serviceName, string[] _dependenServicesName)
        {
            try
            {
                if (CheckIfServiceExists(_serviceName))
                {
                    foreach (string _serviceNameDepend in _dependenServicesName)
                    {
                        if (CheckIfServiceExists(_serviceNameDepend))
                        {
                            // The controller is created per dependency so ServicesDependedOn
                            // reflects changes made by earlier sc calls in this loop.
                            ServiceController service = new ServiceController(_serviceName);
                            ServiceController[] sc1 = service.ServicesDependedOn;
                            // The new dependency is appended to the existing ones because sc
                            // config depend= replaces the full list instead of adding to it.
                            if (sc1.FirstOrDefault(_s => _s.ServiceName == _serviceNameDepend) == null)
                            {

                                //sc config would look like: sc config testService2 depend=Workstation/testService1



                                string configScript = @"config ""{0}"" depend=""{1}"" "; //formatted string with {0} = _serviceName, {1} dependent services
                                string dependServiceNames = @"";
                                foreach (ServiceController sc in sc1)
                                {
                                    if (dependServiceNames.Length > 0)
                                        dependServiceNames += @"/";

                                    dependServiceNames += sc.ServiceName;
                                }
                                if (dependServiceNames.Length > 0)
                                    dependServiceNames += @"/";

                                dependServiceNames += _serviceNameDepend;

                                // A quote would break the quoted sc arguments, so such names are
                                // skipped and the loop moves to the next dependency.
                                if (_serviceName.Contains("\"") || dependServiceNames.Contains("\""))
                                {
                                    DoVerboseStep(this, "RegisterWindowsServiceDependencies: invalid character in service names for service " + _serviceName, InstallationProcessState.Processing, InstallationHealthState.Warning);
                                    continue;
                                }

                                // With dependencies Workstation and testService1 on testService2
                                // this yields: config "testService2"
                                // depend="Workstation/testService1".
                                configScript = string.Format(configScript, _serviceName, dependServiceNames);

                                //DOS COM:  sc config testService2 depend=Workstation/testService1
                                DoVerboseStep(this, "RegisterWindowsServiceDependencies: Setting DependOf " + _serviceNameDepend + " to the  " + _serviceName + " using DOS command: SC " + configScript, InstallationProcessState.Processing, InstallationHealthState.Good);
                                ProcessWithOutput("sc", configScript);
                            }
                            else
                            {
                                DoVerboseStep(this, "RegisterWindowsServiceDependencies the " + _serviceNameDepend + " already listed in service dependency for service " + _serviceName + "  so, no need to add it once more ", InstallationProcessState.Processing, InstallationHealthState.Good);
                            }
                        }
                        else
                        {
                            DoVerboseStep(this, "RegisterWindowsServiceDependencies could not find the dependency service " + _serviceNameDepend, InstallationProcessState.Processing, InstallationHealthState.Warning);
                        }

                    }
                }
                else
                {
                    DoVerboseStep(this, "RegisterWindowsServiceDependencies could not find the target service " + _serviceName, InstallationProcessState.Processing, InstallationHealthState.Warning);
                }


            }
            catch (Exception exc)
            {
                DoVerboseStep(this, "Error setting service dependencies(" + _dependenServicesName?.ToString() + ") on Service '" + _serviceName + "' ", exc, InstallationProcessState.Error, InstallationHealthState.Error);
            }

        }

        public void SetServiceRestartOnFailure(string _ServiceName, bool _bSet)
        {
            if (_bSet)
                DoVerboseStep(this, "Setting Service Restart on failure (" + _ServiceName + ")...", InstallationProcessState.Processing, InstallationHealthState.Good);
            else
                DoVerboseStep(this, "Removing Service Restart on failure (" + _ServiceName + ")...", InstallationProcessState.Processing, InstallationHealthState.Good);

            try
            {
                // SetRestartOnFailure takes a numeric flag, 1 to enable and 0 to remove; a
                // non-zero return is treated as an error code and logged.
                UInt32 bSet = (_bSet ? 1u : 0u);
                UInt32 uiReturn = SetRestartOnFailure(_ServiceName, bSet);
                if (uiReturn != 0)
                    DoVerboseStep(this, "Setting Service Restart on failure " + _ServiceName + " failed: error #" + uiReturn.ToString(), InstallationProcessState.Error, InstallationHealthState.Error);
            }
            catch (Exception ex)
            {
                DoVerboseStep(this, "Setting Service Restart on failure " + _ServiceName + " exception ", ex, InstallationProcessState.Error, InstallationHealthState.Error);
            }
        }
        public Hashtable GetWebSites()
        {
            Hashtable Sites = null;

            try
            {
                Sites = new Hashtable();

                if (DirectoryEntry.Exists("IIS://localhost/W3SVC"))
                {
                    DirectoryEntry w3svc = new DirectoryEntry("IIS://localhost/W3SVC");
                    // Only IIsWebServer children are sites; the value stored is the path part
                    // after the W3SVC parent, keyed by the site's ServerComment, and the first
                    // site with a given comment wins.
                    foreach (DirectoryEntry site in w3svc.Children)
                        if (site.SchemaClassName.ToLower() == "iiswebserver")
                        {
                            string key = site.Properties["ServerComment"].Value.ToString();
                            if (!Sites.ContainsKey(key))
                                Sites.Add(key, site.Path.Substring(site.Parent.Path.Length));
                        }
                    w3svc.Close();
                }
            }
            catch (Exception e)
            {
                DoVerboseStep(this, "Warning Torrira.Installer.BaseTools.GetWebSites function was unable to fetch WebSites list. Is IIS working?", e, InstallationProcessState.Processing, InstallationHealthState.Warning);
                // Null rather than an empty table signals that IIS could not be queried at all.
                Sites = null;
            }

            return Sites;
        }
        /// <summary>
        /// Any failure to open, including access denied, is reported as the key not existing.
        /// </summary>
        public bool KeyExist(RegistryKey _root, string _keyPath)
        {
            RegistryKey rk = null;
            bool r = false;

            try
            {
                rk = _root.OpenSubKey(_keyPath);
                r = (rk != null);
            }
            catch
            {
                r = false;
            }
            finally
            {
                if (rk != null)
                {
                    rk.Close();
                    rk = null;
                }
            }

            return r;
        }

        protected void WriteWebConfigSetting(string _applicationPath, string _sectionName, string _attributeName, string _value, bool _removeAttribute = false)
        {
            System.Configuration.Configuration appConfig = WebConfigurationManager.OpenWebConfiguration(_applicationPath);
            System.Configuration.ConfigurationSection section = appConfig.GetSection(_sectionName);
            IgnoreSection appConfigWebSectionSys = (IgnoreSection)appConfig.GetSection("system.WebServer");
            HttpCookiesSection httpOnlyCookies = (HttpCookiesSection)appConfig.GetSection("system.web/httpOnlyCookies");

            //these 2 must be disabled - see IFSR 32006
            httpOnlyCookies.HttpOnlyCookies = false;
            httpOnlyCookies.RequireSSL = false;

            if (section != null)
            {
                string currentconfiguration = section.SectionInformation.GetRawXml();

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(currentconfiguration);

                // The attribute is changed or added only when the section element already has
                // attributes; a section with none is left untouched and nothing is saved.
                if (doc.Attributes.Count > 0)
                {
                    XmlAttribute temp = doc.Attributes[_attributeName];
                    if (temp != null)
                    {
                        if (_removeAttribute)
                        {
                            doc.Attributes.Remove(temp);
                        }
                        else
                        {
                            temp.Value = _value;
                        }
                    }
                    else
                    {
                        XmlAttribute newattribute = doc.CreateAttribute(_attributeName);
                        newattribute.Value = _value;
                        doc.Attributes.Append(newattribute);
                    }
                    currentconfiguration = doc.OuterXml;

                    section.SectionInformation.SetRawXml(currentconfiguration);
                    appConfig.Save();
                }
            }
        }

        protected void ProtectSection(string _applicationPath, string _sectionName, string _provider)
        {
            System.Configuration.Configuration appConfig = WebConfigurationManager.OpenWebConfiguration(_applicationPath);
            System.Configuration.ConfigurationSection section = appConfig.GetSection(_sectionName);
            if (section != null)
            {
                // Already-protected sections are skipped so the file is not rewritten or
                // re-encrypted with another provider.
                if (!section.SectionInformation.IsProtected)
                {
                    section.SectionInformation.ProtectSection(_provider);
                    appConfig.Save();

                }
            }
        }

        protected void UnProtectSection(string _applicationPath, string _sectionName)
        {
            System.Configuration.Configuration appConfig = WebConfigurationManager.OpenWebConfiguration(_applicationPath);
            System.Configuration.ConfigurationSection section = appConfig.GetSection(_sectionName);
            if (section != null)
            {
                if (section.SectionInformation.IsProtected)
                {
                    section.SectionInformation.UnprotectSection();
                    appConfig.Save();
                }
            }
        }

        protected bool IsFileLocked(string _filePath, int _secondsToWait)
        {
            bool blnStillLocked = true;
            int intCounter = 0;

            // A wait of zero makes the loop retry with no pause until the file opens or a non-lock
            // error appears, so it can spin for as long as the file stays locked; otherwise it
            // makes at most _secondsToWait attempts one second apart.
            while (blnStillLocked && (intCounter < _secondsToWait || _secondsToWait == 0))
            {
                try
                {
                    // Opening with FileMode.Open and default sharing fails while another handle
                    // holds the file, which is the lock test; the handle is closed at once.
                    using (File.Open(_filePath, FileMode.Open)) { }
                    return false;
                }
                catch (DirectoryNotFoundException)
                {
                    // A missing folder or file cannot be locked, so it counts as free rather than
                    // as an error.
                    return false;
                }
                catch (FileNotFoundException)
                {
                    return false;
                }
                catch (IOException e)
                {
                    // The low 16 bits of the HRESULT hold the Win32 error; 32 is a sharing
                    // violation and 33 a lock violation, so only those keep the loop waiting and
                    // any other IOException ends it reporting not locked.
                    var errorCode = Marshal.GetHRForException(e) & ((1 << 16) - 1);
                    blnStillLocked = errorCode == 32 || errorCode == 33;
                    intCounter++;

                    if (_secondsToWait != 0)
                    {
                        new ManualResetEvent(false).WaitOne(1000);
                    }
                }
                catch
                {
                    return false;
                }
            }
            return blnStillLocked;
        }

        protected bool KillRunningProcess(string _processName)
        {
            try
            {
                Process[] processes = Process.GetProcessesByName(_processName);
                if (processes != null && processes.Count() > 0)
                {
                    foreach (Process pro in processes)
                    {
                        string PathString = ProcessExecutablePath(pro);
                        // Only processes whose executable lives under the installation's Torrira
                        // folder are killed, so unrelated programs with the same name survive. Any
                        // error, including a failed Kill, returns false for the whole call.
                        if (PathString.StartsWith(InstallationFolder + "\\Torrira"))
                        {
                            DoVerboseStep(this, string.Format("Killing Process '{0}' ", pro.ProcessName), InstallationProcessState.Processing, InstallationHealthState.Good);
                            pro.Kill();
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private string ProcessExecutablePath(Process process)
        {
            try
            {
                // Reading Modules fails for processes of another bitness or without enough access;
                // WMI is then queried for the executable path instead.
                return process.Modules[0].FileName;
            }
            catch
            {
                foreach (ManagementObject managementObject in new ManagementObjectSearcher("SELECT ExecutablePath, ProcessID FROM Win32_Process").Get())
                {
                    object processId = managementObject["ProcessID"];
                    object executablePath = managementObject["ExecutablePath"];
                    if (executablePath != null && processId.ToString() == process.Id.ToString())
                    {
                        return executablePath.ToString();
                    }
                }
                // An empty path never matches the installation folder prefix, so an unresolved
                // process is not killed.
                return "";
            }
        }


        protected virtual void SetupServiceConfigurationFiles(bool _unzipFiles)
        {
            if (_unzipFiles)
            {
                if (File.Exists(ApplicationDirectory + @"\" + ExecutableName + @".config"))
                {
                    try
                    {
                        // Any older backup is deleted first because File.Move fails when the
                        // target exists.
                        string fileNameBkup = string.Format(@"{0}.bkup", (ApplicationDirectory + @"\" + ExecutableName + @".config"));
                        File.Delete(fileNameBkup);
                        File.Move(ApplicationDirectory + @"\" + ExecutableName + @".config", fileNameBkup);
                    }
                    catch (Exception exc)
                    {
                        DoVerboseStep(this, string.Format("Unable to backup old configuration file. Message : {0}", exc.Message), exc, InstallationProcessState.Error, InstallationHealthState.Error);
                    }
                }

                // The shipped file named with a leading underscore becomes the live config; this
                // Move throws if the old one could not be moved aside.
                File.Move(ApplicationDirectory + @"\_" + ExecutableName + @".config", ApplicationDirectory + @"\" + ExecutableName + @".config");
            }
            ModifyServiceCentralConfigurationConnectionString();
        }

        protected void ModifyServiceCentralConfigurationConnectionString()
        {
            System.Configuration.Configuration appConfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(ApplicationDirectory + @"\" + ExecutableName);
            ConnectionStringsSection connectionStrings = appConfig.ConnectionStrings;
            // The connection string is rebuilt from the shared BaseTools.ConnectionString with a
            // fixed catalog, SQL authentication and the module name, then stored encrypted.
            SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(BaseTools.ConnectionString);
            connectionStringBuilder.InitialCatalog = "Evsano"; //Policy 19379/21332
            connectionStringBuilder.IntegratedSecurity = false;
            connectionStringBuilder.ApplicationName = moduleName;

            // The CentralConfiguration entry must already exist in the file, otherwise the indexer
            // returns null and this throws.
            connectionStrings.ConnectionStrings["CentralConfiguration"].ConnectionString =
           Torrira.Installer.EnvironmentConfig.TorriraEnvironmentConfig.EncryptA4SSetting(connectionStringBuilder.ConnectionString);
            appConfig.Save();
        }

        protected virtual void SetupConfigurationFiles(string _configFilePath,bool unzipFiles)
        {
            bool blnUpdatedConfig = false;
            if (File.Exists(ApplicationDirectory + _configFilePath + @"\web.config"))
            {
                // The current settings are read before the file is replaced so they can be written
                // back into the new file afterwards.
                LoadCurrentConfigurationAppSettings(_configFilePath);
                if (unzipFiles)
                {
                    try
                    {
                        string fileNameBkup = string.Format(@"{0}.bkup", (ApplicationDirectory + _configFilePath + @"\web.config"));
                        File.Delete(fileNameBkup);
                        File.Move(ApplicationDirectory + _configFilePath + @"\web.config", fileNameBkup);
                    }
                    catch (Exception exc)
                    {
                        DoVerboseStep(this, string.Format("Unable to backup old configuration file. Message : {0}", exc.Message), exc, InstallationProcessState.Error, InstallationHealthState.Error);
                    }
                }
                // Settings are restored only when an old web.config existed; a first install keeps
                // the values shipped in the new file.
                blnUpdatedConfig = true;
            }
            if (unzipFiles)
            {
                File.Move(ApplicationDirectory + _configFilePath + @"\_web.config", ApplicationDirectory + _configFilePath + @"\web.config");
            }
            ModifyCentralConfigurationConnectionString(ApplicationDirectory + _configFilePath + @"\web.config");
            if (blnUpdatedConfig)
                SaveCurrentConfigurationAppSettings(_configFilePath);
        }


        protected void ModifyCentralConfigurationConnectionString(string _configFilePath)
        {
            FileInfo fi = new FileInfo(_configFilePath);
            // The file is mapped as the root virtual directory so a web.config anywhere on disk
            // can be opened without IIS.
            VirtualDirectoryMapping vdm = new VirtualDirectoryMapping(fi.DirectoryName, true, fi.Name);
            WebConfigurationFileMap fileMap = new WebConfigurationFileMap();
            fileMap.VirtualDirectories.Add("/", vdm);

            System.Configuration.Configuration appConfig = WebConfigurationManager.OpenMappedWebConfiguration(fileMap, @"/");
            ConnectionStringsSection connectionStrings = appConfig.ConnectionStrings;

            SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(BaseTools.ConnectionString);
            connectionStringBuilder.InitialCatalog = "Evsano"; //Policy 19379/21332
            connectionStringBuilder.IntegratedSecurity = false;
            connectionStringBuilder.ApplicationName = moduleName;

            connectionStrings.ConnectionStrings["CentralConfiguration"].ConnectionString =
                Torrira.Installer.EnvironmentConfig.TorriraEnvironmentConfig.EncryptA4SSetting(connectionStringBuilder.ConnectionString);
            appConfig.Save();
        }

        protected void LoadCurrentConfigurationAppSettings(string _configFilePath)
        {
            FileInfo fi = new FileInfo(ApplicationDirectory + _configFilePath + @"\web.config");
            VirtualDirectoryMapping vdm = new VirtualDirectoryMapping(fi.DirectoryName, true, fi.Name);
            WebConfigurationFileMap fileMap = new WebConfigurationFileMap();
            fileMap.VirtualDirectories.Add("/", vdm);

            System.Configuration.Configuration appConfig = WebConfigurationManager.OpenMappedWebConfiguration(fileMap, @"/");
            if (appConfig.HasFile)
            {
                AppSettingsSection appSettings = appConfig.AppSettings;
                if (appSettings.Settings["LoginEnabled"] != null)
                {
                    // An unparsable value falls back to true for LoginEnabled and to false for the
                    // signature flag; a missing key leaves the field as it was.
                    if (!Boolean.TryParse(appSettings.Settings["LoginEnabled"].Value, out appSettings_LoginEnabled))
                    {
                        appSettings_LoginEnabled = true;
                    }
                }
                if (appSettings.Settings["Kentor_EnableSha256XmlSignatures"] != null)
                {
                    if (!Boolean.TryParse(appSettings.Settings["Kentor_EnableSha256XmlSignatures"].Value, out appSettings_Kentor_EnableSha256XmlSignatures))
                    {
                        appSettings_Kentor_EnableSha256XmlSignatures = false;
                    }
                }
            }
        }

        protected void SaveCurrentConfigurationAppSettings(string _configFilePath)
        {
            FileInfo fi = new FileInfo(ApplicationDirectory + _configFilePath + @"\web.config");
            VirtualDirectoryMapping vdm = new VirtualDirectoryMapping(fi.DirectoryName, true, fi.Name);
            WebConfigurationFileMap fileMap = new WebConfigurationFileMap();
            fileMap.VirtualDirectories.Add("/", vdm);

            System.Configuration.Configuration appConfig = WebConfigurationManager.OpenMappedWebConfiguration(fileMap, @"/");

            // Only keys present in the new file are updated; missing keys are not added.
            if (appConfig.AppSettings.Settings["LoginEnabled"] != null)
            {
                appConfig.AppSettings.Settings["LoginEnabled"].Value = appSettings_LoginEnabled.ToString();
            }

            if (appConfig.AppSettings.Settings["Kentor_EnableSha256XmlSignatures"] != null)
            {
                appConfig.AppSettings.Settings["Kentor_EnableSha256XmlSignatures"].Value = appSettings_Kentor_EnableSha256XmlSignatures.ToString();
            }

            appConfig.Save();
        }

        protected void Set32BitAppPoolSetting(bool _is32BitApp)
        {
            using (ServerManager serverManager = new ServerManager())
            {
                ApplicationPool applicationPool = GetPoolByName(serverManager);

                // The pool is committed only when the flag actually changes; the pause lets IIS
                // apply the change before later steps use the pool.
                if (applicationPool != null && applicationPool.Enable32BitAppOnWin64 != _is32BitApp)
                {
                    applicationPool.Enable32BitAppOnWin64 = _is32BitApp;
                    serverManager.CommitChanges();
                    Thread.Sleep(1000);
                }
            }
        }
        protected void CreateWebSite(bool _is32BitApp, string _managedRunTimeVersion = "v4.0")
        {
            using (ServerManager serverManager = new ServerManager())
            {
                ApplicationPool applicationPool = GetPoolByName(serverManager);
                if (applicationPool == null)
                {
                    // A new pool is also added as an application under the first site in the
                    // server's list, bound to this pool.
                    applicationPool = serverManager.ApplicationPools.Add(PoolName);
                    applicationPool.ManagedRuntimeVersion = _managedRunTimeVersion;
                    applicationPool.Enable32BitAppOnWin64 = _is32BitApp;

                    //add to application pool
                    serverManager.Sites[0].Applications.Add(GetIISPathName(), ApplicationDirectory).ApplicationPoolName = PoolName;
                    serverManager.CommitChanges();
                    Thread.Sleep(1000);
                }
                else
                {
                    // An existing pool keeps its bitness and application; only the runtime version
                    // is brought in line.
                    if (applicationPool.ManagedRuntimeVersion != _managedRunTimeVersion)
                    {
                        DoVerboseStep(this, string.Format("CreateWebSite: Changing Managed Runtime Version from '{0}' to '{1}'",
                                applicationPool.ManagedRuntimeVersion, _managedRunTimeVersion),
                                InstallationProcessState.Processing, InstallationHealthState.Good);
                        applicationPool.ManagedRuntimeVersion = _managedRunTimeVersion;
                        serverManager.CommitChanges();
                    }
                }
            }
        }

        protected void AddMimeType(string _fileExtention, string _mimeType, string _webSiteName = null)
        {
            using (ServerManager serverManager = new ServerManager())
            {
                Microsoft.Web.Administration.Configuration config;
                if (_webSiteName == null)
                {
                    // Without a site name the mapping is added at the root of Default Web Site;
                    // with one, at that application under it.
                    config = serverManager.GetWebConfiguration("Default Web Site");
                }
                else
                {
                    config = serverManager.GetWebConfiguration("Default Web Site", "/" + _webSiteName);
                }
                Microsoft.Web.Administration.ConfigurationSection staticContentSection = config.GetSection("system.webServer/staticContent");

                Microsoft.Web.Administration.ConfigurationElementCollection staticContentCollection = staticContentSection.GetCollection();
                // Extensions already mapped are left alone so IIS does not reject a duplicate
                // fileExtension entry; the comparison is case-sensitive.
                if (!staticContentCollection.Any(m => m.Attributes["fileExtension"].Value.Equals(_fileExtention)))
                {
                    Microsoft.Web.Administration.ConfigurationElement item = staticContentCollection.CreateElement("mimeMap");
                    item["fileExtension"] = _fileExtention;
                    item["mimeType"] = _mimeType;
                    staticContentCollection.Add(item);
                }
                serverManager.CommitChanges();
            }
        }
    }
}
