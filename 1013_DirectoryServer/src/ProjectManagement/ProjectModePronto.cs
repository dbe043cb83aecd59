/*
 * Manages a project's Pronto mode: loads the mode-wide settings groups from the project's settings
 * page, keeps them in one CProjectModeSettings instance, and writes them back to the project, to
 * deployment pages and to ServNo case-server deployments. Deployments load from the container's
 * cached dataset when there is one, otherwise from the directory server. Saving a deployment
 * switches on its page type to push shared settings, its own settings, agent settings and
 * monitoring links. Copying the mode copies the settings groups first, then recreates each
 * deployment in the destination under a computed name and records old-to-new IDs. The constructor
 * fills _config, which the save and copy methods read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Vx_Common;
using DirectoryServer.ProjectManagement.Module;
using DirectoryServer.ProjectManagement.Module.Pronto;
using DirectoryServer.ProjectManagement.Module.System;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
	/// <summary>
	/// Project mode whose deployments are ProntoModule subtypes. It keeps one settings snapshot per
	/// project and, unless built for system modules, a ProjectModeServNo used to find or create
	/// case-server deployments.
	/// </summary>
	[Serializable()]
	public class ProjectModePronto : ProjectMode
	{
		/// <summary>
		/// Holds the mode-wide settings groups. The fields are internal so the outer class can
		/// assign them in its constructor, while callers outside the assembly get read-only
		/// properties.
		/// </summary>
		[Serializable()]
		public class CProjectModeSettings
		{
			/// <summary>
			/// Every field starts null and is assigned in the ProjectModePronto constructor, so
			/// reading a group through an instance not built there yields null.
			/// </summary>
			internal ProntoCommonSettings commonSettings = null;
			internal ProntoInboundSetting inboundSettings = null;
			internal ProntoOutboundSetting outboundSettings = null;
			internal ProntoAutoDialSetting autodialSettings = null;
			internal ProntoPredictiveSetting predictiveSettings = null;
			internal ProntoNonPredictiveSetting nonPredictiveSettings = null;
			internal ProntoPreviewCallSetting previewSettings = null;
			internal ManualDeploymentSettings manualSettings = null;
			/// <summary>
			/// Has no property here; the outer class reaches it only through _config, where it is
			/// saved for manual and hybrid deployments.
			/// </summary>
			internal ProntoHybridSetting hybridSetting = null;
			internal ProntoExpertSetting expertSettings = null;
			internal ProntoBlendSetting blendSettings = null;
			internal ProntoRemoteAgentSetting remoteAgentSettings = null;
			/// <summary>
			/// The getters return the stored objects themselves, so changing a property of a
			/// returned group changes the instance that later save calls write.
			/// </summary>
			public ProntoCommonSettings Common
			{
				get { return commonSettings; }
			}

			public ProntoInboundSetting Inbound
			{
				get { return inboundSettings; }
			}

			public ProntoOutboundSetting Outbound
			{
				get { return outboundSettings; }
			}

			public ProntoAutoDialSetting Autodial
			{
				get { return autodialSettings; }
			}
			
			public ProntoPredictiveSetting Predictive
			{
				get { return predictiveSettings; }
			}

			public ProntoNonPredictiveSetting NonPredictive
			{
				get { return nonPredictiveSettings; }
			}

			public ProntoPreviewCallSetting Preview
			{
				get { return previewSettings; }
			}

			public ManualDeploymentSettings Manual
			{
				get { return manualSettings; }
			}

			public ProntoExpertSetting Expert
			{
				get { return expertSettings; }
			}

			public ProntoBlendSetting Blend
			{
				get { return blendSettings; }
			}

			public ProntoRemoteAgentSetting RemoteAgent
			{
				get { return remoteAgentSettings; }
			}
		}

		/// <summary>
		/// Settings snapshot for this project, built once in the constructor and written back by
		/// the save methods.
		/// </summary>
		private CProjectModeSettings _config = null;
		/// <summary>
		/// Stays null when the mode is created with systemModules set; GetCaseServer reads it to
		/// look up or add case-server deployments.
		/// </summary>
		private ProjectModeServNo servNoComponents = null;

		/// <summary>
		/// Exposes the snapshot so callers and CopyTo can read or change groups before a save.
		/// </summary>
		public CProjectModeSettings Settings
        {
	        get => _config;
        }


		/// <summary>
		/// Loads every settings group from the project's settings page and repairs a missing page.
		/// Both page kinds default to the standard Pronto constants and can be overridden for other
		/// mode kinds.
		/// </summary>
		public ProjectModePronto(ProjectContainer _projectContainer, bool systemModules = false, uint projectPageKind = Vx_Common.Constant.ProjectModePronto, uint projectSettingsPageKind = Vx_Common.Constant.ProjectModePronto_Settings) : base(_projectContainer, projectPageKind)
        {
			// Both kinds are stored before anything else because SaveProjectModeSettings, called
			// at the end of this constructor, writes to ProjectSettingsPageKind.
			ProjectPageKind = projectPageKind;
			ProjectSettingsPageKind = projectSettingsPageKind;

			// Case-server deployments are only needed for normal projects; with systemModules set
			// no ProjectModeServNo is created.
			if (!systemModules)
			{
				servNoComponents = new ProjectModeServNo(_projectContainer);
			}
			
			_config = new CProjectModeSettings();
			DirectoryServerClient dirSrv = _projectContainer.GetDirectoryServerClient();

			// The item is fetched once and serves both for the page-presence check and for reading
			// the page's properties.
			IDirectoryItem item = dirSrv.GetItem(_projectContainer.ID);
			// True when the item has no page of the settings kind; the groups are then built from
			// whatever GetPageProperties returns for the missing page.
			bool bDBCorrupted = !item.HasKind(projectSettingsPageKind);

			// Each group below reads its own keys from the same sorted property list.
			SortedListEx sortedList = (SortedListEx)item.GetPageProperties(projectSettingsPageKind);
			// Each group is built from the list and then cloned, and the clone is what gets
			// stored; the cast back is needed because Clone returns a base type.
			_config.commonSettings = (ProntoCommonSettings)new ProntoCommonSettings(sortedList).Clone();
			_config.inboundSettings = (ProntoInboundSetting)new ProntoInboundSetting(sortedList).Clone();
			_config.outboundSettings = (ProntoOutboundSetting)new ProntoOutboundSetting(sortedList).Clone();
			_config.autodialSettings = (ProntoAutoDialSetting)new ProntoAutoDialSetting(sortedList).Clone();
			_config.nonPredictiveSettings = (ProntoNonPredictiveSetting)new ProntoNonPredictiveSetting(sortedList).Clone();
			_config.predictiveSettings = (ProntoPredictiveSetting)new ProntoPredictiveSetting(sortedList).Clone();
			_config.previewSettings = (ProntoPreviewCallSetting)new ProntoPreviewCallSetting(sortedList).Clone();
			_config.manualSettings = (ManualDeploymentSettings)new ManualDeploymentSettings(sortedList).Clone();
			_config.hybridSetting = (ProntoHybridSetting)new ProntoHybridSetting(sortedList).Clone();
			_config.expertSettings = (ProntoExpertSetting)new ProntoExpertSetting(sortedList).Clone();
			_config.blendSettings = (ProntoBlendSetting)new ProntoBlendSetting(sortedList).Clone();
			_config.remoteAgentSettings = (ProntoRemoteAgentSetting)new ProntoRemoteAgentSetting(sortedList).Clone();
			
			// Repair step: only when the settings page was missing and the project has a positive
			// interviewer project ID, a page is created and the freshly built defaults are written
			// to it. With ID 0 nothing is written.
			if (bDBCorrupted && _projectContainer.InterviewerProjectId > 0)
			{
				uint i_PageId = dirSrv.CreateItemPage(_projectContainer.ID, projectSettingsPageKind, 1);
				SaveProjectModeSettings();
			}
		}

		/// <summary>
		/// Writes the settings groups in _config to the project's own item under
		/// ProjectSettingsPageKind. Each group writes its own keys through the same client, one
		/// call per group.
		/// </summary>
		public void SaveProjectModeSettings()
		{
			DirectoryServerClient dirSrv = projectContainer.GetDirectoryServerClient();

			// All groups target the same item ID and page kind, so they share one settings page.
			_config.commonSettings.SaveSettings(dirSrv, projectContainer.ID, ProjectSettingsPageKind);
			_config.inboundSettings.SaveSettings(dirSrv, projectContainer.ID, ProjectSettingsPageKind);
			_config.outboundSettings.SaveSettings(dirSrv, projectContainer.ID, ProjectSettingsPageKind);
			_config.autodialSettings.SaveSettings(dirSrv, projectContainer.ID, ProjectSettingsPageKind);
			_config.nonPredictiveSettings.SaveSettings(dirSrv, projectContainer.ID, ProjectSettingsPageKind);
			_config.predictiveSettings.SaveSettings(dirSrv, projectContainer.ID, ProjectSettingsPageKind);
			_config.previewSettings.SaveSettings(dirSrv, projectContainer.ID, ProjectSettingsPageKind);
			_config.expertSettings.SaveSettings(dirSrv, projectContainer.ID, ProjectSettingsPageKind);
			_config.blendSettings.SaveSettings(dirSrv, projectContainer.ID, ProjectSettingsPageKind);
			_config.remoteAgentSettings.SaveSettings(dirSrv, projectContainer.ID, ProjectSettingsPageKind);
			_config.manualSettings.SaveSettings(dirSrv, projectContainer.ID, ProjectSettingsPageKind);
		}


		/// <summary>
		/// Saves the common and autodial groups to the project, then copies the fields case servers
		/// need into every ServNo deployment under the project and saves each one.
		/// </summary>
		public void SaveCaseServerSettings()
		{
			DirectoryServerClient dirSrv = projectContainer.GetDirectoryServerClient();
			// Project-level save happens first so the project page matches the values about to be
			// pushed to the case servers.
			_config.commonSettings.SaveSettings(dirSrv, projectContainer.ID, ProjectSettingsPageKind);
			_config.autodialSettings.SaveSettings(dirSrv, projectContainer.ID, ProjectSettingsPageKind);

			// Lists items of the DeploymentServNo kind under this project; the returned rows carry
			// the IDs read in the loop.
			IVoxDataList ivdlistCaseServer = dirSrv.GetGroupListItemDescBy(projectContainer.ID, 2u,
				Vx_Common.Constant.DeploymentServNo, 0, "", false);

			// With no rows the loop does nothing and only the cache reset below runs.
			for (int i = 0; i < ivdlistCaseServer.RowCount(); ++i)
			{
				uint serverID = ivdlistCaseServer.GetRowUIntValue(i, _Constants.DataBase.ID);

				// Returns the known case-server deployment for this ID or adds a new one through
				// servNoComponents.
				ProjectDeploymentServNo serverno = GetCaseServer(serverID);

				//apply
				serverno.DeploymentSettings.NoDropOnPriority9 = _config.commonSettings.NoDropOnPriority9;
				// Only the drop-on-priority flag, read-ahead, threshold and caller-ID alias flag
				// are pushed; other case-server fields keep their values.
				serverno.DeploymentSettings.ReadAhead = _config.autodialSettings.ReadAhead;
				serverno.DeploymentSettings.Threshold = _config.autodialSettings.Threshold;
				serverno.DeploymentSettings.UseOriginatingCallerIdAlias = _config.autodialSettings.UseOriginatingCallerIdAlias;

				//save
				serverno.DeploymentSettings.SaveSettings(dirSrv, serverno.ID, Vx_Common.Constant.DeploymentServNo);
			}

			// Clears the container's active-mode cache so later reads see the saved case-server
			// values.
			projectContainer.ResetActiveModeCache(false);
		}

		/// <summary>
		/// Builds the collection of this mode's deployments, one per item of kind ProjectPageKind,
		/// through ProjectDeploymentFactory. Rows whose factory call returns null are skipped.
		/// </summary>
		protected override ProjectDeploymentCollection LoadProjectDeployments(ProjectContainer _projectContainer)
		{
			ProjectDeploymentCollection deploymentCollection = new ProjectDeploymentCollection();
			// Arguments for the directory query in the fallback branch: parent page kinds to
			// search under and an empty set of kinds to skip.
			uint[] parentPageKinds = { 2u };
			uint kind = ProjectPageKind;
			uint[] skipPageKinds = new uint[0];

			try
			{
				// A cached dataset on the container is preferred; the directory server is queried
				// only when it is null.
				if (_projectContainer.DatasetKindAndTypes != null)
				{
					// Filter expression built from the kind, e.g. kind 5 gives "[Kind]=5",
					// matching rows of the first table only.
					DataRow[] drList = _projectContainer.DatasetKindAndTypes.Tables[0].Select("[Kind]=" + kind);
					if (drList.Length > 0)
					{
						for (int i = 0; i < drList.Length; ++i)
						{
							// The item ID is read from the "k_Id" column; Convert.ToUInt32 throws
							// on negative or non-numeric values, which the catch below turns into
							// a null result.
							uint deploymentID = Convert.ToUInt32(drList[i]["k_Id"]);
							ProjectDeployment deployment =
								ProjectDeploymentFactory.LoadProjectDeployment(_projectContainer, kind,
									deploymentID);

							// The factory may return null, and such rows are left out rather than
							// failing the load.
							if (deployment != null)
							{
								deploymentCollection.Add(deployment);
							}
						}
					}
				}
				else
				{
					// Same result as the dataset branch, but the items come from an advanced
					// group-list query on the server.
					var dirServ = _projectContainer.GetDirectoryServerClient();
					var ivdl = dirServ.GetGroupListItemDescByAdvanced(_projectContainer.ID, parentPageKinds, kind, skipPageKinds, "", "", false);
					if (ivdl != null)
					{
						for (int i = 0; i < ivdl.RowCount(); ++i)
						{
							uint deploymentID = ivdl.GetRowUIntValue(i, _Constants.DataBase.ID);
							ProjectDeployment deployment = ProjectDeploymentFactory.LoadProjectDeployment(_projectContainer, kind, deploymentID);

							if (deployment != null)
							{
								deploymentCollection.Add(deployment);
							}
						}
					}
				}

				// An empty collection is returned when nothing matched, which differs from the
				// null returned on failure.
				return deploymentCollection;
			}
			catch
			{
				// Any exception during loading yields null, so callers get either a full
				// collection or none.
				return null;
			}
		}

		/// <summary>
		/// Duplicates one deployment inside the same project: the directory item is copied under a
		/// unique "COPY_"-prefixed name and wrapped in a new ProntoModule.
		/// </summary>
		protected override ProjectDeployment CopyProjectDeployment(ProjectDeployment _source)
		{
			// The explicit cast throws for a source that is not a ProntoModule; a null source
			// passes through and is returned as null.
			ProntoModule deploymentToCopy = (ProntoModule)_source;
			if (deploymentToCopy == null)
			{
				return deploymentToCopy;
			}

			DirectoryServerClient dirSrv = projectContainer.GetDirectoryServerClient();

			// Starting from "COPY_" plus the source name, e.g. "COPY_Sales",
			// CreateUniqueProjectName returns a name not already taken in the project.
			string copyDeploymentName = CreateUniqueProjectName(projectContainer.ID, dirSrv, "COPY_" + deploymentToCopy.Name);

			// The server copies the item and returns the new item's ID, which the wrapper below is
			// built on.
			uint copiedItemId = dirSrv.CopyItem(projectContainer.ID, deploymentToCopy.ID, copyDeploymentName);

			// The copy is wrapped with the Pronto mode page kind, whatever the source deployment's
			// own page type was.
			ProntoModule deploymentCopy = new ProntoModule(projectContainer, copiedItemId,
				Vx_Common.Constant.ProjectModePronto);

			return deploymentCopy;
		}

		/// <summary>
		/// Computes the name of a deployment's copy. By default the source project name inside the
		/// deployment name is replaced by the new project name; when both option flags are set, the
		/// name is instead built from the new project name and a per-type suffix and made unique
		/// against names already used.
		/// </summary>
		private string GetProntoModuleName(ProntoModule _pronto, bool _optCopyNameEnabled, string _projectName, List<string> _list, bool _optDisableProjectNameReplacementOnCopy, string _sourceProjectName)
		{

			ProjectDeploymentSettings deploymentSetting = null;

			// Fallback name, e.g. "Sales_Pred" becomes "Sales_Pred_COPY".
			string newString = _pronto.Name + "_COPY";
			if (!_optDisableProjectNameReplacementOnCopy)
			{
				// Case-insensitive search for the source project name. Example: source "Alpha",
				// new "Beta", deployment "alpha_Pred" gives "Beta_Pred"; deployment "Other" gives
				// "Other_COPY".
				newString = (_pronto.Name.IndexOf(_sourceProjectName, StringComparison.CurrentCultureIgnoreCase)) != -1
					? _pronto.Name.ReplaceInsensitive(_sourceProjectName, _projectName)
					: _pronto.Name + "_COPY";
			}

			// The type tests run in this order and the first match wins; a type matching none of
			// them ends in the exception below.
			if (_pronto is Blend)
			{
				// The non-short-circuit & on two bools gives the same result as && here; both
				// flags must be true for the type-based name.
				if ((_optCopyNameEnabled) & (_optDisableProjectNameReplacementOnCopy))
				{
					newString = _projectName + "_Blend";
				}
				else
				{
					deploymentSetting = ((Blend)_pronto).DeploymentSettings;
				}
			}
			else if (_pronto is Expert)
			{
				if ((_optCopyNameEnabled) & (_optDisableProjectNameReplacementOnCopy))
				{
					newString = _projectName + "_Expert";
				}
				deploymentSetting = ((Expert)_pronto).DeploymentSettings;
			}
			else if (_pronto is IVR)
			{
				if ((_optCopyNameEnabled) & (_optDisableProjectNameReplacementOnCopy))
				{
					newString = _projectName + "_IVR";
				}
				deploymentSetting = ((IVR)_pronto).DeploymentSettings;
			}
			else if (_pronto is IVRMMInbound)
			{
				if ((_optCopyNameEnabled) & (_optDisableProjectNameReplacementOnCopy))
				{
					newString = _projectName + "_IVRMM_In";
				}
				deploymentSetting = (_pronto as IVRMMInbound).DeploymentSettings;
			}
			else if (_pronto is IVRMMOutbound)
			{
				if ((_optCopyNameEnabled) & (_optDisableProjectNameReplacementOnCopy))
				{
					// Outbound-style suffixes include the interviewer group, e.g. project "Beta"
					// with group 2 gives "Beta_IVRMM_Out_G2".
					newString = _projectName + "_IVRMM_Out_G" + (_pronto as IVRMMOutbound).InterviewerGroup.ToString();
				}
				deploymentSetting = (_pronto as IVRMMOutbound).DeploymentSettings;
			}
			else if (_pronto is NonPredictive)
			{
				if ((_optCopyNameEnabled) & (_optDisableProjectNameReplacementOnCopy))
				{
					newString = _projectName + "_Non_Pred_G" + (_pronto as NonPredictive).InterviewerGroup.ToString();
				}
				deploymentSetting = (_pronto as NonPredictive).DeploymentSettings;
			}
			else if (_pronto is Predictive)
			{
				if ((_optCopyNameEnabled) & (_optDisableProjectNameReplacementOnCopy))
				{
					newString = _projectName + "_Pred_G" + (_pronto as Predictive).InterviewerGroup.ToString();
				}
				deploymentSetting = (_pronto as Predictive).DeploymentSettings;
			}
			else if (_pronto is Preview)
			{
				if ((_optCopyNameEnabled) & (_optDisableProjectNameReplacementOnCopy))
				{
					newString = _projectName + "_Preview";
				}

				deploymentSetting = (_pronto as Preview).DeploymentSettings;
			}
			else if (_pronto is Manual)
			{
				if ((_optCopyNameEnabled) & (_optDisableProjectNameReplacementOnCopy))
				{
					newString = _projectName + "_Manual";
				}
				deploymentSetting = (_pronto as Manual).DeploymentSettings;
			}
			else if (_pronto is Hybrid)
			{
				if ((_optCopyNameEnabled) & (_optDisableProjectNameReplacementOnCopy))
				{
					newString = _projectName + "_Hybrid_G" + (_pronto as Hybrid).InterviewerGroup.ToString();
				}
				deploymentSetting = (_pronto as Hybrid).DeploymentSettings;
			}
			else
			{
				// Unhandled deployment types abort the copy with an exception naming the runtime
				// type.
				throw new Exception("Pronto deployment type to copy is not handled : " + _pronto.GetType().Name);
			}

			// Uniqueness is only enforced for type-based names. Example: if the list holds
			// "Beta_Preview" and "Beta_Preview_1", the loop stops at index 2 and the name becomes
			// "Beta_Preview_2".
			if ((_optCopyNameEnabled) & (_optDisableProjectNameReplacementOnCopy))
			{
				if (_list.Contains(newString))
				{
					//On assemble le nom d'origine avec les modes.
					//On ajoute de suffixe _1, _2, _3... jusqu'à ce qu'on trouve un nom disponible
					int index = 1;
					while (_list.Contains(newString + "_" + index.ToString()))
					{
						index++;
					}
					newString = newString + "_" + index.ToString();
				}
			}
			return newString;
		}

		/// <summary>
		/// Default copy: name override off and project-name replacement disabled, so each copy is
		/// named its source name plus "_COPY" and no uniqueness suffix is added.
		/// </summary>
		public override void CopyTo(ProjectMode _destination, Dictionary<uint,uint> _projectCopiesIds)
		{
			CopyTo(_destination, _projectCopiesIds, false, "", true, "");
		}

		/// <summary>
		/// Copies all settings groups and deployments of this mode into _destination, creating one
		/// destination deployment per source deployment and recording source-to-copy IDs in
		/// _projectCopiesIds.
		/// </summary>
		public void CopyTo(ProjectMode _destination, Dictionary<uint, uint> _projectCopiesIds
			, bool _optCopyNameEnabled, string _projectName, bool _optDisableProjectNameReplacementOnCopy, string _sourceProjectName)
		{

			// Throws InvalidCastException when the destination is not a Pronto mode.
			ProjectModePronto destination = (ProjectModePronto)_destination;

			//settings
			Settings.Autodial.CopyTo(destination.Settings.Autodial);
			Settings.Blend.CopyTo(destination.Settings.Blend);
			Settings.Common.CopyTo(destination.Settings.Common);
			Settings.Expert.CopyTo(destination.Settings.Expert);
			Settings.Inbound.CopyTo(destination.Settings.Inbound);
			Settings.NonPredictive.CopyTo(destination.Settings.NonPredictive);
			Settings.Outbound.CopyTo(destination.Settings.Outbound);
			Settings.Predictive.CopyTo(destination.Settings.Predictive);
			Settings.Preview.CopyTo(destination.Settings.Preview);
			Settings.Manual.CopyTo(destination.Settings.Manual);
			Settings.RemoteAgent.CopyTo(destination.Settings.RemoteAgent);

			// Names assigned so far in this run, consulted by GetProntoModuleName to avoid
			// duplicate type-based names.
			List<string> list = new List<string>();
			foreach (ProntoModule pronto in GetDeploymentsCollection())
			{
				// The name is added to the list right away so the next deployment of the same type
				// gets a numbered suffix.
				string name = GetProntoModuleName(pronto, _optCopyNameEnabled, _projectName, list, _optDisableProjectNameReplacementOnCopy, _sourceProjectName);
				list.Add(name);
				// The destination creates the deployment with the same page type as the source, so
				// the type-specific branches below can cast destPronto like the source.
				ProntoModule destPronto = (ProntoModule)_destination.AddProjectDeployment(pronto.PageType, name);

				// Monitoring project IDs are only assigned when the source has at least one.
				if (pronto.MonitoringProjectIds.Count > 0)
				{
					destPronto.MonitoringProjectIds = pronto.MonitoringProjectIds;
				}

				// For deployments that hold users, agent settings are copied and the source users
				// are passed as additions to the destination's user list.
				if (pronto is IUserContainer)
				{
					IUserContainer containerToCopy = (IUserContainer)pronto;
					IUserContainer destDeploymentUserContainer = (IUserContainer)destPronto;

					containerToCopy.UserContainer.AgentSettings.CopyTo(destDeploymentUserContainer.UserContainer.AgentSettings);

					ModuleUserUpdate moduleUpdate = new ModuleUserUpdate();
					moduleUpdate.AddedUser = containerToCopy.UserContainer.Users;
					destDeploymentUserContainer.UserContainer.UpdateUsers(moduleUpdate);
				}

				// Each branch copies the deployment-specific settings; outbound-style types also
				// copy the case-server number and interviewer group, which SaveProjectDeployment
				// later pushes to the case server.
				if (destPronto is Blend)
				{
					((Blend)pronto).DeploymentSettings.CopyTo(((Blend)destPronto).DeploymentSettings);
				}
				else if (pronto is Expert)
				{
					((Expert)pronto).DeploymentSettings.CopyTo(((Expert)destPronto).DeploymentSettings);
				}
				else if (pronto is IVR)
				{
					((IVR)pronto).DeploymentSettings.CopyTo(((IVR)destPronto).DeploymentSettings);
				}
				else if (pronto is IVRMMInbound)
				{
					IVRMMInbound aPronto = (IVRMMInbound)pronto;
					IVRMMInbound aDestination = (IVRMMInbound)destPronto;

					aPronto.DeploymentSettings.CopyTo(aDestination.DeploymentSettings);
					aPronto.IvrmmServerSettings.CopyTo(aDestination.IvrmmServerSettings);
				}
				else if (pronto is IVRMMOutbound)
				{
					IVRMMOutbound aPronto = (IVRMMOutbound)pronto;
					IVRMMOutbound aDestination = (IVRMMOutbound)destPronto;

					aPronto.DeploymentSettings.CopyTo(aDestination.DeploymentSettings);
					aPronto.IvrmmServerSettings.CopyTo(aDestination.IvrmmServerSettings);
					// These scalar fields sit on the deployment object rather than in
					// DeploymentSettings, so the settings copy above does not carry them.
					aDestination.CaseServerNo = aPronto.CaseServerNo;
					aDestination.InterviewerGroup = aPronto.InterviewerGroup;
					aDestination.PhoneFieldName = aPronto.PhoneFieldName;
				}
				else if (pronto is NonPredictive)
				{
					NonPredictive aPronto = (NonPredictive)pronto;
					NonPredictive aDestination = (NonPredictive)destPronto;

					aPronto.DeploymentSettings.CopyTo(aDestination.DeploymentSettings);
					aDestination.CaseServerNo = aPronto.CaseServerNo;
					aDestination.InterviewerGroup = aPronto.InterviewerGroup;
				}
				else if (pronto is Predictive)
				{
					Predictive aPronto = (Predictive)pronto;
					Predictive aDestination = (Predictive)destPronto;

					aPronto.DeploymentSettings.CopyTo(aDestination.DeploymentSettings);
					aDestination.CaseServerNo = aPronto.CaseServerNo;
					aDestination.InterviewerGroup = aPronto.InterviewerGroup;
				}
				else if (pronto is Preview)
				{
					((Preview)pronto).DeploymentSettings.CopyTo(((Preview)destPronto).DeploymentSettings);
				}
				else if (pronto is Manual)
				{
					((Manual)pronto).DeploymentSettings.CopyTo(((Manual)destPronto).DeploymentSettings);
					((Manual)destPronto).CaseServerNo = ((Manual)pronto).CaseServerNo;
					((Manual)destPronto).InterviewerGroup = ((Manual)pronto).InterviewerGroup;
				}
				else if (pronto is Hybrid)
				{
					Hybrid aPronto = (Hybrid)pronto;
					Hybrid aDestination = (Hybrid)destPronto;

					aPronto.DeploymentSettings.CopyTo(aDestination.DeploymentSettings);
					aDestination.CaseServerNo = aPronto.CaseServerNo;
					aDestination.InterviewerGroup = aPronto.InterviewerGroup;
				}
				else
				{
					// Same guard as in GetProntoModuleName; since naming runs first for each
					// deployment, an unknown type normally fails there.
					throw new Exception("Pronto deployment type to copy is not handled : " + pronto.GetType().Name);
				}


				// Dictionary.Add throws if the same source ID is added twice, so each source
				// deployment must appear once in the collection.
				_projectCopiesIds.Add(pronto.ID, destPronto.ID);
			}
		}



		/// <summary>
		/// Finds the case-server deployment with this ID or, when there is none (for example ID 0
		/// on a new deployment), adds one named "DeploymentServNo" tied to the project's
		/// interviewer project.
		/// </summary>
		private ProjectDeploymentServNo GetCaseServer(uint _id)
		{
			ProjectDeploymentServNo caseServer = (ProjectDeploymentServNo)servNoComponents.GetDeployment(_id);

			if (caseServer == null)
			{
				caseServer = (ProjectDeploymentServNo)servNoComponents.AddProjectDeployment(1u, "DeploymentServNo");
				// The new case server is linked to the interviewer project before any caller saves
				// it.
				caseServer.DeploymentSettings.InterviewerProjectId = (int)projectContainer.InterviewerProjectId;	
			}
			return caseServer;
		}

		/// <summary>
		/// Same as the one-argument overload, but a newly added case server gets the deployment
		/// name appended, e.g. "Sales" gives "DeploymentServNoSales".
		/// </summary>
		private ProjectDeploymentServNo GetCaseServer(uint _id, string _name)
		{
			ProjectDeploymentServNo caseServer = (ProjectDeploymentServNo)servNoComponents.GetDeployment(_id);

			if (caseServer == null)
			{
				string caseServerName = "DeploymentServNo" + _name;
				caseServer = (ProjectDeploymentServNo)servNoComponents.AddProjectDeployment(1u, caseServerName);
				caseServer.DeploymentSettings.InterviewerProjectId = (int)projectContainer.InterviewerProjectId;
			}
			return caseServer;
		}

		/// <summary>
		/// Persists one deployment according to its page type. Outbound dialing types first save
		/// their case server and link its ID back, then write the relevant mode-wide groups, their
		/// own settings, line group and agent settings to the deployment's page. Page types with no
		/// case here are not saved.
		/// </summary>
		protected override void SaveProjectDeployment(DirectoryServerClient dirSrvC, ProjectDeployment _deployment)
		{
			// Stays 0 for types that never look up a Pronto server.
			uint prontoId = 0;
			switch (_deployment.PageType)
			{
				// Predictive: case server first, so its ID can be written into the deployment
				// settings before those are saved.
				case Vx_Common.Constant.DeploymentPredictive:
					{
						Predictive deploymentPred = (Predictive)_deployment;
						// CaseProviderId holds the linked case server's ID; when no case server
						// with that ID exists, a new one named after the deployment is added.
						ProjectDeploymentServNo serverno = GetCaseServer((uint)deploymentPred.DeploymentSettings.CaseProviderId, _deployment.Name);
						serverno.DeploymentSettings.NumberServerId = deploymentPred.CaseServerNo;
						serverno.DeploymentSettings.InterviewerGroup = deploymentPred.InterviewerGroup;
						serverno.DeploymentSettings.PhoneNumberFieldName = deploymentPred.DeploymentSettings.PhoneFieldName;

						// Mode-wide values are copied into the case server so it matches the
						// project's autodial and common settings.
						serverno.DeploymentSettings.NoDropOnPriority9 = _config.commonSettings.NoDropOnPriority9;
						serverno.DeploymentSettings.ReadAhead = _config.autodialSettings.ReadAhead;
						serverno.DeploymentSettings.Threshold = _config.autodialSettings.Threshold;
						serverno.DeploymentSettings.UseOriginatingCallerIdAlias = _config.autodialSettings.UseOriginatingCallerIdAlias;
						// Written to the case server's own item under the DeploymentServNo kind.
						serverno.DeploymentSettings.SaveSettings(projectContainer.GetDirectoryServerClient(), serverno.ID, Vx_Common.Constant.DeploymentServNo);

						// The deployment now points at the case server actually used, which
						// matters when one was just created.
						deploymentPred.DeploymentSettings.CaseProviderId = (int)serverno.ID;
						deploymentPred.CaseServerId = serverno.ID;


						// Shared groups are written to the deployment's page as well as the
						// project's.
						_config.commonSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						_config.outboundSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						_config.autodialSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						_config.predictiveSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);

						deploymentPred.DeploymentSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						deploymentPred.DeploymentSettings.LineGroup.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						// Resolves the ProntoServer item matching the deployment's Pronto number;
						// 0 when none matches.
						prontoId = GetProntoServerId(dirSrvC, _deployment);
						// Advanced agent settings need the server ID and the line group saved just
						// above.
						deploymentPred.UserContainer.AgentSettings.SaveAdvanceSettings(dirSrvC, prontoId, _deployment.ID, deploymentPred.DeploymentSettings.LineGroup);					
						deploymentPred.UserContainer.AgentSettings.SaveSettings(dirSrvC, _deployment.ID);

						// Persists the monitoring project links of this deployment.
						deploymentPred.SaveMonitoringProjects();
					}
					break;
				// Non-predictive: like the predictive case, but a new case server gets the plain
				// default name.
				case Vx_Common.Constant.DeploymentNonPredictive:
					{
						NonPredictive deploymentNonPred = (NonPredictive)_deployment;
						ProjectDeploymentServNo serverno = GetCaseServer((uint)deploymentNonPred.DeploymentSettings.CaseProviderId);
						serverno.DeploymentSettings.NumberServerId = deploymentNonPred.CaseServerNo;
						serverno.DeploymentSettings.InterviewerGroup = deploymentNonPred.InterviewerGroup;
						serverno.DeploymentSettings.PhoneNumberFieldName = deploymentNonPred.DeploymentSettings.PhoneFieldName;

						serverno.DeploymentSettings.NoDropOnPriority9 = _config.commonSettings.NoDropOnPriority9;
						serverno.DeploymentSettings.ReadAhead = _config.autodialSettings.ReadAhead;
						serverno.DeploymentSettings.Threshold = _config.autodialSettings.Threshold;
						serverno.DeploymentSettings.UseOriginatingCallerIdAlias = _config.autodialSettings.UseOriginatingCallerIdAlias;
						serverno.DeploymentSettings.SaveSettings(projectContainer.GetDirectoryServerClient(), serverno.ID, Vx_Common.Constant.DeploymentServNo);
						
						deploymentNonPred.DeploymentSettings.CaseProviderId = (int)serverno.ID;
						deploymentNonPred.CaseServerId = serverno.ID;


						_config.commonSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						_config.outboundSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						_config.autodialSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						_config.nonPredictiveSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);

						deploymentNonPred.DeploymentSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						deploymentNonPred.DeploymentSettings.LineGroup.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						prontoId = GetProntoServerId(dirSrvC, _deployment);
						deploymentNonPred.UserContainer.AgentSettings.SaveAdvanceSettings(dirSrvC, prontoId, _deployment.ID, deploymentNonPred.DeploymentSettings.LineGroup);
						deploymentNonPred.UserContainer.AgentSettings.SaveSettings(dirSrvC, _deployment.ID);

						deploymentNonPred.SaveMonitoringProjects();
					}
					break;
				// Preview has no case server; only the shared groups, its own settings and agent
				// settings are saved.
				case Vx_Common.Constant.DeploymentPreview:
					{
						Preview deploymentPreview = (Preview)_deployment;
						_config.commonSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						_config.outboundSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						_config.previewSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);

						deploymentPreview.DeploymentSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						deploymentPreview.DeploymentSettings.LineGroup.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						prontoId = GetProntoServerId(dirSrvC, _deployment);
						deploymentPreview.UserContainer.AgentSettings.SaveAdvanceSettings(dirSrvC, prontoId, _deployment.ID, deploymentPreview.DeploymentSettings.LineGroup);
						deploymentPreview.UserContainer.AgentSettings.SaveSettings(dirSrvC, _deployment.ID);

						deploymentPreview.SaveMonitoringProjects();
					}
					break;
				// Manual writes the hybrid group along with the outbound and autodial groups, and
				// names a new case server after the deployment.
				case Vx_Common.Constant.DeploymentManual:
					{
						Manual manual = (Manual)_deployment;
						ProjectDeploymentServNo serverno = GetCaseServer((uint)manual.DeploymentSettings.CaseProviderId, _deployment.Name);
						serverno.DeploymentSettings.NumberServerId = manual.CaseServerNo;
						serverno.DeploymentSettings.InterviewerGroup = manual.InterviewerGroup;
						serverno.DeploymentSettings.PhoneNumberFieldName = manual.DeploymentSettings.PhoneFieldName;
						serverno.DeploymentSettings.NoDropOnPriority9 = _config.commonSettings.NoDropOnPriority9;
						serverno.DeploymentSettings.ReadAhead = _config.autodialSettings.ReadAhead;
						serverno.DeploymentSettings.Threshold = _config.autodialSettings.Threshold;
						serverno.DeploymentSettings.UseOriginatingCallerIdAlias = _config.autodialSettings.UseOriginatingCallerIdAlias;
						serverno.DeploymentSettings.SaveSettings(projectContainer.GetDirectoryServerClient(), serverno.ID, Vx_Common.Constant.DeploymentServNo);

						manual.DeploymentSettings.CaseProviderId = (int)serverno.ID;
						manual.CaseServerId = serverno.ID;


						_config.commonSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						_config.outboundSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						_config.autodialSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						_config.hybridSetting.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);

						manual.DeploymentSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						manual.DeploymentSettings.LineGroup.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						prontoId = GetProntoServerId(dirSrvC, _deployment);
						manual.UserContainer.AgentSettings.SaveAdvanceSettings(dirSrvC, prontoId, _deployment.ID, manual.DeploymentSettings.LineGroup);
						manual.UserContainer.AgentSettings.SaveSettings(dirSrvC, _deployment.ID);

						manual.SaveMonitoringProjects();
					}
					break;

				// Hybrid follows the same steps as Manual, including the hybrid group.
				case Vx_Common.Constant.DeploymentHybrid:
					{
						Hybrid deploymentHybrid = (Hybrid)_deployment;
						ProjectDeploymentServNo serverno = GetCaseServer((uint)deploymentHybrid.DeploymentSettings.CaseProviderId, _deployment.Name);
						serverno.DeploymentSettings.NumberServerId = deploymentHybrid.CaseServerNo;
						serverno.DeploymentSettings.InterviewerGroup = deploymentHybrid.InterviewerGroup;
						serverno.DeploymentSettings.PhoneNumberFieldName = deploymentHybrid.DeploymentSettings.PhoneFieldName;
						serverno.DeploymentSettings.NoDropOnPriority9 = _config.commonSettings.NoDropOnPriority9;
						serverno.DeploymentSettings.ReadAhead = _config.autodialSettings.ReadAhead;
						serverno.DeploymentSettings.Threshold = _config.autodialSettings.Threshold;
						serverno.DeploymentSettings.UseOriginatingCallerIdAlias = _config.autodialSettings.UseOriginatingCallerIdAlias;
						serverno.DeploymentSettings.SaveSettings(projectContainer.GetDirectoryServerClient(), serverno.ID, Vx_Common.Constant.DeploymentServNo);

						deploymentHybrid.DeploymentSettings.CaseProviderId = (int)serverno.ID;
						deploymentHybrid.CaseServerId = serverno.ID;

						_config.commonSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						_config.outboundSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						_config.autodialSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						_config.hybridSetting.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);

						deploymentHybrid.DeploymentSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						deploymentHybrid.DeploymentSettings.LineGroup.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						prontoId = GetProntoServerId(dirSrvC, _deployment);
						deploymentHybrid.UserContainer.AgentSettings.SaveAdvanceSettings(dirSrvC, prontoId, _deployment.ID, deploymentHybrid.DeploymentSettings.LineGroup);
						deploymentHybrid.UserContainer.AgentSettings.SaveSettings(dirSrvC, _deployment.ID);

						deploymentHybrid.SaveMonitoringProjects();
					}
					break;

				// Blend has no case server and saves the blend group with common and outbound.
				case Vx_Common.Constant.DeploymentBlend:
					{
						Blend blend = (Blend)_deployment;

						_config.commonSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						_config.outboundSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						_config.blendSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);

						blend.DeploymentSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						blend.DeploymentSettings.LineGroup.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						prontoId = GetProntoServerId(dirSrvC, _deployment);
						blend.UserContainer.AgentSettings.SaveAdvanceSettings(dirSrvC, prontoId, _deployment.ID, blend.DeploymentSettings.LineGroup);
						blend.UserContainer.AgentSettings.SaveSettings(dirSrvC, _deployment.ID);

						blend.SaveMonitoringProjects();
					}
					break;

				// IVRMMOutbound acts as its own case provider: its IDs are set to the deployment's
				// own ID, and ServNo settings are written to a page on the deployment item instead
				// of a separate case-server deployment.
				case Vx_Common.Constant.DeploymentIVRMMOutbound:
					{
						IVRMMOutbound pronto = (IVRMMOutbound)_deployment;
						pronto.DeploymentSettings.IvrMMProviderId = (int)_deployment.ID;
						pronto.DeploymentSettings.CaseProviderId = (int)_deployment.ID;
						pronto.CaseServerId = _deployment.ID;

						// Pages are created only when missing, so a repeated save does not add a
						// second page of the same kind.
						var project = dirSrvC.GetProject(_deployment.ID);
						if (!project.HasKind(Vx_Common.Constant.DeploymentServNo))
						{
							uint i_PageId = dirSrvC.CreateItemPage(_deployment.ID, Vx_Common.Constant.DeploymentServNo, 1);
						}
						// A fresh settings object is filled field by field, so only the fields set
						// here are written to the ServNo page.
						var serverNoSettings = new ServNoDeploymentSettings();

						serverNoSettings.InterviewerProjectId = (int)projectContainer.InterviewerProjectId;
						serverNoSettings.NumberServerId = pronto.CaseServerNo;
						serverNoSettings.InterviewerGroup = pronto.InterviewerGroup;
						serverNoSettings.PhoneNumberFieldName = pronto.PhoneFieldName;
						serverNoSettings.NoDropOnPriority9 = _config.commonSettings.NoDropOnPriority9;
						serverNoSettings.ReadAhead = _config.autodialSettings.ReadAhead;
						serverNoSettings.Threshold = _config.autodialSettings.Threshold;
						serverNoSettings.UseOriginatingCallerIdAlias = _config.autodialSettings.UseOriginatingCallerIdAlias;

						serverNoSettings.SaveSettings(dirSrvC, _deployment.ID, Vx_Common.Constant.DeploymentServNo);


						// The IVR in/out page must exist before IvrmmServerSettings is saved to it
						// below.
						if (!project.HasKind(Vx_Common.Constant.Item_Kind_DeploymentModeIVRInOut))
						{
							uint i_PageId = dirSrvC.CreateItemPage(_deployment.ID, Vx_Common.Constant.Item_Kind_DeploymentModeIVRInOut, 1);
						}

						_config.commonSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);

						pronto.DeploymentSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						pronto.DeploymentSettings.LineGroup.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);

						// The interviewer project ID is refreshed from the container on every
						// save.
						pronto.IvrmmServerSettings.InterviewerProjectId = (int)projectContainer.InterviewerProjectId;
						pronto.IvrmmServerSettings.SaveSettings(dirSrvC, _deployment.ID, Vx_Common.Constant.Item_Kind_DeploymentModeIVRInOut);
					}
					break;

				// List cleaning uses the same storage layout as IVRMMOutbound: ServNo and IVR
				// in/out pages on its own item.
				case Vx_Common.Constant.DeploymentListCleaning:
					{
						ListCleaning pronto = (ListCleaning)_deployment;
						pronto.DeploymentSettings.IvrMMProviderId = (int)_deployment.ID;
						pronto.DeploymentSettings.CaseProviderId = (int)_deployment.ID;
						pronto.CaseServerId = _deployment.ID;

						var project = dirSrvC.GetProject(_deployment.ID);
						if (!project.HasKind(Vx_Common.Constant.DeploymentServNo))
						{
							uint i_PageId = dirSrvC.CreateItemPage(_deployment.ID, Vx_Common.Constant.DeploymentServNo, 1);
						}
						var serverNoSettings = new ServNoDeploymentSettings();

						serverNoSettings.InterviewerProjectId = (int)projectContainer.InterviewerProjectId;
						serverNoSettings.NumberServerId = pronto.CaseServerNo;
						serverNoSettings.InterviewerGroup = pronto.InterviewerGroup;
						serverNoSettings.PhoneNumberFieldName = pronto.PhoneFieldName;
						serverNoSettings.NoDropOnPriority9 = _config.commonSettings.NoDropOnPriority9;
						serverNoSettings.ReadAhead = _config.autodialSettings.ReadAhead;
						serverNoSettings.Threshold = _config.autodialSettings.Threshold;
						serverNoSettings.UseOriginatingCallerIdAlias = _config.autodialSettings.UseOriginatingCallerIdAlias;

						serverNoSettings.SaveSettings(dirSrvC, _deployment.ID, Vx_Common.Constant.DeploymentServNo);


						if (!project.HasKind(Vx_Common.Constant.Item_Kind_DeploymentModeIVRInOut))
						{
							uint i_PageId = dirSrvC.CreateItemPage(_deployment.ID, Vx_Common.Constant.Item_Kind_DeploymentModeIVRInOut, 1);
						}

						_config.commonSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);

						pronto.DeploymentSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						pronto.DeploymentSettings.LineGroup.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);

						pronto.IvrmmServerSettings.InterviewerProjectId = (int)projectContainer.InterviewerProjectId;
						pronto.IvrmmServerSettings.SaveSettings(dirSrvC, _deployment.ID, Vx_Common.Constant.Item_Kind_DeploymentModeIVRInOut);
					}
					break;

				// Inbound IVRMM sets only the IVRMM provider ID; it has no ServNo page or
				// case-server link.
				case Vx_Common.Constant.DeploymentIVRMMInbound:
					{
						IVRMMInbound pronto = (IVRMMInbound)_deployment;
						pronto.DeploymentSettings.IvrMMProviderId = (int)_deployment.ID;

						var project = dirSrvC.GetProject(_deployment.ID);
						if (!project.HasKind(Vx_Common.Constant.Item_Kind_DeploymentModeIVRInOut))
						{
							uint i_PageId = dirSrvC.CreateItemPage(_deployment.ID, Vx_Common.Constant.Item_Kind_DeploymentModeIVRInOut, 1);
						}

						_config.commonSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);

						pronto.DeploymentSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						pronto.DeploymentSettings.LineGroup.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);

						pronto.IvrmmServerSettings.InterviewerProjectId = (int)projectContainer.InterviewerProjectId;
						pronto.IvrmmServerSettings.SaveSettings(dirSrvC, _deployment.ID, Vx_Common.Constant.Item_Kind_DeploymentModeIVRInOut);
					}
					break;

				// Plain IVR saves only the common group, its settings and its line group.
				case Vx_Common.Constant.DeploymentIVR:
					{
						IVR pronto = (IVR)_deployment;

						_config.commonSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);

						pronto.DeploymentSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						pronto.DeploymentSettings.LineGroup.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
					}
					break;

				// Expert writes agent settings once before the advanced settings and once after
				// them.
				case Vx_Common.Constant.DeploymentModeExpert:
					{
						Expert expert = (Expert)_deployment;

						_config.commonSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						_config.outboundSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);

						_config.expertSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);

						expert.DeploymentSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						expert.DeploymentSettings.LineGroup.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						expert.UserContainer.AgentSettings.SaveSettings(dirSrvC, _deployment.ID);
						prontoId = GetProntoServerId(dirSrvC, _deployment);
						expert.UserContainer.AgentSettings.SaveAdvanceSettings(dirSrvC, prontoId, _deployment.ID, expert.DeploymentSettings.LineGroup);						
						expert.UserContainer.AgentSettings.SaveSettings(dirSrvC, _deployment.ID);

						expert.SaveMonitoringProjects();
					}
					break;

				// Monitoring saves its settings, line group and agent settings, with no mode-wide
				// groups.
				case Vx_Common.Constant.DeploymentModeMonitoring:
					{
						Monitoring monitoring = (Monitoring)_deployment;

						monitoring.DeploymentSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						monitoring.DeploymentSettings.LineGroup.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						monitoring.UserContainer.AgentSettings.SaveSettings(dirSrvC, _deployment.ID);
					}
					break;

				// Remote-agent deployments save only their settings and line group.
				case Vx_Common.Constant.DeploymentModeRemoteAgent:
					{
						RemoteAgent remoteAgent = (RemoteAgent)_deployment;

						remoteAgent.DeploymentSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						remoteAgent.DeploymentSettings.LineGroup.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
					}
					break;

				case Vx_Common.Constant.DeploymentModeRemoteAgentOutbound:
					{
						RemoteAgentOutbound deploy = (RemoteAgentOutbound)_deployment;

						deploy.DeploymentSettings.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
						deploy.DeploymentSettings.LineGroup.SaveSettings(dirSrvC, _deployment.ID, ProjectPageKind);
					}
					break;
			}
		}

		/// <summary>
		/// Maps a deployment's Pronto number to the ID of the matching ProntoServer item in the
		/// production server list, returning 0 for null deployments, types without a Pronto number,
		/// numbers of 0 or less, or no match.
		/// </summary>
		private uint GetProntoServerId(DirectoryServerClient _dirSrv, ProjectDeployment _deployment)
		{
			uint iServerId = 0;
			if (_deployment != null)
			{
				int prontoNumber = 0;
				// The server list is fetched before the type check, so it is loaded even when the
				// type has no Pronto number.
				DataTable dt = _dirSrv.GetDataListFromItemID(1, Vx_Common.Constant.Item_Kind_Deployment,
					Vx_Common.Constant.ProductionBase_Server, true).GetDataTable();
				// Only predictive, non-predictive, preview, blend and expert deployments carry a
				// Pronto number; any other type leaves it at 0.
				switch (_deployment.PageType)
				{
					case Vx_Common.Constant.DeploymentPredictive:
						Predictive dPred = (Predictive)_deployment;
						prontoNumber = dPred.DeploymentSettings.ProntoNo;
						break;
					case Vx_Common.Constant.DeploymentNonPredictive:
						NonPredictive dNonPred = (NonPredictive)_deployment;
						prontoNumber = dNonPred.DeploymentSettings.ProntoNo;
						break;
					case Vx_Common.Constant.DeploymentPreview:
						Preview dPrev = (Preview)_deployment;
						prontoNumber = dPrev.DeploymentSettings.ProntoNo;
						break;
					case Vx_Common.Constant.DeploymentBlend:
						Blend blend = (Blend)_deployment;
						prontoNumber = blend.DeploymentSettings.ProntoNo;
						break;
					case Vx_Common.Constant.DeploymentModeExpert:
						Expert dExpert = (Expert)_deployment;
						prontoNumber = dExpert.DeploymentSettings.ProntoNo;
						break;
				}
				if (prontoNumber > 0)
				{
					// The number is padded to two digits: 3 gives "ProntoServer03", 12 gives
					// "ProntoServer12", 123 gives "ProntoServer123".
					string sFilter = string.Format("Name = 'ProntoServer{0:00}'", prontoNumber);
					DataRow[] dr = dt.Select(sFilter);
					// If several rows match, the first one's ID is used.
					if (dr.Length > 0)
						iServerId = (uint)dr[0][_Constants.DataBase.ID];
				}
			}
			// 0 signals no server found and is passed on as is to SaveAdvanceSettings.
			return iServerId;
		}
	}
}
