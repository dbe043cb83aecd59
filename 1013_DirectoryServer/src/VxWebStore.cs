/*
 * Holds a web store's settings read from its web-store page: description, default exit URL,
 * inactivity limit, language, the two connection limits and the web server number. Load also
 * derives the web server's configuration name from that number and asks the client for its id.
 * Save writes the editable settings back under the same keys inside a
 * StartModification/StopModification pair. The derived name and id are not saved.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using Torrira.Common.Collections;

namespace DirectoryServer
{
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	public class VxWebStore : 
		VxStore,IVxWebStore
	{
		private string defaultexiturl="";
		private int inactivitylimit;
		/// <summary>
		/// Default before Load; Load also falls back to en when the page lacks the field.
		/// </summary>
		private string language="en";
		private int maxintconnections;
		private int maxcaticonnections;
		private string webservername="";
		private uint webserverid;
		private int webserverno;
		private string description="";

		public VxWebStore() : this (null,0)
		{
		}

		public VxWebStore(DirectoryServerClient _dirsrvclient,uint id) : base(_dirsrvclient,id)
		{
		}

		public override void	Load(DirectoryServerClient _dirsrvclient,uint id)
		{
			base.Load (_dirsrvclient,id);

			ISortedListEx pitems=GetPageProperties(VxSvrPageKind.PAGEKIND_WEBSTORE);

			Description=pitems["Description",""];
			DefaultExitURL=pitems["DefExitUrl",""];
			// 15 is used when the page has no InactivityLimit.
			InactivityLimit=pitems["InactivityLimit",15];
			Language=pitems["Language","en"];
			MaxIntConnections=pitems["MaxIntConnection",0];
			MaxCatiConnections=pitems["MaxCatiConnection",0];
			WebServerNo=pitems["WebServerId",0];				
			// The number is padded to two digits: 3 gives IntWebServer03, 12 gives IntWebServer12,
			// and 123 stays IntWebServer123.
			WebServerName = "IntWebServer" + pitems["WebServerId", 0].ToString("D2");

			// Looks up the configuration id by the name built on the line above, so WebServerName
			// must be set before this call.
			WebServerID = _dirsrvclient.GetServerConfigId (VxSvrPageKind.PAGEKIND_WEBSERVER, VxSvrMdlId.MODULE_INTWEBSERVER, WebServerName);

		}

		public string DefaultExitURL
		{
			get {return defaultexiturl;}
			set {defaultexiturl=value;}
		}
		
		public int InactivityLimit
		{
			get {return inactivitylimit;}
			set {inactivitylimit=value;}
		}
		
		public string Language
		{
			get {return language;}
			set {language=value;}
		}

		public int MaxIntConnections
		{
			get {return maxintconnections;}
			set {maxintconnections=value;}
		}
		
		public int MaxCatiConnections
		{
			get {return maxcaticonnections;}
			set {maxcaticonnections=value;}
		}
		
		public string WebServerName
		{
			get {return webservername;}
			set {webservername=value;}
		}
		
		public uint WebServerID
		{
			get {return webserverid;}
			set {webserverid=value;}
		}

		public int WebServerNo
		{
			get {return webserverno;}
			set {webserverno=value;}
		}

		public string Description
		{
			get {return description;}
			set {description=value;}
		}


		/// <summary>
		/// Returns false when modification cannot start or a call throws; each field write's return
		/// code is ignored.
		/// </summary>
		public bool Save()
		{
			try
			{
				uint rv = dirsrvclient.StartModification( this.ID );
				if (rv == 0)
				{
					try
					{
						// Set the new values for the standard fields
						rv = dirsrvclient.SetStringItemPageField(this.ID,VxSvrPageKind.PAGEKIND_WEBSTORE,"DefExitUrl", this.DefaultExitURL);
						rv = dirsrvclient.SetStringItemPageField(this.ID,VxSvrPageKind.PAGEKIND_WEBSTORE,"Description", this.Description);
						rv = dirsrvclient.SetStringItemPageField(this.ID,VxSvrPageKind.PAGEKIND_WEBSTORE,"InactivityLimit", this.InactivityLimit.ToString() );
						rv = dirsrvclient.SetStringItemPageField(this.ID,VxSvrPageKind.PAGEKIND_WEBSTORE,"Language", this.Language);
						rv = dirsrvclient.SetStringItemPageField(this.ID,VxSvrPageKind.PAGEKIND_WEBSTORE,"MaxCatiConnection", this.MaxCatiConnections.ToString() );
						rv = dirsrvclient.SetStringItemPageField(this.ID,VxSvrPageKind.PAGEKIND_WEBSTORE,"MaxIntConnection", this.MaxIntConnections.ToString() );
						// WebServerNo goes back under WebServerId, the key Load reads it from;
						// WebServerName and WebServerID are rebuilt from it on the next Load.
						rv = dirsrvclient.SetStringItemPageField(this.ID,VxSvrPageKind.PAGEKIND_WEBSTORE,"WebServerId", this.WebServerNo.ToString() );
					}
					finally
					{
						// Called whenever modification started, even if a write throws.
						dirsrvclient.StopModification( this.ID );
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
