using System;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Security.Principal;
using System.ServiceProcess;

namespace Torrira.Installer
{
	public partial class BaseInstallerModule : IInstallerModule
	{
		#region ASPNET
		#region APPPOOL

		#region CreateAppPool
		/// <summary>
		/// Creates the application pool.
		/// </summary>
		/// <param name="_poolName">Name of the _pool.</param>
		/// <param name="_virtualFolderName">Name of the _virtual folder.</param>
		/// <param name="_webSiteRelativePath">The _web site relative path.</param>
		/// <param name="_framework">The _framework.</param>
		/// <param name="_is32BitApp">if set to <c>true</c> [_is32 bit app].</param>
		public void CreateAppPool(string _poolName, string _virtualFolderName, string _webSiteRelativePath, string _framework, bool _is32BitApp)
		{
			// The request is logged before any platform or metabase check, so it is recorded even
			// when the method does nothing. _is32BitApp does not appear in the message.
			DoVerboseStep(this, string.Format("CreateAppPool({0})  VirtualFolderName({1})  WebSiteRelativePath({2})  Framework({3})", _poolName, _virtualFolderName, _webSiteRelativePath, _framework),
			              InstallationProcessState.Processing,
			              InstallationHealthState.Good, true);
			
			// The same lock object guards the other metabase methods in this file, so pool
			// creation cannot overlap an extension-list or pool-cleanup edit.
			lock (directoryEntryObjLock)
			{
				string sServer = null;
				// These are declared outside the try so the finally block can close them. Only the
				// new-pool branch assigns them; entries opened in the other branches are closed
				// inline.
				DirectoryEntry oServer = null, oPool = null;
				try
				{
					// WinXP, Win2003 and Win2008 take the full create-or-update path. Every other
					// platform falls to default, which only binds a virtual folder, and only on
					// WinXPx64.
					switch (BaseTools.GetPlatForm())
					{
						case WinPlatForm.WinXP:
						case WinPlatForm.Win2003:
						case WinPlatForm.Win2008:
							
							//**********Serveur***********//
							sServer = "IIS://localhost/W3SVC/AppPools";
							// Without an AppPools container nothing is created. The return still
							// passes through the finally block, which has nothing to close at this
							// point.
							if (!DirectoryEntry.Exists(sServer))
							{
								DoVerboseStep(this, "No Application Pools", InstallationProcessState.Error, InstallationHealthState.Error, true);
								return;
							}

							//**********Pool***********//
							if (DirectoryEntry.Exists(sServer + "/" + _poolName))
							{
								// For an existing pool, the only setting touched is
								// managedRuntimeVersion, and only when the entry already has that
								// property. The restart, timeout and queue values of the create
								// branch are not reapplied here; CleanAppPool does that.
								DirectoryEntry oExistingPool = GetDirectoryEntry(sServer + "/" + _poolName);
								if (oExistingPool.Properties.Contains("managedRuntimeVersion"))
									oExistingPool.Properties["managedRuntimeVersion"].Value = _framework;
								// CommitChanges runs even when managedRuntimeVersion was absent
								// and nothing changed.
								oExistingPool.CommitChanges();
				                oExistingPool.Close();
								// A null or empty folder name skips binding, so the call only
								// creates or updates the pool.
								if (_virtualFolderName != null && _virtualFolderName.Length > 0)
								{
									//Set the application pool on the virtual folder
									string sVirtualFolder = null;
									if (_webSiteRelativePath == null || _webSiteRelativePath.Length == 0)
										sVirtualFolder = "IIS://localhost/W3SVC/1/Root/" + _virtualFolderName;
									else
										sVirtualFolder = "IIS://localhost/W3SVC" + _webSiteRelativePath + "/Root/" + _virtualFolderName;

									if (DirectoryEntry.Exists(sVirtualFolder))
									{
										// AppCreate3 is invoked on the folder with 0, the pool
										// name and true, turning it into an application that runs
										// in that pool. Its friendly name is then set to the pool
										// name and its AccessFlags to 0x205 before committing.
										DirectoryEntry appFolder = new DirectoryEntry(sVirtualFolder);
										object[] appParams = { (int)0, _poolName, (bool)true };
										appFolder.Invoke("AppCreate3", appParams);

										appFolder.Properties["AppFriendlyName"].Value = _poolName;
										appFolder.Properties["AccessFlags"].Value = 0x205;
										appFolder.CommitChanges();
										appFolder.Close();
									}
									else
									{
										// A missing folder is logged as an error, but here the
										// pool update has already been committed and the method
										// returns normally.
										DoVerboseStep(this, "Create Application Pool " + _poolName + ": Virtual Folder " + _virtualFolderName + " does not exist.",
										              InstallationProcessState.Error, InstallationHealthState.Error, true);
									}
								}
								return;
							}
							else
							{
								//**********Pool: Create***********//
								oServer = new DirectoryEntry(sServer);
								// Children.Add only builds the entry in memory. Nothing reaches
								// the metabase until oPool.CommitChanges below, so an early return
								// before that leaves no pool.
								oPool = oServer.Children.Add(_poolName, "IIsApplicationPool");
								if (oPool != null)
								{
									// These zero the periodic restart, idle timeout, CPU limit,
									// pinging and rapid-fail settings and set the queue length to
									// 65535. CleanAppPool writes the same set to an existing pool,
									// so keep the two lists in step.
									oPool.Properties["PeriodicRestartTime"].Value = 0;
									oPool.Properties["PeriodicRestartRequests"].Value = 0;
									oPool.Properties["PeriodicRestartSchedule"].Value = string.Empty;
									oPool.Properties["PeriodicRestartMemory"].Value = 0;
									oPool.Properties["PeriodicRestartPrivateMemory"].Value = 0;
									oPool.Properties["IdleTimeout"].Value = 0;
									oPool.Properties["AppPoolQueueLength"].Value = 65535;
									oPool.Properties["CPULimit"].Value = 0;
									oPool.Properties["PingingEnabled"].Value = 0;
									oPool.Properties["RapidFailProtection"].Value = 0;
									// Enable32BitAppOnWin64 is written only when requested and
									// when the schema exposes it. Platforms without the property
									// skip it instead of failing.
									if(_is32BitApp && oPool.Properties.Contains("Enable32BitAppOnWin64"))
										oPool.Properties["Enable32BitAppOnWin64"].Value = (bool)true;
									// These auto-start, command, state and error values are
									// written as part of the new pool's initial configuration.
									oPool.Properties["AppPoolAutoStart"].Value = (bool)true;
									oPool.Properties["AppPoolCommand"].Value = 1;
									oPool.Properties["AppPoolState"].Value = 2;
									oPool.Properties["Win32Error"].Value = 0;
									// The folder is bound with AppCreate3 before the new pool
									// itself is committed at oPool.CommitChanges.
									if (_virtualFolderName != null && _virtualFolderName.Length > 0)
									{
										//Set the application pool on the virtual folder
										string sVirtualFolder = null;
										if (_webSiteRelativePath == null || _webSiteRelativePath.Length == 0)
											sVirtualFolder = "IIS://localhost/W3SVC/1/Root/" + _virtualFolderName;
										else
											sVirtualFolder = "IIS://localhost/W3SVC" + _webSiteRelativePath + "/Root/" + _virtualFolderName;

										if (DirectoryEntry.Exists(sVirtualFolder))
										{
											DirectoryEntry appFolder = new DirectoryEntry(sVirtualFolder);
											object[] appParams = { (int)0, _poolName, (bool)true };
											appFolder.Invoke("AppCreate3", appParams);

											appFolder.Properties["AppFriendlyName"].Value = _poolName;
											appFolder.Properties["AccessFlags"].Value = 0x205;
											appFolder.CommitChanges();
											appFolder.Close();
										}
										else
										{
											// Unlike the existing-pool branch, a missing folder
											// aborts here: the return skips oPool.CommitChanges,
											// so the new pool is never saved, and the finally
											// block only closes it.
											DoVerboseStep(this, "Create Application Pool " + _poolName + ": Virtual Folder " + _virtualFolderName + " does not exist.",
											              InstallationProcessState.Error, InstallationHealthState.Error, true);
											return;
										}
									}
									
									// This is the single write for the new pool and all properties
									// set above.
									oPool.CommitChanges();
									DoVerboseStep(this, "Create Application Pool " + _poolName + ": Done.",
									              InstallationProcessState.Processing,
									              InstallationHealthState.Good, true);
								}
								else
								{
									// This branch is reached only if Children.Add returns null.
									// Whether Add can do so is decided by the library.
									DoVerboseStep(this, "Could not create application pool " + _poolName,
									              InstallationProcessState.Error, InstallationHealthState.Error, true);
									return;
								}
							}
							break;
						// No pool is created or checked on these platforms. On WinXPx64 the folder
						// is bound to _poolName as given, so that pool must already exist.
						default:
							//No action for 64 bit Windows
							if (WinPlatForm.WinXPx64 == BaseTools.GetPlatForm() && _virtualFolderName != null && _virtualFolderName.Length > 0)
							{
								//Special case for Win XP 64-bit -  Set the application pool on the virtual folder
								string sVirtualFolder = null;
								if (_webSiteRelativePath == null || _webSiteRelativePath.Length == 0)
									sVirtualFolder = "IIS://localhost/W3SVC/1/Root/" + _virtualFolderName;
								else
									sVirtualFolder = "IIS://localhost/W3SVC" + _webSiteRelativePath + "/Root/" + _virtualFolderName;

								if (DirectoryEntry.Exists(sVirtualFolder))
								{
									DirectoryEntry appFolder = new DirectoryEntry(sVirtualFolder);
									object[] appParams = { (int)0, _poolName, (bool)true };
									appFolder.Invoke("AppCreate3", appParams);

									appFolder.Properties["AppFriendlyName"].Value = _poolName;
									appFolder.Properties["AccessFlags"].Value = 0x205;
									appFolder.CommitChanges();
									appFolder.Close();
								}
								else
								{
									DoVerboseStep(this, "Create Application Pool " + _poolName + ": Virtual Folder " + _virtualFolderName + " does not exist.",
									              InstallationProcessState.Error, InstallationHealthState.Error, true);
								}
							}

							break;
					}
				}
				catch (Exception e)
				{
					// Exceptions from any branch, including DirectoryEntry.Exists and AppCreate3,
					// are logged with the exception object and not rethrown, so callers cannot
					// tell success from failure.
					DoVerboseStep(this, "Create Application Pool " + _poolName + " Exception: " + e.Message,e,
					              InstallationProcessState.Error,
					              InstallationHealthState.Error, true);
				}
				finally
				{
					// Only oServer and oPool are released here; appFolder and oExistingPool are
					// closed inline on their success paths.
					if (oPool != null)
					{
						oPool.Close();
						oPool = null;
					}
					if (oServer != null)
					{
						oServer.Close();
						oServer = null;
					}
				}
			}
		}
		#endregion
		#region ExecNetCommand
		/// <summary>
		/// Executes the net command.
		/// </summary>
		/// <param name="command">The command.</param>
		private  void ExecNetCommand(string command)
		{
			try
			{
				// The command is wrapped for cmd.exe, so "net stop w3svc" runs as cmd.exe "/c net
				// stop w3svc". Failures to launch are logged, not thrown.
				ProcessWithOutput("cmd.exe", "/c " + command);
			}
			catch (Exception e)
			{
				DoVerboseStep(this, "Exception with NET command: ", e,
				              InstallationProcessState.Error,
				              InstallationHealthState.Error, true);
			}
		}
		#endregion
		#region IsLatestAspNetNeeded
		/// <summary>
		/// Returns false only when the site root's first ".aspx" script map points into the
		/// framework directory that BaseTools.GetDotNetFrameWorkDir returns. Any other mapping, no
		/// .aspx mapping at all, or an exception yields true.
		/// </summary>
		public bool IsLatestAspNetNeeded(string _webSiteRelativePath)
		{
			PropertyValueCollection oPropVals = null;
			bool bAspNetNeeded = true;
			try
			{
				DirectoryEntry oChild = new DirectoryEntry("IIS://localhost/W3SVC" + _webSiteRelativePath + "/ROOT");
				oPropVals = oChild.Properties["ScriptMaps"];
				for (int i = 0; i < oPropVals.Count; i++)
				{
					object oVal = oPropVals[i];
					if (oVal != null)
					{
						// Lowercasing both the map entry and the framework directory makes the
						// comparison case-insensitive. Splitting on commas puts the extension in
						// field 0 and the handler path in field 1.
						string[] arrVals = oVal.ToString().ToLower().Split(",".ToCharArray());
						if(arrVals.Length > 1 && ".aspx" == arrVals[0])
						{
							string sFrameWorkDir =
								BaseTools.GetDotNetFrameWorkDir().ToLower();
							// IndexOf must be exactly 0, meaning the handler path starts with the
							// framework directory. For example,
							// "c:\windows\microsoft.net\framework\v2.0.50727\aspnet_isapi.dll"
							// matches the directory
							// "c:\windows\microsoft.net\framework\v2.0.50727". A different version
							// makes IndexOf -1, and the loop stops with true.
							if(arrVals[1].IndexOf(sFrameWorkDir) != 0  )
								break;
							else
							{
								bAspNetNeeded = false;
								break;
							}
						}
					}
				}
				oChild.Close();				
				// Only the needed case is logged; a false result leaves no trace in the log.
				if(bAspNetNeeded)
					DoVerboseStep(this, "ASP.NET is needed for path " + _webSiteRelativePath,
					              InstallationProcessState.Processing,
					              InstallationHealthState.Good, true);

			}
			catch (Exception e)
			{
				DoVerboseStep(this, "Checking for ASP.NET exception: ", e,
				              InstallationProcessState.Error,
				              InstallationHealthState.Error, true);
				// If an exception occurs, return true so ASP.NET will be installed anyway, if needed
				bAspNetNeeded = true;
			
			}

			return bAspNetNeeded;
		}
		#endregion
		#region RegisterAspNetVersion
		/// <summary>
		/// Registers the asp net version.
		/// </summary>
		/// <param name="_versionFolder">The version folder.</param>
		public void RegisterAspNetVersion(string _versionFolder)
		{
			// When HasIIS is false, the method returns without logging anything.
			if (HasIIS())
			{
				try
				{
					// The aspnet_regiis path comes from the framework directory for
					// _versionFolder, and -i is passed to it. Launch failures are logged and
					// swallowed.
					string sCmd = BaseTools.GetDotNetFrameWorkDir(_versionFolder) + "\\aspnet_regiis.exe";
					DoVerboseStep(this, "Performing ASPNET registration...", InstallationProcessState.Processing, InstallationHealthState.Good, true);
					ProcessWithOutput(sCmd, "-i");
					DoVerboseStep(this, "Done.", InstallationProcessState.Processing, InstallationHealthState.Good, true);
				}
				catch(Exception e)
				{
					DoVerboseStep(this,"Error Performing ASPNET registration: ", e,
					              InstallationProcessState.Error,
					              InstallationHealthState.Error, true);
				}
			}
		}
		#endregion
		#region RegisterAspNetVersionForApplication
		/// <summary>
		/// Registers the asp net version for application.
		/// </summary>
		/// <param name="_virtualDirectoryRelativePath">The virtual directory relative path.</param>
		/// <param name="_versionFolder">The version folder.</param>
		public void RegisterAspNetVersionForApplication(string _virtualDirectoryRelativePath, 
			string _versionFolder)
		{
			// This variant takes the metabase lock while aspnet_regiis runs; RegisterAspNetVersion
			// does not.
			lock(directoryEntryObjLock)
			{
				if (HasIIS())
				{
					try
					{
						string sCmd = BaseTools.GetDotNetFrameWorkDir(_versionFolder) + "\\aspnet_regiis.exe";
						// The path is wrapped in quotes so a virtual directory path with spaces
						// reaches aspnet_regiis as one argument after -s.
						string sArgs = string.Format("-s \"{0}\"", _virtualDirectoryRelativePath);

						DoVerboseStep(this,
						              "Performing ASPNET registration...",
						              InstallationProcessState.Processing,
						              InstallationHealthState.Good, true);
						ProcessWithOutput(sCmd,sArgs);
						DoVerboseStep(this,
						              "Done.",
						              InstallationProcessState.Processing,
						              InstallationHealthState.Good, true);
					}
					catch(Exception e)
					{
						DoVerboseStep(this, "Error Performing ASPNET registration: ",e,
						              InstallationProcessState.Error,
						              InstallationHealthState.Error, true);
					}
				}
			}
		}
		#endregion
		#region CleanAppPool
		/// <summary>
		/// Cleans the app pool.
		/// </summary>
		/// <param name="_poolName">Name of the _pool.</param>
		public void CleanAppPool(string _poolName)
		{
			
			lock(directoryEntryObjLock)
			{
				string sEntry = string.Empty;
				// The platform check comes before the log line, so on other platforms the call
				// returns silently.
				switch (BaseTools.GetPlatForm())
				{
					case WinPlatForm.WinXP:
					case WinPlatForm.Win2003:
					case WinPlatForm.Win2008:
						break;
					default:
						//No action for 64 bit Windows
						return;
				}
				DoVerboseStep(this, "Setting application pool " + _poolName + "...",
				              InstallationProcessState.Processing,
				              InstallationHealthState.Good, true);
				try
				{
					sEntry = "IIS://localhost/W3SVC/AppPools/" + _poolName;
					// A missing pool is only reported; CleanAppPool never creates one, so
					// CreateAppPool must run first.
					if (DirectoryEntry.Exists(sEntry))
					{
						DirectoryEntry ofile = new DirectoryEntry(sEntry);
						// These are the same restart, timeout, queue, CPU and pinging values
						// CreateAppPool writes to a new pool, reapplied to an existing one.
						ofile.Properties["PeriodicRestartTime"].Value = 0;
						ofile.Properties["PeriodicRestartRequests"].Value = 0;
						ofile.Properties["PeriodicRestartSchedule"].Value = string.Empty;
						ofile.Properties["PeriodicRestartMemory"].Value = 0;
						ofile.Properties["PeriodicRestartPrivateMemory"].Value = 0;
						ofile.Properties["IdleTimeout"].Value = 0;
						ofile.Properties["AppPoolQueueLength"].Value = 65535;
						ofile.Properties["CPULimit"].Value = 0;
						ofile.Properties["PingingEnabled"].Value = 0;
						ofile.Properties["RapidFailProtection"].Value = 0;
						ofile.CommitChanges();
						ofile.Close();
						DoVerboseStep(this, "Application Pool " + _poolName + " done.",
						              InstallationProcessState.Processing,
						              InstallationHealthState.Good, true);
					}
					else
					{
						DoVerboseStep(this, "Application Pool " + _poolName + " not found.",
						              InstallationProcessState.Error,
						              InstallationHealthState.Error, true);
					}
				}
				catch (Exception e)
				{
					DoVerboseStep(this, "Clean App Pool Exception ", e,
					              InstallationProcessState.Error,
					              InstallationHealthState.Error, true);
				}
			}
		}
		#endregion
		#endregion APPPOOL
		#region SetWebExtensions
		/// <summary>
		/// This overload adds the extensions; pass true to the two-argument form to remove them.
		/// </summary>
		public void SetWebExtensionsIIS7(string[] _extensions)
		{
			SetWebExtensionsIIS7(_extensions, false);
		}
		public void SetWebExtensionsIIS7(string[] _extensions, bool _remove)
		{
			try
			{
				// Only WinXP, Win2003 and Win2008 continue. On these, the method also needs the
				// W3SVC metabase path and inetsrv\appcmd.exe under the system folder to be
				// present.
				switch (BaseTools.GetPlatForm())
				{
					case WinPlatForm.WinXP:
					case WinPlatForm.Win2003:
					case WinPlatForm.Win2008:
						// Continue
						break;
					default:
						return;
				}
				if(_remove)
				{
					DoVerboseStep(this, "Removing Web Extensions.",InstallationProcessState.Processing,InstallationHealthState.Good,true);
				}
				else
				{
					DoVerboseStep(this, "Setting Web Extensions.",InstallationProcessState.Processing,InstallationHealthState.Good,true);
				}

				// MetaBase 
				string sEntry = "IIS://localhost/W3SVC";
				if (DirectoryEntry.Exists(sEntry))
				{

					DoVerboseStep(this, "Get windows system folder.",InstallationProcessState.Processing,InstallationHealthState.Good,true);

					string system32 = Environment.GetFolderPath(Environment.SpecialFolder.System);
					// appcmd.exe is looked up under inetsrv in the system folder returned by
					// Environment.GetFolderPath.
					string appcmdFile = string.Format("{0}\\inetsrv\\appcmd.exe", system32);

					DoVerboseStep(this, "Test if appcmd.exe exists for add extensions ",InstallationProcessState.Processing,InstallationHealthState.Good,true);

					// A missing appcmd.exe is logged as a normal processing step, not as an error,
					// and the method returns without changing anything.
					if(!File.Exists(appcmdFile))
					{
						DoVerboseStep(this, "File does not exist.",InstallationProcessState.Processing,InstallationHealthState.Good,true);
						return;
					}


					if (_remove)
					{
						DoVerboseStep(this, "Start removing web extensions",InstallationProcessState.Processing,InstallationHealthState.Good,true);

						for (int i = 0; i < _extensions.Length; i++)
						{
							Process myProcess = new Process();
							myProcess.EnableRaisingEvents = false; 

							// The "/-" prefix deletes the isapiCgiRestriction entry with this
							// path; the add branch uses "/+" with the same attributes. The path is
							// quoted inside single quotes, so a path containing a quote breaks the
							// argument.
							string arguments = string.Format("set config -section:system.webServer/security/isapiCgiRestriction /-\"[path='{0}',allowed='True',groupId='No Grouping',description='']\" /commit:apphost", _extensions[i]);
							// This cmd-style string is only written to the log; the process below
							// starts appcmd.exe directly with the arguments.
							string command = string.Format(" /C  {0} {1}", appcmdFile, arguments);

							DoVerboseStep(this, string.Format("Run command '{0}' ", command),InstallationProcessState.Processing,InstallationHealthState.Good,true);

							// Process.Start returns once appcmd is launched and does not wait for
							// it to exit. The log line that follows records the launch, not
							// appcmd's result.
							Process.Start(appcmdFile, arguments); 

							myProcess.Close(); 

							DoVerboseStep(this, string.Format("Remove '{0}' web extensions", _extensions[i]),InstallationProcessState.Processing,InstallationHealthState.Good,true);
						}
						DoVerboseStep(this, "Finish removing web extensions",InstallationProcessState.Processing,InstallationHealthState.Good,true);
					}
					else
					{
						DoVerboseStep(this, "Start create web extensions",InstallationProcessState.Processing,InstallationHealthState.Good,true);

						for (int i = 0; i < _extensions.Length; i++)
						{
							Process myProcess = new Process();
							myProcess.EnableRaisingEvents = false; 

							string arguments = string.Format("set config -section:system.webServer/security/isapiCgiRestriction /+\"[path='{0}',allowed='True',groupId='No Grouping',description='']\" /commit:apphost", _extensions[i]);
							string command = string.Format(" /C  {0} {1}", appcmdFile, arguments);

							DoVerboseStep(this, string.Format("Run command '{0}' ", command),InstallationProcessState.Processing,InstallationHealthState.Good,true);

							// Same launch as in the remove branch, with the "/+" argument that
							// adds an allowed entry for the path.
							Process.Start(appcmdFile, arguments); 

							myProcess.Close(); 

							DoVerboseStep(this, string.Format("Create '{0}' web extensions", _extensions[i]),InstallationProcessState.Processing,InstallationHealthState.Good,true);
						}
						DoVerboseStep(this, "Finish create web extensions",InstallationProcessState.Processing,InstallationHealthState.Good,true);

					}
				}
				else
				{
					DoVerboseStep(this, "IIS Server not found.",InstallationProcessState.Error,InstallationHealthState.Error,true);
				}
			}
			catch (Exception e)
			{
				DoVerboseStep(this, "Web Extensions: Exception ",e,InstallationProcessState.Error,InstallationHealthState.Error,true);
			}
		}

