/*
 * Wraps items of a directory server reached through a DirectoryServerClient session and native
 * DirSrvCDLL calls. DirectoryItem loads an item's description and its list of page kinds, walks
 * parent links to build paths, and reads page contents either from the server or, once SetPages
 * has supplied a DataTable, from an in-memory map of kind to name/value pairs. VxUser, VxCategory,
 * VxGroup and VxProject derive from it; their client constructors reach the virtual Load through
 * the base constructor, so a subclass Load override runs before the subclass constructor body.
 * VxUser resolves alias items to the referenced user, fills a dictionary of user information
 * fields and writes them back inside a StartModification/StopModification bracket in Save.
 * VxProject can follow an interviewer project reference and picks a questionnaire from the first
 * matching page kind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections.Specialized;
using System.Data;
using Torrira.Common.Collections;

namespace DirectoryServer
{
	/// <summary>
	/// Summary description for DirectoryItem.
	/// </summary>
	[Serializable]
	public class DirectoryItem : IDirectoryItem
	{
      /// <summary>
      /// Builds an empty item with no server: nothing is loaded, itemdesc keeps its default value
      /// and kinds stays null, so GetKind, HasKind and GetKindList report 0, false and null.
      /// </summary>
      public DirectoryItem() 
      {
         dirsrvclient = null;
      }

      /// <summary>
      /// Loads at once when a client is given, otherwise the item stays empty. Load is virtual, so
      /// a subclass override runs here before the subclass constructor body.
      /// </summary>
      public DirectoryItem(DirectoryServerClient _dirsrvclient,uint id )
      {
         if (_dirsrvclient != null)
            Load(_dirsrvclient,id);
      }

      /// <summary>
      /// Passing true for _bDontGetKinds leaves kinds as an empty list. This calls the
      /// three-argument Load directly, so a subclass that overrides only the two-argument Load is
      /// bypassed.
      /// </summary>
      public DirectoryItem(DirectoryServerClient _dirsrvclient, uint id, bool _bDontGetKinds)
      {
         if (_dirsrvclient != null)
            Load(_dirsrvclient, id, _bDontGetKinds);
      }

      // Attributes
      public uint ID                   { get {return itemdesc.ID;}  }
      public uint ParentID             { get {return itemdesc.ParentID;} }
      public string Name               
      { 
         get
         { 
            return itemdesc.Name;
         }
         set 
         {
            itemdesc.Name = value;
         }
      }

      public string Path               
      {
         get
         {
            // The stored path uses '.' as separator. For "root.a.b" it becomes "root\a\b" and the
            // first segment is dropped, giving "a\b". With no separator IndexOf gives -1, the test
            // is 0 < Length and the whole string is kept; an empty path stays empty.
            string Dpath = itemdesc.Path;
            Dpath = Dpath.Replace('.','\\');
            if ((Dpath.IndexOf("\\")+1) < Dpath.Length)
                Dpath = Dpath.Substring(Dpath.IndexOf("\\")+1);

            return Dpath;
         }
      }

      public Int32 Type                       { get {return itemdesc.ItemType;} }
      public DirectoryServerClient.ObjectStatus Status               { get { return (DirectoryServerClient.ObjectStatus)itemdesc.ItemState; } }
      protected DirSrvCDLL.DSC_ITEM_STRUCT itemdesc;
      /// <summary>
      /// Counts the kind numbers gathered by Load or SetPages.
      /// </summary>
      public int GetKindCount 
      {
         get
         {
            return (int)(kinds.Count);
         }

      }

      /// <summary>
      /// Prepends each ancestor's name while walking parent ids until 0 or topParent is reached;
      /// topParent's own name is left out. For item "c" whose parent 5 is "b", whose parent 3 is
      /// "a" with parent 0, the result is "a\b\c".
      /// </summary>
      protected string BuildFullPathName(uint topParent,string name, uint itemid)
      {
         if (itemid == 0)
            return name;
         if (itemid == topParent)
            return name;

         // Each step loads a full DirectoryItem from the server, kind list included, so the cost
         // grows with the depth of the tree.
         DirectoryItem temp = new DirectoryItem(dirsrvclient,itemid) ;
         name = temp.Name + "\\"+name;
         return BuildFullPathName(topParent,name,temp.ParentID);
      }

      public string GetFullPath()
      {
         return Path;
      }

      /// <summary>
      /// Path already has its first segment removed, so the result is that shortened path followed
      /// by this item's name.
      /// </summary>
      public string GetFullPathName()
      {
         return Path + "\\" + Name;
      }

      /// <summary>
      /// Uses the live parent chain rather than the stored path string; passing 0 walks up to the
      /// root.
      /// </summary>
      public string GetFullPathName(uint topParent)
      {
         return BuildFullPathName(topParent,Name,ParentID);
      }

      /// <summary>
      /// Keyed by item id; Hashtable.Add throws if the same id is reached twice.
      /// </summary>
      private Hashtable BuildHashTableFullPath(uint topParent, uint itemid, Hashtable _ht)
      {
         if (itemid == 0)
         {
            return _ht;
         }
         if (itemid == topParent)
         {
            return _ht;
         }

         DirectoryItem tempItem = new DirectoryItem(dirsrvclient, itemid);
         _ht.Add(itemid, tempItem);
         return BuildHashTableFullPath(topParent, tempItem.ParentID, _ht);
      }

      public Hashtable GetHashTableFullPath()
      {
         Hashtable _ht = new Hashtable();
         // Starting at this.ID means the table holds a freshly loaded copy of this item as well as
         // every ancestor up to parent id 0.
         return BuildHashTableFullPath(0, this.ID, _ht);
      }

      public ArrayList GetListFullPath()
      {
         ArrayList _ht = new ArrayList();
         // The list is ordered from this item outward: the item itself first, then its parent,
         // then its grandparent.
         return BuildListFullPath(0, this.ID, _ht);
      }

      private ArrayList BuildListFullPath(uint topParent, uint itemid, ArrayList _al)
      {
         if (itemid == 0)
         {
            return _al;
         }
         if (itemid == topParent)
         {
            return _al;
         }
         DirectoryItem tempItem = new DirectoryItem(dirsrvclient, itemid);
         _al.Add(tempItem);
         return BuildListFullPath(topParent, tempItem.ParentID, _al);
      }

      /* Page functions */
      public string GetPage(uint _pagekind)
      {
         // hashKindValues is non-null only after SetPages; pages are then served from memory and a
         // missing kind yields "" without asking the server.
         if (this.hashKindValues != null)
         {
            string sPage = "";
            NameValueCollection nvc = new NameValueCollection();
            if (this.hashKindValues.ContainsKey(_pagekind))
            {
               nvc = (NameValueCollection)this.hashKindValues[_pagekind];
               if (nvc != null)
               {
                  for (int i = 0; i < nvc.Count; i++)
                  {
                     // Each pair becomes one line, e.g. names A and B with values "x" and "" give
                     // "A=x\r\nB=\r\n".
                     sPage += (nvc.GetKey(i) + "=" + nvc.Get(i) + "\r\n");
                  }
               }
            }
            return sPage;
         }
         else
            return dirsrvclient.GetItemPage(this.ID, _pagekind);
      }

      public ISortedListEx GetPageProperties(uint _pagekind)
      {
         // Same local-or-server choice as GetPage; a kind missing from the local map gives an
         // empty list rather than a server lookup.
         if (this.hashKindValues != null)
         {
            ISortedListEx sl = new SortedListEx();
            NameValueCollection nvc = new NameValueCollection();
            if (this.hashKindValues.ContainsKey(_pagekind))
            {
               nvc = (NameValueCollection)this.hashKindValues[_pagekind];
               if (nvc!=null)
               {
                  for (int i = 0; i < nvc.Count; i++)
                  {
                     sl.Add(nvc.GetKey(i),nvc.Get(i));
                  }
               }
            }
            return sl;
         }
         else
            return dirsrvclient.GetItemPageProperties(this.ID, _pagekind);
      }

      public string GetPagePropertyValue(uint _pagekind, string _property, string _defaultvalue)
      {
         if (this.hashKindValues != null)
         {
            // In local mode the default is returned both when the kind is missing and when the
            // property name is absent from the kind's collection.
            string sPage = _defaultvalue;
            NameValueCollection nvc = new NameValueCollection();
            if (this.hashKindValues.ContainsKey(_pagekind))
            {
               nvc = (NameValueCollection)this.hashKindValues[_pagekind];
               if (nvc != null)
               {
                  sPage = nvc[_property];
                  if (sPage == null)
                     sPage = _defaultvalue;
               }
            }
            return sPage;
         }
         else
            return dirsrvclient.GetStringItemPageField(this.ID, _pagekind, _property, _defaultvalue);
      }

      public string GetPageIndexedPropertyValue(uint pagekind, string property, int index, string defaultvalue)
      {
         // The index is appended in brackets, so property "Phone" with index 2 looks up the field
         // "Phone[2]".
         return this.GetPagePropertyValue(pagekind, property + "[" + index.ToString() + "]", defaultvalue);
      }

      /// <summary>
      /// Reads Phone[0], Phone[1] and so on until a lookup returns "", which is also the default
      /// for a missing field, so the first gap ends the scan. Each value is stored as both key and
      /// value.
      /// </summary>
      public ISortedListEx GetPageIndexedPropertyValues(uint pagekind, string property)
      {
         ISortedListEx sl = new SortedListEx();
         int i = 0;
         while (true)
         {
            string value = this.GetPageIndexedPropertyValue(pagekind, property, i, "");
            if (value == "")
               break;
            sl.Add(value, value);
            i++;
         }
         return sl;
      }

      public uint GetPageState(uint pagekind)
      {
         // Always asks the server, even when pages were supplied through SetPages.
         return dirsrvclient.GetItemPageState(this.ID, pagekind);
      }

      public virtual void Load(DirectoryServerClient _dirsrvclient, uint id)
      {
         // Kinds are fetched; the call dispatches virtually to the three-argument overload.
         this.Load(_dirsrvclient, id, false);
      }

      /// <summary>
      /// Fetches the native item description first, then rebuilds the kind list unless
      /// _bDontGetKinds is set. The client is stored before any call so the fallback path and later
      /// page reads can use it.
      /// </summary>
      public unsafe virtual void Load(DirectoryServerClient _dirsrvclient, uint id, bool _bDontGetKinds)
      {
         /* Fetch the item description */
         dirsrvclient = _dirsrvclient;
         IntPtr ptrItemDesc = DirSrvCDLL.DS_GetItemDescriptionEx(id, _dirsrvclient.SessionHandle);
         itemdesc = new DirSrvCDLL.DSC_ITEM_STRUCT();
         // When the server returns no description, a default structure is kept with only ID filled
         // in, so Name and ParentID keep their default values.
         if (ptrItemDesc.ToPointer() != null)
            itemdesc = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(ptrItemDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));
         else
            itemdesc.ID = id;
         DirSrvCDLL.DS_FreeMemory(ptrItemDesc.ToPointer());

         // kinds is replaced before fetching so a second Load does not pile up duplicates.
         // hashKindValues is left as it is, so pages set through SetPages still take precedence
         // after a reload.
         kinds = new ArrayList();
         if (!_bDontGetKinds)
         {
            // The native kind list is used only when the runtime type is exactly VxSQLServer and
            // the client has no SQL connection string; every other case goes through the client's
            // GetItemPageKindList.
            if ( (this.GetType() == typeof(VxSQLServer)) && (string.IsNullOrEmpty(dirsrvclient.SqlConnectionString)) )
            {
               uint _kindsnum = 0;
               IntPtr _kindslist = DirSrvCDLL.DS_GetItemPageKindList(id, ref _kindsnum, _dirsrvclient.SessionHandle);
               IntPtr _kindslistTemp = _kindslist;
               try
               {
                  for (int i = 0; i < (int)_kindsnum; i++)
                  {
                     // Reads a 32-bit kind number, then advances the pointer by the size of an
                     // IntPtr.
                     this.AddKind((uint)Marshal.ReadInt32(_kindslist));
                     int iptr = _kindslist.ToInt32();
                     iptr += Marshal.SizeOf(_kindslist);
                     _kindslist = new IntPtr(iptr);
                  }
               }
               finally
               {
                  // The start of the list is kept in _kindslistTemp because _kindslist has been
                  // moved past the entries; the start is what is handed back to DS_FreeMemory.
                  if (_kindslistTemp.ToInt32() != 0)
                     DirSrvCDLL.DS_FreeMemory(_kindslistTemp.ToPointer());
               }
            }
            else
            {
               int[] ikinds = dirsrvclient.GetItemPageKindList(id);
               foreach (int kind in ikinds)
                  this.AddKind(Convert.ToUInt32(kind));
            }
         }
      }

      public uint GetPageType(uint _kind)
      {
         // In local mode the type comes from the "Vxd_PageType" value: "2" gives 2, while a
         // missing kind, a missing value or a non-numeric value such as "x" all give
         // uint.MaxValue.
         if (this.hashKindValues != null)
         {
            uint iType = uint.MaxValue;
            if (this.hashKindValues.ContainsKey(_kind))
            {
               NameValueCollection temp = (NameValueCollection)this.hashKindValues[_kind];
               if (temp != null)
               {
                  string type = temp.Get("Vxd_PageType");
                  if ((type == null) || (!uint.TryParse(type, out iType)))
                     iType = uint.MaxValue;
               }
            }
            return iType;
         }
         else
                return dirsrvclient.GetItemPageType(itemdesc.ID,_kind);
      }

      public uint GetKind(int index)
      {
         // Returns 0 when there is no kind list or the index is past its end, so 0 doubles as "no
         // kind".
         if (kinds == null || index >= kinds.Count)
            return 0;
         return (uint)kinds[index];
      }

      public uint[] GetKindList()
      {
         // Returns null, not an empty array, when there are no kinds.
         if (kinds == null || kinds.Count == 0)
            return null;
         return (uint[])kinds.ToArray(typeof(uint));
      }

      public bool HasKind(uint kind)
      {
         // Linear scan of the kind numbers in the order they were added.
         if (kinds != null)
         {
            foreach (uint k in kinds)
            {
               if (k == kind)
                  return true;
            }
         }
         return false;
      }

      public bool Save() 
      {
         // The base item persists nothing and always reports success.
         return true;
      }

      /// <summary>
      /// Kind numbers in the order received from the server or first seen in SetPages; rebuilt from
      /// scratch by both.
      /// </summary>
      protected ArrayList kinds;
      private void ClearKinds()
      {
         this.kinds.Clear();
      }

      private void AddKind(uint kind)
      {
         kinds.Add(kind);
      }

      public DirectoryServerClient GetDirectoryServerClient()
      {
         return this.dirsrvclient;
      }

      /// <summary>
      /// Null for items built without a client; every read that falls through to the server path
      /// dereferences it.
      /// </summary>
      protected DirectoryServerClient dirsrvclient;
      protected DirectoryServerClient.ObjectStatus status;

      public DirSrvCDLL.DSC_ITEM_STRUCT ItemDescription
      {
         get { return itemdesc; }
      }

      /// <summary>
      /// Replaces the description without contacting the server; kinds and pages are left
      /// untouched.
      /// </summary>
      public void SetItemDesc(DirSrvCDLL.DSC_ITEM_STRUCT _itemDesc)
      {
         this.itemdesc = _itemDesc;
      }

      /// <summary>
      /// Maps a kind number to a NameValueCollection of field names and static values. Its being
      /// non-null is what switches the page readers to local mode.
      /// </summary>
      protected Hashtable hashKindValues;

      /// <summary>
      /// Resets both the page map and the kind list, then rebuilds them from the rows of the table.
      /// After this call no page read in this class except GetPageState goes to the server for this
      /// item.
      /// </summary>
      public void SetPages(DataTable _dtPages)
      {
         try
         {
            this.hashKindValues = new Hashtable();
            kinds = new ArrayList();
            // All four columns are required. If any is missing or the table is empty, the map and
            // kind list stay empty, and page reads return empty results or defaults.
            if ((_dtPages != null) && (_dtPages.Rows.Count > 0)
                && (_dtPages.Columns["Kind"] != null)
                && (_dtPages.Columns["Type"] != null)
                && (_dtPages.Columns["Name"] != null)
                && (_dtPages.Columns["StaticValue"] != null))
            {
               foreach (DataRow drPage in _dtPages.Rows)
               {
                  // A DBNull in Kind or Type makes Convert.ToUInt32 throw; the catch below then
                  // leaves the rows already processed in place.
                  uint kind = Convert.ToUInt32(drPage["Kind"]);
                  uint iType = Convert.ToUInt32(drPage["Type"]);
                  string sName = (drPage["Name"] != DBNull.Value) ? drPage["Name"].ToString() : null;
                  if (!string.IsNullOrEmpty(sName))
                  {
                     string sStatic = (drPage["StaticValue"] != DBNull.Value) ? drPage["StaticValue"].ToString() : "";
                     // The first row of a new kind creates its collection and appends the kind, so
                     // rows with kinds 7, 3, 7 yield kinds in the order 7, 3.
                     if (!this.hashKindValues.ContainsKey(kind))
                     {
                        NameValueCollection nvc = new NameValueCollection();
                        this.hashKindValues.Add(kind, nvc);
                        AddKind(kind);
                     }

                     NameValueCollection ht = (NameValueCollection)this.hashKindValues[kind];
                     if (ht != null)
                     {
                        // Only the first value for a name is kept: rows (5, "A", "x") and (5, "A",
                        // "y") leave A = "x". A null StaticValue is stored as "".
                        if (ht[sName] == null)
                        {
                           ht.Add(sName, sStatic);
                        }
                     }
                  }
               }
            }
         }
         catch (Exception ex)
         {
            // Errors are only traced; the caller is not told that loading the pages stopped early.
            System.Diagnostics.Trace.WriteLine("DirectoryItem.SetPages exception: " + ex.ToString());
         }
      }

   }

	[Serializable]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class VxUser : DirectoryItem, IVxUser, IDirectoryItem
	{
      /// <summary>
      /// Passes a null client, so nothing is loaded and the user properties stay empty.
      /// </summary>
      public VxUser() : base(null, 0)
      {
      }

      const string PAGEFIELD_PREFEREDSUPPROJECTID = "PreferedSupervisorProjectId";
      const string PAGEFIELD_MOBILEEMAIL = "UserMobileEmail";

      /// <summary>
      /// Read from the PreferedSupervisorProjectId field of page kind 10020 in Load and the client
      /// constructor, and written back by Save.
      /// </summary>
      uint preferedsupervisorprojectid;

      // Flag to knwo weither an user is alias or not.
      bool isAlias;

      /// <summary>
      /// Id of the item that holds the user information. It equals the loaded id unless the item is
      /// an alias whose reference could be resolved.
      /// </summary>
      uint userDescriptionId;

      string mobileEmail;

      int maxAgendaAppointments = 0;
      string agendaNote;
      // Remote Agent
      string preferedMonitoringType;
      string remoteAgentPhoneNumber;
      uint linkedId;
      uint usmId;      

      /// <summary>
      /// Loads the base item, resolves an alias to its referenced user, loads the user information
      /// fields for that user, adds LoginName, then reads the extra settings from page kind 10020
      /// of the resolved user.
      /// </summary>
      public override unsafe void Load(DirectoryServerClient _dirsrvclient, uint id)
      {
         base.Load(_dirsrvclient, id);
         userDescriptionId = id;
         // Get the name from the real user. Cannot use by default the DirectoryItem.Name in the VxUser
         // since users have alias
         string sName = "";

         // Items of type 3 are treated as aliases; the name and the user data then come from the
         // referenced item.
         if (itemdesc.ItemType == 3)
         {
            isAlias = true;
            // Get the alias reference
            IntPtr ptrItemDesc = DirSrvCDLL.DS_GetAliasRefDescriptionEx(id, _dirsrvclient.SessionHandle);
            // If no reference comes back, userDescriptionId stays the alias id and the login name
            // stays "".
            if ((void*)ptrItemDesc != null)
            {
               // This local structure shadows the field, so the alias's own description is kept;
               // only the referenced ID is taken from it.
               DirSrvCDLL.DSC_ITEM_STRUCT itemdesc =
                  (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(ptrItemDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));
               userDescriptionId = itemdesc.ID;

               IntPtr namePointer = DirSrvCDLL.DS_GetItemName(userDescriptionId, _dirsrvclient.SessionHandle);
               sName = Marshal.PtrToStringAnsi(namePointer);

               DirSrvCDLL.DS_FreeMemory(ptrItemDesc.ToPointer());
            }
         }
         else
         {
            // For a non-alias the login name is the item's own Name.
            sName = this.Name;
         }
         // Must run after alias resolution, because it reads the fields of userDescriptionId.
         this.LoadUserInformation();

         // For backward compatibility purpose.
         userProperties.Add("LoginName", sName);

         // Page properties are read from the resolved user, not from the alias item.
         ISortedListEx values = _dirsrvclient.GetItemPageProperties(userDescriptionId, 10020);
         preferedsupervisorprojectid = (uint)values[PAGEFIELD_PREFEREDSUPPROJECTID, 0];
         mobileEmail = values[PAGEFIELD_MOBILEEMAIL, ""];
         // Agenda
         if (!int.TryParse(values["MaxAgendaAppointments", "0"], out this.maxAgendaAppointments)) 
            this.maxAgendaAppointments = 0;
         this.agendaNote = values["AgendaNote", ""];
         // Remote Agent
         this.preferedMonitoringType = values["PreferedMonitoringType", "screen"];
         this.remoteAgentPhoneNumber = values["RemoteAgentPhoneNumber", ""];
         // LinkedId and USMId fall back to 0 when absent or not numeric.
         if (!uint.TryParse(values["LinkedId", "0"], out this.linkedId))
            this.linkedId = 0;
         if (!uint.TryParse(values["USMId", "0"], out this.usmId))
            this.usmId = 0;
      }

      /// <summary>
      /// The native call returns an array of pointers to ANSI "key=value" strings plus their count;
      /// each pair is copied into userProperties, and the list is released with that count in the
      /// finally block.
      /// </summary>
      public void LoadUserInformation()
      {
         uint checksum_in = 0;
         uint uUserInformationFieldNum = 0;
         IntPtr fieldList = DirSrvCDLL.DS_GetUserInformationFieldList(this.userDescriptionId, ref uUserInformationFieldNum, ref checksum_in, this.dirsrvclient.SessionHandle);
         try
         {
            IntPtr stringArrayPtr;
            string[] keyValuePair;

            IntPtr operPtrTemp = fieldList;
            char[] delimiter = "=".ToCharArray();
            
            for (int i = 0; i < (int)uUserInformationFieldNum; i++)
            {
               // Reads the string pointer held at the current array slot.
               stringArrayPtr = (IntPtr)Marshal.PtrToStructure(operPtrTemp, typeof(IntPtr));
               // Splits only at the first '=', so "Context=a=b" gives key "Context" and value
               // "a=b".
               keyValuePair = Marshal.PtrToStringAnsi(stringArrayPtr).Split(delimiter, 2);
               if (keyValuePair.Length >= 2)
               {
                  this.userProperties.Add(keyValuePair[0], keyValuePair[1]);
                  // The pointer moves on to the next slot after a pair has been stored.
                  int iptr = operPtrTemp.ToInt32();
                  iptr += Marshal.SizeOf(operPtrTemp);
                  operPtrTemp = new IntPtr(iptr);
               }
            }
         }
         finally
         {
            DirSrvCDLL.DS_FreeItemPageFieldList(fieldList, uUserInformationFieldNum);
         }
      }

      /// <summary>
      /// Field initializers run before the base constructor, so this dictionary already exists when
      /// the base constructor calls the overridden Load.
      /// </summary>
      private Dictionary<string, string> userProperties = new Dictionary<string, string>();

      /// <summary>
      /// By the time this body runs, the base constructor has already executed VxUser.Load; the
      /// body then reads the supervisor project id and mobile email from page kind 10020 again.
      /// </summary>
      public VxUser(DirectoryServerClient _dirsrvclient, uint id) : base(_dirsrvclient, id)
      {
         ISortedListEx slValues = _dirsrvclient.GetItemPageProperties(userDescriptionId, 10020);
         this.preferedsupervisorprojectid = (uint)slValues[PAGEFIELD_PREFEREDSUPPROJECTID, 0];
         this.mobileEmail = slValues[PAGEFIELD_MOBILEEMAIL, ""];
      }

      /// <summary>
      /// Carries over only the supervisor project id, the monitoring type and a new dictionary
      /// holding the same user property entries. The parameterless base constructor runs, so the
      /// client, description and kinds stay at their defaults.
      /// </summary>
      public VxUser(VxUser src)
      {
         preferedsupervisorprojectid = src.preferedsupervisorprojectid;
         this.preferedMonitoringType = src.PreferedMonitoringType;
         // Copy dictionary by value.
         userProperties = new Dictionary<string, string>(src.userProperties);
      }

      /// <summary>
      /// Missing key gives 0; otherwise the stored string goes through Convert.ToInt32. The setter
      /// stores the number as text, e.g. -5 becomes "-5".
      /// </summary>
      public int TimeZone
      {
         get
         {
            int result = 0;
            string val = "0";
            if (userProperties.TryGetValue("TimeZone", out val)) result = Convert.ToInt32(val);
            return result;
         }
         set
         {
            if (userProperties.ContainsKey("TimeZone"))
            {
               userProperties["TimeZone"] = value.ToString();
            }
            else
            {
               userProperties.Add("TimeZone", value.ToString());
            }
         }
      }

      /// <summary>
      /// Any stored value other than exactly "0" reads as 1, so "2" or "true" both give 1. The
      /// setter stores the byte as text, e.g. 1 becomes "1".
      /// </summary>
      public byte MustChangePsw
      {
         get
         {
            byte result = 0;
            string val = "0";
            if (userProperties.TryGetValue("MustChangePsw", out val))
            {
               if (val.CompareTo("0") == 0)
               {
                  result = 0;
               }
               else
               {
                  result = 1;
               }
            }
            return result;
         }
         set
         {
            if (userProperties.ContainsKey("MustChangePsw"))
            {
               userProperties["MustChangePsw"] = value.ToString();
            }
            else
            {
               userProperties.Add("MustChangePsw", value.ToString());
            }
         }
      }

      /// <summary>
      /// Same 0/1 mapping as MustChangePsw, over the "CannotChangePsw" key.
      /// </summary>
      public byte CannotChangePsw
      {
         get
         {
            byte result = 0;
            string val = "0";
            if (userProperties.TryGetValue("CannotChangePsw", out val))
            {
               if (val.CompareTo("0") == 0)
               {
                  result = 0;
               }
               else
               {
                  result = 1;
               }
            }
            return result;
         }
         set
         {
            if (userProperties.ContainsKey("CannotChangePsw"))
            {
               userProperties["CannotChangePsw"] = value.ToString();
            }
            else
            {
               userProperties.Add("CannotChangePsw", value.ToString());
            }
         }
      }

      /// <summary>
      /// Backed by the "PswNeverExp" key, with the same 0/1 mapping.
      /// </summary>
      public byte NeverExpirePsw
      {
         get
         {
            byte result = 0;
            string val = "0";
            if (userProperties.TryGetValue("PswNeverExp", out val))
            {
               if (val.CompareTo("0") == 0)
               {
                  result = 0;
               }
               else
               {
                  result = 1;
               }
            }
            return result;
         }
         set
         {
            if (userProperties.ContainsKey("PswNeverExp"))
            {
               userProperties["PswNeverExp"] = value.ToString();
            }
            else
            {
               userProperties.Add("PswNeverExp", value.ToString());
            }
         }
      }

      /// <summary>
      /// Same 0/1 mapping over the "Trusted" key.
      /// </summary>
      public byte Trusted
      {
         get
         {
            byte result = 0;
            string val = "0";
            if (userProperties.TryGetValue("Trusted", out val))
            {
               if (val.CompareTo("0") == 0)
               {
                  result = 0;
               }
               else
               {
                  result = 1;
               }
            }
            return result;
         }
         set
         {
            if (userProperties.ContainsKey("Trusted"))
            {
               userProperties["Trusted"] = value.ToString();
            }
            else
            {
               userProperties.Add("Trusted", value.ToString());
            }
         }
      }

      /// <summary>
      /// Backed by the "LockAccount" key, with the same 0/1 mapping; Save uses it to choose between
      /// locking and resetting the lock fields.
      /// </summary>
      public byte AccountLock
      {
         get
         {
            byte result = 0;
            string val = "0";
            if (userProperties.TryGetValue("LockAccount", out val))
            {
               if (val.CompareTo("0") == 0)
               {
                  result = 0;
               }
               else
               {
                  result = 1;
               }
            }
            return result;
         }
         set
         {
            if (userProperties.ContainsKey("LockAccount"))
            {
               userProperties["LockAccount"] = value.ToString();
            }
            else
            {
               userProperties.Add("LockAccount", value.ToString());
            }
         }
      }

      /// <summary>
      /// Backed by the "Context" key. When the key is absent the result is null, because
      /// TryGetValue assigns default to its out argument.
      /// </summary>
      public string LogInDomain
      {
         get
         {
            string result = "";
            userProperties.TryGetValue("Context", out result); ;
            return result;
         }
         set
         {
            if (userProperties.ContainsKey("Context"))
            {
               userProperties["Context"] = value;
            }
            else
            {
               userProperties.Add("Context", value);
            }
         }
      }

      /// <summary>
      /// Backed by the "Domain" key; absent gives null, as for LogInDomain.
      /// </summary>
      public string LDAPdomain
      {
         get
         {
            string result = "";
            userProperties.TryGetValue("Domain", out result); ;
            return result;
         }
         set
         {
            if (userProperties.ContainsKey("Domain"))
            {
               userProperties["Domain"] = value;
            }
            else
            {
               userProperties.Add("Domain", value);
            }
         }
      }

      public string UserName
      {
         // Returns the "LoginName" entry that Load adds: the alias target's name for aliases,
         // otherwise the item's own name.
         get
         {
            string result = "";
            userProperties.TryGetValue("LoginName", out result);
            return result;
         }
         set { string t = value; }
      }

      /// <summary>
      /// Text properties from here to EmailAddress use the same pattern: read the key, giving null
      /// when absent, and add or replace it on set.
      /// </summary>
      public string FirstName
      {
         get
         {
            string result = "";
            userProperties.TryGetValue("FirstName", out result);
            return result;
         }
         set
         {
            if (userProperties.ContainsKey("FirstName"))
            {
               userProperties["FirstName"] = value;
            }
            else
            {
               userProperties.Add("FirstName", value);
            }
         }
      }

      public string Password
      {
         get
         {
            string result = "";
            userProperties.TryGetValue("Password", out result);
            return result;
         }
         set
         {
            if (userProperties.ContainsKey("Password"))
            {
               userProperties["Password"] = value;
            }
            else
            {
               userProperties.Add("Password", value);
            }
         }
      }

      public string LastName
      {
         get
         {
            string result = "";
            userProperties.TryGetValue("LastName", out result); ;
            return result;
         }
         set
         {
            if (userProperties.ContainsKey("LastName"))
            {
               userProperties["LastName"] = value;
            }
            else
            {
               userProperties.Add("LastName", value);
            }
         }
      }

      public string FullName
      {
         get
         {
            // Missing parts become empty strings in the concatenation, so only a last name "Smith"
            // yields " Smith".
            return this.FirstName + " " + this.LastName;
         }
      }

      public string Title
      {
         get
         {
            string result = "";
            userProperties.TryGetValue("Title", out result); ;
            return result;
         }
         set
         {
            if (userProperties.ContainsKey("Title"))
            {
               userProperties["Title"] = value;
            }
            else
            {
               userProperties.Add("Title", value);
            }
         }
      }

      public string Description
      {
         get
         {
            string result = "";
            userProperties.TryGetValue("Description", out result); ;
            return result;
         }
         set
         {
            if (userProperties.ContainsKey("Description"))
            {
               userProperties["Description"] = value;
            }
            else
            {
               userProperties.Add("Description", value);
            }
         }
      }

      /// <summary>
      /// Note the key is spelled "EMailAddress", matching the field name written in Save.
      /// </summary>
      public string EmailAddress
      {
         get
         {
            string result = "";
            userProperties.TryGetValue("EMailAddress", out result); ;
            return result;
         }
         set
         {
            if (userProperties.ContainsKey("EMailAddress"))
            {
               userProperties["EMailAddress"] = value;
            }
            else
            {
               userProperties.Add("EMailAddress", value);
            }
         }
      }

      public string Language
      {
         get
         {
            string result;
            // "en" is returned when no language is stored; the setter adds or replaces the key.
            if (!userProperties.TryGetValue("Language", out result))
            {
               result = "en";
            }
            return result;
         }
         set
         {
            if (userProperties.ContainsKey("Language"))
            {
               userProperties["Language"] = value;
            }
            else
            {
               userProperties.Add("Language", value);
            }
         }
      }

      /// <summary>
      /// Set only by Load from page kind 10020; there is no setter.
      /// </summary>
      public uint LinkedId
      {
         get { return linkedId; }
      }

      public uint USMId
      {
         get { return usmId; }
      }

      public uint PreferedSupervisorProjectId
      {
         get { return preferedsupervisorprojectid; }
         set { preferedsupervisorprojectid = value; }
      }

      public string MobileEmail
      {
         get { return this.mobileEmail; }
         set { this.mobileEmail = value; }
      }

      /// <summary>
      /// Writes to the resolved user description inside a modification bracket. Page kind 10020 is
      /// created first, then page fields and user information fields are written, then the lock
      /// state is applied. The field writes' results are not checked; only a refused start or an
      /// exception makes the result false.
      /// </summary>
      public bool Save()
      {

         try
         {
            uint userDescriptionID = this.ID; 
            
            // A StartModification result of 0 is what lets the writes go ahead; any other value
            // returns false without writing.
            uint start = dirsrvclient.StartModification(userDescriptionId);
            if (start == 0)
            {
               try
               {
                  // Creates page kind 10020 for the user before its fields are set.
                  DirSrvCDLL.DS_CreateItemPage(this.userDescriptionId, 10020, 1, dirsrvclient.SessionHandle);

                  start = dirsrvclient.SetStringItemPageField(userDescriptionId, 10020, DirectoryServer.VxUser.PAGEFIELD_PREFEREDSUPPROJECTID, preferedsupervisorprojectid.ToString());
                  dirsrvclient.SetStringItemPageField(userDescriptionId, 10020, "MaxAgendaAppointments", maxAgendaAppointments.ToString());
                  dirsrvclient.SetStringItemPageField(userDescriptionId, 10020, "AgendaNote", agendaNote);
                  dirsrvclient.SetStringItemPageField(userDescriptionId, 10020, "PreferedMonitoringType", preferedMonitoringType);
                  dirsrvclient.SetStringItemPageField(userDescriptionId, 10020, "RemoteAgentPhoneNumber", remoteAgentPhoneNumber);

                  DirSrvCDLL.DS_SetUserInformationFieldString(userDescriptionId, "Context", LogInDomain, dirsrvclient.SessionHandle);
                  DirSrvCDLL.DS_SetUserInformationFieldString(userDescriptionId, "Password", Password, dirsrvclient.SessionHandle);
                  DirSrvCDLL.DS_SetUserInformationFieldString(userDescriptionId, "FirstName", FirstName, dirsrvclient.SessionHandle);
                  DirSrvCDLL.DS_SetUserInformationFieldString(userDescriptionId, "LastName", LastName, dirsrvclient.SessionHandle);
                  DirSrvCDLL.DS_SetUserInformationFieldString(userDescriptionId, "Title", Title, dirsrvclient.SessionHandle);
                  DirSrvCDLL.DS_SetUserInformationFieldString(userDescriptionId, "Description", Description, dirsrvclient.SessionHandle);
                  DirSrvCDLL.DS_SetUserInformationFieldString(userDescriptionId, "EMailAddress", EmailAddress, dirsrvclient.SessionHandle);
                  DirSrvCDLL.DS_SetUserInformationFieldString(userDescriptionId, "Language", Language, dirsrvclient.SessionHandle);
                  DirSrvCDLL.DS_SetUserInformationFieldString(userDescriptionId, "Domain", LDAPdomain, dirsrvclient.SessionHandle);
                  // Flags go out as the normalized 0/1 values from the properties.
                  DirSrvCDLL.DS_SetUserInformationFieldBool(userDescriptionId, "MustChangePsw", MustChangePsw, dirsrvclient.SessionHandle);
                  DirSrvCDLL.DS_SetUserInformationFieldBool(userDescriptionId, "CannotChangePsw", CannotChangePsw, dirsrvclient.SessionHandle);
                  DirSrvCDLL.DS_SetUserInformationFieldBool(userDescriptionId, "PswNeverExp", NeverExpirePsw, dirsrvclient.SessionHandle);
                  DirSrvCDLL.DS_SetUserInformationFieldBool(userDescriptionId, "Trusted", Trusted, dirsrvclient.SessionHandle);
                  // The cast does not check its range, so TimeZone -5 is sent as 4294967291.
                  DirSrvCDLL.DS_SetUserInformationFieldULong(userDescriptionId, "TimeZone", (uint) TimeZone, dirsrvclient.SessionHandle);
                  // Unlocking also blanks ClearageDateTime and resets
                  // FailedConsecutiveLoginAttempts to "0"; locking writes only LockAccount.
                  if (AccountLock == (byte)0)
                  {
                     dirsrvclient.SetStringItemPageField(userDescriptionId, 10020, "LockAccount", "0");
                     dirsrvclient.SetStringItemPageField(userDescriptionId, 10020, "ClearageDateTime", string.Empty);
                     dirsrvclient.SetStringItemPageField(userDescriptionId, 10020, "FailedConsecutiveLoginAttempts", "0");
                  }
                  else
                     dirsrvclient.SetStringItemPageField(userDescriptionId, 10020, "LockAccount", "1");
               }
               finally
               {
                  // Runs whenever StartModification returned 0, even if a write throws.
                  dirsrvclient.StopModification(userDescriptionId);
               }
               return true;
            }
            else
               return false;
         }
         catch (Exception)
         {
            // The exception is swallowed; if it came from inside the bracket, StopModification has
            // already run.
            return false;
         }
      }

      public bool IsAlias
      {
         // Set by Load when the item's type is 3.
         get { return this.isAlias; }
      }

      public uint UserDescriptionId
      {
         // Id that Save, UnlockUser and the page reads target; differs from ID for a resolved
         // alias.
         get { return this.userDescriptionId; }
      }

      // Agenda
      public int MaxAgendaAppointments
      {
         // Loaded from MaxAgendaAppointments on page kind 10020 and written back by Save.
         get { return this.maxAgendaAppointments; }
         set { this.maxAgendaAppointments = value; }
      }

      public string AgendaNote
      {
         get { return this.agendaNote; }
         set { this.agendaNote = value; }
      }

      // Remote Agent
      public string PreferedMonitoringType
      {
         get { return this.preferedMonitoringType; }
         set { this.preferedMonitoringType = value; }
      }

      public string RemoteAgentPhoneNumber
      {
         get { return this.remoteAgentPhoneNumber; }
         set { this.remoteAgentPhoneNumber = value; }
      }

      /// <summary>
      /// Inside a modification bracket it only creates page kind 10020 for the user description; it
      /// writes no lock fields and returns nothing about success.
      /// </summary>
      public void UnlockUser()
      {
         uint userDescriptionID = this.ID;

         uint start = dirsrvclient.StartModification(userDescriptionId);
         if (start == 0)
         {
            try
            {
               DirSrvCDLL.DS_CreateItemPage(this.userDescriptionId, 10020, 1, dirsrvclient.SessionHandle);
            }
            finally
            {
               dirsrvclient.StopModification(userDescriptionId);
            }
         }
      }
	}

   [Serializable]
   [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
   public class VxCategory : DirectoryItem, IVxCategory, IDirectoryItem
   {
      /// <summary>
      /// Chains to the client constructor with a null client, so nothing is loaded.
      /// </summary>
      public VxCategory() : this(null, 0)
      {
      }

      public VxCategory(DirectoryServerClient _dirsrvclient, uint id) : base(_dirsrvclient, id)
      {
      }

      public override void Load(DirectoryServerClient _dirsrvclient, uint id)
      {
         base.Load(_dirsrvclient, id);
      }

      /// <summary>
      /// True when page kind 10017 has page type 1. In local mode a missing kind gives
      /// uint.MaxValue, so the result is false.
      /// </summary>
      public bool IsAll
      {
         get { return this.GetPageType(10017) == 1; }
      }
   }

   [Serializable]
   [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
   public class VxGroup : DirectoryItem, IVxGroup, IDirectoryItem
   {
      /// <summary>
      /// With a null client nothing is loaded.
      /// </summary>
      public VxGroup() : this(null, 0)
      {
      }

      public VxGroup(DirectoryServerClient _dirsrvclient, uint id) : base(_dirsrvclient,id)
      {
      }
   }

   [Serializable]
   [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
   public class VxProject : DirectoryItem, IVxProject, IDirectoryItem
	{
      // MEMBERS UPDATED ON OBJECT LOAD
      VxQuestionnaire questionnaire;

      /// <summary>
      /// Reads QuestionnaireId from the given kind's page. If it is 0 and the kind is not 10008, it
      /// follows InterviewerProjectId to another item and takes that item's questionnaire id; 0
      /// means none was found.
      /// </summary>
      uint GetQuestionnaireId(DirectoryServerClient _dirsrvclient, uint kind)
      {
         ISortedListEx kindvalue = GetPageProperties(kind);
         uint qid = (uint)kindvalue["QuestionnaireId", 0];
         if ((qid == 0 && kind != 10008))
         {
            // In case of interviewer project, the questionnaire id is stored in another project.
            uint ipid = (uint)kindvalue["InterviewerProjectId", 0];
            // A reference back to this same item is not followed.
            if (ipid > 0 && ipid != this.ID)
            {
               VxInterviewerField temp = new VxInterviewerField(_dirsrvclient, ipid);
               if (temp.Questionnaire() != null)
                  qid = temp.Questionnaire().ID;
            }
         }
         return qid;
      }
      /// <summary>
      /// After the base load, a project with page kind 12000 that points to another interviewer
      /// project is reloaded as that project. A questionnaire id is then resolved from the first
      /// kind present among 10008, 1002, 1005 and 1006.
      /// </summary>
      public override void Load(DirectoryServerClient _dirsrvclient, uint id)
      {
         base.Load(_dirsrvclient, id);

         if (this.HasKind(12000))
         {
            ISortedListEx slValues = this.GetPageProperties(12000);
            uint ipid = (uint)slValues["InterviewerProjectId", 0];
            // The reload replaces the description and kinds, so ID and Name afterwards belong to
            // the referenced project. base.Load does not re-enter this override, so only one hop
            // is taken.
            if (ipid > 0 && ipid != this.ID)
            {
               // just to avoid infinite loop.
               base.Load(_dirsrvclient, ipid);
            }

         }

         uint qid = 0;
         if (this.HasKind(10008)) // Field
            qid = GetQuestionnaireId(_dirsrvclient, 10008);
         else if (this.HasKind(1002)) // CATI
            qid = GetQuestionnaireId(_dirsrvclient, 1002);
         else if (this.HasKind(1005)) // CAPI
            qid = GetQuestionnaireId(_dirsrvclient, 1005);
         else if (this.HasKind(1006)) // CASI
            qid = GetQuestionnaireId(_dirsrvclient, 1006);

         // The questionnaire stays null when no kind produced an id.
         if (qid > 0)
            questionnaire = new VxQuestionnaire(_dirsrvclient, qid);
      }

      public VxProject() : this(null, 0)
      {
      }

      public VxProject(DirectoryServerClient _dirsrvclient, uint id)	: base(_dirsrvclient, id)
      {
      }

      public IVxQuestionnaire Questionnaire()   
      {
         return questionnaire;
      }
      public IVoxDataList GetAgents()
      {
         return dirsrvclient.GetAgents(ID);
      }

      public bool IsValid 
      {
         get
         {
            // Load falls back to a default structure with only ID set when the server returns no
            // description; this tells such items apart by a null Name.
            return itemdesc.Name != null;
         }
      }

      public IVoxDataList GetUserList()
      {
         return dirsrvclient.GetUserLists(ID);
      }

      public bool IsCATI
      {
         // Both IsCATI and IsCAWI need kind 1002 and differ only in its page type: 2 for IsCATI, 1
         // for IsCAWI.
         get { return HasKind(1002) && GetPageType(1002) == 2; }
      }

      public bool IsCAWI
      {
         get { return HasKind(1002) && GetPageType(1002) == 1; }
      }

      public bool IsCAPI
      {
         get { return HasKind(1005); }
      }

      public bool IsField
      {
         get { return HasKind(10008); }
      }

	}
}
