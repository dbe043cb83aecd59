/*
 * Turns native directory-server event callbacks into managed Event objects and forwards them to
 * the owning DirectoryServerClient. DirectoryServerEvents registers a filter with the native
 * library using the modification format. The native side then calls ManageEvent with a pointer to
 * a callback structure. ManageEvent marshals it into an Event with its Modification list and
 * dispatches on the event type to the client's Do* methods, usually a plain one followed by an Adv
 * variant that takes the whole Event. Separate native callbacks report server loss and recovery,
 * and the finalizer releases the registration through UnRegister.
 */
using System;
using System.Collections;
using DirectoryServer;
using Torrira.Common;
using Logging = Torrira.Common.Logging;
using System.Runtime.InteropServices;

namespace DirectoryServer
{
    /// <summary>
    /// Summary description for Event.
    /// </summary>
    public class Event
    {
        private DateTime eventDateTime = DateTime.MinValue;
        private string userName;
        private string userContext;
        private uint objectId;
        private uint parentId;
        private uint kind;
        private string description;
        private uint eventType;
        private ArrayList modificationList = new ArrayList();
        private uint userId;
        /// <summary>
        /// Built by ManageEvent from the marshalled native event and its modification array.
        /// </summary>
        internal Event(DirSrvCDLL.DSC_EVENT _basicEvent, DirSrvCDLL.DSC_FIELD[] _modifications)
        {
            // The DateTime constructor throws ArgumentOutOfRangeException if a native date or time
            // part is out of range, for example month 0.
            eventDateTime = new DateTime((int)_basicEvent.Date.Year, (int)_basicEvent.Date.Month, (int)_basicEvent.Date.Day, (int)_basicEvent.Time.Hour, (int)_basicEvent.Time.Minute, (int)_basicEvent.Time.Second, (int)_basicEvent.Time.Milliseconds);
            userName = _basicEvent.User.Name;
            userContext = _basicEvent.User.Context;
            objectId = _basicEvent.Id;
            parentId = _basicEvent.PId;
            kind = _basicEvent.Kind;
            description = _basicEvent.Description;
            eventType = _basicEvent.Type;
            userId = _basicEvent.User.UserId;
            // A null array, which GetModificationField returns when the count is 0 or less, leaves
            // the list empty.
            if (_modifications != null)
                foreach (DirSrvCDLL.DSC_FIELD _modification in _modifications) { modificationList.Add(new Modification(_modification)); }
        }

        public DateTime EventDateTime
        {
            get { return eventDateTime; }
        }

        public string UserName
        {
            get { return userName; }
        }
        public string UserContext
        {
            get { return userContext; }
        }
        public uint ObjectId
        {
            get { return objectId; }
        }
        public uint ParentId
        {
            get { return parentId; }
        }
        public uint Kind
        {
            get { return kind; }
        }
        public string Description
        {
            get { return description; }
        }
        public uint EventType
        {
            get { return eventType; }
        }
        /// <summary>
        /// Builds a new typed array on each call, so callers cannot change the internal list
        /// through it; the throwaway Modification only supplies the element type.
        /// </summary>
        public Modification[] ModificationList
        {
            get { return (Modification[])(modificationList.ToArray(new Modification().GetType())); }
        }
        public uint UserId
        {
            get { return userId; }
        }

        /// <summary>
        /// Returns the first modification whose name equals the argument exactly, case-sensitive,
        /// or null when none matches.
        /// </summary>
        public Modification GetModification(string _index)
        {
            foreach (Modification _mod in modificationList)
                if (_mod.Name == _index)
                    return _mod;
            return null;
        }
    }

    /// <summary>
    /// One changed field of an event: its name, its new value and the modification type delivered
    /// by the native library.
    /// </summary>
    public class Modification
    {
        private string name;
        private string value;
        private uint modifType;
        internal Modification(DirSrvCDLL.DSC_FIELD _dsc_field)
        {
            name = _dsc_field.Name;
            value = _dsc_field.NewValue;
            modifType = _dsc_field.ModifType;
        }
        /// <summary>
        /// Used by ModificationList only to obtain the element type; it leaves all fields null or
        /// 0.
        /// </summary>
        internal Modification() { }

        public string Name
        {
            get { return name; }
        }

        public string Value
        {
            get { return value; }
        }

        public uint ModifType
        {
            get { return modifType; }
        }
    }

