/*
 * Represents a store item with no extra data; Load only runs the base item load, and the web store
 * type builds on it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using Torrira.Common.Collections;

namespace DirectoryServer
{
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	public class VxStore : 
		DirectoryItem,IVxStore
	{
		public VxStore() : this (null,0)
		{
		}

		public VxStore(DirectoryServerClient _dirsrvclient,uint id) : base(_dirsrvclient,id)
		{
		}

		public override void	Load(DirectoryServerClient _dirsrvclient,uint id)
		{
			base.Load (_dirsrvclient,id);
		}
	}
}
