/*
 * Represents a report item; Load runs the base item load and fetches the interview page properties
 * into a local, keeping no report-specific data.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using Torrira.Common.Collections;


namespace DirectoryServer
{
	/// <summary>
	/// Summary description for VxReport.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	public class VxReport : DirectoryItem, IVxReport
	{
		public VxReport() : this (null,0)
		{
		}

		public VxReport(DirectoryServerClient _dirsrvclient,uint id) : base(_dirsrvclient,id)
		{
		}
		
		public override void	Load(DirectoryServerClient _dirsrvclient,uint id)
		{
			base.Load (_dirsrvclient,id);

			ISortedListEx pitems=GetPageProperties(VxSvrPageKind.PAGEKIND_INTERVIEW);
		}
	}
}