    [Serializable]
    public class DirectoryServerEvents
    {
        /// <summary>
        /// Event type codes are a category base plus a small offset; for example
        /// VXD_EVENT_ITEM_PAUSE is 0x00020000 + 2 = 0x00020002. ManageEvent switches on these full
        /// values.
        /// </summary>
        public const uint VXD_ERROR_EVENT = 0x00000000;
        public const uint VXD_SERVER_EVENT = 0x00001000;
        public const uint VXD_EXECUTER_EVENT = 0x00004000;
        public const uint VXD_CLIENT_EVENT = 0x00008000;
        public const uint VXD_ITEM_EVENT = 0x00010000;
        public const uint VXD_STATE_EVENT = 0x00020000;
        public const uint VXD_ITEM_PROPERTY_EVENT = 0x00040000;
        public const uint VXD_ITEM_SERVICE_EVENT = 0x00080000;

        /* Sub events identifier */
        public const uint VXD_EVENT_SERVER_SHUTDOWN = VXD_SERVER_EVENT + 0x000;
        public const uint VXD_EVENT_SERVER_STOP = VXD_SERVER_EVENT + 0x001;
        public const uint VXD_EVENT_SERVER = VXD_SERVER_EVENT + 0x002;

        public const uint VXD_CLOSE_EVENT_SESSION = VXD_CLIENT_EVENT + 0x000;	/* Automatic */
        public const uint VXD_EVENT_LOG_IN = VXD_CLIENT_EVENT + 0x001;
        public const uint VXD_EVENT_LOG_OUT = VXD_CLIENT_EVENT + 0x002;
        public const uint VXD_EVENT_REGISTER = VXD_CLIENT_EVENT + 0x003;
        public const uint VXD_EVENT_UNREGISTER = VXD_CLIENT_EVENT + 0x004;

        public const uint VXD_EVENT_EXEC_MSG = VXD_EXECUTER_EVENT + 0x000;
        public const uint VXD_EVENT_EXEC_ERROR = VXD_EXECUTER_EVENT + 0x001;
        public const uint VXD_EVENT_EXEC_CRITICAL_ERROR = VXD_EXECUTER_EVENT + 0x002;

        public const uint VXD_EVENT_ITEM_LOCK = VXD_ITEM_EVENT + 0x000;
        public const uint VXD_EVENT_ITEM_UNLOCK = VXD_ITEM_EVENT + 0x001;
        public const uint VXD_EVENT_ITEM_MODIFY = VXD_ITEM_EVENT + 0x002;
        public const uint VXD_EVENT_GROUP_ADD_ITEM = VXD_ITEM_EVENT + 0x003;
        public const uint VXD_EVENT_GROUP_DELETE_ITEM = VXD_ITEM_EVENT + 0x004;
        public const uint VXD_EVENT_MOVE_ITEM = VXD_ITEM_EVENT + 0x005;
        public const uint VXD_EVENT_COPY_ITEM = VXD_ITEM_EVENT + 0x006;

        public const uint VXD_EVENT_ITEM_STOP = VXD_STATE_EVENT + 0x001;
        public const uint VXD_EVENT_ITEM_PAUSE = VXD_STATE_EVENT + 0x002;
        public const uint VXD_EVENT_ITEM_ACTIVE = VXD_STATE_EVENT + 0x003;

        public const uint VXD_EVENT_NAME_MODIFIED = VXD_ITEM_PROPERTY_EVENT + 0x000;
        public const uint VXD_EVENT_PAGE_MODIFIED = VXD_ITEM_PROPERTY_EVENT + 0x001;
        public const uint VXD_EVENT_PAGE_CREATE = VXD_ITEM_PROPERTY_EVENT + 0x002;
        public const uint VXD_EVENT_PAGE_DELETE = VXD_ITEM_PROPERTY_EVENT + 0x003;
        public const uint VXD_EVENT_SCHEDULEID_MODIFIED = VXD_ITEM_PROPERTY_EVENT + 0x004;
        public const uint VXD_EVENT_USER_PROFILE_MODIFIED = VXD_ITEM_PROPERTY_EVENT + 0x005;
        public const uint VXD_EVENT_PROPERTY_MODIFIED = VXD_ITEM_PROPERTY_EVENT + 0x006;

        public const uint VXD_EVENT_WORKFLOW_MODIFIED = VXD_ITEM_SERVICE_EVENT + 0x001;
        public const uint VXD_EVENT_WORKFLOW_ASSIGN = VXD_ITEM_SERVICE_EVENT + 0x002;

