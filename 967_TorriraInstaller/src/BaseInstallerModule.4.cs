using Microsoft.Web.Administration;
using System;
using System.Collections;
using System.Management;
using System.ServiceProcess;
using System.Xml;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.IO;
using System.Security.Principal;
using System.Security;
using DirectoryServices = System.DirectoryServices;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;


namespace Torrira.Installer
{
    /// <summary>
    /// The BaseInstaller provides common services that are used by both Enterprise and Web Interviewer.
    /// </summary>
    public partial class BaseInstallerModule : IInstallerModule
    {
        #region TORRIRA SUPPORT

        #region Process support

        /// <summary>
        /// ProcessWithNoOutput (5 minute timeout)
        /// </summary>
        /// <param name="_processPath"></param>
        /// <param name="_processArguments"></param>
        /// <returns></returns>
        public int ProcessWithNoOutput(String _processPath, String _processArguments)
        {
            // Runs a program with a hidden window and returns its exit code without capturing
            // output. A non-zero exit code is logged as an error through DoVerboseStep but still
            // returned, so the caller decides whether it is fatal. Timeouts and any other
            // exception come back as a new Exception whose message carries the path and arguments,
            // with the original as inner exception.
            Process oProc = null;
            int returnValue;
            try
            {
                oProc = new Process();
                oProc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                oProc.StartInfo.FileName = _processPath;
                // Null or empty arguments leave StartInfo.Arguments at its default, so the program
                // starts with no command-line arguments.
                if (_processArguments != null && _processArguments.Length > 0)
                {
                    oProc.StartInfo.Arguments = _processArguments;
                }

                if (oProc.Start())
                {
                    // 5 minute timeout.
                    if (!oProc.WaitForExit(300000))  //5 minutes = 300 seconds = 300000 milliseconds
                    {
                        // The process is killed before throwing so a hung tool does not keep
                        // running; the throw is caught below and rewrapped with the path and
                        // arguments.
                        oProc.Kill();
                        throw new Exception("Process timed out.");
                    }
                    else
                    {
                        // Exit code 0 counts as success; any other value is only logged with the
                        // Error state, not thrown.
                        if (oProc.ExitCode != 0)
                        {
                            DoVerboseStep(
                                    this,
                                    "Error Exit Code = " + oProc.ExitCode.ToString(),
                                    InstallationProcessState.Error,
                                    InstallationHealthState.Error,
                                    true);
                        }

                    }
                }
                returnValue = oProc.ExitCode;
            }
            catch (Exception e)
            {
                String msg = String.Format("ProcessWithNoOutput [{0}],[{1}]: exception {2}",
                        _processPath,
                        _processArguments,
                        e.Message);
                // The original exception stays as InnerException. The timeout exception is wrapped
                // too, so its message becomes "ProcessWithNoOutput [path],[args]: exception
                // Process timed out."
                throw new Exception(msg, e);
            }
            return returnValue;
        }

        /// <summary>
        /// ParseProcessConsoleLines
        /// </summary>
        /// <param name="_in"></param>
        /// <param name="_stringList"></param>
        private void ParseProcessConsoleLines(String _in, out List<String> _stringList)
        {
            // Splits console text into lines on the two-character CRLF sequence only. For example
            // "a\r\nb\r\n" gives ["a","b"], "a\r\n\r\nb" gives ["a","","b"], and a lone "\n" stays
            // inside its line. A trailing piece without CRLF is added as the last line; empty
            // input gives an empty list.
            int curIdx = -1;
            // The list is created before the try, so the out parameter is assigned even when an
            // exception is logged below.
            _stringList = new List<String>();
            try
            {
                while ((curIdx = _in.IndexOf("\r\n")) != -1)
                {
                    _stringList.Add(_in.Substring(0, curIdx));
                    // Skipping curIdx + 2 drops both the carriage return and the line feed before
                    // the next search.
                    _in = _in.Substring(curIdx + 2);
                }
                if (_in.Length > 0)
                {
                    _stringList.Add(_in);
                }
            }
            catch (Exception e)
            {
                // A null input throws on the first IndexOf and ends up here; the caller then gets
                // the list as filled so far, which is empty in that case.
                DoVerboseStep(this, "ParseConsoleLines Exception: ",
                        e,
                        InstallationProcessState.Error,
                        InstallationHealthState.Error,
                        true);
            }
        }

        #endregion Process support

        #region Other


        /// <summary>
        /// RegisterAspNet
        /// </summary>
        /// <param name="_webSiteRelativePath"></param>
        public void RegisterAspNet(String _webSiteRelativePath)
        {
            // Registers ASP.NET for one IIS site by running aspnet_regiis from the directory that
            // BaseTools.GetDotNetFrame4WorkDir returns. Nothing happens when HasIIS or
            // IsLatestAspNetNeeded returns false. The lock serializes this with the other metabase
            // work in this class.
            lock (directoryEntryObjLock)
            {
                if (HasIIS())
                {
                    if (IsLatestAspNetNeeded(_webSiteRelativePath))
                    {
                        try
                        {
                            String aspNet_RegCommand = BaseTools.GetDotNetFrame4WorkDir() + "\\aspnet_regiis.exe";
                            DoVerboseStep(this,
                                    "Performing ASP.NET IIS registration for " + _webSiteRelativePath + "...",
                                    InstallationProcessState.Processing,
                                    InstallationHealthState.Good,
                                    true);
                            // For _webSiteRelativePath "/1" the arguments are -s "W3SVC/1/ROOT",
                            // so the path is expected to start with "/". Any exception from
                            // ProcessWithOutput is logged below instead of rethrown.
                            ProcessWithOutput(aspNet_RegCommand, "-s \"W3SVC" + _webSiteRelativePath + "/ROOT\"");
                            DoVerboseStep(this, "ASP.NET IIS registration: Done.",
                                    InstallationProcessState.Processing,
                                    InstallationHealthState.Good,
                                    true);
                        }
                        catch (Exception e)
                        {
                            DoVerboseStep(this, "Exception while performing ASP.NET IIS registration: " + e.Message,
                                    e,
                                    InstallationProcessState.Error,
                                    InstallationHealthState.Error,
                                    true);
                        }
                    }
                }
            }
        }

        #endregion Other

        #region Config file support

