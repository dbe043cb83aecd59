/*
 * Wraps a native event-server driver so that managed code gets its events. Each client checks the
 * server name, loads the driver through a shared loader, binds to the server, and hands native
 * callbacks to two delegates kept as fields. It then registers for the structures the server type
 * needs and asks for a full data dump. Native events are either queued on the shared marshaler
 * worker or deleted at once. ExecuteProntoEvent copies an event into a managed Event, raises
 * OnReceiveProntoEvent and deletes the native event. Unregister must be called to unbind and
 * release the worker.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
#pragma warning disable IDE1006
namespace Torrira.ProntoEventClient
{
	public delegate void OnReceiveProntoEventHandler(ProntoEventClient _sender, ProntoEventClient.Event _prontoEvent);
	public delegate void OnNotifyProntoEventHandler(ProntoEventClient _sender, String Message);
	public delegate void OnReceiveServerStateEventHandler(ProntoEventClient _sender, byte ProntoId, bool ProntoActive);

	public class ProntoEventClient
	{
		/// <summary>
		/// Signatures of the two callbacks handed to the driver; the first receives a pointer to a
		/// native event structure that must later be released with DeleteEvent.
		/// </summary>
		public delegate int StdCallBackEventFct(IntPtr callBack);
		public delegate int StdCallBackServerStateFct(byte ProntoId, bool ProntoActive);

		public const string PRONTO_SERVER = "ProntoServer";
		public const string NUMBER_SERVER = "NumberServer";
		/* Type structure */
		public const uint PSE_REQUESTED_STRUCT_NONE = 0x00000000;
		public const uint PSE_REQUESTED_STRUCT_PROJECT = 0x00000001;
		public const uint PSE_REQUESTED_STRUCT_AGENT = 0x00000002;
		public const uint PSE_REQUESTED_STRUCT_LINE = 0x00000004;
		public const uint PSE_REQUESTED_STRUCT_NETCOM = 0x00000008;
		public const uint PSE_REQUESTED_STRUCT_DROP_RATE_HISTORY = 0x00000010;
		public const uint PSE_REQUESTED_STRUCT_ACD = 0x00000020;
		public const uint PSE_REQUESTED_STRUCT_ALARM = 0x00000040;
		/// <summary>
		/// Structure type codes found in Event.StructType; StrStructType maps the same values back
		/// to these names.
		/// </summary>
		public const uint PSE_STRUCT_PJT /* project */ = 0x00000100;
		public const uint PSE_STRUCT_PJT_PREDICTIVE /* predictive project */ = 0x00000101;
		public const uint PSE_STRUCT_PJT_NON_PREDICTIVE /* non predictive project */ = 0x00000102;
		public const uint PSE_STRUCT_PJT_PREVIEW /* pre-view project */ = 0x00000103;
		public const uint PSE_STRUCT_PJT_EXPERT /* expert project */ = 0x00000104;
		public const uint PSE_STRUCT_PJT_IVR /* IVR project */ = 0x00000105;
		public const uint PSE_STRUCT_PJT_BLEND /* Blend project */ = 0x00000106;
		public const uint PSE_STRUCT_PJT_SUPERVISOR /* Supervisor line */ = 0x00000107;
		public const uint PSE_STRUCT_PJT_REMOTE_AGENT /* Remote agent line */ = 0x00000108;
		public const uint PSE_STRUCT_PJT_OUT_IVR_MM /* IVR MM out project */ = 0x00000109;
		public const uint PSE_STRUCT_PJT_IN_IVR_MM /* IVR MM in project */ = 0x0000010a;
		public const uint PSE_STRUCT_PJT_REMOTE_AGENT_OUTBOUND /* Remote agent outbound line */ = 0x0000010b;
		public const uint PSE_STRUCT_PJT_HYBRID /* hybrid project */ = 0x0000010c;
		public const uint PSE_STRUCT_PJT_MANUAL /* manual dial project */ = 0x0000010d;
		public const uint PSE_STRUCT_AGENT /* Agent */ = 0x00000200;
		public const uint PSE_STRUCT_LINE /* Line */ = 0x00000300;
		public const uint PSE_STRUCT_ACD /* Case ACD */ = 0x00000600;
		public const uint PSE_STRUCT_PJT_NUMBER_SERVER /* NumberServer project */ = 0x00010001;
		public const uint PSE_STRUCT_PJT_SERVNO /* Reservation number structure */ = 0x00020001;
		public const uint PSE_STRUCT_EVENT_SERVER /* Event server structure */ = 0x00030001;

		/// <summary>
		/// Static, so every client shares one loader; each constructor calls Load again, and the
		/// address and pool name from the latest successful call are kept.
		/// </summary>
		private static Loader PSEloader = new Loader();
		/// <summary>
		/// Zero means not bound; PSE_BindStd fills it through ref, and Unregister resets it to
		/// zero.
		/// </summary>
		private ulong handle = 0;
		private byte prontoNo;
		private MarshalerWorker worker;
		private StdCallBackEventFct callbackEventFunc;
		private StdCallBackServerStateFct callbackServerStateFunc;
		private String serverName = "";

		public event OnReceiveProntoEventHandler OnReceiveProntoEvent;
		public event OnReceiveServerStateEventHandler OnReceiveServerStateEvent;
		public event OnNotifyProntoEventHandler OnNotifyProntoEvent;

		public byte ProntoNo { get { return prontoNo; } }
		public String ServerName { get { return serverName; } }
		public ulong Handle { get { return handle; } }

		/// <summary>
		/// Entry point for native event callbacks. The lock pairs with the one in Unregister, so a
		/// callback either queues the event on a live worker or, once the worker is cleared,
		/// deletes it directly. Exceptions are swallowed so none cross back into native code, and 0
		/// is returned in every case.
		/// </summary>
		private int ProcessProntoEvent(IntPtr callBackEvent)
		{
			// Call the event and then destroy it.
			try
			{
				lock (this)
				{
					if (worker != null)
					{
						worker.AddMarshalElement(this, callBackEvent);
						// This object is destroyed by the worker thread. DO NOT execute DeleteEvent here
					}
					else
						DeleteEvent(callBackEvent);
				}
			}
			catch (Exception)
			{
			}
			return 0;
		}

		/// <summary>
		/// Releases the native event through the current handle; events must be deleted exactly
		/// once, either here or through ExecuteProntoEvent.
		/// </summary>
		public void DeleteEvent(IntPtr callBackEvent)
		{
			ProntoEventCDLL.PSE_DeleteEvent(handle, callBackEvent);
		}

		/// <summary>
		/// Copies the native structure into a managed Event before raising the event, so handlers
		/// may keep the Event after the native memory is freed. The finally block deletes the
		/// native event even when marshaling or a handler throws. Handler exceptions are swallowed.
		/// </summary>
		public int ExecuteProntoEvent(IntPtr callBackEvent)
		{
			try
			{
				Event tempEvent = new Event((ProntoEventCDLL.PSE_EVENT_STRUCT)Marshal.PtrToStructure(callBackEvent, typeof(ProntoEventCDLL.PSE_EVENT_STRUCT)));
				OnReceiveProntoEvent?.Invoke(this, tempEvent);
			}
			catch (Exception err)
			{
				err.ToString();
			}
			finally
			{
				// Destroy the event : Important!
				DeleteEvent(callBackEvent);
			}
			return 0;
		}

		/// <summary>
		/// Raises OnNotifyProntoEvent with the message; handler exceptions are swallowed and 0 is
		/// always returned.
		/// </summary>
		public int NotifiConsumer(String message)
		{
			try
			{
				OnNotifyProntoEvent?.Invoke(this, message);
			}
			catch (Exception e)
			{
				e.ToString();
			}
			return 0;
		}

		public Boolean GetEventServerState()
		{
			return ProntoEventCDLL.PSE_CheckServerActive(handle);
		}

		/// <summary>
		/// Called by the driver when the server's state changes. On activation it asks for all data
		/// again before it raises OnReceiveServerStateEvent, so the client catches up on the data
		/// of a server that has just become active.
		/// </summary>
		private int ProcessServerState(byte ProntoId, bool ProntoActive)
		{
			if (ProntoActive)
			{
				// Server has been activated : Launch an 'all data' message.
				ReceiveAll();
			}
			if (OnReceiveServerStateEvent != null)
			{
				OnReceiveServerStateEvent(this, ProntoId, ProntoActive);
			}
			return 0;
		}

		/// <summary>
		/// Order matters here. The name check comes before the driver is loaded, and any name other
		/// than the two constants throws. Load throws if the driver fails to load. The callback
		/// delegates must exist before binding, and the event callback and registration both need
		/// the handle that binding fills.
		/// </summary>
		public ProntoEventClient(String _namingServiceAddress, String _serverName, byte _prontoNo, OnReceiveProntoEventHandler _eventHandler, OnReceiveServerStateEventHandler _stateEventHandler, string _appPoolName)
		{

			if (_serverName != PRONTO_SERVER && _serverName != NUMBER_SERVER)
			{
				throw new Exception(string.Format("Undefined Server name {0}", _serverName));
			}

			PSEloader.Load(_namingServiceAddress, _appPoolName);
			serverName = _serverName;
			prontoNo = _prontoNo;

			worker = MarshalerWorker.getInstance();
			if (worker != null)
				worker.AddClientElement(this);

			OnReceiveProntoEvent += _eventHandler;
			OnReceiveServerStateEvent += _stateEventHandler;

			// IMPORTANT : the two variables below prevent the delegates to be garbage collected (by a finalizer called in another thread)
			callbackEventFunc = new StdCallBackEventFct(ProcessProntoEvent);
			callbackServerStateFunc = new StdCallBackServerStateFct(ProcessServerState);

			// The user-release mode matches this class deleting each received event itself through
			// DeleteEvent.
			ProntoEventCDLL.PSE_BindStd(ServerName, ProntoNo, callbackServerStateFunc,
				ref handle, ProntoEventCDLL.PSE_CALL_BACK_EVENT_MODE.PSE_CALL_BACK_EVENT_USER_RELEASE);
			ProntoEventCDLL.PSE_SetStdEventCallBackFct(handle, callbackEventFunc);

			// Registration and the full-data request use the same flags from RequestedStructure.
			ProntoEventCDLL.PSE_RegisterEvent(handle, RequestedStructure());
			ReceiveAll();
		}

		/// <summary>
		/// Clearing the worker under the lock makes later callbacks delete events directly instead
		/// of queuing them for a client that is going away. The driver is unbound only if a handle
		/// was obtained, and releaseInstance is called even when no worker was held.
		/// </summary>
		public void Unregister()
		{
			lock (this)
			{
				if (worker != null)
					worker.RemoveClientElement(this);

				worker = null;
			}

			// unbind the NamingService
			if (handle != 0)
				ProntoEventCDLL.PSE_Unbind(handle);

			handle = 0;
			MarshalerWorker.releaseInstance();
		}

		/// <summary>
		/// Asks the driver to resend every structure covered by RequestedStructure; the result is
		/// always 0.
		/// </summary>
		public int ReceiveAll()
		{
			ProntoEventCDLL.PSE_ReceiveAllData(handle, RequestedStructure());
			return 0;
		}

		/// <summary>
		/// For PRONTO_SERVER this gives 0x01|0x02|0x04|0x20 = 0x27. For NUMBER_SERVER it gives
		/// 0x01. Any other name gives 0, which the constructor's name check keeps from occurring.
		/// </summary>
		private uint RequestedStructure()
		{
			// Register all the requested structures (disagrate with registration)
			if (ServerName == PRONTO_SERVER)
			{
				return PSE_REQUESTED_STRUCT_PROJECT |
					PSE_REQUESTED_STRUCT_AGENT |
					PSE_REQUESTED_STRUCT_LINE |
					PSE_REQUESTED_STRUCT_ACD;
			}

			if (ServerName == NUMBER_SERVER)
			{
				return ProntoEventClient.PSE_REQUESTED_STRUCT_PROJECT;
			}
			return 0;
		}

		private class Loader
		{
			private string namingServiceAddress;
			private string applicationPoolName;
			public string NamingServiceAddress { get { return namingServiceAddress; } }
			public string ApplicationPoolName { get { return applicationPoolName; } }
			public Loader()
			{
			}

			/// <summary>
			/// Stores the address and pool name before loading, so the finalizer knows a load was
			/// tried. A failed load blanks the address and throws.
			/// </summary>
			public int Load(String _namingServiceAddress, String _appPoolName)
			{
				namingServiceAddress = _namingServiceAddress;
				applicationPoolName = _appPoolName;
				if (ProntoEventCDLL.PSE_LoadDlldotnet(_namingServiceAddress, _appPoolName) == false)
				{
					namingServiceAddress = "";	// empty the namingServiceAddress to avoid "PSE_UnloadDll" in case of destructor
					throw new Exception("Unable to load the driver with " + _namingServiceAddress);
				}
				return 0;
			}

			~Loader()
			{
				// An empty address marks a failed load, and a null one no load at all; then there is nothing to
				// unload.
				if (!string.IsNullOrEmpty(namingServiceAddress))
				{
					ProntoEventCDLL.PSE_UnloadDll();
				}
			}
		}

		/// <summary>
		/// Managed copy of one name/value pair read from a native event.
		/// </summary>
		public class EventElement
		{
			public string Name;
			public string Value;
			public EventElement(ProntoEventCDLL.PSE_NAME_VALUE_STRUCT _Element)
			{
				Name = _Element.Name;
				Value = _Element.Value;
			}
		}

		public class Event
		{
			public uint EventType;
			public uint StructType;
			public uint Index;
			public uint SequenceLength;
			public byte ProntoId;
			public List<EventElement> ElementList = new List<EventElement>();

			public Event()
			{

			}

			/// <summary>
			/// NameValueSequence points to an array of pointers, one per name/value structure. Each
			/// entry is read as a pointer and then dereferenced. The cursor advances 8 bytes per
			/// entry, the size of one pointer in a 64-bit process, so entry 2 is read at base + 16.
			/// A SequenceLength of 0 leaves the list empty and never touches the pointer.
			/// </summary>
			public Event(ProntoEventCDLL.PSE_EVENT_STRUCT _Event)
			{

				ElementList = new List<EventElement>();

				EventType = _Event.EventType;
				StructType = _Event.StructType;
				Index = _Event.Index;
				ProntoId = _Event.ProntoId;
				SequenceLength = _Event.SequenceLength;
				if (SequenceLength > 0)
				{
					IntPtr ptr = _Event.NameValueSequence;
					for (int i = 0; i < SequenceLength; i++)
					{
						ProntoEventCDLL.PSE_NAME_VALUE_STRUCT tempElement = (ProntoEventCDLL.PSE_NAME_VALUE_STRUCT)Marshal.PtrToStructure(Marshal.PtrToStructure<IntPtr>(ptr), typeof(ProntoEventCDLL.PSE_NAME_VALUE_STRUCT));
						ElementList.Add(new EventElement(tempElement));
						ptr = (IntPtr)((long)ptr + 8);
					}
				}
			}

			/// <summary>
			/// Maps event type codes 0 to 3 to their names; any other value gives "Unknown".
			/// </summary>
			public string StrEventType()
			{
				switch (EventType)
				{
					case 0:
					{ return "PSE_NEW_STRUCT"; }
					case 1:
					{ return "PSE_DELETED_STRUCT"; }
					case 2:
					{ return "PSE_UPDATE"; }
					case 3:
					{ return "PSE_ALL_DATA"; }
					default: return "Unknown";
				}
			}

			/// <summary>
			/// Covers the same values as the PSE_STRUCT constants. Request flags such as 0x01 or
			/// 0x20 are not structure types and give "Unknown".
			/// </summary>
			public string StrStructType()
			{
				switch (StructType)
				{
					case 0x00000100:/* project */
					{ return "PSE_STRUCT_PJT"; }
					case 0x00000101:/* predictive project */
					{ return "PSE_STRUCT_PJT_PREDICTIVE"; }
					case 0x00000102:/* non predictive project */
					{ return "PSE_STRUCT_PJT_NON_PREDICTIVE"; }
					case 0x00000103:/* pre-view project */
					{ return "PSE_STRUCT_PJT_PREVIEW"; }
					case 0x00000104:/* expert project */
					{ return "PSE_STRUCT_PJT_EXPERT"; }
					case 0x00000105:/* IVR project */
					{ return "PSE_STRUCT_PJT_IVR"; }
					case 0x00000106:/* Blend project */
					{ return "PSE_STRUCT_PJT_BLEND"; }
					case 0x00000107:/* Supervisor line */
					{ return "PSE_STRUCT_PJT_SUPERVISOR"; }
					case 0x00000108:/* Remote agent line */
					{ return "PSE_STRUCT_PJT_REMOTE_AGENT"; }
					case 0x00000109:/* IVR MM out project */
					{ return "PSE_STRUCT_PJT_OUT_IVR_MM"; }
					case 0x0000010a:/* IVR MM in project */
					{ return "PSE_STRUCT_PJT_IN_IVR_MM"; }
					case 0x0000010b:/* Remote agent outbound line */
					{ return "PSE_STRUCT_PJT_REMOTE_AGENT_OUTBOUND"; }
					case 0x0000010c:/* hybrid project */
					{ return "PSE_STRUCT_PJT_HYBRID"; }
					case 0x0000010d:/* manual dial project */
					{ return "PSE_STRUCT_PJT_MANUAL"; }
					case 0x00000200:/* Agent */
					{ return "PSE_STRUCT_AGENT"; }
					case 0x00000300:/* Line */
					{ return "PSE_STRUCT_LINE"; }
					case 0x00000600:/* Case ACD */
					{ return "PSE_STRUCT_ACD"; }
					case 0x00010001:/* NumberServer project */
					{ return "PSE_STRUCT_PJT_NUMBER_SERVER"; }
					case 0x00020001: /* Reservation number structure */
					{ return "PSE_STRUCT_PJT_SERVNO"; }
					case 0x00030001 /* Event server structure */ : { return "PSE_STRUCT_EVENT_SERVER"; }
					default: return "Unknown";
				}
			}
		}
	}
}
