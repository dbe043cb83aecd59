/*
 * Holds case-server settings read from the case-server page of a directory item: the number server
 * id, the interviewer project id, the interviewer group and the phone-number field name. Numeric
 * fields default to 0 and the field name to empty when the page lacks them. The setters change
 * only the in-memory values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using Torrira.Common.Collections;

namespace DirectoryServer
{
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	public class VxCaseServer : 
		DirectoryItem,IVxCaseServer
	{
		private string phonenofieldname="";
		private uint caseserverno;
		private uint caseserverid;
		private uint interviewergroup;
		
		public VxCaseServer() : this (null,0)
		{
		}

		public VxCaseServer(DirectoryServerClient _dirsrvclient,uint id) : base(_dirsrvclient,id)
		{
		}

		public override void	Load(DirectoryServerClient _dirsrvclient,uint id)
		{
			base.Load (_dirsrvclient,id);

			ISortedListEx pitems=GetPageProperties(VxSvrPageKind.PAGEKIND_CASESERVER);
			// Convert.ToUInt32 throws on stored text that is negative or not numeric, which makes
			// Load fail for such a page.
			caseserverno=Convert.ToUInt32(pitems["NumberServerId","0"]); 
			// The InterviewerProjectId field is what CaseServerID exposes.
			caseserverid=Convert.ToUInt32(pitems["InterviewerProjectId","0"]); 
			interviewergroup=Convert.ToUInt32(pitems["InterviewerGroup","0"]); 
			phonenofieldname=pitems["PhoneNumberFieldName",""];
		}

		
		public uint  CaseServerNo
		{
			get {return caseserverno;}
			set {caseserverno=value;}
		}		

		
		public uint CaseServerID
		{
			get {return caseserverid;}
			set {caseserverid=value;}
		}		

	
		public uint InterviewerGroup
		{
			get {return interviewergroup;}
			set {interviewergroup=value;}
		}

		
		public string PhoneNoFieldName
		{
			get {return phonenofieldname;}
			set {phonenofieldname=value;}
		}		
	}
}