        /// <summary>
        /// UpdateConfigFile
        /// </summary>
        /// <param name="configFileName"></param>
        /// <param name="nodeName"></param>
        /// <param name="value"></param>
        public void UpdateConfigFile(string configFileName, string nodeName, string value)
        {
            // nodeName is an XPath expression for SelectSingleNode, so only the first match
            // changes. Load errors reach the caller. When nothing matches, the document is still
            // saved back, without any change.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(configFileName);

            XmlNode oConfigNode = xmlDoc.SelectSingleNode(nodeName);
            if (oConfigNode != null)
            {
                // Setting InnerText replaces all children of the node, child elements included,
                // with a single text node.
                oConfigNode.InnerText = value;
            }

            xmlDoc.Save(configFileName);
        }

        /// <summary>
        /// UpdateConfigFile
        /// </summary>
        /// <param name="configFileName"></param>
        /// <param name="nodeName"></param>
        /// <param name="value"></param>
        /// <param name="_forceCreate"></param>
        public void UpdateConfigFile(string configFileName, string nodeName, string value, bool _forceCreate)
        {
            // Same as the three-argument overload, plus a _forceCreate flag that is consulted only
            // when no node matches.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(configFileName);

            XmlNode oConfigNode = xmlDoc.SelectSingleNode(nodeName);
            if (oConfigNode != null)
            {
                oConfigNode.InnerText = value;
            }
            else if (_forceCreate)
            {
                oConfigNode = xmlDoc.CreateNode(XmlNodeType.Element, nodeName, "");
                oConfigNode.InnerText = value;
            }

            xmlDoc.Save(configFileName);
        }

        /// <summary>
        /// UpdateConfigFile
        /// </summary>
        /// <param name="configFileName"></param>
        /// <param name="nodeName"></param>
        /// <param name="attributeName"></param>
        /// <param name="value"></param>
        public void UpdateConfigFile(string configFileName, string nodeName, string attributeName, string value)
        {
            // Sets one attribute on the first node matching the XPath nodeName, creating the
            // attribute when it is missing and overwriting it otherwise. When the node itself is
            // missing nothing is added, yet the file is still saved.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(configFileName);

            XmlNode oConfigNode = xmlDoc.SelectSingleNode(nodeName);
            if (oConfigNode != null)
            {
                XmlNode attributeNode = oConfigNode.Attributes.GetNamedItem(attributeName);
                if (attributeNode == null)
                {
                    // An attribute created without a namespace and added with SetNamedItem goes to
                    // the end of the node's attribute list.
                    XmlAttribute a = xmlDoc.CreateAttribute(attributeName);
                    a.Value = value;
                    oConfigNode.Attributes.SetNamedItem(a);
                }
                else
                {
                    // For an attribute node, setting InnerText sets its value.
                    attributeNode.InnerText = value;
                }
            }

            xmlDoc.Save(configFileName);
        }

        /// <summary>
        /// DeleteAttributeInConfigFile
        /// </summary>
        /// <param name="configFileName"></param>
        /// <param name="nodeName"></param>
        /// <param name="attributeName"></param>
        public void DeleteAttributeInConfigFile(string configFileName, string nodeName, string attributeName)
        {
            // Removes one attribute from the first node matching the XPath nodeName. Unlike the
            // UpdateConfigFile overloads, the file is saved only when an attribute was actually
            // removed, so a missing node or attribute leaves the file untouched.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(configFileName);

            XmlNode oConfigNode = xmlDoc.SelectSingleNode(nodeName);
            if (oConfigNode != null)
            {
                XmlNode attributeNode = oConfigNode.Attributes.GetNamedItem(attributeName);
                if (attributeNode != null)
                {
                    oConfigNode.Attributes.Remove((XmlAttribute)attributeNode);
                    xmlDoc.Save(configFileName);
                }
            }
        }

        /// <summary>
        /// ReadValueFromConfigFile
        /// </summary>
        /// <param name="configFileName"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public string ReadValueFromConfigFile(string configFileName, string nodeName)
        {
            // Returns the InnerText of the first node matching the XPath, or the empty string when
            // no node matches. An existing empty node also gives the empty string, so callers
            // cannot tell the two cases apart.
            string nodeValue = "";
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(configFileName);

            XmlNode oConfigNode = xmlDoc.SelectSingleNode(nodeName);
            if (oConfigNode != null)
            {
                // InnerText joins the text of all descendants, so a node with child elements
                // returns their text run together.
                nodeValue = oConfigNode.InnerText;
            }
            return nodeValue;
        }

        /// <summary>
        /// SetDirectoryAccessRights
        /// </summary>
        /// <param name="directoryName"></param>
        public void SetDirectoryAccessRights(string directoryName)
        {
            // Grants the Everyone SID full control over an existing directory. Its explicit rules
            // are copied into a fresh DirectorySecurity (inherited ones are excluded by
            // GetAccessRules(true, false, ...)), two Allow rules are added, and the result is
            // written back with SetAccessControl. A missing directory throws before anything
            // changes.
            DirectoryInfo oDirectoryInfo = null;
            FileSystemAccessRule identity = null;

            if (!Directory.Exists(directoryName))
            {
                throw new Exception(string.Format("Directory [{0}] does not exist.", directoryName));
            }

            oDirectoryInfo = new DirectoryInfo(directoryName);
            // Asking for SecurityIdentifier as the target type returns the rules keyed by SID
            // rather than by account name.
            AuthorizationRuleCollection accessRuleCollection = oDirectoryInfo.GetAccessControl().GetAccessRules(true, false, typeof(SecurityIdentifier));
            DirectorySecurity Ds = new DirectorySecurity();
            foreach (FileSystemAccessRule FSAR in accessRuleCollection)
            {
                Ds.AddAccessRule(FSAR);
            }

            SecurityIdentifier userSid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            // First rule: full control on the directory itself, with no inheritance flags.
            identity = new FileSystemAccessRule(userSid, FileSystemRights.FullControl, AccessControlType.Allow);
            Ds.AddAccessRule(identity);

            InheritanceFlags flags = InheritanceFlags.ObjectInherit;
            flags = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
            // Second rule: the same right with ContainerInherit, ObjectInherit and InheritOnly, so
            // it applies to subfolders and files but not to the directory; together the two rules
            // cover the whole tree.
            identity = new FileSystemAccessRule(userSid, FileSystemRights.FullControl, flags, PropagationFlags.InheritOnly, AccessControlType.Allow);
            Ds.AddAccessRule(identity);

            oDirectoryInfo.SetAccessControl(Ds);
        }