        /* Event mask */
        public const uint VXD_EVENT_MASK_ALL = (0xFFFFFFFF);
        /// <summary>
        /// Mask values are bit flags combined with OR in the registration filter.
        /// VXD_EVENT_MASK_ITEM_MODIFICATION is 1 | 2 | 4 = 7, and VXD_EVENT_MASK_ITEM_MANIPULATION
        /// is 0x40 | 0x80 = 0xC0.
        /// </summary>
        public const uint VXD_EVENT_MASK_PAGE_MODIFICATION = 0x00000001;
        public const uint VXD_EVENT_MASK_NAME_MODIFICATION = 0x00000002;
        public const uint VXD_EVENT_MASK_STATE_MODIFICATION = 0x00000004;
        public const uint VXD_EVENT_MASK_ITEM_MODIFICATION = (VXD_EVENT_MASK_PAGE_MODIFICATION | VXD_EVENT_MASK_NAME_MODIFICATION | VXD_EVENT_MASK_STATE_MODIFICATION);
        public const uint VXD_EVENT_MASK_SERVER_EVENT = 0x00000010;
        public const uint VXD_EVENT_MASK_CLIENT_EVENT = 0x00000020;
        public const uint VXD_EVENT_MASK_ITEM_C_D_M = 0x00000040;
        public const uint VXD_EVENT_MASK_ITEM_LOCK = 0x00000080;
        public const uint VXD_EVENT_MASK_ITEM_MANIPULATION = (VXD_EVENT_MASK_ITEM_C_D_M | VXD_EVENT_MASK_ITEM_LOCK);
        public const uint VXD_EVENT_MASK_EXECUTER_EVENT = 0x00000100;
        public const uint VXD_EVENT_MASK_SERVICE_EVENT = 0x00000200;

        /// <summary>
        /// The format selects how much data the native side attaches. Register always asks for
        /// VXD_EVENT_FORMAT_MODIFICATION, the only format ManageEvent decodes.
        /// </summary>
        public const uint VXD_EVENT_FORMAT_NONE = 0x00000000;
        public const uint VXD_EVENT_FORMAT_BASIC = 0x00000001;
        public const uint VXD_EVENT_FORMAT_MODIFICATION = 0x00000002;
        public const uint VXD_EVENT_FORMAT_OLD_VALUE = 0x00000003;

        /// <summary>
        /// Kind 0 in a filter means no kind filtering; ManageEvent also requires kind 0 before
        /// raising item state changes.
        /// </summary>
        public const uint VXD_EVENT_FILTER_ALL_KIND = 0x00000000;

        /// <summary>
        /// Used only to log the calling thread's ID after registration.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern int GetCurrentThreadId();

        /// <summary>
        /// The session handle used for registering and unregistering; registerhandle stays 0 while
        /// no registration is active.
        /// </summary>
        private uint sessionhandle;
        private uint registerhandle;
        /// <summary>
        /// The delegates passed to native code are held in fields so they stay reachable and are
        /// not collected while the native library can still call them.
        /// </summary>
        private StdEventCallBackFunc callBackFunc;
        private DirectoryServerClient parent;
        private StdFindAndLostServerFct serverLostFnc;
        private StdFindAndLostServerFct serverFoundFnc;

        /// <summary>
        /// Native callback for server loss; it reports false to the client and returns 0, while
        /// DirectoryServerFound reports true.
        /// </summary>
        private Int32 DirectoryServerLost()
        {
            parent.DoServerStateChanged(false);
            return 0;
        }
        private Int32 DirectoryServerFound()
        {
            parent.DoServerStateChanged(true);
            return 0;
        }
        /// <summary>
        /// ModificationList points to an array of pointers, each addressing one DSC_FIELD. The loop
        /// reads a pointer, dereferences it and steps 4 bytes to the next slot; with ArrayCount 2
        /// it reads the slots at offsets 0 and 4. Returns null, not an empty array, when the count
        /// is 0 or negative.
        /// </summary>
        private DirSrvCDLL.DSC_FIELD[] GetModificationField(DirSrvCDLL.DSC_EVENT_FIELD eventfield)
        {
            if (eventfield.ArrayCount <= 0) return null;
            DirSrvCDLL.DSC_FIELD[] _modifs = new DirSrvCDLL.DSC_FIELD[eventfield.ArrayCount];
            IntPtr _ptrModif1 = eventfield.ModificationList;
            for (int i = 0; i < eventfield.ArrayCount; i++)
            {
                IntPtr _ptrModifx = (IntPtr)Marshal.PtrToStructure(_ptrModif1, typeof(IntPtr));
                _modifs[i] = (DirSrvCDLL.DSC_FIELD)Marshal.PtrToStructure(_ptrModifx, typeof(DirSrvCDLL.DSC_FIELD));
                _ptrModif1 = _ptrModif1 + 4; //int 32
            }
            return _modifs;
        }

