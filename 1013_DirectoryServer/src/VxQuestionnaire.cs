/*
 * Mirrors an interview record: computer name, questionnaire name, last action time, state value
 * and last user id. These are read from the interview page on Load and written back by Save.
 * Property setters change only memory until Save runs inside a StartModification/StopModification
 * pair. Save stamps the current time instead of writing LastAccessed, so the stored time reflects
 * the last save.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using Torrira.Common.Collections;

namespace DirectoryServer
{
	/// <summary>
	/// Summary description for VxQuestionnaire.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	public class VxQuestionnaire : DirectoryItem, IVxQuestionnaire
	{
		private string computerName;
		private string queName;
		/// <summary>
		/// Kept as the raw stored text; Load does not parse it.
		/// </summary>
		private string lastAccessed;
		private int stateValue;
		private int lastUserId;
		
		public VxQuestionnaire() : this (null,0)
		{
		}

		public VxQuestionnaire(DirectoryServerClient _dirsrvclient,uint id) : base(_dirsrvclient,id)
		{
		}
		
		public override void	Load(DirectoryServerClient _dirsrvclient,uint id)
		{
			base.Load (_dirsrvclient,id);

			ISortedListEx pitems=_dirsrvclient.GetItemPageProperties(id,VxSvrPageKind.PAGEKIND_INTERVIEW);
			this.computerName = pitems["ComputerName", ""];
			this.lastAccessed = pitems["LastActionDateTime", ""];
			this.queName = pitems["QUEName", ""];
			this.stateValue = pitems["StateValue", 0];
			this.lastUserId = pitems["LastUserId", 0];
		}


		public string QUEName
		{
			get {return this.queName;}
			set {this.queName = value;}
		}

		public string ComputerName
		{
			get {return this.computerName;}
			set {this.computerName = value;}
		}

		public string LastAccessed
		{
			get {return this.lastAccessed;}
			set {this.lastAccessed=value;}
		}

		public int StateValue
		{
			get {return this.stateValue;}
			set {this.stateValue=value;}
		}

		public int LastUserId
		{
			get {return this.lastUserId;}
			set {this.lastUserId=value;}
		}

		/// <summary>
		/// Returns false when modification cannot start or a call throws; the codes returned by the
		/// individual field writes are not checked.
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
						rv = dirsrvclient.SetStringItemPageField(this.ID,VxSvrPageKind.PAGEKIND_INTERVIEW,"ComputerName",  this.ComputerName );
						rv = dirsrvclient.SetStringItemPageField(this.ID,VxSvrPageKind.PAGEKIND_INTERVIEW,"QUEName", 		this.QUEName);

						// Written as the local time in OLE Automation date form, a fractional day
						// count where .5 is noon, turned to text with the current culture.
						rv = dirsrvclient.SetStringItemPageField(this.ID,VxSvrPageKind.PAGEKIND_INTERVIEW,"LastActionDateTime", DateTime.Now.ToOADate().ToString());
						rv = dirsrvclient.SetStringItemPageField(this.ID,VxSvrPageKind.PAGEKIND_INTERVIEW,"LastUserId", this.LastUserId.ToString());
						rv = dirsrvclient.SetStringItemPageField(this.ID,VxSvrPageKind.PAGEKIND_INTERVIEW,"StateValue", this.StateValue.ToString());
					}
					finally
					{
						// Called once modification has started, even if a write throws.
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
