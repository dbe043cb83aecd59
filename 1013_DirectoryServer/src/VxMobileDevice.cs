/*
 * Reads a mobile device's synchronization keys, assigned user and synchronization server id from
 * its mobile-device page, and builds a synchronization server object for that id. Load replaces
 * the installed-project list with a new empty one for subclasses to fill. The current key can be
 * changed in memory with SetCurrentSynchronizationKey. GetProjectsForAssociatedUser returns null
 * here and is overridden by subclasses.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using Torrira.Common.Collections;

namespace DirectoryServer
{
	/// <summary>
	/// Summary description for VxMobileDevice.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	public class VxMobileDevice : VxMachine,IVxMobileDevice
	{
		protected uint userid;
		protected uint synchronizationserverid;
		protected VxSynchronizationServer synchronizationserver;
		protected uint lastsynchronizationkey;
		protected uint currentsynchronizationkey;
		/// <summary>
		/// Keys are indexed field names such as InstalledProjectId[n]; a new list is made on every
		/// Load, so earlier entries are dropped.
		/// </summary>
		protected SortedListEx installedprojects;
		
		public VxMobileDevice() : this (null,0)
		{
		}

		public VxMobileDevice(DirectoryServerClient _dirsrvclient,uint id) : base(_dirsrvclient,id)
		{
		}
		
		public override void	Load(DirectoryServerClient _dirsrvclient,uint id)
		{
			base.Load (_dirsrvclient,id);

			installedprojects=new SortedListEx();

			ISortedListEx pitems=GetPageProperties(VxSvrPageKind.PAGEKIND_MOBILEDEVICE);
			currentsynchronizationkey=(uint)pitems["CurrentSynchronizationKey",-1];
			lastsynchronizationkey=(uint)pitems["LastSynchronizationKey",0];
			userid=(uint)pitems["AssignedUserId",0];
			synchronizationserverid=(uint)pitems["SynchronizationServerId",0];
			// The server object is built even when the id read is 0.
			synchronizationserver=new VxSynchronizationServer (_dirsrvclient,synchronizationserverid);
		}
		
		public uint SynchronizationServerId
		{
			get {return synchronizationserverid;}
		}

		public IVxSynchronizationServer SynchronizationServer
		{
			get {return synchronizationserver;}
		}
		
		public uint UserId
		{
			get {return userid;}
		}

		public uint CurrentSynchronizationKey
		{
			get {return currentsynchronizationkey;}
		}

		public uint LastSynchronizationKey
		{
			get {return lastsynchronizationkey;}
		}

		public void SetCurrentSynchronizationKey(uint key)
		{
			currentsynchronizationkey = key;
		}

		/// <summary>
		/// Returns the live list, not a copy, so a caller's changes are what a subclass Save writes
		/// out.
		/// </summary>
		public ISortedListEx GetInstalledProjects()
		{
			return installedprojects;
		}

		public virtual Torrira.Common.Collections.IVoxDataList GetProjectsForAssociatedUser()
		{
			return null;
		}
	}
}
