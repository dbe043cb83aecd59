/*
 * Marks a machine entry as a server with no data of its own; Load only runs the machine load, and
 * the SQL and synchronization server types build on it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using Torrira.Common.Collections;

namespace DirectoryServer
{
	/// <summary>
	/// Summary description for VxServer.
	/// </summary>
	[Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	public class VxServer : VxMachine,IVxServer
	{
		public VxServer() : this (null,0)
		{
		}

		public VxServer(DirectoryServerClient _dirsrvclient,uint id) : base(_dirsrvclient,id)
		{
		}
		
		public override void	Load(DirectoryServerClient _dirsrvclient,uint id)
		{
			base.Load (_dirsrvclient,id);
		}

	}
}