        /// <summary>
        /// Entry point the native code calls for each registered event; it always returns 0.
        /// Callbacks in any format other than the modification format are ignored.
        /// </summary>
        private int ManageEvent(IntPtr callBackEvent)
        {
            Logging.VxLogger.Instance.LogDirSrvClientDebug($"DirectoryServerEvents.ManageEvent: Callback entry point");

            DirSrvCDLL.DSC_CALL_BACK_EVENT callback;
            callback = new DirSrvCDLL.DSC_CALL_BACK_EVENT();
            callback = (DirSrvCDLL.DSC_CALL_BACK_EVENT)Marshal.PtrToStructure(callBackEvent, typeof(DirSrvCDLL.DSC_CALL_BACK_EVENT));
            if (callback.EventFormat == VXD_EVENT_FORMAT_MODIFICATION)
            {
                DirSrvCDLL.DSC_EVENT_FIELD eventField;
                eventField = new DirSrvCDLL.DSC_EVENT_FIELD();
                eventField = (DirSrvCDLL.DSC_EVENT_FIELD)Marshal.PtrToStructure(callback.Data, typeof(DirSrvCDLL.DSC_EVENT_FIELD));
                DirSrvCDLL.DSC_FIELD[] modifications = GetModificationField(eventField);
                Event evt = new Event(eventField.BasicEvent, modifications);

                Logging.VxLogger.Instance.LogDirSrvClientDebug($"DirectoryServerEvents.ManageEvent: Event for item id: {evt.ObjectId}, event type {evt.EventType}");

                // Event types with no case here, such as lock, unlock, item modify and the other
                // property-modified codes, are logged above and otherwise dropped.
                switch (evt.EventType)
                {
                    case VXD_EVENT_ITEM_STOP:
                        // A state change is raised only when the event's kind is 0; an event for a
                        // specific kind produces no notification.
                        if (evt.Kind == VXD_EVENT_FILTER_ALL_KIND)
                        {
                            parent.DoItemStateChanged(parent, evt.ObjectId, DirSrvCDLL.ItemState.VXD_ITEM_STOP);
                            parent.DoItemStateChangedAdv(parent, evt, DirSrvCDLL.ItemState.VXD_ITEM_STOP);
                        }
                        break;
                    case VXD_EVENT_ITEM_PAUSE:
                        if (evt.Kind == VXD_EVENT_FILTER_ALL_KIND)
                        {
                            parent.DoItemStateChanged(parent, evt.ObjectId, DirSrvCDLL.ItemState.VXD_ITEM_PAUSED);
                            parent.DoItemStateChangedAdv(parent, evt, DirSrvCDLL.ItemState.VXD_ITEM_PAUSED);
                        }
                        break;
                    case VXD_EVENT_ITEM_ACTIVE:
                        if (evt.Kind == VXD_EVENT_FILTER_ALL_KIND)
                        {
                            parent.DoItemStateChanged(parent, evt.ObjectId, DirSrvCDLL.ItemState.VXD_ITEM_ACTIVE);
                            parent.DoItemStateChangedAdv(parent, evt, DirSrvCDLL.ItemState.VXD_ITEM_ACTIVE);
                        }
                        break;
                    case VXD_EVENT_PAGE_MODIFIED:
                        Logging.VxLogger.Instance.LogDirSrvClientDebug($"DirectoryServerEvents.ManageEvent: received VXD_EVENT_PAGE_MODIFIED Id: {evt.ObjectId}, PageKind: {evt.Kind}");

                        parent.DoItemPageModified(parent, evt.ObjectId, evt.Kind);
                        parent.DoItemPageModifiedAdv(parent, evt);
                        break;
                    case VXD_EVENT_PAGE_CREATE:
                        parent.DoItemPageCreated(parent, evt.ObjectId, evt.Kind);
                        parent.DoItemPageCreatedAdv(parent, evt);
                        break;
                    case VXD_EVENT_PAGE_DELETE:
                        {
                            parent.DoItemPageDeleted(parent, evt.ObjectId, evt.Kind);
                            parent.DoItemPageDeletedAdv(parent, evt);
                        }
                        break;
                    case VXD_EVENT_NAME_MODIFIED:
                        parent.DoItemNameModified(parent, evt.ObjectId);
                        parent.DoItemNameModifiedAdv(parent, evt);
                        break;
                    case VXD_EVENT_GROUP_DELETE_ITEM:
                        parent.DoItemDeleted(parent, evt.ObjectId, evt.Kind);
                        parent.DoItemDeletedAdv(parent, evt);
                        break;
                    case VXD_EVENT_MOVE_ITEM:
                        parent.DoItemMoved(parent, evt.ObjectId);
                        parent.DoItemMovedAdv(parent, evt);
                        break;
                    // Adding to a group and copying both surface as item creation.
                    case VXD_EVENT_GROUP_ADD_ITEM:
                    case VXD_EVENT_COPY_ITEM:
                        parent.DoItemCreated(parent, evt.ObjectId);
                        parent.DoItemCreatedAdv(parent, evt);
                        break;
                    // All three executer codes go to one handler with only an Adv variant, so
                    // receivers must read EventType to tell them apart.
                    case VXD_EVENT_EXEC_MSG:
                    case VXD_EVENT_EXEC_ERROR:
                    case VXD_EVENT_EXEC_CRITICAL_ERROR:
                        parent.DoItemMessageAdv(parent, evt);
                        break;
                    case VXD_EVENT_WORKFLOW_MODIFIED:
                    case VXD_EVENT_WORKFLOW_ASSIGN:
                        parent.DoItemServiceAdv(parent, evt);
                        break;
                }
            }

            return 0;
        }