		public void SetWebExtensions(string[] _extensions)
		{
			// This overload adds the extensions; the two-argument form with true removes them.
			SetWebExtensions(_extensions, false);
		}

		/// <summary>
		/// Sets the web extensions.
		/// </summary>
		/// <param name="_extensions">The _extensions.</param>
		/// <param name="_remove">if set to <c>true</c> [_remove].</param>
		public void SetWebExtensions(string[] _extensions, 
			bool _remove)
		{
			lock(directoryEntryObjLock)
			{
				DirectoryEntry oEntry=null;
				try
				{
					switch (BaseTools.GetPlatForm())
					{
						case WinPlatForm.WinXP:
						case WinPlatForm.Win2003:
						case WinPlatForm.Win2008:
							// Continue
							break;
						default:
							return;
					}
					if(_remove)
					{
						DoVerboseStep(this, "Removing Web Extensions.",InstallationProcessState.Processing,InstallationHealthState.Good,true);
					}
					else
					{
						DoVerboseStep(this, "Setting Web Extensions.",InstallationProcessState.Processing,InstallationHealthState.Good,true);
					}

					// MetaBase 
					string sEntry = "IIS://localhost/W3SVC";
					if (DirectoryEntry.Exists(sEntry))
					{
						PropertyValueCollection oPropVals = null;
						// The two arrays run parallel to _extensions: for each extension, whether
						// a tagged entry was found and at which position in
						// WebSvcExtRestrictionList. A null array throws here and is logged by the
						// catch below.
						int nLst = _extensions.Length;

						bool[] bExtensionsFound = new bool[nLst];
						int[] indexOfAppExt = new int[nLst];

						// Setting each index to -1 marks an extension as not yet located.
						for(int i=0; i<nLst; i++)
						{
							bExtensionsFound[i] = false;
							indexOfAppExt[i] = -1;
						}

						oEntry = new DirectoryEntry(sEntry);
						oPropVals = oEntry.Properties["WebSvcExtRestrictionList"];
						for (int i = 0; i < oPropVals.Count; i++)
						{
							string[] sSplitString = oPropVals[i].ToString().ToLower().Split(",".ToCharArray());
							// Only entries whose fifth comma field is "torrira" are considered,
							// so restriction entries added by other tools are never matched or
							// removed. For example "1,C:\x\a.dll,1,,Torrira" lowercases and
							// splits to ["1","c:\x\a.dll","1","","torrira"], and field 1 is then
							// compared with the lowercased extension path.
							if(sSplitString.Length >4 && "torrira" == sSplitString[4]) //Extention was added by old installer.
							{
								for(int j=0; j<_extensions.Length; j++)
								{
									// Matching compares the lowercased list path with the
									// lowercased extension. Because of the break, a list entry is
									// credited to the first equal extension only, so a duplicated
									// extension never gets an index.
									if(_extensions[j] != null && sSplitString[1] == _extensions[j].ToLower())
									{
										indexOfAppExt[j] = i;
										bExtensionsFound[j] = true;
										break;
									}
								}
							}
						}
						if(_remove)
						{
							// Walks the extensions from last to first and removes each found entry
							// at the list position recorded during the scan.
							for(int i=indexOfAppExt.Length-1; i>=0; i--)
							{
								if(bExtensionsFound[i] && indexOfAppExt[i] >= 0)
									oEntry.Properties["WebSvcExtRestrictionList"].RemoveAt(indexOfAppExt[i]);
							}
						}
						else
						{
							for(int i=0; i<bExtensionsFound.Length; i++)
							{
								// This format puts "Torrira" in the fifth field, which is what
								// the scan above looks for. That lets a later call with _remove
								// set find and remove these entries.
								string sNewExt  = string.Format("1,{0},1,,Torrira", _extensions[i]);
								// Only extensions with no tagged entry are added, so calling again
								// with the same paths does not create duplicates.
								if(!bExtensionsFound[i])
									oEntry.Properties["WebSvcExtRestrictionList"].Add(sNewExt);
							}
						}
						// The commit runs even when nothing was added or removed.
						oEntry.CommitChanges();
					}
					else
					{
						DoVerboseStep(this, "IIS Server not found.",InstallationProcessState.Error,InstallationHealthState.Error,true);
					}
				}
				catch (Exception e)
				{
					DoVerboseStep(this, "Web Extensions: Exception ",e,InstallationProcessState.Error,InstallationHealthState.Error,true);
				}
				finally
				{
					// oEntry stays null if the platform or metabase check returned early, so Close
					// is skipped then.
					if(oEntry != null)
						oEntry.Close();
				}
			}
		}
		/// <summary>
		/// Scans WebSvcExtRestrictionList for entries mentioning aspnet_isapi.dll and flips the
		/// field before that path from "0" to "1". Changes are committed only if at least one entry
		/// was rewritten.
		/// </summary>
		public void EnableASPNETWebExtensions()
		{
			lock(directoryEntryObjLock)
			{
				DirectoryEntry oEntry=null;
				bool bChangedVal=false;
				try
				{
					switch (BaseTools.GetPlatForm())
					{
						case WinPlatForm.WinXP:
						case WinPlatForm.Win2003:
						case WinPlatForm.Win2008:
							// Continue
							break;
						default:
							return;
					}

					// MetaBase 
					string sEntry = "IIS://localhost/W3SVC";
					if (DirectoryEntry.Exists(sEntry))
					{
						PropertyValueCollection oPropVals = null;
						oEntry = new DirectoryEntry(sEntry);
						oPropVals = oEntry.Properties["WebSvcExtRestrictionList"];
						for (int i = 0; i < oPropVals.Count; i++)
						{
							object oPropVal = oPropVals[i];
							if (oPropVal != null && 
								oPropVal.ToString().IndexOf(@"aspnet_isapi.dll", StringComparison.InvariantCultureIgnoreCase) != -1)
							{
								// The value is split without lowercasing, so the rebuilt entry
								// keeps its original casing apart from the flipped field.
								string[] sAry = oPropVal.ToString().Split(new char[]{','});
								// j starts at 1 so sAry[j-1], the flag field in front of the dll
								// path, always exists.
								for(int j=1; j<sAry.Length; j++)
								{
									if(sAry[j].IndexOf(@"aspnet_isapi.dll", StringComparison.InvariantCultureIgnoreCase) != -1)
									{
										// Only a flag of exactly "0" is changed. Any other value,
										// such as "1", stops the scan of this entry.
										if(String.Compare("0", sAry[j-1]) != 0)
											break;
										else //Check if value already prohibits
										{
											bChangedVal = true;
											sAry[j-1] = "1";
											string sNewVal = string.Empty;
											// This rejoins the fields with commas. For example,
											// ["0", "C:\x\aspnet_isapi.dll", "0", "ASP.NET", "d"]
											// becomes "1,C:\x\aspnet_isapi.dll,0,ASP.NET,d".
											for(int k=0; k<sAry.Length;k++)
											{
												if(k > 0)
													sNewVal +=",";
												sNewVal += sAry[k];
											}
											// Removing the old value and adding the new one moves
											// the rewritten entry to the end of the list.
											oPropVals.RemoveAt(i);
											DoVerboseStep(this, "Enable ASP.NET Extensions: new value = " + sNewVal,InstallationProcessState.Processing,InstallationHealthState.Good, true);
											oPropVals.Add(sNewVal);
											break;
										}
									}
								}
							}
						}
						// Without a rewrite, nothing is committed, so an already-enabled list is
						// left untouched.
						if(bChangedVal)
						{
							oEntry.CommitChanges();
							DoVerboseStep(this, "Enable ASP.NET Extensions: Changes commited",InstallationProcessState.Processing,InstallationHealthState.Good, true);
						}
					}
				}
				catch (Exception e)
				{
					DoVerboseStep(this, "Enable ASP.NET Extensions: Exception ",e,InstallationProcessState.Error,InstallationHealthState.Error,true);
					// Unlike the sibling methods, this one rethrows after logging, so callers see
					// the failure.
					throw e;
				}
				finally
				{
					if(oEntry != null)
					{
						oEntry.Close();
						oEntry = null;
					}
				}
			}
		}
		/// <summary>
		/// Determines whether [has infragistics] [the specified _web site path].
		/// </summary>
		/// <param name="_webSitePath">The _web site path.</param>
		/// <returns>
		///	<c>true</c> if [has infragistics] [the specified _web site path]; otherwise, <c>false</c>.
		/// </returns>
		public bool HasInfragistics(string _webSitePath)
		{
			try
			{
				// Returns true only when the site root has an ig_common child. A null path, a
				// missing child or any exception gives false.
				if (_webSitePath != null)
					return DirectoryEntry.Exists(@"IIS://localhost/W3SVC" + _webSitePath + "/ROOT/ig_common");
			}
			catch
			{
			}		
			return false;
		}
		/// <summary>
		/// Enables the ASP.NET extension.
		/// </summary>
		/// <param name="_bEnable">if set to <c>true</c> [_b enable].</param>
		private void EnableAspNetExtension(bool _bEnable)
		{
			// Sets the allow flag of the first restriction entry whose fourth field equals
			// "asp.net v2.0.50727", ignoring case, to "1" when _bEnable is true and "0" otherwise.
			lock (directoryEntryObjLock)
			{
				DirectoryEntry oEntry = null;
				try
				{
					switch (BaseTools.GetPlatForm())
					{
						case WinPlatForm.WinXP:
						case WinPlatForm.Win2003:
						case WinPlatForm.Win2008:
							// Continue
							break;
						default:
							return;
					}
					DoVerboseStep(this, "Setting AspNet Extensions.", InstallationProcessState.Processing, InstallationHealthState.Good, true);


					// MetaBase 
					string sEntry = "IIS://localhost/W3SVC";
					if (DirectoryEntry.Exists(sEntry))
					{
						PropertyValueCollection oPropVals = null;
						oEntry = new DirectoryEntry(sEntry);
						oPropVals = oEntry.Properties["WebSvcExtRestrictionList"];
						for (int i = 0; i < oPropVals.Count; i++)
						{
							if(oPropVals[i] != null)
							{
								// The fields are lowercased before being reassembled, so the
								// rewritten entry is stored in lowercase. For example,
								// "0,C:\W\aspnet_isapi.dll,0,ASP.NET v2.0.50727,ASP.NET
								// v2.0.50727" with _bEnable true becomes
								// "1,c:\w\aspnet_isapi.dll,0,asp.net v2.0.50727,asp.net
								// v2.0.50727".
								string[] sSplitString = oPropVals[i].ToString().ToLower().Split(",".ToCharArray());
								// Entries must split into exactly five fields, so an entry with a
								// comma in its description is never matched.
								if(5 == sSplitString.Length && 
									String.Compare(sSplitString[3], "asp.net v2.0.50727", true) == 0)
								{
									// The matched entry is replaced at the end of the list. The
									// break stops the scan at the first match.
									oPropVals.RemoveAt(i);
									oPropVals.Add(string.Format("{0},{1},{2},{3},{4}",
										_bEnable ? "1" : "0", sSplitString[1], sSplitString[2], sSplitString[3], sSplitString[4]));
									break;
								}
							}
						}
						// The commit runs whether or not a matching entry was found.
						oEntry.CommitChanges();
						DoVerboseStep(this, "Setting AspNet Extensions: Done", InstallationProcessState.Processing, InstallationHealthState.Good, true);
					}
					else
					{
						DoVerboseStep(this, "IIS Server not found.", InstallationProcessState.Error, InstallationHealthState.Error, true);
					}
				}
				catch (Exception e)
				{
					DoVerboseStep(this, "AspNet Extensions exception: ", e, InstallationProcessState.Error, InstallationHealthState.Error, true);
				}
				finally
				{
					if (oEntry != null)
					{
						oEntry.Close();
						oEntry = null;
					}
				}
			}
		}
		#endregion
		#endregion

