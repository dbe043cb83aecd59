/*
 * Reads a synchronization server's address from its synchronization-server page on Load,
 * defaulting to an empty string when absent, and exposes it read-only; mobile devices build one of
 * these for their configured server id.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using Torrira.Common.Collections;

namespace DirectoryServer
{
	/// <summary>
	/// Summary description for VxSynchronizationServer.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	public class VxSynchronizationServer : VxServer, IVxSynchronizationServer
	{
		protected string address="";
		
		public VxSynchronizationServer() : this (null,0)
		{
		}

		public VxSynchronizationServer(DirectoryServerClient _dirsrvclient,uint id) : base(_dirsrvclient,id)
		{
		}
		
		public override void	Load(DirectoryServerClient _dirsrvclient,uint id)
		{
			base.Load (_dirsrvclient,id);

			ISortedListEx pitems=GetPageProperties(VxSvrPageKind.PAGEKIND_SYNCHRONIZATIONSERVER);
			address=pitems["SyncSrvAddr",""];
		}

		public string Address
		{
			get {return address;}
		}
	}
}