        /// <summary>
        /// Registers for all kinds with the given mask, which defaults to every event.
        /// </summary>
        private int Register(uint eventMask = VXD_EVENT_MASK_ALL)
        {
            return Register(VXD_EVENT_FILTER_ALL_KIND, eventMask);
        }

        /// <summary>
        /// Builds a filter with object ID 0 and the modification format and passes it to the native
        /// library, which writes the new registration handle into registerhandle. Returns the
        /// native result, and the constructor treats any nonzero value as failure. callBackFunc
        /// must be set before the call.
        /// </summary>
        private int Register(uint kind, uint mask)
        {
            DirSrvCDLL.DSC_EVENT_FILTER filter;

            filter.Id = 0;//Id
            filter.Kind = kind;
            filter.Format = VXD_EVENT_FORMAT_MODIFICATION;
            filter.EventMask = mask;
            Logging.VxLogger.Instance.LogDirSrvClientDebug($"DirectoryServerEvents.Register: kind: {kind}, mask: {mask}");
            int result = DirSrvCDLL.DS_RegisterClientStdEvent(callBackFunc, ref filter, ref registerhandle, sessionhandle);
            Logging.VxLogger.Instance.LogDirSrvClientDebug($"DirectoryServerEvents.Register: result: {result}, from thread id: {GetCurrentThreadId()}");
            return result;
        }

        private int UnRegister()
        {
            // The handle is cleared before the native call, so a repeated call does nothing and
            // returns 0.
            if (registerhandle > 0)
            {
                uint temphandle = registerhandle;
                registerhandle = 0;
                return DirSrvCDLL.DS_UnregisterClientEvent(temphandle, sessionhandle);
            }
            return 0;
        }
        /// <summary>
        /// Releases any remaining registration when the object is collected.
        /// </summary>
        ~DirectoryServerEvents()
        {
            UnRegister();
        }

        /// <summary>
        /// Installs the server lost and found callbacks first, on the client's own session handle,
        /// then optionally registers for events on the session handle passed in. With register
        /// false no event callback exists and ManageEvent is never reached.
        /// </summary>
        public DirectoryServerEvents(DirectoryServerClient parent, uint sessionhandle, bool register = true, uint eventMask = VXD_EVENT_MASK_ALL)
        {
            Logging.VxLogger.Instance.LogDirSrvClientDebug($"DirectoryServerEvents.DirectoryServerEvents: sessionhandle: {sessionhandle}, register: {register}");
            this.parent = parent;

            serverLostFnc = new StdFindAndLostServerFct(DirectoryServerLost);
            serverFoundFnc = new StdFindAndLostServerFct(DirectoryServerFound);
            DirSrvCDLL.DS_SetStdCallBackFindServerFct(serverFoundFnc, parent.SessionHandle);
            DirSrvCDLL.DS_SetStdCallBackLostServerFct(serverLostFnc, parent.SessionHandle);

            this.sessionhandle = sessionhandle;
            registerhandle = 0;
            callBackFunc = null;
            if (register)
            {
                callBackFunc = new StdEventCallBackFunc(ManageEvent);
                int result = Register(eventMask);
                // A nonzero registration result aborts construction with the native error code in
                // the message.
                if (result != 0)
                    throw new Exception("Unable to register client event. Error:" + result.ToString());
            }
        }
    }
}
