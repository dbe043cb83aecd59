/*
 * Describes a SQL Server entry. Load copies the host, named instance, port, credentials,
 * authentication mode and system database from the item's SQL-server page into a SqlServer object,
 * and the read-only properties delegate to that object. If the client has no connection string
 * yet, this server's settings supply one. As a result, the first server loaded while the client
 * string is empty sets the connection used afterwards.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Torrira.Common.Collections;
using Torrira.Common.Sql;

namespace DirectoryServer
{
	/// <summary>
	/// Summary description for VxSQLServer.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	public class VxSQLServer : VxServer, IVxSQLServer
	{
		private int servernumber;
		/// <summary>
		/// Created with the object and reused across loads; each Load overwrites its settings.
		/// </summary>
		private SqlServer sqlserver = new SqlServer();
		
		public VxSQLServer() : this (null,0)
		{
		}

		public VxSQLServer(DirectoryServerClient _dirsrvclient,uint id) : base(_dirsrvclient,id)
		{
		}

		public override void	Load(DirectoryServerClient _dirsrvclient,uint id)
		{
			base.Load (_dirsrvclient,id);

			ISortedListEx pitems=GetPageProperties(VxSvrPageKind.PAGEKIND_SQLSERVER);

			ServerNumber=pitems["ServerId",0];
			sqlserver.SetHostName(pitems["ServerHostName",""]);
			sqlserver.SetNamedInstance(pitems["NamedInstance",""]);
			// 1433, the standard SQL Server TCP port, is used when the page has no Port.
			sqlserver.SetPort(pitems["Port",1433]);
			sqlserver.SetUserName(pitems["UserName",""]);
			sqlserver.SetPassword(pitems["Password",""]);
			// Any non-zero stored value selects Windows authentication.
			sqlserver.SetUseWindowsAuthentication(pitems["WindowsAuthentication",0] != 0);
			sqlserver.SetSystemDatabase(pitems["SystemDatabaseName",""]);


			// Runs after the setters above, so the string is built from the values just loaded; an
			// existing connection string is left unchanged.
			if (String.IsNullOrEmpty(dirsrvclient.SqlConnectionString))
				dirsrvclient.SqlConnectionString = sqlserver.GetConnectionString(this.SystemDatabase, true);
		}

		public int ServerNumber
		{
			get {return servernumber;}
			set {servernumber=value;}
		}
		
		public string HostName
		{
			get {return sqlserver.HostName();}
		}
		
		public string NamedInstance
		{
			get {return sqlserver.NamedInstance();}
		}

		public int Port
		{
			get {return sqlserver.Port();}
		}

		public string UserName
		{
			get {return sqlserver.UserName();}
		}

		public string Password
		{
			get {return sqlserver.Password();}
		}

		public bool UseWindowsAuthentication
		{
			get {return sqlserver.UseWindowsAuthentication();}
		}
		
		public string SystemDatabase
		{
			get {return sqlserver.SystemDatabase();}
		}

		/// <summary>
		/// Exposes the same SqlServer object that Load fills, not a copy.
		/// </summary>
		public ISqlServer SqlServer
		{
			get { return sqlserver; }
		}
	}
}