        #endregion Config file support

        #region IIS support

        /// <summary>
        /// Create virtual directory and/or application pools when choosing .NET version
        /// </summary>
        /// <param name="_virtualDirectory"></param>
        /// <param name="_path"></param>
        /// <param name="_webRelPath"></param>
        /// <param name="_bWithAppPool"></param>
        public virtual void CreateIISVirtualDirectory(string _virtualDirectory, string _path, string _webRelPath, bool _bWithAppPool)
        {
            // Short form that passes null for _scriptMap and _versionFolder and keeps the defaults
            // for integrated mode and identity. With no version folder, an existing directory only
            // gets its Path updated, a new directory uses the four-argument CreateAppPool, and no
            // ASP.NET version registration runs.
            this.CreateIISVirtualDirectory(
                    _virtualDirectory,
                    _path,
                    _webRelPath,
                    _bWithAppPool,
                    null,
                    null);
        }

        /// <summary>
        /// Create virtual directory and/or application pools when choosing .NET version
        /// </summary>
        /// <param name="_virtualDirectory"></param>
        /// <param name="_path"></param>
        /// <param name="_webRelPath"></param>
        /// <param name="_bWithAppPool"></param>
        /// <param name="_scriptMap"></param>
        /// <param name="_versionFolder"></param>
        public virtual void CreateIISVirtualDirectory(
                String _virtualDirectory,
                String _path,
                String _webRelPath,
                Boolean _bWithAppPool,
                String _scriptMap,
                String _versionFolder,
                bool _integratedMode = false,
                String _indentityType = "")
        {
            // Creates an IIS virtual directory or, when it already exists, repoints and
            // reconfigures it. A new directory gets a physical folder if missing, access flags, an
            // application, an optional script map, then a pool and an ASP.NET version
            // registration. The nested CreateAppPool takes the same lock, which works because lock
            // is re-entrant for the owning thread. Exceptions are logged, not rethrown.
            lock (directoryEntryObjLock)
            {
                DoVerboseStep(this,
                        "Creating IIS Virtual Directory [" + _virtualDirectory + "] ...",
                        InstallationProcessState.Processing,
                        InstallationHealthState.Good,
                        true);
                String strServer = "Localhost";
                String sVirtualDirectory = _virtualDirectory;
                String sPhysicalPath = _path;
                String sWebSite = null;

                try
                {
                    if (HasIIS())
                    {
                        DoVerboseStep(this, "CreateIISVirtualDirectory(" + _virtualDirectory +
                                ") IIS found!  Let's continue",
                                InstallationProcessState.Processing,
                                InstallationHealthState.Good, true);

                        String webSiteTail = String.Empty;

                        // get web relative path
                        if (!string.IsNullOrEmpty(_webRelPath))
                        {
                            webSiteTail = "W3SVC" + _webRelPath + "/Root";
                        }
                        else
                        {
                            // A null or empty _webRelPath falls back to site 1.
                            webSiteTail = "W3SVC/1/Root";
                        }

                        sWebSite = "IIS://" + strServer + "/" + webSiteTail;

                        // An existing directory takes the reconfigure branch, which returns at its
                        // end; only new directories continue past it.
                        if (DirectoryServices.DirectoryEntry.Exists(sWebSite + "/" + _virtualDirectory))
                        {
                            DoVerboseStep(this, "CreateIISVirtualDirectory(" + _virtualDirectory + ")  " +
                                    sWebSite + "/" + _virtualDirectory + " Virtual Folder already exists", InstallationProcessState.Processing,
                                    InstallationHealthState.Good, false);


                            DirectoryServices.DirectoryEntry oExistingDirEntry = new DirectoryServices.DirectoryEntry(sWebSite + "/" + _virtualDirectory);

                            // Path is committed first, so the new physical path is saved even if
                            // the script-map work below throws.
                            oExistingDirEntry.Properties["Path"].Value = _path;

                            oExistingDirEntry.CommitChanges();

                            if (!string.IsNullOrEmpty(_versionFolder))
                            {
                                // Script maps and pool are updated only for a version folder
                                // containing "4.0.30319"; any other version folder, or none,
                                // leaves the existing directory with just its new Path.
                                if (_versionFolder.Contains("4.0.30319"))
                                {
                                    // The pattern matches a version between "\v" and the next "\",
                                    // with one-digit major and minor parts and up to five build
                                    // digits. For example
                                    // ...\Framework\v2.0.50727\aspnet_isapi.dll becomes
                                    // ...\Framework\v4.0.30319\aspnet_isapi.dll, while a two-digit
                                    // part such as v10.0.1 does not match.
                                    String _4Replace = @"(?<=\\v)\d{1}\.\d{1}\.\d{1,5}(?=\\)";

                                    Regex fourRegEx = new Regex(_4Replace);
                                    DirectoryServices.PropertyValueCollection valueCollection = oExistingDirEntry.Properties["ScriptMaps"];
                                    ArrayList arrList = new ArrayList();
                                    foreach (object s in valueCollection)
                                    {
                                        string value = (string)s;
                                        // A passed-in map for the .voximg extension replaces the
                                        // existing .voximg entry, so that handler path comes from
                                        // the caller; the replaced entry then also goes through
                                        // the Framework rewrite below.
                                        if (_scriptMap != null && _scriptMap.Contains(".voximg") && value.Contains(".voximg"))
                                            value = _scriptMap;

                                        // Only entries containing "FRAMEWORK" in any case are
                                        // rewritten, so handlers outside the Framework folder keep
                                        // their paths.
                                        if (value.ToUpper().Contains("FRAMEWORK"))
                                        {
                                            value = fourRegEx.Replace(value, "4.0.30319");
                                        }

                                        // Rewriting can make two entries equal, for example a v2.0
                                        // and a v4.0 map for the same extension; the Contains
                                        // check keeps the first one and the original order.
                                        if (!arrList.Contains(value))
                                            arrList.Add(value);
                                    }

                                    // The whole ScriptMaps list is replaced by the rebuilt array,
                                    // then committed.
                                    oExistingDirEntry.Properties["ScriptMaps"].Value = arrList.ToArray();
                                    oExistingDirEntry.CommitChanges();

                                    if (_bWithAppPool)
                                    {
                                        // Pool naming rule, shared with the creation path: any
                                        // Torrira.Reporting.Web directory goes to the
                                        // Torrira.InformationCenter pool. Other directories use
                                        // their path with "/" turned into "_", so "A/B" becomes
                                        // pool "A_B".
                                        CreateAppPool(_virtualDirectory.Contains("Torrira.Reporting.Web") ? "Torrira.InformationCenter" : _virtualDirectory.Replace("/", "_"), _virtualDirectory, _webRelPath, "v4.0", true);
                                        // CreateAppPool has just created or updated the pool with
                                        // runtime "v4.0"; ForceAppPoolFramework gets the same pool
                                        // name plus the integrated-mode and identity options,
                                        // which CreateAppPool does not take.
                                        ForceAppPoolFramework(_virtualDirectory.Contains("Torrira.Reporting.Web") ? "Torrira.InformationCenter" : _virtualDirectory.Replace("/", "_"), _virtualDirectory, _webRelPath, "v4.0", _integratedMode, _indentityType);
                                    }
                                }
                            }

                            // The entry is closed and the method returns here, so
                            // RegisterAspNetVersionForApplication does not run for a directory
                            // that already existed.
                            oExistingDirEntry.Close();

                            DoVerboseStep(this, "CreateIISVirtualDirectory(" + _virtualDirectory + ")  " +
                                    sWebSite + "/" + _virtualDirectory + " Virtual Folder already exists, is now reconfigured! Exist Now!",
                                    InstallationProcessState.Processing,
                                    InstallationHealthState.Good, false);
                            return;
                        }

                        DoVerboseStep(this, "CreateIISVirtualDirectory(" + _virtualDirectory + ")  " + sWebSite + "/" + _virtualDirectory + " Virtual Folder do not  exists! Creating and Configuring it right Now!",
                                InstallationProcessState.Processing,
                                InstallationHealthState.Good, false);

                        DirectoryServices.DirectoryEntry oParentDirEntry = new DirectoryServices.DirectoryEntry(sWebSite);

                        // The child is created with the parent's schema class name, so it gets the
                        // same class as the Root entry it sits under.
                        DirectoryServices.DirectoryEntry oVirDir = oParentDirEntry.Children.Add(sVirtualDirectory, oParentDirEntry.SchemaClassName.ToString());

                        // The new child is committed before its properties are set, so the entry
                        // exists in the metabase before AppCreate is invoked on it.
                        oVirDir.CommitChanges();

                        // The physical folder is created when missing, so Path points to a
                        // directory that exists.
                        if (!Directory.Exists(sPhysicalPath))
                        {
                            DoVerboseStep(this, "CreateIISVirtualDirectory(" + _virtualDirectory + ")  " +
                                    sPhysicalPath + " Physical Path do not exist! Creating it!", InstallationProcessState.Processing,
                                    InstallationHealthState.Good, false);

                            Directory.CreateDirectory(sPhysicalPath);
                        }

                        DoVerboseStep(this, "CreateIISVirtualDirectory(" + _virtualDirectory + ")  Set PhysicalPath:" +
                                sPhysicalPath + " To oVirDir.Properties[\"Path\"].Value!", InstallationProcessState.Processing,
                                InstallationHealthState.Good, false);
                        oVirDir.Properties["Path"].Value = sPhysicalPath;
                        // AccessFlags gets a fixed raw value, the same one CreateAppPool writes
                        // when it binds a directory to a pool.
                        oVirDir.Properties["AccessFlags"].Value = 517;
                        oVirDir.Properties["AccessRead"][0] = true;
                        // AppCreate with true makes the directory an application. AppFriendlyName
                        // then takes the directory name, which the four-argument CreateAppPool
                        // overwrites with the pool name when it binds the directory.
                        oVirDir.Invoke("AppCreate", new Object[] { true });
                        oVirDir.Properties["AppFriendlyName"][0] = sVirtualDirectory;
                        // _scriptMap is added to the current ScriptMaps values, unlike the
                        // reconfigure branch, which rebuilds the whole list.
                        if (null != _scriptMap)
                        {
                            oVirDir.Properties["ScriptMaps"]
                                    .Add(_scriptMap);
                        }

                        // The child is committed and closed before the parent is committed, and
                        // both are closed before the pool work, which opens its own entries for
                        // the same path.
                        oVirDir.CommitChanges();
                        oVirDir.Close();
                        oParentDirEntry.CommitChanges();
                        oParentDirEntry.Close();

                        if (_bWithAppPool)
                        {
                            // With a 4.0.30319 version folder, the same two calls as in the
                            // reconfigure branch run, so a rerun ends on the same pool and
                            // settings. Otherwise the four-argument CreateAppPool runs with
                            // _is32BitApp true.
                            if (!string.IsNullOrEmpty(_versionFolder) && _versionFolder.Contains("4.0.30319"))
                            {
                                CreateAppPool(_virtualDirectory.Contains("Torrira.Reporting.Web") ? "Torrira.InformationCenter" : _virtualDirectory.Replace("/", "_"), _virtualDirectory, _webRelPath, "v4.0", true);
                                ForceAppPoolFramework(_virtualDirectory.Contains("Torrira.Reporting.Web") ? "Torrira.InformationCenter" : _virtualDirectory.Replace("/", "_"), _virtualDirectory, _webRelPath, "v4.0", _integratedMode, _indentityType);
                            }
                            else
                            {
                                CreateAppPool(_virtualDirectory.Contains("Torrira.Reporting.Web") ? "Torrira.InformationCenter" : _virtualDirectory.Replace("/", "_"), _virtualDirectory, _webRelPath, true);
                            }

                        }

                        // The registration path is relative to the server; for _virtualDirectory
                        // "MyApp" and no _webRelPath it is W3SVC/1/Root/MyApp.
                        if (!string.IsNullOrEmpty(_versionFolder))
                        {
                            RegisterAspNetVersionForApplication(webSiteTail + "/" + _virtualDirectory, _versionFolder);
                        }
                    }
                    else
                    {
                        // Without IIS the method only logs an error; nothing is thrown.
                        DoVerboseStep(this, "CreateIISVirtualDirectory(" + _virtualDirectory +
                                ") No IIS found!  Exit Now",
                                InstallationProcessState.Error,
                                InstallationHealthState.Error, true);
                        return;
                    }

                }
                catch (Exception e)
                {
                    // Any failure that the called methods do not catch themselves ends here. Steps
                    // already committed stay in place, since nothing is rolled back.
                    DoVerboseStep(this, "Error when creating virtual directory. [" + _virtualDirectory + "]: ",
                            e,
                            InstallationProcessState.Error,
                            InstallationHealthState.Error,
                            true);

                }
            }


        }