		#region Service
		/// <summary>
		/// Builds a "/"-separated dependency list from the dependencies that already exist, then
		/// installs the service through InstallService. If the service already exists, it is only
		/// stopped and the method returns without reinstalling it.
		/// </summary>
		public virtual void InstallWin32Service(string _ServiceName,
			string _DisplayName,
			string _ExePath,
			string[] _Dependencies,
			string _User,
			string _Password,
			ServiceStartType _startType)
		{
			string sDependencies = string.Empty;
			DoVerboseStep(this, "Installing Service " + _DisplayName + "...",
			              InstallationProcessState.Processing,
			              InstallationHealthState.Good, true);
			try
			{
				if (_Dependencies != null)
				{
					int i = 0;
					// Missing dependencies are skipped with a warning rather than failing the
					// install. For example, ["A", "B", "C"] where B does not exist gives "A/C".
					foreach (string sDependency in _Dependencies)
					{
						if (CheckIfServiceExists(sDependency))
						{
                            DoVerboseStep(this, $"Installing dependency {sDependency} for service {_DisplayName}", InstallationProcessState.Processing, InstallationHealthState.Good, true);
							// i counts only accepted dependencies, so the separator goes between
							// kept names and never leads the string.
							if (i > 0)
								sDependencies += "/";
							sDependencies += sDependency;
							i++;
						}
						else
							DoVerboseStep(this, $"Installing dependency {sDependency} for service {_DisplayName} but the dependency service is not found", InstallationProcessState.Processing, InstallationHealthState.Warning, true);
					}
				}
				// When the service exists, it is stopped but its path, account and start type are
				// not updated. A null _ServiceName skips this check and goes straight to
				// InstallService.
				if(_ServiceName != null &&
				   CheckIfServiceExists(_ServiceName) )
				{
					StopWindowsService(_ServiceName);
					DoVerboseStep(this, "Service " + _DisplayName + " already installed.",
					              InstallationProcessState.Processing,
					              InstallationHealthState.Good, true);
					return;
				}

                // The ServiceStartType value is passed to InstallService cast to uint. A return
                // value of 0 means success; anything else is reported below.
                uint nReturn = InstallService(_ServiceName, _DisplayName, _ExePath, sDependencies ,_User, _Password, (uint)_startType);
				if (nReturn == 0)
					DoVerboseStep(this, "Service " + _DisplayName + " installed.",
					              InstallationProcessState.Processing,
					              InstallationHealthState.Good, true);
				else
				{
					string sInfo = null;
					
					// Only these four codes get a text; any other nonzero result is logged with
					// its number alone, for example "error #5".
					switch (nReturn)
					{
						case 1055: sInfo = "The service database is locked.";
							break;
						case 1056: sInfo = "An instance of the service is already running.";
							break;
						case 1072: sInfo = "The specified service has been marked for deletion.";
							break;
						case 1073: sInfo = "The specified service already exists.";
							break;
					}
					if (sInfo == null)
						DoVerboseStep(this, "Installing service " + _DisplayName + " failed: error #" + nReturn,
						              InstallationProcessState.Error,
						              InstallationHealthState.Error, true);
					else
					{
						sInfo = " - " + sInfo;
						DoVerboseStep(this, "Installing service " + _DisplayName + " failed: error #" + nReturn + sInfo,
						              InstallationProcessState.Error,
						              InstallationHealthState.Error, true);
					}
				}
			}
			catch (Exception e)
			{
				DoVerboseStep(this, "Installing service " + _DisplayName + " (Win32) exception: ",
				              e,
				              InstallationProcessState.Error,
				              InstallationHealthState.Error, true);
			}
		}
		public void UninstallWin32Service(string _ServiceName)
		{
			DoVerboseStep(this, "Uninstalling Service " + _ServiceName + "...",
			              InstallationProcessState.Processing,
			              InstallationHealthState.Good, true);
			try
			{
                // A return value of 0 counts as success; any other value is logged as an error
                // number. Exceptions are logged and not rethrown.
                uint nReturn = UnInstallService(_ServiceName);
                if (nReturn == 0)
                    DoVerboseStep(this, "Service " + _ServiceName + " uninstalled.",
				                  InstallationProcessState.Processing,
				                  InstallationHealthState.Good, true);
                else
                    DoVerboseStep(this, "Uninstalling service " + _ServiceName + " failed: error #" + nReturn,
                                  InstallationProcessState.Error,
                                  InstallationHealthState.Error, true);
			}
			catch (Exception e)
			{
				DoVerboseStep(this, "Uninstalling service " + _ServiceName + " exception! ", e,
				              InstallationProcessState.Error,
				              InstallationHealthState.Error, true);
			}
		}

