/*
 * Extends the mobile-device record with a PIN and a list of installed projects. The list is read
 * from the item's mobile-device page on Load and written back by Save. Each project is kept as
 * three indexed fields: InstalledProjectId, InstalledProjectTransactionId and
 * InstalledProjectState. Load fills the list that the base Load has just created, so base.Load
 * must run first. Save deletes the existing indexed triples on the server and then writes the
 * in-memory triples, all inside a StartModification/StopModification pair.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using Torrira.Common.Collections;

namespace DirectoryServer
{
	/// <summary>
	/// Summary description for VxBlackBerryDevice.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	public class VxBlackBerryDevice : VxMobileDevice,IVxBlackBerryDevice
	{
		private string pin="";
		
		public VxBlackBerryDevice() : this (null,0)
		{
		}

		public VxBlackBerryDevice(DirectoryServerClient _dirsrvclient,uint id) : base(_dirsrvclient,id)
		{
		}
		
		public override void	Load(DirectoryServerClient _dirsrvclient,uint id)
		{
			base.Load (_dirsrvclient,id);

			ISortedListEx pitems=GetPageProperties(VxSvrPageKind.PAGEKIND_MOBILEDEVICE);
			pin=pitems["PIN","0000000Z"];
			synchronizationserverid=Convert.ToUInt32(pitems["SynchronizationServerId","SynchronizationServer01"]);

			// Reads indexed triples from 0 upward and stops at the first index whose
			// InstalledProjectId is empty, so a gap hides all later entries; e.g. with [0] and [1]
			// set and [2] empty, six entries are added and i ends at 2.
			string ps="";
			int i=0;
			do 
			{
				ps=pitems[String.Format("InstalledProjectId[{0}]",i),""];
				if (ps!="")
				{
					// Keys keep their indexed form, such as InstalledProjectId[0], which is how
					// Save looks them up again by index.
					installedprojects.Add (String.Format("InstalledProjectId[{0}]",i),pitems[String.Format("InstalledProjectId[{0}]",i)]);
					installedprojects.Add (String.Format("InstalledProjectTransactionId[{0}]",i),pitems[String.Format("InstalledProjectTransactionId[{0}]",i)]);
					installedprojects.Add (String.Format("InstalledProjectState[{0}]",i),pitems[String.Format("InstalledProjectState[{0}]",i)]);
					i++;
				}
			} while (ps!="");
		}
		
		public string Pin
		{
			get {return pin;}
		}

		public override Torrira.Common.Collections.IVoxDataList GetProjectsForAssociatedUser()
		{
			// Uses the assigned user id read by the base Load, asking for that agent's active
			// projects in the BlackBerry module.
			return dirsrvclient.GetAgentActiveProjects(this.userid, VxSvrPageKind.PAGEKIND_AGENT, VxSvrMdlId.MODULE_BLACKBERRY);
		}

		/// <summary>
		/// Returns false when the item cannot be opened for modification or any call throws; true
		/// only means every write ran without an exception.
		/// </summary>
		public bool Save()
		{
			try
			{
				uint id = this.ID;
				uint rv = dirsrvclient.StartModification( id );
				if (rv == 0)
				{
					try
					{
						uint x=0;
						string rstr = "";

						// Set the new values for the standard fields
						dirsrvclient.SetStringItemPageField(id,VxSvrPageKind.PAGEKIND_MOBILEDEVICE,"LastSynchronizationKey", System.Convert.ToString(this.CurrentSynchronizationKey));

						// Before this loop the current synchronization key is stored as
						// LastSynchronizationKey. The loop deletes the old triples one index at a
						// time until an InstalledProjectId read comes back empty, so no old entry
						// up to that gap outlives the rewrite.
						do 
						{
							rstr = dirsrvclient.GetStringItemPageField(id,VxSvrPageKind.PAGEKIND_MOBILEDEVICE,String.Format("InstalledProjectId[{0}]",x), "");
							if (rstr.Length > 0)
							{
								dirsrvclient.DeleteItemPageField(id,VxSvrPageKind.PAGEKIND_MOBILEDEVICE,String.Format("InstalledProjectId[{0}]",x));
								dirsrvclient.DeleteItemPageField(id,VxSvrPageKind.PAGEKIND_MOBILEDEVICE,String.Format("InstalledProjectTransactionId[{0}]",x));
								dirsrvclient.DeleteItemPageField(id,VxSvrPageKind.PAGEKIND_MOBILEDEVICE,String.Format("InstalledProjectState[{0}]",x));

								++x;
							}
						} while (rstr.Length > 0);

						// get the count of the items in the list and divide them by three 
						int j=0;
						// The list holds three entries per project, so stepping i by 3 visits each
						// project once while j counts projects; e.g. 6 entries give i=0 and i=3,
						// writing indices 0 and 1.
						for (int i = 0; i < this.installedprojects.Count; i+=3)
						{
							dirsrvclient.SetStringItemPageField(id,VxSvrPageKind.PAGEKIND_MOBILEDEVICE,String.Format("InstalledProjectId[{0}]",j), System.Convert.ToString(installedprojects.GetValue(String.Format("InstalledProjectId[{0}]",j),"")));
							dirsrvclient.SetStringItemPageField(id,VxSvrPageKind.PAGEKIND_MOBILEDEVICE,String.Format("InstalledProjectTransactionId[{0}]",j), System.Convert.ToString(installedprojects.GetValue(String.Format("InstalledProjectTransactionId[{0}]",j),"")));
							dirsrvclient.SetStringItemPageField(id,VxSvrPageKind.PAGEKIND_MOBILEDEVICE,String.Format("InstalledProjectState[{0}]",j), System.Convert.ToString(installedprojects.GetValue(String.Format("InstalledProjectState[{0}]",j),"")));
							j++;
						}
					}
					finally
					{
						// Called even when a write throws; the exception then reaches the outer
						// catch and Save returns false.
						rv =  dirsrvclient.StopModification(id);
					}
					return true;
				}
				return false;
			}
			catch(Exception)
			{
				return false;
			}
		}
	}
}