        /// <summary>
        /// SetAppPool_DisallowOverlappingRotation
        /// </summary>
        /// <param name="_value"></param>
        public void SetAppPool_DisallowOverlappingRotation(bool _value)
        {
            // Uses the ServerManager API, not the metabase paths used elsewhere, to find the pool
            // whose name equals PoolName with a case-sensitive comparison. It then sets
            // DisallowOverlappingRotation on that pool and commits.
            using (ServerManager mgr = new ServerManager())
            {
                ApplicationPool pool = mgr.ApplicationPools.FirstOrDefault(delegate (ApplicationPool pool1)
                {
                    return pool1.Name.Equals(PoolName);
                });
                pool.Recycling.DisallowOverlappingRotation = _value;
                mgr.CommitChanges();
            }
        }

        /// <summary>
        /// SetAppPool_LoadUserProfile
        /// </summary>
        /// <param name="_value"></param>
        public void SetAppPool_LoadUserProfile(bool _value)
        {
            // Same lookup by PoolName as SetAppPool_DisallowOverlappingRotation, here setting
            // ProcessModel.LoadUserProfile before committing.
            using (ServerManager mgr = new ServerManager())
            {
                ApplicationPool pool = mgr.ApplicationPools.FirstOrDefault(delegate (ApplicationPool pool1)
                {
                    return pool1.Name.Equals(PoolName);
                });
                pool.ProcessModel.LoadUserProfile = _value;
                mgr.CommitChanges();
            }
        }

