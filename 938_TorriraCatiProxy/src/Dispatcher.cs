/*
 * Sends request frames from agents to a peer server over one shared TorriraSocket and returns each
 * server reply to the caller waiting for it. A single Dispatcher is built lazily under a global
 * lock and implements IReceiver, so the socket calls Receive, LinkUp and LinkDown on it. Each
 * agent id owns a Register that holds a response queue. Send stamps that Register with the
 * request's transaction id, writes the frame and, when asked, blocks in Register.Wait until
 * Receive has parsed the reply and pushed it there. Unsolicited event frames skip the queue and go
 * to the agent's notifier, and an agent must be registered before Send can wait for its reply.
 */
using Torrira.CatiProxy.Core.Network;
using Torrira.CatiProxy.Core.Trace;
using Torrira.CatiProxy.Frame;
using Torrira.CatiProxy.Parameter;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Torrira.CatiProxy
{

    /// <summary>
    /// A subclass overrides UnsollicitedEvent to handle the event frames that Register.Reply
    /// diverts; this base version ignores them.
    /// </summary>
    public class IUnsollictedEventNotifier
    {
        public virtual void UnsollicitedEvent(IFrame message)
        {

        }
    }
    /// <summary>
    /// Mailbox for one agent: Reply fills a blocking queue from the socket side and Wait drains it
    /// on the sending thread. The pending transaction id and start tick decide which response Wait
    /// accepts and how long it took.
    /// </summary>
    internal class Register
    {
        private string               m_szIndentity;
        private Core.Trace.Tag       m_Tag;
        private Core.Queue.SystemQueue  m_ReceivingQueue = new Core.Queue.SystemQueue();
        /// <summary>
        /// Transaction id of the request awaiting a reply; 0 means Wait accepts any response.
        /// </summary>
        private int                  m_iPendingTransactionId;
        private TorriraLogger  m_Logger = new TorriraLogger("Register");
        /// <summary>
        /// UTC ticks captured when the request was stamped, read by getElapseTime.
        /// </summary>
        private long                 m_lTick;
        private IUnsollictedEventNotifier m_UnsolicitedEvent;
        /// <summary>
        /// Text of the last Wait failure, which Dispatcher.Send copies into the failed request's
        /// reason.
        /// </summary>
        private String                    m_szError;

        public Register(IUnsollictedEventNotifier unsollicited, string szIdentity, int iProntoServerId)
        {
            m_Tag       = new Core.Trace.Tag(szIdentity);
            m_szIndentity = szIdentity;
            m_UnsolicitedEvent = unsollicited;
        }
        public string getIdentity()
        {
            return m_szIndentity;
        }
        /// <summary>
        /// Unsolicited events go to the notifier on the caller's thread and are never queued;
        /// without a notifier they are only logged. Every other frame is queued for Wait.
        /// </summary>
        public void Reply(IFrame message)
        {
            if (message.isUnsolictedEvent())
            {
                m_Logger._info("{0}supervisor received a unsolicited event -- {1}", m_Tag.getTag(), message.getCmdName());

                if (m_UnsolicitedEvent != null)
                {
                    m_UnsolicitedEvent.UnsollicitedEvent(message);
                }
                return;
            }
            m_Logger._debug("{0}Push response command in the supervisor receiving queue -- {1}", m_Tag.getTag(), message.getCmdName());

            m_ReceivingQueue.Push(message);
        }
        /// <summary>
        /// Pop returns null on timeout, which ends the loop with a null result and stores
        /// "SOCKET.REQUEST.TIMEOUT" as the error. A frame whose id differs from a non-zero pending
        /// id is discarded and the wait restarts with a full Timeout, so stale replies to earlier
        /// requests are skipped.
        /// </summary>
        public IFrame Wait(int Timeout = 30000)
        {
            IFrame response = null;
            bool bContinue = false;
            while (!bContinue)
            {
                response = m_ReceivingQueue.Pop(Timeout);

                if (response == null)
                {
                    _error("{0}", "SOCKET.REQUEST.TIMEOUT");

                    m_Logger._error("{0}Register.Wait> timeout occured... no response from peer server", m_Tag.getTag());
                    bContinue = true;
                    continue;
                }
                // Unsolicited frames return at once and leave the pending id set, so the next Wait
                // still filters for the same transaction.
                if (response.isUnsolictedEvent())
                {
                    return response;
                }

                if (m_iPendingTransactionId > 0 && m_iPendingTransactionId != response.Id())
                {
                    m_Logger._error("{0}Register.Wait> Command {1} is rejected because is out of context -- waiting id {2} != received id {3}",
                           m_Tag.getTag(), response.getCmdName(), m_iPendingTransactionId, response.Id());
                    continue;
                }
                m_Logger._debug("{0}Register.Wait> Received response for request {1}.{2}, Peer server response time is {3} ms ",
                                m_Tag.getTag(), response.getCmdName(), response.Id(), getElapseTime());
                bContinue = true;
            }
            // Clearing the pending id after a match or a timeout lets later frames through
            // unfiltered until the next SetPendingTransactionId.
            m_iPendingTransactionId = 0;
            return response;
        }
        public void   SetPendingTransactionId(int iId)
        {
            m_lTick = DateTime.UtcNow.Ticks;
            m_iPendingTransactionId = iId;
        }
        /// <summary>
        /// Converts the tick difference to milliseconds, e.g. 25,000,000 ticks / 10,000 ticks per
        /// ms = 2500 ms. A negative difference is clamped to 0, and the start tick is reset to 0
        /// after each read.
        /// </summary>
        public long getElapseTime()
        {
            var time = (DateTime.UtcNow.Ticks - m_lTick) / TimeSpan.TicksPerMillisecond;
            if (time < 0)
            {
                time = 0;
            }
            m_lTick = 0;
            return time;
        }
        /// <summary>
        /// Stores a formatted message that the parameterless _error overload returns later.
        /// </summary>
        private void _error(string szFmt, params object[] parameterList)
        {
            m_szError = string.Format(szFmt, parameterList);
        }
        public string _error()
        {
            return m_szError;
        }
    }
    /// <summary>
    /// m_bLinkUp and m_ConnectEvent track the state of the socket link. m_RegisterAgent maps agent
    /// ids to their Register mailboxes and is guarded by m_Lock.
    /// </summary>
    public class Dispatcher : IReceiver
    {
		/// <summary>
		/// The single instance, created by getInstance(CServerList, int) under m_GlobalLock.
		/// </summary>
		private static Dispatcher  m_Dispatcher = null;
		private static object      m_GlobalLock = new object();
        private TorriraSocket        m_socket = new TorriraSocket();
        private bool               m_bLinkUp;
        /// <summary>
        /// Set only by the constructor from the result of Create; isCreated reports it.
        /// </summary>
        private bool               m_bHealty;
        private Dictionary<string, Register> m_RegisterAgent = new Dictionary<string, Register>();
        private TorriraLogger         m_Logger = new TorriraLogger("Dispatcher");
        private object              m_Lock = new object();
        /// <summary>
        /// LinkUp sets this event and LinkDown resets it; Send and isPeerConnected wait on it only
        /// while the link is down. Because it auto-resets, each successful wait consumes the
        /// signal.
        /// </summary>
        private System.Threading.AutoResetEvent m_ConnectEvent = new System.Threading.AutoResetEvent(false);
        /// <summary>
        /// Milliseconds to wait for a reconnect in Send; Create overwrites it with a value given in
        /// seconds.
        /// </summary>
        private int m_iConnectRecoveryTimeout = 3000;
		private Dispatcher()
        {
            m_Logger._info("Dispatcher> Client dispacher is created ... Thanks!");
        }

        private Dispatcher(CServerList Servers, int iConnectRecoveryTimeout)
        {
            m_Logger._info("Dispatcher> Client dispacher is created with a list of {0} server connection... Thanks!", Servers.getCount());

            m_bHealty = Create(Servers, iConnectRecoveryTimeout);

        }

        /// <summary>
        /// An empty server list opens nothing and returns false, which leaves the dispatcher
        /// unhealthy. The timeout arrives in seconds and is stored in milliseconds, so 3 becomes
        /// 3000. Otherwise the result of TorriraSocket.Create decides health, and that call
        /// receives this instance as its receiver.
        /// </summary>
        public bool Create(CServerList ServerList, int iConnectRecoveryTimeout)
        {
            if (ServerList.getCount() == 0)
            {
                m_Logger._info("Dispacher.Create> There is no TorriraBridge server found in this environment. Audio monitoring will not be available");
                return false;
            }
            m_iConnectRecoveryTimeout = iConnectRecoveryTimeout * 1000;
                
            return m_socket.Create(this, ServerList);
         }
		/// <summary>
		/// Only the first call builds the instance. Later calls return it and ignore their
		/// arguments, even if the first creation was unhealthy.
		/// </summary>
		public static Dispatcher getInstance(CServerList Servers, int iConnectRecoveryTimeout)
		{
			lock (m_GlobalLock)
			{
				if (m_Dispatcher == null)
				{
                    m_Dispatcher = new Dispatcher(Servers, iConnectRecoveryTimeout);
				}
            }
            return m_Dispatcher;
        }

        /// <summary>
        /// Returns null until the overload that takes arguments has run once.
        /// </summary>
        public static Dispatcher getInstance()
        {
            return m_Dispatcher;
        }

        /// <summary>
        /// True only when an instance exists and its Create succeeded.
        /// </summary>
        public static bool isCreated()
        {
            bool bCreated = false;
            lock (m_GlobalLock)
            {
                if (m_Dispatcher != null)
                {
                    if ( m_Dispatcher.isHealty())
                    {
                        bCreated = true;
                    }
                }
             }
            return bCreated;
        }

        /// <summary>
        /// Registering an existing id replaces its Register. The old Register's queued responses
        /// and pending id are dropped, so a caller blocked in the old Wait gets no more replies and
        /// times out.
        /// </summary>
        public void Register(string szAgentId, IUnsollictedEventNotifier unsollictedEvent=null)
        {

            Register agent = new Register(unsollictedEvent, szAgentId, 0);
            lock (m_Lock)
            {
                if (m_RegisterAgent.ContainsKey(agent.getIdentity()) == true)
                {
                    m_Logger._debug("Dispacher.Register> Agent {0} is already exist ... updating register info", agent.getIdentity());

                    m_RegisterAgent[agent.getIdentity()] = agent;
                    return;
                }
            }
        
            m_RegisterAgent[agent.getIdentity()] = agent;

            m_Logger._debug("Dispacher.Register> Agent {0} is now register to receive incoming message ", agent.getIdentity());

        }

        public bool isHealty()
        {
            return m_bHealty;
        }
        public string getPeerName()
        {
            if( m_socket == null)
            {
                return "";
            }
            return m_socket.getPeerName();
        }
  
        /// <summary>
        /// Removing an unknown id does nothing; after removal, Reply drops this agent's responses.
        /// </summary>
        public void UnRegister(string szIdentity)
        {
            lock (m_Lock)
            {
                if (m_RegisterAgent.ContainsKey(szIdentity) == true)
                {
                    m_Logger._debug("Dispacher.UnRegister> removing Agent {0} from the register dictionnary... The agent will stop receiving response because he might logoff", szIdentity);

                    m_RegisterAgent.Remove(szIdentity);
                    return;
                }
            }
        }
        /// <summary>
        /// Frames the socket marked as failed are routed as they are. Any other frame's raw body is
        /// parsed into a ResponseFrame, so its command, agent id, transaction id and status come
        /// from the XML before routing.
        /// </summary>
        public override void Receive(IFrame message)
        {
             Tag tag = new Tag(message.getUserContextId());
       
            if (message.Status() == Core.errorclass.failStatus)
            {
                Reply(message);
                return;
            }
            Reply(new ResponseFrame(message.Get()));

        }

        /// <summary>
        /// Resetting the event makes later Send calls wait up to the recovery timeout for LinkUp
        /// instead of writing to the lost link.
        /// </summary>
        public override void LinkDown(string szPeer, string szReason)
        {
            m_Logger._error("Dispacher.LinkDown> Peer {0} is down -- reason {1}", szPeer, szReason);
             m_ConnectEvent.Reset();
            m_bLinkUp = false;
          }
        public override void LinkUp(string szPeer)
        {
            m_Logger._info("Dispacher.LinkUp> we are now connected to {0}", szPeer);

            m_bLinkUp = true;
            m_ConnectEvent.Set(); 

        }
        /// <summary>
        /// The routing key is the frame's user context id, which for parsed responses is the
        /// agent-id element. If no Register matches, the frame is only logged.
        /// </summary>
        private void Reply(IFrame message)
        {
            Tag tag = new Tag(message.getUserContextId());
            if( message.isRequestSuccess() != true )
            {
                m_Logger._error("{0}Dispacher.Reply> The request {1} failed ... reason {2}", tag.getTag(), message.getCmdName(), message.getReason());
            }
            else
            {
                m_Logger._debug("{0}Dispacher.Reply> The command {1} is successful ", tag.getTag(), message.getCmdName());
            }
            Register register = getReceivedQueue(message.getUserContextId());

            if (register != null)
            {
                register.Reply(message);
                return;
            }
            m_Logger._info("{0}Dispacher.Reply> not able to reply command {1} because the supervisor is not online...", tag.getTag(), message.getCmdName(), message.getReason());
        }

        public bool isRegister(string szId)
        {
            bool bRegister = false;
            lock (m_Lock)
            {
                bRegister =  m_RegisterAgent.ContainsKey(szId);
            }
            return bRegister;
        }
 
        /// <summary>
        /// The key check and the fetch run under the same lock, so UnRegister cannot remove the
        /// entry between them.
        /// </summary>
        private Register getReceivedQueue(string szId)
        {

            lock (m_Lock)
            {
                var tag = new Tag(szId);
                if (m_RegisterAgent.ContainsKey(szId) == false)
                {
                    m_Logger._debug("{0}Dispacher.getReceivedQueue> Agent {1} is not register anymore ... failed to reply answer. ", tag.getTag(), szId);
                    return null;
                }
                return m_RegisterAgent[szId];
            }
        

        }
        /// <summary>
        /// Returns either the peer's response or the request itself with its status and reason
        /// updated.
        /// </summary>
        public IFrame Send(IFrame request, bool bWait, int iRequestTimeout = 30000 )
        {
            Tag tag = new Tag(request.getUserContextId());


            bool bSend = false;
            // Stamping also starts the response-time clock that Wait reports. The result is null
            // when the agent is not registered.
            Register source = SetPendingTransactionId(request);
            // A zero or negative timeout falls back to 30000 ms.
            if( iRequestTimeout == 0 || iRequestTimeout < 0)
            {
                iRequestTimeout = 30000;
            }
            if( m_bLinkUp != true)
            {
                m_Logger._warning("{0}Dispacher.Send> we are not connected to peer server ... waiting {1} secondes before aborting sending command {2} to {3}  ",
                                    tag.getTag(),m_iConnectRecoveryTimeout, request.getCmdName(), request.Id());
                // Waits m_iConnectRecoveryTimeout milliseconds for LinkUp; if the link comes up,
                // the send goes ahead as if it had been up all along.
                if (m_ConnectEvent.WaitOne(m_iConnectRecoveryTimeout))
                {
                    bSend = m_socket.Send(request);
                    if(bSend == false)
                    {
                        m_Logger._warning("{0}Dispacher.Send> sending command {1} to agent {2}", tag.getTag(), request.getCmdName(), request.getUserContextId());
                    }
                    else
                    {
                        m_Logger._debug("{0}Dispacher.Send> request command {1} to agent {2} is sent", tag.getTag(), request.getCmdName(), request.getUserContextId());
                    }
                }
                else
                {

                    m_Logger._warning("{0}Dispacher.Send> Moniroing service is not connected to peer system {1}..  the command {2} for request id {3} is rejected",
                                          tag.getTag(), m_socket.getPeerName(), request.getCmdName(), request.Id());
                    // The caller gets its own request back, marked failed, instead of a response.
                    request.Status(Core.errorclass.failStatus);
                    request.Reason("SOCKET.DISCONNECTED");
                    return request;
                }
            }
            else
            {
                bSend = m_socket.Send(request);
            }
            // A response is awaited only when bWait is set and the write succeeded; in every other
            // case the request is returned unchanged.
            if (bWait == true)
            {
                if (bSend == true)
                {
                    // Without a Register there is no queue to wait on, so the request is failed
                    // with AGENT.NOT.REGISTER even though it was already sent.
                    if (source == null)
                    {
                        request.Reason(Core.errorclass.failStatus, "AGENT.NOT.REGISTER");
                        return request;
                    }
                   var response = source.Wait(iRequestTimeout);
                   if (response == null)
                    {
                        // A null from Wait means a timeout, so the Register's stored error becomes
                        // the reason.
                        request.Reason(Core.errorclass.failStatus, source._error());
                        return request;
                    }
                    return response;
                }
            }
             return request;
        }
        private Register  SetPendingTransactionId(IFrame message)
        {
            Register source = getReceivedQueue(message.getUserContextId());
            if ( source != null)
            {
                source.SetPendingTransactionId(message.Id());
            }
            return source;
        }

        /// <summary>
        /// Returns at once when the link is up; otherwise blocks up to iTimeout ms for LinkUp. The
        /// wait holds m_Lock, so Register, UnRegister and reply routing on other threads block for
        /// that time.
        /// </summary>
        public bool isPeerConnected(int iTimeout)
        {
            bool bStatus = false;
            lock(m_Lock)
            {
                bStatus = m_bLinkUp;
                if(m_bLinkUp == false )
                {
                    bStatus = m_ConnectEvent.WaitOne(iTimeout);
                }
            }
            return bStatus;
        }
        public void Stop()
        {
            m_socket.Stop();
        }
        public bool isStopped()
        {
            return m_socket.isStopped();
        }
        public string getSocketError()
        {
            return m_socket.getSocketError();
        }
    }
}
