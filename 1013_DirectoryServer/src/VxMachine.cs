/*
 * Represents a machine entry in the directory with no data of its own; its Load only runs the base
 * item load, and the server and mobile-device types build on it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using Torrira.Common.Collections;

namespace DirectoryServer
{
	/// <summary>
	/// Summary description for VxMachine.
	/// </summary>
	[Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	public class VxMachine : DirectoryItem,IVxMachine
	{
		public VxMachine() : this (null,0)
		{
		}

		public VxMachine(DirectoryServerClient _dirsrvclient,uint id) : base(_dirsrvclient,id)
		{
		}
		
		public override void	Load(DirectoryServerClient _dirsrvclient,uint id)
		{
			base.Load (_dirsrvclient,id);
		}

	}
}