        /// <summary>
        /// SetLocalServiceRights
        /// </summary>
        /// <param name="_directoryName"></param>
        public void SetLocalServiceRights(string _directoryName)
        {
            // Same steps as SetDirectoryAccessRights, for the LocalService SID instead of
            // Everyone: explicit rules are copied, then a full-control rule for the directory and
            // an inherit-only one for its contents are added. There is no existence check, so a
            // missing directory fails inside the access-control calls and the exception reaches
            // the caller.
            DirectoryInfo oDirectoryInfo = null;
            FileSystemAccessRule identity = null;
            oDirectoryInfo = new DirectoryInfo(_directoryName);
            AuthorizationRuleCollection accessRuleCollection = oDirectoryInfo.GetAccessControl().GetAccessRules(true, false, typeof(SecurityIdentifier));
            DirectorySecurity Ds = new DirectorySecurity();
            foreach (FileSystemAccessRule FSAR in accessRuleCollection)
            {
                Ds.AddAccessRule(FSAR);
            }

            SecurityIdentifier userSid = new SecurityIdentifier(WellKnownSidType.LocalServiceSid, null);
            identity = new FileSystemAccessRule(userSid, FileSystemRights.FullControl, AccessControlType.Allow);
            Ds.AddAccessRule(identity);

            InheritanceFlags flags = InheritanceFlags.ObjectInherit;
            flags = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
            identity = new FileSystemAccessRule(userSid, FileSystemRights.FullControl, flags, PropagationFlags.InheritOnly, AccessControlType.Allow);
            Ds.AddAccessRule(identity);

            oDirectoryInfo.SetAccessControl(Ds);
        }

        /// <summary>
        /// SetDefaultWebPage
        /// </summary>
        /// <param name="_webSiteRelativePath"></param>
        /// <param name="_virtualFolderName"></param>
        /// <param name="_webPageName"></param>
        public void SetDefaultWebPage(string _webSiteRelativePath, string _virtualFolderName, string _webPageName)
        {
            // Sets DefaultDoc on one virtual directory under the shared lock. The whole DefaultDoc
            // value is replaced by _webPageName, so any earlier list of default documents is
            // dropped rather than extended. A missing directory is logged as an error, and
            // exceptions are logged, not thrown.
            lock (directoryEntryObjLock)
            {
                string virtualDirectoryPath = null;
                DirectoryServices.DirectoryEntry targetEntry = null;
                try
                {
                    DoVerboseStep(this,
                            "Set Default WebPage " + _webPageName + ".",
                            InstallationProcessState.Processing,
                            InstallationHealthState.Good,
                            true);

                    if (_webSiteRelativePath == null || _webSiteRelativePath.Length == 0)
                    {
                        virtualDirectoryPath = "IIS://localhost/W3SVC/1/Root/" + _virtualFolderName;
                    }
                    else
                    {
                        virtualDirectoryPath = "IIS://localhost/W3SVC" + _webSiteRelativePath + "/Root/" + _virtualFolderName;
                    }
                    if (DirectoryServices.DirectoryEntry.Exists(virtualDirectoryPath))
                    {
                        targetEntry = new DirectoryServices.DirectoryEntry(virtualDirectoryPath);
                        targetEntry.Properties["DefaultDoc"].Value = _webPageName;
                        targetEntry.CommitChanges();
                        DoVerboseStep(this,
                                "Set Default WebPage " + _webPageName + ": done.",
                                InstallationProcessState.Processing,
                                InstallationHealthState.Good,
                                true);
                    }
                    else
                    {
                        DoVerboseStep(this,
                                "Set Default WebPage " + _webPageName + ": failed.",
                                InstallationProcessState.Error,
                                InstallationHealthState.Error,
                                true);
                    }
                }
                catch (Exception e)
                {
                    DoVerboseStep(this,
                            "Set Default WebPage " + _webPageName + ": failed  Exception).",
                            e,
                            InstallationProcessState.Error,
                            InstallationHealthState.Error,
                            true);
                }
                finally
                {
                    // The finally closes the entry on every path, including the error and
                    // missing-directory ones.
                    if (targetEntry != null)
                    {
                        targetEntry.Close();
                        targetEntry = null;
                    }
                }
            }
        }