        /// <summary>
        /// Checks if a Windows service is started
        /// </summary>
        /// <param name="serviceName">Service name for which we need to know the state</param>
        public bool CheckIfServiceStarted(string serviceName)
        {
            bool bStarted = false;
            try
            {
                // Creating the controller does not check that the service exists. Reading Status
                // for an unknown name throws, and the catch turns that into false.
                ServiceController sc = new ServiceController(serviceName);

                if (sc == null)
                    return false;
                

                // Only Running counts as started; pending states such as StartPending or
                // StopPending return false.
                bStarted = (ServiceControllerStatus.Running == sc.Status);
                
            }
            catch
            {
                bStarted = false;
            }
            return bStarted;
        }
		#endregion

        /// <summary>
        /// Determines whether the current user belongs to the Administrators group
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is administrator; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAdministrator()
        {
            bool isAdmin = false;
            try
            {
                // Checks each group SID in the current Windows token for the well-known BUILTIN
                // Administrators SID and returns true on the first match. Any exception yields
                // false.
                foreach (System.Security.Principal.IdentityReference role in WindowsIdentity.GetCurrent().Groups)
                {
                    if (((SecurityIdentifier)role).IsWellKnown(WellKnownSidType.BuiltinAdministratorsSid))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                isAdmin= false;
            }

            return isAdmin;
        }


        /// <summary>
        /// Gets the special folder's path, with a default path as fallback
        /// </summary>
        /// <param name="_specialFolder">The _special folder.</param>
        /// <returns></returns>
        public string GetFolderPath(Environment.SpecialFolder _specialFolder)
        {
            // Resolves five special folders, trying the system-reported path first and a fixed
            // fallback second. It throws if neither exists, and returns null for any other folder.
            string sPath = null;
            
            switch (_specialFolder)
            {
                case Environment.SpecialFolder.CommonApplicationData :
                    sPath = @"C:\Documents and Settings\All Users\Application Data";
                    return GetSpecialFolderPath(_specialFolder, sPath);
                    
                case Environment.SpecialFolder.CommonProgramFiles:
                    // CommonProgramFiles has a three-step chain: the system value, then
                    // ProgramFiles plus "\Common Files", then a fixed path, and an exception if
                    // all three are missing.
                    string sCommonProgramFiles = Environment.GetFolderPath(_specialFolder);
                    
                    if (!Directory.Exists(sCommonProgramFiles))
                    {
                        sPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Common Files";
                        if (!Directory.Exists(sPath))
                        {
                            sPath = @"C:\Program Files\Common Files";
                            if (!Directory.Exists(sPath))
                                throw new Exception(string.Format("Invalid path: {0} folder has not been found.", _specialFolder));
                            else
                                return sPath;
                        }
                        else
                            return sPath;
                    }
                    else
                        return sCommonProgramFiles;
                    
                case Environment.SpecialFolder.DesktopDirectory:
                    sPath = @"C:\Documents and Settings\All Users\Desktop";
                    return GetSpecialFolderPath(_specialFolder, sPath);
                    
                case Environment.SpecialFolder.ProgramFiles:
                    sPath = @"C:\Program Files";
                    return GetSpecialFolderPath(_specialFolder, sPath);
                    
                case Environment.SpecialFolder.Programs:
                    sPath = @"C:\Documents and Settings\All Users\Start Menu\Programs";
                    return GetSpecialFolderPath(_specialFolder, sPath);
                    
                case Environment.SpecialFolder.System:
                    sPath = @"C:\WINDOWS\system32";
                    return GetSpecialFolderPath(_specialFolder, sPath);

                default:
                    return null;
            }
        }

        protected string GetSpecialFolderPath(Environment.SpecialFolder _specialFolder, string _defaultPath)
        {
            // Returns the path Environment.GetFolderPath reports when that directory exists, else
            // _defaultPath when it exists. Otherwise it throws an Exception naming the folder, so
            // callers must expect a throw rather than null.
            string sPath = Environment.GetFolderPath(_specialFolder);

            if(!Directory.Exists(sPath))
            {
                if(!Directory.Exists(_defaultPath))
                {
                    throw new Exception(string.Format("Invalid path: {0} folder has not been found.", _specialFolder));
                }
                return _defaultPath;
            }
            else
                return sPath;
        }

    }
}
