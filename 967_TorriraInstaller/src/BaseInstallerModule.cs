/*
 * Base installer module that holds what a module needs (paths, zip names, patch details and the
 * shared GlobalParams table) and the common install, config and patch steps that derived modules
 * can override. InitModule or InitModuleWithConfigForm stores the shared table, resets the
 * installation-done event and points TorriraFilesDirectory at the installer's bundled files.
 * Patching goes through BackupModuleAndExecutePrePatchScript, which zips the application folder
 * into a timestamped backup recorded in the environment config, then extracts and runs the
 * pre-patch script; ExecutePostPatchScript runs afterwards. Rollback uses UninstallPatch to look
 * up the recorded backup and RestorePatchBackup to extract it. Config files survive an update by
 * being renamed to an "Old-" copy with BackupConfigFile and then restored or merged back by
 * UpdateConfigFile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Threading;
using System.Web.Security;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

using Torrira.ConfigMigrationExternal;
using Torrira.Installer.SharpZipWrapper;
using Torrira.Installer.EnvironmentConfig;

using Microsoft.Web.Administration;
using Microsoft.Win32;

using NLog;

namespace Torrira.Installer
{
	public partial class BaseInstallerModule : IInstallerModule
	{

		/// <summary>
		/// Listeners receive the log steps raised through OnModuleNewLogStep.
		/// </summary>
		public event EventHandler<LogStepEventArgs> ModuleNewLogStep;
		/// <summary>
		/// Raises ModuleNewLogStep with this module as sender; derived modules can override it to
		/// add their own handling.
		/// </summary>
		protected virtual void OnModuleNewLogStep(LogStepEventArgs e)
		{
			// Without a subscriber the delegate is null, and invoking it would throw a
			// NullReferenceException.
			if (ModuleNewLogStep != null)
			{
				ModuleNewLogStep(this, e);
			}
		}

		#region IInstallerModule Members
		/// <summary>
		/// These names are used both when extracting from the module zip and when running a script
		/// from ApplicationDirectory.
		/// </summary>
		internal const string PrePatchScriptFileName = "PrePatchScript.Bat";
		internal const string PostPatchScriptFileName = "PostPatchScript.bat";

		/// <summary>
		/// ExecutePostPatchScript and BackupModuleAndExecutePrePatchScript read this value and skip
		/// their script steps while it is Error.
		/// </summary>
		public InstallationProcessState LastProcessState { get; set; }

		public InstallationHealthState LastHealthState { get; set; }

		/// <summary>
		/// This is a manual-reset event, so once it is signalled it stays signalled for every
		/// waiter until InitModule resets it.
		/// </summary>
		public ManualResetEvent InstallationDoneEvent { get { return this.installationDoneEvent; } }

		public List<BaseInstallerModule> SelectedModuleList { get; set; }
		private bool isClientModule;
		public bool IsClientModule
		{
			get { return isClientModule; }
			set { isClientModule = value; }
		}

		private bool installCrystalReport = true;
		public bool InstallCrystalReport
		{
			get { return installCrystalReport; }
			set { installCrystalReport = value; }
		}

		private bool isClientInstallation;
		public bool IsClientInstallation
		{
			get { return isClientInstallation; }
			set { isClientInstallation = value; }
		}

		private bool completedWithErrors;

        /// <summary>
        /// ProgramFilesFolder
        /// </summary>
        public string ProgramFilesFolder { get { return BaseTools.GetFolderPath(Environment.SpecialFolder.ProgramFiles); } }

        /// <summary>
        /// Static, so a single value is shared by all module instances.
        /// </summary>
        public static Guid CurrentServerGuid { get; set; }

		public PatchDetailKey PatchDetailKey { get; set; }

		public PatchDetailValue PatchDetailValue { get; set; }

		/// <summary>
		/// ProgramCommonFilesFolder
		/// </summary>
		public string ProgramCommonFilesFolder { get { return BaseTools.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles); } }

		/// <summary>
		/// GlobalParams
		/// </summary>
		public Hashtable GlobalParams { get; set; }

		/// <summary>
		/// Fallback used only when GlobalParams has no "WebPath" entry.
		/// </summary>
		private string webRelativePath = "/1";
		/// <summary>
		/// WebRelativePath
		/// </summary>
		public string WebRelativePath
		{
			// A "WebPath" entry in GlobalParams wins over the field, so setting WebRelativePath
			// has no visible effect while that entry exists.
			get { return GlobalParams != null && GlobalParams["WebPath"] != null ? GlobalParams["WebPath"].ToString() : webRelativePath; }
			set { webRelativePath = value; }
		}
		private bool configIsLoaded;
		/// <summary>
		/// Config form fields loaded
		/// </summary>
		public bool ConfigIsLoaded
		{
			get { return configIsLoaded; }
			set { configIsLoaded = value; }
		}

		private InstallationMode installationMode;
		public InstallationMode InstallationMode
		{
			get { return installationMode; }
			set { installationMode = value; }
		}

		private string newVersionToInstall;
		public string NewVersionToInstall
		{
			get { return newVersionToInstall; }
			set { newVersionToInstall = value; }
		}

		private string moduleName;
		/// <summary>
		/// ModuleName
		/// </summary>
		public string ModuleName
		{
			get { return moduleName; }
			set { moduleName = value; }
		}

		private string patchName;
		/// <summary>
		/// Zip PatchName
		/// </summary>
		public string PatchName
		{
			get { return patchName; }
			set { patchName = value; }
		}

		private string patchBackupName;
		/// <summary>
		/// Zip patchBackupName
		/// </summary>
		public string PatchBackupName
		{
			get { return patchBackupName; }
			set { patchBackupName = value; }
		}

		/// <summary>
		/// Stays -1 until UninstallPatch finds a recorded backup for this module.
		/// </summary>
		private int patchBackupId = -1;
		/// <summary>
		/// patchBackupId
		/// </summary>
		public int PatchBackupId
		{
			get { return patchBackupId; }
			set { patchBackupId = value; }
		}

		private int serverRolePatchId;
		public int ServerRolePatchId
		{
			get { return serverRolePatchId; }
			set { serverRolePatchId = value; }
		}

		/// <summary>
		/// When true, RestorePatchBackup logs an error if no backup name is set; when false, a
		/// missing backup is passed over silently.
		/// </summary>
		private bool patchBackupMustExist = true;
		/// <summary>
		/// patchBackupMustExist
		/// </summary>
		public bool PatchBackupMustExist
		{
			get { return patchBackupMustExist; }
			set { patchBackupMustExist = value; }
		}

		private ModuleType moduleType;
		/// <summary>
		/// ModuleType
		/// </summary>
		public ModuleType ModuleType
		{
			get { return moduleType; }
			set { moduleType = value; }
		}
        

        private BaseConfigFormWithExpandPanel configForm;
		/// <summary>
		/// Form object to config module.
		/// </summary>
		public BaseConfigFormWithExpandPanel ConfigForm
		{
			get { return configForm; }
			set { configForm = value; }
		}

		private string applicationConfigurationFile;
		public string ApplicationConfigurationFile
		{
			get { return applicationConfigurationFile; }
			set { applicationConfigurationFile = value; }
		}

		private string applicationDirectory;
		/// <summary>
		/// ApplicationDirectory
		/// </summary>
		public string ApplicationDirectory
		{
			get { return applicationDirectory; }
			set { applicationDirectory = value; }
		}

		private string zipExtractDestination;
		/// <summary>
		/// ZipExtractDestination
		/// </summary>
		public string ZipExtractDestination
		{
			get { return zipExtractDestination; }
			set { zipExtractDestination = value; }
		}

		private string applicationRelativeDirectory;
		/// <summary>
		/// ApplicationRelativeDirectory
		/// </summary>
		public string ApplicationRelativeDirectory
		{
			get { return applicationRelativeDirectory; }
			set { applicationRelativeDirectory = value; }
		}

		private string zipExtractRelDestination;
		/// <summary>
		/// ZipExtractRelDestination
		/// </summary>
		public string ZipExtractRelDestination
		{
			get { return zipExtractRelDestination; }
			set { zipExtractRelDestination = value; }
		}

		private string zipFileName;
		/// <summary>
		/// Zip File Name of Base Module Zip
		/// </summary>
		public string ZipFileName
		{
			get { return zipFileName; }
			set { zipFileName = value; }
		}

		private string zipPWD;
		/// <summary>
		/// Zip File PWD of Base Module Zip
		/// </summary>
		public string ZipPWD
		{
			get { return zipPWD; }
			set { zipPWD = value; }
		}		

		private string torriraFilesDirectory;
		public string TorriraFilesDirectory
		{
			get { return torriraFilesDirectory; }
			set { torriraFilesDirectory = value; }
		}

		private string groupName;
		public string GroupName
		{
			get { return groupName; }
			set { groupName = value; }
		}

		private int moduleIndex;
		public int ModuleIndex
		{
			get { return moduleIndex; }
			set { moduleIndex = value; }
		}

		private bool inDevMode;
		public bool InDevMode
		{
			get { return inDevMode; }
			set { inDevMode = value; }
		}

		private bool waitForDownloadCompleted = true;
		/// <summary>
		/// Gets or sets a boolean that indicates that the module must trigger an event to let the framework know that download is done
		/// </summary>
		public bool WaitForDownloadCompleted
		{
			get { return waitForDownloadCompleted; }
			set { waitForDownloadCompleted = value; }
		}

		private Operation installerOperation;
		/// <summary>
		/// Gets or sets the module Operation that must be done
		/// </summary>
		public Operation InstallerOperation
		{
			get { return installerOperation; }
			set { installerOperation = value; }
		}

		private string installationFolder;
		public string InstallationFolder
		{
			get { return installationFolder; }
			set
			{
				// The value is trimmed before it is stored; a null value throws from Trim.
				installationFolder = value.Trim();
				if (GlobalParams != null)
				{
					// Hashtable.Add throws on an existing key, so the old entry is removed first.
					// This keeps GlobalParams["InstallationFolder"] equal to the property for
					// every module that shares the table.
					if (GlobalParams.ContainsKey("InstallationFolder"))
					{
						GlobalParams.Remove("InstallationFolder");
					}
					GlobalParams.Add("InstallationFolder", value.Trim());
				}
			}
		}
		private string backupFolder;
		public string BackupFolder
		{
			get { return backupFolder; }
			// Trimmed on set. CreateBackupPrePatch falls back to ZipExtractDestination when this
			// is null or empty.
			set { backupFolder = value.Trim(); }
		}

		/// <summary>
		/// This is an auto-reset event, so each Set releases one waiter and then resets itself.
		/// </summary>
		private AutoResetEvent downloadEvent = new AutoResetEvent(false);
		/// <summary>
		/// Event to be triggered
		/// </summary>
		public AutoResetEvent EventToRaise { get { return this.downloadEvent; } }

		protected string WebSiteName;
		protected string PoolName;
		protected string ServiceName;
		protected string ExecutableName;
        
		protected bool appSettings_Kentor_EnableSha256XmlSignatures = false;
		protected bool appSettings_LoginEnabled = true;

		private object directoryEntryObjLock = new object();


		public BaseInstallerModule()
		{

		}

		/// <summary>
		/// Runs InitModule first so GlobalParams and the index are set, then prepares ConfigForm
		/// for embedding in a host container. TopLevel must be false before a Form can be added as
		/// a child control, and with no border and Dock Fill the form fills that container. Returns
		/// null when the module has no config form.
		/// </summary>
		public virtual Form InitModuleWithConfigForm(int _moduleIndex, bool _inDevMode, ref Hashtable _globalParams)
		{
			//Init Module
			InitModule(_moduleIndex, _inDevMode, ref _globalParams);
			//set the module config form properties
			if (ConfigForm != null)
			{
				ConfigForm.FormModule = this;
				ConfigForm.FormBorderStyle = FormBorderStyle.None;
				ConfigForm.Dock = DockStyle.Fill;
				ConfigForm.TopLevel = false;
				ConfigForm.labelModuleName.Text = ModuleName;
				ConfigForm.GlobalParams = _globalParams;
			}
			return ConfigForm;
		}

		/// <summary>
		/// The table is passed by ref to AddWebSitesToGlobals before it is stored, so that call can
		/// add entries or replace the table before GlobalParams points at it. Resetting
		/// installationDoneEvent lets a module be initialized again after an earlier run signalled
		/// it.
		/// </summary>
		public virtual void InitModule(int _moduleIndex, bool _inDevMode, ref Hashtable _globalParams)
		{
			this.AddWebSitesToGlobals(ref _globalParams);

			this.GlobalParams = _globalParams;
			this.moduleIndex = _moduleIndex;
			this.inDevMode = _inDevMode;
			// Example: with BaseDirectory "C:\Setup\" and installer version X this gives
			// "C:\Setup\TorriraFiles\X\Base\". The trailing backslash lets callers append a zip
			// name directly.
			this.TorriraFilesDirectory = AppDomain.CurrentDomain.BaseDirectory + "TorriraFiles\\" + TorriraInstaller.Default.InstallerVersion + "\\Base\\";

			this.installationDoneEvent.Reset();
		}

		private ManualResetEvent installationDoneEvent = new ManualResetEvent(false);


		#endregion

		#region IInstallerModule exclusive virtual methods

		/// <summary>
		/// Native entry points in TorriraServiceMgr.dll, called with cdecl and ANSI strings. The
		/// UInt32 result goes back unchanged to the derived module that calls them.
		/// </summary>
		[DllImport("TorriraServiceMgr.dll", EntryPoint = "InstallService", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		protected static extern UInt32 InstallService(
			[MarshalAs(UnmanagedType.LPStr)] String _ServiceName,
			[MarshalAs(UnmanagedType.LPStr)] String _DisplayName,
			[MarshalAs(UnmanagedType.LPStr)] String _ExePath,
			[MarshalAs(UnmanagedType.LPStr)] String _Dependencies,
			[MarshalAs(UnmanagedType.LPStr)] String _User,
			[MarshalAs(UnmanagedType.LPStr)] String _Password,
			[MarshalAs(UnmanagedType.U4)] UInt32 dwStartType
		);

		[DllImport("TorriraServiceMgr.dll", EntryPoint = "UnInstallService", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		protected static extern UInt32 UnInstallService([MarshalAs(UnmanagedType.LPStr)] String sServiceName);

		[DllImport("TorriraServiceMgr.dll", EntryPoint = "SetRestartOnFailure", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		protected static extern UInt32 SetRestartOnFailure([MarshalAs(UnmanagedType.LPStr)] String sServiceName, UInt32 bSet);

		/// <summary>
		/// The base version only marks the config as loaded; an override that replaces it must set
		/// ConfigIsLoaded itself.
		/// </summary>
		public virtual void LoadConfigFormFields()
		{
			this.ConfigIsLoaded = true;
		}

		public virtual void SetDefaultConfigFormFields()
		{

		}

		public virtual void ClearDefaultConfig()
		{

		}            
		
		public virtual void StopModule()
		{
			this.DoStopModuleDone();
		}

		private void DoStopModuleDone()
		{

		}


		/// <summary>
		/// The base install step does no work and reports completion at once through
		/// DoInstallationDone. An override replaces this call, so it has to make its own completion
		/// report.
		/// </summary>
		public virtual void InstallModule()
		{
			this.DoInstallationDone();
		}

		public virtual void ConfigureModule()
		{
			this.DoInstallationDone();
		}

		public virtual void UninstallModule()
		{
			this.DoUninstallationDone();
		}
		#endregion

		/// <summary>
		/// Reads RootDir from the module's registry key under Software\Torrira\Torrira.Installer
		/// and derives InstallationFolder and ApplicationDirectory from it. It then stores
		/// InstallationFolder in the local environment config when that value is missing or
		/// different. Any exception is only logged as a warning, so callers continue with whatever
		/// properties were set before the failure.
		/// </summary>
		public virtual void FetchLocalConfig()
		{
			RegistryKey vdRegistryKey = null;
			try
			{
				//Get latest version installed
				vdRegistryKey = this.GetRegistryKey(@"Software\Torrira\Torrira.Installer\" + this.ModuleName, false);

				if (vdRegistryKey != null)
				{
					string appRootFolder = this.ReadRegistryKeyValue(vdRegistryKey, @"RootDir", false);

					// Example: RootDir "D:\Apps\Root\Web" with ApplicationRelativeDirectory "\Web"
					// gives InstallationFolder "D:\Apps\Root" and ApplicationDirectory
					// "D:\Apps\Root\Web". If the relative part is not found, IndexOf returns -1
					// and Substring throws into the catch below.
					this.InstallationFolder = appRootFolder.Substring(0, appRootFolder.IndexOf(this.ApplicationRelativeDirectory));
					this.ApplicationDirectory = this.InstallationFolder + this.ApplicationRelativeDirectory;

					// Writes only when the stored value is empty or differs, so repeated calls
					// leave an already matching value untouched.
					string tempInstallationFolder = TorriraEnvironmentConfig.GetLocalConfig(BaseTools.CurrentServerGuid, null, "InstallationFolder", "").ConfigValue.Trim();
					if (string.IsNullOrEmpty(tempInstallationFolder) || tempInstallationFolder != this.InstallationFolder)
					{
						TorriraEnvironmentConfig.SetLocalConfig(BaseTools.CurrentServerGuid, null, "InstallationFolder", this.InstallationFolder);
					}
					// The key is closed and nulled here so the finally block does not close it
					// again; that block only acts when an exception interrupts the try.
					vdRegistryKey.Close();
					vdRegistryKey = null;
				}
			}
			catch (Exception e)
			{
				DoVerboseStep(this, "Base Fetch Local Config Fatal Exception Error ", e, InstallationProcessState.Processing, InstallationHealthState.Warning, false);
			}
			finally
			{
				if (vdRegistryKey != null)
				{
					vdRegistryKey.Close();
					vdRegistryKey = null;
				}
			}
		}

		/// <summary>
		/// Merges an older config into a newer one in two passes. Pass one walks the new file and
		/// copies text and shared attribute values from the old file. Pass two walks the old file
		/// and appends elements the new file lacks. Example: if the new file has add key A with a
		/// default and the old file has A=1 and B=2, the result has A=1 and B appended.
		/// </summary>
		public virtual void UpdateLocalConfig(string _configFileNameToUpdate, string _oldConfigFileName)
		{
			try
			{
				XDocument currentConfigDoc = XDocument.Load(_configFileNameToUpdate);
				XDocument oldConfigDoc = XDocument.Load(_oldConfigFileName);

				// For an XDocument, Elements() yields the root element, so every XPath built below
				// starts with the root name, for example "configuration".
				foreach (XElement currentElement in currentConfigDoc.Elements())
				{
					this.UpdateSubElement(oldConfigDoc, currentElement, currentElement.Name.ToString());
				}
				// Saved after each pass, so a failure in the second pass still keeps the values
				// copied in the first.
				currentConfigDoc.Save(_configFileNameToUpdate);

				foreach (XElement oldElement in oldConfigDoc.Elements())
				{
					this.VerifyIfSubElementExists(currentConfigDoc, oldElement, oldElement.Name.ToString());
				}
				currentConfigDoc.Save(_configFileNameToUpdate);
			}
			catch (Exception e)
			{
				DoVerboseStep(this, "Update Local Config Fatal Exception Error ", e, InstallationProcessState.Processing, InstallationHealthState.Error, false);
			}
		}
		/// <summary>
		/// Builds an XPath for each child element, looks it up in the old document and copies its
		/// text and attributes. Children of an element are only visited when that element has a
		/// counterpart in the old document.
		/// </summary>
		private void UpdateSubElement(XDocument _oldConfigFile, XElement _xElement, string _fullPathName)
		{
			foreach (XElement currentElement in _xElement.Elements())
			{
				if (currentElement.NodeType == XmlNodeType.Element)
				{
					string subPath = currentElement.Name.ToString();
					// "add" elements repeat under one parent, so they are told apart by their
					// first attribute: add key="Timeout" under configuration/appSettings becomes
					// configuration/appSettings/add[@key='Timeout']. Other elements match by name,
					// and XPathSelectElement returns the first match.
					if (currentElement.Name.ToString().ToLower() == "add" && currentElement.HasAttributes)
					{
						subPath = subPath + @"[@" + currentElement.FirstAttribute.Name.ToString() + @"='" + currentElement.FirstAttribute.Value + @"']";
					}
					XElement oldElement = _oldConfigFile.XPathSelectElement(_fullPathName + @"/" + subPath);
					if (oldElement != null)
					{
						// An empty old element leaves the new element's value as it is. Attributes
						// that exist only in the new element also keep their new values.
						if (!oldElement.IsEmpty)
						{
							currentElement.Value = oldElement.Value;
						}
						foreach (XAttribute oldAttribute in currentElement.Attributes())
						{
							if (oldElement.Attribute(oldAttribute.Name) != null)
							{
								oldAttribute.Value = oldElement.Attribute(oldAttribute.Name).Value;
							}
						}
						// Descends only below elements that were found in the old file; the path
						// passed down is the plain element name without the attribute predicate.
						this.UpdateSubElement(_oldConfigFile, currentElement, _fullPathName + @"/" + currentElement.Name.ToString());
					}
				}
			}
		}

		/// <summary>
		/// Mirror of UpdateSubElement. It walks the old document, and for each element with no
		/// counterpart at the same path in the current document, it adds that element under its
		/// parent path there. Elements that already exist are descended into to find missing
		/// children deeper down.
		/// </summary>
		private void VerifyIfSubElementExists(XDocument _currentConfigFile, XElement _xElement, string _fullPathName)
		{
			foreach (XElement oldElement in _xElement.Elements())
			{
				if (oldElement.NodeType == XmlNodeType.Element)
				{
					string subArguments = oldElement.Name.ToString();
					if (oldElement.Name.ToString().ToLower() == "add" && oldElement.HasAttributes)
					{
						subArguments = subArguments + @"[@" + oldElement.FirstAttribute.Name.ToString() + @"='" + oldElement.FirstAttribute.Value + @"']";
					}
					// The same first-attribute predicate as in UpdateSubElement identifies
					// repeated "add" entries.
					XElement currentElement = _currentConfigFile.XPathSelectElement(_fullPathName + @"/" + subArguments);
					if (currentElement == null)
					{
						// NEW ELEMENT - ADD NEW ELEMENT TO CURRENT CONFIG
						_currentConfigFile.XPathSelectElement(_fullPathName).Add(oldElement);
					}
					else
					{
						this.VerifyIfSubElementExists(_currentConfigFile, oldElement, _fullPathName + @"/" + oldElement.Name.ToString());
					}
				}
			}
		}


		/// <summary>
		/// File.Move throws when the destination already exists, so any existing destination is
		/// deleted first. If the source is missing, the destination is still deleted and nothing
		/// takes its place. Errors are logged, not rethrown.
		/// </summary>
		public virtual void RenameLocalConfigFile(string _configFileName, string _destConfigFileName)
		{
			try
			{
				if (File.Exists(_destConfigFileName))
				{
					File.Delete(_destConfigFileName);
				}
				if (File.Exists(_configFileName))
				{
					File.Move(_configFileName, _destConfigFileName);
				}
			}
			catch (Exception e)
			{
				DoVerboseStep(this, "Update Local Config Fatal Exception Error ", e, InstallationProcessState.Processing, InstallationHealthState.Error, false);
			}
		}
		/// <summary>
		/// A result above zero from Util.MigrateConfigToExternelFile is logged as an error, and so
		/// are exceptions; neither stops the caller.
		/// </summary>
		public virtual void MigrateWebConfigToExternalFiles(string _configFileFullPath)
		{
			try
			{
				if (Util.MigrateConfigToExternelFile(_configFileFullPath) > 0)
				{
					DoVerboseStep(this, "Migrate Config To External Files Error ", InstallationProcessState.Processing, InstallationHealthState.Error, false);
				}
			}
			catch (Exception e)
			{
				DoVerboseStep(this, "Migrate Config To External Files Fatal Exception Error ", e, InstallationProcessState.Processing, InstallationHealthState.Error, false);
			}
		}
		/// <summary>
		/// Moves the current config to "Old-" plus its name in the same folder, replacing any
		/// earlier Old- copy, so a later UpdateConfigFile can restore or merge it. Example: path
		/// "C:\App" and name "web.config" give "C:\App\web.config" and "C:\App\Old-web.config".
		/// Nothing happens when the config file is missing.
		/// </summary>
		public virtual void BackupConfigFile(string _path, string _filename)
		{
			// Appending the separator lets callers pass folders with or without a trailing
			// backslash.
			if (!_path.EndsWith(@"\"))
			{
				_path += @"\";
			}
			string fullConfigPathName = _path + _filename;
			string oldConfigPathName = _path + @"Old-" + _filename;
			if (File.Exists(fullConfigPathName))
			{
				// DELETE OLD CONFIG WHICH ALREADY EXISTS OF IF EXISTS, AND MOVE CURRENT CONFIG TO OLD CONFIG NAME
				if (File.Exists(oldConfigPathName))
				{
					DoVerboseStep(this, String.Format("Delete old config file {0} since it already exists...", oldConfigPathName), InstallationProcessState.Processing, InstallationHealthState.Good, true);
					File.Delete(oldConfigPathName);
				}
				DoVerboseStep(this, String.Format("Rename {0} to {1}...", fullConfigPathName, oldConfigPathName), InstallationProcessState.Processing, InstallationHealthState.Good, true);
				this.RenameLocalConfigFile(fullConfigPathName, oldConfigPathName);
			}
		}
		
		/// <summary>
		/// Sets the given attributes on the first element that matches the XPath nodePath and saves
		/// the file. SetAttributeValue adds missing attributes and overwrites existing ones, and a
		/// null value removes the attribute. A missing file or a missing node leaves the file
		/// unchanged.
		/// </summary>
		public virtual void UpdateConfigFileNodeAttributes(string _path, string _filename, string nodePath, IDictionary<string, string> attributeValues)
		{
			if (!_path.EndsWith(@"\"))
			{
				_path += @"\";
			}
			string fullConfigPathName = _path + _filename;
			
			// UPDATE CONFIG WITH OLD CONFIG INFO
			if (File.Exists(fullConfigPathName))
			{
				DoVerboseStep(this, String.Format("Updating attribute values for config from {0}", fullConfigPathName), InstallationProcessState.Processing, InstallationHealthState.Good, true);

				XDocument currentConfigDoc = XDocument.Load(fullConfigPathName);

				XElement currentElement = currentConfigDoc.XPathSelectElement(nodePath);

				if(currentElement != null)
				{
					DoVerboseStep(this,"!!!Updating attributes for " + nodePath + " in " + fullConfigPathName, InstallationProcessState.Processing, InstallationHealthState.Good, true);
					foreach(KeyValuePair<string, string> keyVal in attributeValues)
						currentElement.SetAttributeValue(keyVal.Key, keyVal.Value);
					currentConfigDoc.Save(fullConfigPathName);
				}
			}
		}

		/// <summary>
		/// Counterpart of BackupConfigFile. If an Old- copy exists, it either puts that copy back
		/// as the config (when _replaceConfig is true, discarding the new file) or merges its
		/// values into the new file and deletes it. When there is no new file, the old one is
		/// simply renamed back. Without an Old- file nothing changes.
		/// </summary>
		public virtual void UpdateConfigFile(string _path, string _filename, bool _replaceConfig = true)
		{
			if (!_path.EndsWith(@"\"))
			{
				_path += @"\";
			}
			string fullConfigPathName = _path + _filename;
			string oldConfigPathName = _path + @"Old-" + _filename;

			// RENAME OLD CONFIG FILE TO CONFIG FILE OR UPDATE CONFIG
			if (File.Exists(oldConfigPathName))
			{
				if (_replaceConfig)
				{
					// WE DONT CARE ABOUT CURRENT CONFIG
					if (File.Exists(fullConfigPathName))
					{
						File.Delete(fullConfigPathName);
					}
					this.RenameLocalConfigFile(oldConfigPathName, fullConfigPathName);
					DoVerboseStep(this,String.Format("Rename {0} to {1}...", oldConfigPathName, fullConfigPathName), InstallationProcessState.Processing, InstallationHealthState.Good, true);
				}
				else
				{
					// UPDATE CONFIG WITH OLD CONFIG INFO
					if (File.Exists(fullConfigPathName))
					{
						DoVerboseStep(this,String.Format("Update {0} with config from {1}...", fullConfigPathName, oldConfigPathName), InstallationProcessState.Processing, InstallationHealthState.Good, true);
						this.UpdateLocalConfig(fullConfigPathName, oldConfigPathName);
                        // UpdateLocalConfig catches and logs its own exceptions, so this delete
                        // runs even when the merge logged an error.
                        File.Delete(oldConfigPathName);
					}
					else
					{
						DoVerboseStep(this, String.Format("Rename {0} to {1}...", oldConfigPathName, fullConfigPathName), InstallationProcessState.Processing, InstallationHealthState.Good, true);
						File.Move(oldConfigPathName, fullConfigPathName);
					}
				}
			}
		}// UpdateConfigFile

        /// <summary>
        /// Empty hook for derived modules.
        /// </summary>
        public virtual void ApplyPatch()
        {

        }


        /// <summary>
        /// Looks up the backup zip recorded for this module's patch. CreateBackupPrePatch stores
        /// the record under the key (PatchDetailValue.Id, module name, zip name), so a record is
        /// found only when ServerRolePatchId equals that Id for the same module and zip.
        /// </summary>
        public virtual void UninstallPatch()
        {
            /*
                  1) Get Installed TorriraPatchDetailZipFile With  ServerRolePatchId.
                  2) get the link for PatchDetailZipFile.ServerRolePatchId & module name & zip file with installed ServerRolePatchId
                  3) if found, update PatchBackupName with the zip file location. 
            */
            Dictionary<PatchDetailZipFileKey, PatchDetailZipFileValue> installedPatchDetailZipFileDic = new Dictionary<PatchDetailZipFileKey, PatchDetailZipFileValue>();
            TorriraEnvironmentConfig.GetInstalledPatchDetailZipFileList(installedPatchDetailZipFileDic, this.ServerRolePatchId);

            PatchDetailZipFileKey patchDetailZipFileKey = new PatchDetailZipFileKey(this.ServerRolePatchId, this.ModuleName, this.ZipFileName);

			// Cleared first so a miss leaves an empty name, which RestorePatchBackup treats as no
			// backup. PatchBackupId keeps its previous value on a miss.
			this.PatchBackupName = "";

			if (installedPatchDetailZipFileDic.ContainsKey(patchDetailZipFileKey)) {
                this.PatchBackupName = installedPatchDetailZipFileDic[patchDetailZipFileKey].BackupFileName;
                this.patchBackupId = installedPatchDetailZipFileDic[patchDetailZipFileKey].Id;
			}
        }

        public void ExecutePostPatchScript()
        {
            // Runs after patching unless the module is already in Error or the script is absent.
            // The call blocks until the script ends, its exit code is not checked, and only
            // failures to start it are logged as errors.
            if (this.LastProcessState != InstallationProcessState.Error && File.Exists(this.ApplicationDirectory + @"\" + PostPatchScriptFileName))
            {
                DoVerboseStep(this, "Execution of " + this.ApplicationDirectory + @"\" + PostPatchScriptFileName, InstallationProcessState.Processing, InstallationHealthState.Good, true);
                try
                {

                    Process scriptProcess = new Process();
                    scriptProcess.StartInfo.WorkingDirectory = this.ApplicationDirectory;
                    scriptProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    // Shell execution lets Windows run the .bat through its file association. With
                    // UseShellExecute set, WorkingDirectory is also where the relative FileName is
                    // looked for.
                    scriptProcess.StartInfo.UseShellExecute = true;
                    scriptProcess.EnableRaisingEvents = false;
                    scriptProcess.StartInfo.FileName = PostPatchScriptFileName;
                    scriptProcess.Start();
                    scriptProcess.WaitForExit();
                }
                catch (Exception e)
                {
                    DoVerboseStep(this, "Error during execution of " + this.ApplicationDirectory + @"\" + PostPatchScriptFileName, e, InstallationProcessState.Error, InstallationHealthState.Error, true);
                }
            }
        }

        public void BackupModuleAndExecutePrePatchScript()
        {
		   
            // Patch preparation follows a fixed order: a lock scan of ApplicationDirectory, then
            // the backup zip, then fresh copies of both scripts from the module zip, then the
            // pre-patch script. The scan enumerates every file, so a missing ApplicationDirectory
            // throws here, before any backup is made.
            this.CheckFolderFilesLock(this.ApplicationDirectory);
            //Backup Space on Business Server
            this.CreateBackupPrePatch();
          
            // The script steps are skipped when LastProcessState is Error at this point.
            if (this.LastProcessState != InstallationProcessState.Error)
            {
                //Load the new prePatch Script for the selected module
                // DELETE OLD PRE-UPDATE SCRIPT IF EXISTS
                string updateScriptFile = this.ZipExtractDestination + @"\" + PrePatchScriptFileName;
                // Stale copies of both scripts are deleted first, so a script left by an earlier
                // patch cannot run when the new zip does not contain one.
                string updateScriptFile2 = this.ZipExtractDestination + @"\" + PostPatchScriptFileName;
                if (File.Exists(updateScriptFile))
                {
                    File.Delete(updateScriptFile);
                }
                if (File.Exists(updateScriptFile2))
                {
                    File.Delete(updateScriptFile2);
                }
                // GET PRE-MODULE-UPDATE SCRIPT
                List<string> includeScriptList = new List<string>();
                // These two names are the only entries taken from the module zip.
                includeScriptList.Add(PrePatchScriptFileName);
                includeScriptList.Add(PostPatchScriptFileName);
                ZipHelper ZH = new ZipHelper();
                // Only the two script files are extracted from the module zip.
                // TorriraFilesDirectory ends with a backslash, so the zip name is appended
                // directly.
                ZH.ExtractFilesFromZip(this.TorriraFilesDirectory + this.zipFileName, this.ZipExtractDestination, includeScriptList, null, null);

            }

            //Execute prePatch Script if exists
            if (this.LastProcessState != InstallationProcessState.Error && File.Exists(this.ApplicationDirectory + @"\" + PrePatchScriptFileName))
            {
                DoVerboseStep(this, "Execution of " + this.ApplicationDirectory + @"\" + PrePatchScriptFileName, InstallationProcessState.Processing, InstallationHealthState.Good, true);
                try
                {

                    // Same process setup as ExecutePostPatchScript. The script is looked up and
                    // run in ApplicationDirectory, while the extraction above writes to
                    // ZipExtractDestination.
                    Process scriptProcess = new Process();
                    scriptProcess.StartInfo.WorkingDirectory = this.ApplicationDirectory;
                    scriptProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    scriptProcess.StartInfo.UseShellExecute = true;
                    scriptProcess.EnableRaisingEvents = false;
                    scriptProcess.StartInfo.FileName = PrePatchScriptFileName;
                    scriptProcess.Start();
                    scriptProcess.WaitForExit();
                }
                catch (Exception e)
                {
                    DoVerboseStep(this, "Error during execution of " + this.ApplicationDirectory + @"\" + PrePatchScriptFileName, e, InstallationProcessState.Error, InstallationHealthState.Error, true);
                }

            }
        }// BackupModuleAndExecutePrePatchScript

		/// <summary>
		/// Returns the full paths of files in the folder and all its subfolders that
		/// BaseTools.IsFileLocked reports as locked, or an empty array when there are none.
		/// </summary>
		private string[] CheckFolderFilesLock(string _folderName)
		{
			DoVerboseStep(this, "Check for locks on files of module " + this.ModuleName + " started!", InstallationProcessState.Processing, InstallationHealthState.Good, true);
			ArrayList returnValue = new ArrayList();
			foreach (string currentFile in Directory.EnumerateFiles(_folderName, "*.*", SearchOption.AllDirectories))
			{
				if (BaseTools.IsFileLocked(currentFile))
				{
					returnValue.Add(currentFile);
				}
			}
			DoVerboseStep(this, "Check for locks on files of module " + this.ModuleName + " completed!", InstallationProcessState.Processing, InstallationHealthState.Good, true);
			// ArrayList.ToArray(typeof(string)) builds a string[], so the as-cast yields that
			// array rather than null.
			return returnValue.ToArray(typeof(string)) as string[];
		}
		
		private void CreateBackupPrePatch()
		{

			// Zips the application folder, minus log files and log or DTS import/export folders,
			// into a timestamped backup, then records the backup path in the environment config so
			// UninstallPatch can find it later. Any failure deletes the zip and is logged as an
			// Error.
			DoVerboseStep(this, "Patch Backup of module " + this.ModuleName + " started!", InstallationProcessState.Processing, InstallationHealthState.Good, true);

			// Rule to define patch backup file based on installer version, patch name and module.
			string backupFile = String.Format("BKP_UPDATE_{0}_{1}_", TorriraInstaller.Default.InstallerVersion, this.PatchName);

			// Hours, minutes and seconds are separated by the escaped literal letters h, m and s
			// instead of colons, which Windows does not allow in file names.
			string currentDate =  "_" +DateTime.Now.ToString("yyyy-MM-ddTHH\\hmm\\mss\\s");

			string backupFolder = this.ZipExtractDestination;
			if (!String.IsNullOrEmpty(this.BackupFolder))
			{
				backupFolder = this.BackupFolder;
			}
			DoVerboseStep(this, "Patch Backup Folder: " + backupFolder, InstallationProcessState.Processing, InstallationHealthState.Good, true);

			if (!Directory.Exists(backupFolder))
			{
				DoVerboseStep(this, "Creating Patch Backup Folder: " + backupFolder, InstallationProcessState.Processing, InstallationHealthState.Good, true);
				Directory.CreateDirectory(backupFolder);
			}
			
			// Example: version X, patch P and module M give "BKP_UPDATE_X_P_M_" followed by the
			// timestamp and ".zip", inside the backup folder.
			string backupFullPath = backupFolder + @"\" + backupFile + this.ModuleName + currentDate + @".zip";
			string backupZipPath = this.ZipExtractDestination;

			try
			{
                // Files are skipped by case-insensitive suffix or when their path contains one of
                // the folder fragments. For example, "...\App\Logs\a.txt" matches "\logs\" and
                // "...\App\run.log" matches ".log".
                string[] fileExclusionList = new string[] { ".log", ".que", ".err", ".trace" };
				string[] folderExclusionList = new string[] { @"\log\", @"\logs\", @"\DTS\ExportedFiles\", @"\DTS\ImportedFiles\" };

				List<string> fileList = new List<string>();
				foreach (string file in Directory.EnumerateFiles(this.ApplicationDirectory, "*.*", SearchOption.AllDirectories))
				{
					if (!fileExclusionList.Any(_exclusionfile => { return file.EndsWith(_exclusionfile, StringComparison.InvariantCultureIgnoreCase); }) &&
						!folderExclusionList.Any(_exclusionFolder => { return file.IndexOf(_exclusionFolder, StringComparison.InvariantCultureIgnoreCase) >= 0; }))
					{
						fileList.Add(file);
					}
				}

				ZipHelper ZH = new ZipHelper();
				ZH.AddFilesToZip(backupFullPath, backupZipPath, fileList, null, true, null);
                PatchDetailZipFileKey key = new PatchDetailZipFileKey(this.PatchDetailValue.Id, this.PatchDetailValue.ModuleName, this.ZipFileName);
                // The -1 id is passed for this new record, which carries the server, role, module,
                // zip name and full backup path.
                PatchDetailZipFileValue val = new PatchDetailZipFileValue(-1, this.PatchDetailValue.Id, this.PatchDetailValue.ServerId, this.PatchDetailValue.ServerRoleId, this.PatchDetailValue.ModuleName, this.ZipFileName, backupFullPath);
                TorriraEnvironmentConfig.UpdatePatchDetailZipFileConfig(key, val);
				DoVerboseStep(this, "Patch Backup of module " + this.ModuleName + " completed!", InstallationProcessState.Processing, InstallationHealthState.Good, true);
			}
			catch (Exception e)
			{
				// The zip is removed when zipping or recording fails, so no half-written or
				// unrecorded backup stays in the backup folder.
				if (File.Exists(backupFullPath))
				{
					File.Delete(backupFullPath);
				}
				DoVerboseStep(this, "Error during Patch Backup of module " + this.ModuleName, e, InstallationProcessState.Error, InstallationHealthState.Error, true);
			}
		}// CreateBackupPrePatch

		public void RestorePatchBackup()
		{
			// Extracts the zip named by PatchBackupName over ZipExtractDestination, retrying on
			// failure, and deletes the zip only after a successful restore. With no name set, it
			// logs an error only when PatchBackupMustExist is true.
			DoVerboseStep(this, "Restore Patch Backup of module " + this.ModuleName + " started! Patch Bakup Name" + this.PatchBackupName, InstallationProcessState.Processing, InstallationHealthState.Good, true);
			bool extractIsSuccessful = false;
			bool errorState = false;
			
				if (!String.IsNullOrEmpty(this.PatchBackupName))
				{

					ZipHelper ZH = new ZipHelper();
					int maxTry = 1;
					// Exceptions from every attempt accumulate here and are all logged after the
					// final failure.
					List<Exception> zipExceptionList = new List<Exception>();
					DoVerboseStep(this, "Extract Zip File Start, Patch Backup Name: "+this.PatchBackupName+ " Zip Extract Destination: " + this.ZipExtractDestination, InstallationProcessState.Processing, InstallationHealthState.Good, true);
					while (!extractIsSuccessful)
					{
						// errorState is cleared at the start of each attempt, so a later success
						// wipes out failures from earlier tries.
						errorState = false;
						DoVerboseStep(this, "Extract Zip File : Try #" + maxTry.ToString(), InstallationProcessState.Processing, InstallationHealthState.Good, true);
						extractIsSuccessful = ZH.FastExtractFromZip(this.PatchBackupName, this.ZipExtractDestination, zipExceptionList);
						if (!extractIsSuccessful)
						{
							Thread.Sleep(4000);
							maxTry++;
							// extractIsSuccessful doubles as the loop's exit flag, while
							// errorState records a real failure. Trace: if attempts 1 to 4 fail,
							// maxTry goes 2, 3, 4, 5, and at 5 the loop ends with errorState true
							// after four tries and four 4-second waits, about 16 seconds.
							extractIsSuccessful = (maxTry > 4);
							if (extractIsSuccessful)
							{
								DoVerboseStep(this, "Extract Zip File error.", InstallationProcessState.Processing, InstallationHealthState.Good, true);
								foreach (Exception exceptiODn in zipExceptionList)
								{
									DoVerboseStep(this, exceptiODn.Message, exceptiODn, InstallationProcessState.Processing, InstallationHealthState.Good, true);
								}
								errorState = true;
							}
						}
					}

					ZH = null;
					if (errorState)
					{
						// DONT DELETE BACKUP FILE IN CASE TO INVESTIGATIONS
						DoVerboseStep(this, "Restore Patch Backup of module " + this.ModuleName + " failed!", InstallationProcessState.Error, InstallationHealthState.Error, true);
					}
					else
					{
						DoVerboseStep(this, "Restore Patch Backup of module " + this.ModuleName + " completed!", InstallationProcessState.Processing, InstallationHealthState.Good, true);
                        // The backup is deleted only on this success path.
                        File.Delete(this.PatchBackupName);
					}
				}
				else
				{
					if (this.patchBackupMustExist)
					{
						DoVerboseStep(this, "Restore Patch Backup of module " + this.ModuleName + " failed! Cannot find Backup zip file.", InstallationProcessState.Error, InstallationHealthState.Error, true);
					}
				}
			
		}

        public void CreateBackupPreUninstallModule()
        {
            // Uses ApplicationDirectory as the folder to back up before the module is uninstalled.
            this.CreateBackupPreUninstallModule(this.ApplicationDirectory);            
        }

	}
}