        /// <summary>
        /// RemoveVirtualDir
        /// </summary>
        public void RemoveVirtualDir(string _virtualFolderName, string _webSiteRelativePath)
        {
            // Deletes a virtual directory and, unless it uses DefaultAppPool, the pool named in
            // its AppPoolId. Arguments come folder first, then site path, the reverse of
            // SetDefaultWebPage. Each non-error outcome logs "Done", including a null or empty
            // name and a directory that does not exist, so calling it again after a removal just
            // logs Done.
            string virtualDirectoryPath = null;
            DirectoryServices.DirectoryEntry targetEntry = null;
            DirectoryServices.DirectoryEntry appPoolEntry = null;
            string appPoolName = null;
            try
            {
                if (_virtualFolderName != null && _virtualFolderName.Length > 0)
                {
                    if (_webSiteRelativePath == null || _webSiteRelativePath.Length == 0)
                    {
                        virtualDirectoryPath = "IIS://localhost/W3SVC/1/Root/" + _virtualFolderName;
                    }
                    else
                    {
                        virtualDirectoryPath = "IIS://localhost/W3SVC" + _webSiteRelativePath + "/Root/" + _virtualFolderName;
                    }

                    if (DirectoryServices.DirectoryEntry.Exists(virtualDirectoryPath))
                    {
                        targetEntry = new DirectoryServices.DirectoryEntry(virtualDirectoryPath);
                        if (targetEntry.Properties["AppFriendlyName"] != null)
                        {
                            appPoolName = targetEntry.Properties["AppPoolId"].Value.ToString();
                            // The comparison ignores case, so "defaultapppool" in any casing is
                            // also kept.
                            if (string.Compare("DefaultAppPool", appPoolName, true) != 0)
                            {
                                // virtualDirectoryPath is reused for the pool paths from here on;
                                // the directory itself is still reached through targetEntry.
                                virtualDirectoryPath = "IIS://localhost/W3SVC/AppPools";
                                if (DirectoryServices.DirectoryEntry.Exists(virtualDirectoryPath))
                                {
                                    virtualDirectoryPath = virtualDirectoryPath + "/" + appPoolName;
                                    if (DirectoryServices.DirectoryEntry.Exists(virtualDirectoryPath))
                                    {
                                        appPoolEntry = new DirectoryServices.DirectoryEntry(virtualDirectoryPath);
                                        appPoolEntry.DeleteTree();
                                    }
                                }
                            }
                        }
                        // AppDelete removes the application settings first, then DeleteTree
                        // removes the directory entry and everything below it.
                        targetEntry.Invoke("AppDelete", null);
                        targetEntry.DeleteTree();
                        DoVerboseStep(this,
                                "Removing virtual directory " + _virtualFolderName + ": Done",
                                InstallationProcessState.Processing,
                                InstallationHealthState.Good,
                                true);
                    }
                    else
                    {
                        DoVerboseStep(this,
                                "Removing virtual directory " + _virtualFolderName + ": Done",
                                InstallationProcessState.Processing,
                                InstallationHealthState.Good,
                                true);
                    }
                }
                else
                {
                    DoVerboseStep(this,
                            "Removing virtual directory " + _virtualFolderName + ": Done",
                            InstallationProcessState.Processing,
                            InstallationHealthState.Good,
                            true);
                }
            }
            catch (Exception e)
            {
                DoVerboseStep(this,
                        "Removing virtual directory " + _virtualFolderName + " exception: ",
                        e,
                        InstallationProcessState.Error,
                        InstallationHealthState.Error,
                        true);
            }
            finally
            {
                // Both entries are closed whether or not the deletion succeeded.
                if (targetEntry != null)
                {
                    targetEntry.Close();
                }
                if (appPoolEntry != null)
                {
                    appPoolEntry.Close();
                }
            }
        }

