/*
 * Loads an interviewer project's SQL server, its replication server, the replication switch and
 * the list of modules that use the replication server, and saves the replication settings back.
 * When the item is not itself a project, Load follows an InterviewerProjectId reference on another
 * page kind and loads that project instead. Callers toggle modules with
 * SetModuleUsesReplicationServer and then call Save, which rewrites the whole module list.
 * Categories are queried from the server on every read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Torrira.Common.Collections;

namespace DirectoryServer
{
	/// <summary>
	/// Summary description for VxInterviewerField.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	public partial class VxInterviewerField :
		VxProject,
		IVxInterviewerField
	{
		protected VxSQLServer sqlServer;
		protected IVxSQLServer replicationSqlServer;
		protected bool replicationEnabled;
		/// <summary>
		/// Stored by its integer value in Replication.Modules[n]: Extract as 0 and Reporting as 1.
		/// </summary>
		public enum ReplicationModule
		{
			Extract = 0,
			Reporting
		}
		#region internal

		/// <summary>
		/// Holds boxed ReplicationModule values; Load clears and refills it, and Save writes it out
		/// in list order.
		/// </summary>
		protected ArrayList replicationModules = new ArrayList();

		public VxInterviewerField() : this (null,0)
		{
		}

		public VxInterviewerField(DirectoryServerClient _dirsrvclient,uint id) : base(_dirsrvclient,id)
		{
		}

		public override void	Load(DirectoryServerClient _dirsrvclient,uint id)
		{
			base.Load (_dirsrvclient,id);
			if (HasKind(PAGEKIND_PROJECT))
			{
				ISortedListEx ht=GetPageProperties(PAGEKIND_PROJECT);
				// An id of 0 means no server, which leaves the reference null.
				uint sqlServerId=(uint)ht["SqlServerId",0];
				if (sqlServerId>0)
				{
					sqlServer = new VxSQLServer (_dirsrvclient,sqlServerId);
				} else {
					sqlServer = null;
				}

				sqlServerId = (uint)ht["Replication.SqlServerId",0];
				if (sqlServerId>0)
				{
					replicationSqlServer = new VxSQLServer(_dirsrvclient,sqlServerId);
				} else {
					replicationSqlServer = null;
				}

				// Only a stored value of exactly 1 turns replication on.
				replicationEnabled = ht["Replication.Enabled",0] == 1;
				replicationModules.Clear();

				// Reads indexed module entries until the first empty one. An entry that does not
				// parse as an integer is skipped, but the index still advances, so it does not end
				// the scan. Integers outside the enum are kept as cast values.
				string rv = "";
				int x = 0;
				do 
				{
					rv = ht[String.Format("Replication.Modules[{0}]",x), ""];
					if (rv.Length > 0)
					{
						int moduleValue;
						if (Int32.TryParse(rv, out moduleValue))
						{
							replicationModules.Add((ReplicationModule)moduleValue);
						}
						++x;
					}
				}
				while (rv.Length >0);
			}	
			else
			{
				// The item is not a project. The page kinds are tried in this fixed order, and
				// only the first one present is consulted. If its InterviewerProjectId is
				// positive, Load runs again with that id.
				if (HasKind(1002))
				{
					ISortedListEx ht=GetPageProperties(1002);
					uint projectId=(uint)ht["InterviewerProjectId",0];
					// The comparison with ID keeps an item that names itself from reloading
					// itself.
					if (projectId>0 && projectId!=ID)
					{
						Load (_dirsrvclient,projectId);
					}
				}
				else
				{
					if (HasKind(PAGEKIND_AGENT))
					{
						ISortedListEx ht=GetPageProperties(PAGEKIND_AGENT);
						uint projectId=(uint)ht["InterviewerProjectId",0];
						if (projectId>0 && projectId!=ID)
						{
							Load (_dirsrvclient,projectId);
						}
					}
					else
					{
						if (HasKind(1006))
						{
							ISortedListEx ht=GetPageProperties(1006);
							uint projectId=(uint)ht["InterviewerProjectId",0];
							if (projectId>0 && projectId!=ID)
							{
								Load (_dirsrvclient,projectId);
							}
						}
						else
						{
							if (HasKind(12000))
							{
								ISortedListEx ht=GetPageProperties(12000);
								uint projectId=(uint)ht["InterviewerProjectId",0];
								if (projectId>0 && projectId!=ID)
								{
									Load (_dirsrvclient,projectId);
								}
							}
							else
							{
								if (HasKind(1007))
								{
									ISortedListEx ht=GetPageProperties(1007);
									uint projectId=(uint)ht["InterviewerProjectId",0];
									if (projectId>0 && projectId!=ID)
									{
										Load (_dirsrvclient,projectId);
									}
								}
							}
						}
					}
				}
			}	
		}

		public IVxSQLServer SQLServer
		{
			get{return sqlServer;}
		}

		public IVxSQLServer ReplicationSQLServer
		{
			get {return replicationSqlServer;}
			set {this.replicationSqlServer = value;}
		}

		public bool ReplicationEnabled
		{
			get	 {return replicationEnabled;}
			set  {replicationEnabled = value;}
		}

		public bool ModuleUsesReplicationServer(ReplicationModule _module)
		{
			return  this.replicationModules.Contains(_module);
		}
		
		/// <summary>
		/// Adding checks Contains first, so each module appears at most once through this method;
		/// removing a module that is absent does nothing.
		/// </summary>
		public void SetModuleUsesReplicationServer(ReplicationModule _module, bool _value)
		{
			if (_value)
			{
				if (!this.replicationModules.Contains(_module)) this.replicationModules.Add(_module);
			}
			else
			{
				this.replicationModules.Remove(_module);
			}
		}

		/// <summary>
		/// Returns false if the item cannot be opened for modification or any write throws.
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
						dirsrvclient.SetStringItemPageField(id,PAGEKIND_PROJECT,"Replication.Enabled", (replicationEnabled ? "1" : "0"));

						uint sqlServerId=0;

						// A null replication server is saved as 0, which Load reads back as null.
						if (replicationSqlServer != null) sqlServerId = replicationSqlServer.ID;
						dirsrvclient.SetStringItemPageField(id,PAGEKIND_PROJECT,"Replication.SqlServerId", sqlServerId.ToString());
						try
						{
							// Deletes Replication.Modules entries from index 0 until one reads
							// empty, then writes the in-memory list from index 0; e.g. with three
							// old entries and one module in memory, [0], [1] and [2] are deleted
							// and only [0] is written.
							do 
							{
								rstr = dirsrvclient.GetStringItemPageField(id,PAGEKIND_PROJECT,String.Format("Replication.Modules[{0}]",x), "");
								if (rstr.Length > 0)
								{
									dirsrvclient.DeleteItemPageField(id,PAGEKIND_PROJECT,String.Format("Replication.Modules[{0}]",x));
									++x;
								}
							} while (rstr.Length > 0);

							for (int i = 0; i < this.replicationModules.Count; i++)
							{
								// The enum is stored as its integer text, matching the parse in
								// Load.
								dirsrvclient.SetStringItemPageField(id,PAGEKIND_PROJECT, String.Format("Replication.Modules[{0}]", i), ((int)this.replicationModules[i]).ToString() );
							}
						}
						catch(Exception _e)
						{
							// The wrapped exception still lands in the outer catch once
							// StopModification has run, so the caller only sees false.
							throw new Exception("Cannot save replication modules."  + _e.Message);
						}
					}
					finally
					{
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

		/// <summary>
		/// Not cached: each read asks the server again for this item's categories.
		/// </summary>
		public IVoxDataList Categories
		{
			get	
			{
				return dirsrvclient.GetCategories( this.ID );
			}
		}
		#endregion
	}
}