        /// <summary>
        /// RemoveAppPool
        /// </summary>
        /// <param name="_appPoolName"></param>
        public void RemoveAppPool(string _appPoolName)
        {
            // Deletes an application pool entry from the metabase. A null or empty name, a missing
            // AppPools container or a missing pool does nothing and logs nothing; errors are
            // logged, not thrown. Unlike CreateAppPool, it does not take directoryEntryObjLock.
            DirectoryServices.DirectoryEntry targetEntry = null;
            string virtualDirectoryPath = "IIS://localhost/W3SVC/AppPools";

            try
            {
                if (_appPoolName != null && _appPoolName != "")
                {
                    if (DirectoryServices.DirectoryEntry.Exists(virtualDirectoryPath))
                    {
                        virtualDirectoryPath = virtualDirectoryPath + "/" + _appPoolName;
                        if (DirectoryServices.DirectoryEntry.Exists(virtualDirectoryPath))
                        {
                            targetEntry = new DirectoryServices.DirectoryEntry(virtualDirectoryPath);
                            targetEntry.DeleteTree();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DoVerboseStep(this,
                        string.Format("Error when deleting application pool {0}", _appPoolName),
                        e,
                        InstallationProcessState.Error,
                        InstallationHealthState.Error,
                        true);
            }
            finally
            {
                if (targetEntry != null)
                {
                    targetEntry.Close();
                    targetEntry = null;
                }
            }
        }

        /// <summary>
        /// ReadValueFromConfigFile
        /// </summary>
        /// <param name="configFileName"></param>
        /// <param name="nodeName"></param>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        public string ReadValueFromConfigFile(string configFileName, string nodeName, string attributeName)
        {
            // Returns the attribute's value on the first node matching the XPath nodeName, or the
            // empty string when the node or the attribute is missing.
            string nodeValue = "";
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(configFileName);

            XmlNode oConfigNode = xmlDoc.SelectSingleNode(nodeName);
            if (oConfigNode != null)
            {
                XmlNode attributeNode = oConfigNode.Attributes.GetNamedItem(attributeName);
                if (attributeNode != null)
                {
                    nodeValue = attributeNode.InnerText;
                }
            }
            return nodeValue;
        }

        /// <summary>
        /// ReadXmlNode
        /// </summary>
        /// <param name="_nodeName"></param>
        /// <param name="_XMLDoc"></param>
        /// <param name="_nodeValue"></param>
        public void ReadXmlNode(string _nodeName, XmlDocument _XMLDoc, out string _nodeValue)
        {
            // Reads the text of the first node matching _nodeName in an already loaded document,
            // decoding it when the node has a truthy TorriraEncryption attribute. _nodeValue stays
            // null when the node is missing, has no children, or its first child is not a Text
            // node, for example an element, CDATA section or comment.
            XmlNode filterNode = null;
            XmlNode attrNode = null;
            string attrValue = "";
            bool encrypted = false;

            _nodeValue = null;
            filterNode = _XMLDoc.SelectSingleNode(_nodeName);
            if (filterNode != null)
            {
                // Support encryption.
                attrNode = filterNode.Attributes.GetNamedItem("TorriraEncryption");
                if (attrNode != null)
                {
                    attrValue = attrNode.Value;
                    if (attrValue != null && attrValue.Length > 0)
                    {
                        // The TorriraEncryption attribute is case-insensitive and accepts yes,
                        // true, 1 or on. Any other value means plain text.
                        attrValue = attrValue.ToLower();
                        if ((attrValue == "yes") ||
                                (attrValue == "true") ||
                                (attrValue == "1") ||
                                (attrValue == "on"))
                        {
                            encrypted = true;
                        }
                    }
                }
                // Only FirstChild is read, so for <a>x<b/>y</a> the result is "x".
                attrNode = filterNode.FirstChild;
                if (attrNode != null)
                {
                    if (XmlNodeType.Text == attrNode.NodeType)
                    {
                        _nodeValue = attrNode.Value;
                        if (encrypted)
                        {
                            attrValue = _nodeValue;
                            // When BaseTools.VxMethod2 returns false, the raw text is restored, so
                            // a failed decode yields the stored text rather than null.
                            if (!BaseTools.VxMethod2(attrValue, out _nodeValue))
                            {
                                _nodeValue = attrValue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// GetDirectoryEntry
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        private DirectoryServices.DirectoryEntry GetDirectoryEntry(string Path)
        {
            // Returns a new DirectoryEntry for the path; the caller owns it and must Close it, as
            // CreateAppPool does.
            return new DirectoryServices.DirectoryEntry(Path);
        }

        /// <summary>
        /// Gets a x64/x86 HKLM.SubKey
        /// </summary>
        public RegistryKey GetRegistryKey64(string _keyPath, bool _writable)
        {
            // Opens the HKLM subkey in the registry view of the running process, with no
            // Wow6432Node retry, unlike GetRegistryKey. The result is null when the key is
            // missing, and the caller owns any returned key.
            RegistryKey subKeyOut = null;
            subKeyOut = Registry.LocalMachine.OpenSubKey(_keyPath, _writable);
            return subKeyOut;
        }

        /// <summary>
        /// Gets HKLM.SubKey
        /// </summary>
        public RegistryKey GetRegistryKey(string _keyPath, bool _writable)
        {
            // The path is tried as given first; the Wow6432Node form below is used only when this
            // returns null. The caller owns any returned key.
            RegistryKey subKeyOut = null;
            subKeyOut = Registry.LocalMachine.OpenSubKey(_keyPath, _writable);
            if (subKeyOut == null)
            {
                // Registry paths ignore case, so after ToUpper the match is on "SOFTWARE\\". For
                // example, "Software\\Torrira" becomes "Software\\Wow6432Node\\TORRIRA". Only
                // paths containing "SOFTWARE\\" change. The result is null if neither location
                // exists.
                _keyPath = _keyPath.ToUpper().Replace("SOFTWARE\\", "Software\\Wow6432Node\\");
                subKeyOut = Registry.LocalMachine.OpenSubKey(_keyPath, _writable);
            }
            return subKeyOut;
        }

        /// <summary>
        /// CreateAppPool
        /// </summary>
        /// <param name="_poolName"></param>
        /// <param name="_virtualFolderName"></param>
        /// <param name="_webSiteRelativePath"></param>
        /// <param name="_is32BitApp"></param>
        public void CreateAppPool(string _poolName, string _virtualFolderName, string _webSiteRelativePath, bool _is32BitApp)
        {
            // Creates or updates an application pool and binds a virtual directory to it,
            // branching on BaseTools.GetPlatForm. On Win2000, Win2003 and WinServer2003R2 the
            // metabase AppPools container is used directly; on Win2008 only the directory binding
            // runs; any other platform value does nothing and logs nothing. Errors are logged, and
            // the opened entries are closed in finally.
            lock (directoryEntryObjLock)
            {
                string appPoolMachinePath = null;
                DirectoryServices.DirectoryEntry aPool = null;
                DirectoryServices.DirectoryEntry newAPool = null;
                DirectoryServices.DirectoryEntry targetEntry = null;
                WinPlatForm oWinPlatForm;

                try
                {
                    oWinPlatForm = BaseTools.GetPlatForm();
                    if (oWinPlatForm == WinPlatForm.Win2000
                        || oWinPlatForm == WinPlatForm.Win2003
                        || oWinPlatForm == WinPlatForm.WinServer2003R2)
                    {
                        appPoolMachinePath = "IIS://localhost/W3SVC/AppPools";
                        // Without the AppPools container the method logs an error and stops.
                        if (!DirectoryServices.DirectoryEntry.Exists(appPoolMachinePath))
                        {
                            DoVerboseStep(this, "No Application Pools",
                                    InstallationProcessState.Error,
                                    InstallationHealthState.Error,
                                    true);
                            return;
                        }
                        else if (DirectoryServices.DirectoryEntry.Exists(appPoolMachinePath + "/" + _poolName))
                            {
                                // An existing pool is left as it is, except that for the six
                                // directory names listed here its managedRuntimeVersion is set to
                                // v4.0 when that property exists. Either way the method returns
                                // without binding the directory to the pool.
                                if (_virtualFolderName == "Torrira.Web" || _virtualFolderName == "Torrira.Agent" ||
                                    _virtualFolderName == "Torrira.Web.Security" || _virtualFolderName == "Torrira.WebService.DataManager" ||
                                    _virtualFolderName == "Torrira.WebScheduler" || _virtualFolderName == "Torrira.Image.Manager" )
                                {
                                    // This entry is opened through GetDirectoryEntry and closed
                                    // right here; it is not among the entries the finally closes.
                                    DirectoryServices.DirectoryEntry pool = GetDirectoryEntry(appPoolMachinePath + "/" + _poolName);
                                    if (pool.Properties.Contains("managedRuntimeVersion"))
                                    {
                                        pool.Properties["managedRuntimeVersion"].Value = "v4.0";
                                    }
                                    pool.CommitChanges();
                                    pool.Close();
                                }
                                return;
                            }
                        else
                        {
                            // Children.Add with class IIsApplicationPool creates the pool object
                            // in memory; it is written to the metabase only by
                            // newAPool.CommitChanges below.
                            aPool = new DirectoryServices.DirectoryEntry(appPoolMachinePath);
                            newAPool = aPool.Children.Add(_poolName, "IIsApplicationPool");
                            if (newAPool != null)
                            {

                                // These are the new .NET app properties to set -
                                newAPool.Properties["PeriodicRestartTime"].Value = 0;
                                // Together with the line above, zeros turn off periodic restarts
                                // by time, request count, memory and private memory, and the
                                // restart schedule is cleared; IdleTimeout 0 keeps idle worker
                                // processes running.
                                newAPool.Properties["PeriodicRestartRequests"].Value = 0;
                                newAPool.Properties["PeriodicRestartSchedule"].Value = string.Empty;
                                newAPool.Properties["PeriodicRestartMemory"].Value = 0;
                                newAPool.Properties["PeriodicRestartPrivateMemory"].Value = 0;
                                newAPool.Properties["IdleTimeout"].Value = 0;
                                newAPool.Properties["AppPoolQueueLength"].Value = 0xFFFF;//65535;
                                // CPULimit 0, PingingEnabled 0 and RapidFailProtection 0 switch
                                // off CPU limiting, health pinging and rapid-fail protection for
                                // the pool.
                                newAPool.Properties["CPULimit"].Value = 0;
                                newAPool.Properties["PingingEnabled"].Value = 0;
                                newAPool.Properties["RapidFailProtection"].Value = 0;

                                // Enable32BitAppOnWin64 is set only when requested and when
                                // Properties.Contains reports that property.
                                if (_is32BitApp && newAPool.Properties.Contains("Enable32BitAppOnWin64"))
                                {
                                    newAPool.Properties["Enable32BitAppOnWin64"].Value = true;
                                }
                                           

                                newAPool.Properties["AppPoolAutoStart"].Value = true;
                                newAPool.Properties["AppPoolCommand"].Value = 1;
                                newAPool.Properties["AppPoolState"].Value = 2;
                                newAPool.Properties["Win32Error"].Value = 0;
                                // A null or empty _virtualFolderName creates the pool without
                                // binding any directory.
                                if (_virtualFolderName != null && _virtualFolderName.Length > 0)
                                {
                                    string virtualDirectoryPath = null;
                                    if (_webSiteRelativePath == null || _webSiteRelativePath.Length == 0)
                                    {
                                        virtualDirectoryPath = "IIS://localhost/W3SVC/1/Root/" + _virtualFolderName;
                                    }
                                    else
                                    {
                                        virtualDirectoryPath = "IIS://localhost/W3SVC" + _webSiteRelativePath + "/Root/" + _virtualFolderName;
                                    }
                                    if (DirectoryServices.DirectoryEntry.Exists(virtualDirectoryPath))
                                    {
                                        targetEntry = new DirectoryServices.DirectoryEntry(virtualDirectoryPath);
                                        // AppCreate3 makes the directory an application in pool
                                        // _poolName. The directory's AppFriendlyName then becomes
                                        // the pool name, and AccessFlags gets the same raw value
                                        // CreateIISVirtualDirectory uses.
                                        targetEntry.Invoke("AppCreate3", new object[] { 0, _poolName, true });
                                        targetEntry.Properties["AppFriendlyName"].Value = _poolName;
                                        targetEntry.Properties["AccessFlags"].Value = 517;
                                        targetEntry.CommitChanges();
                                    }
                                    else
                                    {
                                        DoVerboseStep(this, "Create Application Pool " + _poolName + ": Virtual Folder " + _virtualFolderName + " does not exist.",
                                                InstallationProcessState.Error,
                                                InstallationHealthState.Error,
                                                true);
                                        // This return comes before newAPool.CommitChanges, so when
                                        // the directory is missing the new pool is not written to
                                        // the metabase.
                                        return;
                                    }
                                }

                                // The pool is committed after the directory binding, which was
                                // already committed through targetEntry.
                                newAPool.CommitChanges();
                                DoVerboseStep(this, "Create Application Pool " + _poolName + ": Done.",
                                        InstallationProcessState.Processing,
                                        InstallationHealthState.Good,
                                        true);
                            }
                            else
                            {
                                DoVerboseStep(this, "Could not create application pool " + _poolName,
                                        InstallationProcessState.Error,
                                        InstallationHealthState.Error,
                                        true);
                                return;
                            }
                        }
                    }
                    else if (WinPlatForm.Win2008 == BaseTools.GetPlatForm())
                    {
                        // On Win2008 no pool entry is created here; AppCreate3 is called with true
                        // as its last argument, and _is32BitApp has no effect on this branch. A
                        // null or empty folder name makes this branch do nothing.
                        if (_virtualFolderName != null && _virtualFolderName.Length > 0)
                        {
                            string virtualDirectoryPath = null;
                            if (_webSiteRelativePath == null || _webSiteRelativePath.Length == 0)
                            {
                                virtualDirectoryPath = "IIS://localhost/W3SVC/1/Root/" + _virtualFolderName;
                            }
                            else
                            { 
                                virtualDirectoryPath = "IIS://localhost/W3SVC" + _webSiteRelativePath + "/Root/" + _virtualFolderName;
                            }
                            if (DirectoryServices.DirectoryEntry.Exists(virtualDirectoryPath))
                            {
                                targetEntry = new DirectoryServices.DirectoryEntry(virtualDirectoryPath);
                                targetEntry.Invoke("AppCreate3", new object[] { 0, _poolName, true });
                                targetEntry.Properties["AppFriendlyName"].Value = _poolName;
                                targetEntry.Properties["AccessFlags"].Value = 517;
                                targetEntry.CommitChanges();
                            }
                            else
                            {
                                // The missing-directory case is logged, and the method falls
                                // through to finally.
                                DoVerboseStep(this, "Create Application Pool " + _poolName + ": Virtual Folder " + _virtualFolderName + " does not exist.",
                                        InstallationProcessState.Error,
                                        InstallationHealthState.Error,
                                        true);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    DoVerboseStep(this,
                            "Create Application Pool " + _poolName + " Exception!",
                            e,
                            InstallationProcessState.Error,
                            InstallationHealthState.Error,
                            true);
                }
                finally
                {
                    // Closes the directory, new pool and container entries; each one stays null
                    // when its branch was not reached.
                    if (targetEntry != null)
                    {
                        targetEntry.Close();
                        targetEntry = null;
                    }
                    if (newAPool != null)
                    {
                        newAPool.Close();
                        newAPool = null;
                    }
                    if (aPool != null)
                    {
                        aPool.Close();
                        aPool = null;
                    }
                }
            }
        }

        #endregion IIS support

        #endregion TORRIRA SUPPORT
    }
}
