/*
 * Keeps one TCP link to a peer chosen from a server list and moves frames over it on two worker
 * threads. Create pops the first server entry and starts a read and a write thread, each of which
 * first calls Connect; Connect is serialized by a lock, retries every second and reports link up
 * or down to the IReceiver. Send queues frames that the write thread sends one at a time, failing
 * them back to the receiver when the link breaks. The read thread reads a 5-byte header, then a
 * body, and hands each body to the receiver.
 */
using System;
using System.Threading;
using System.Net.Sockets;

using Torrira.CatiProxy.Core;
using Torrira.CatiProxy.Core.Queue;
using Torrira.CatiProxy.Core.Network;
using Torrira.CatiProxy.Core.Trace;
using Torrira.CatiProxy.Parameter;
using Torrira.CatiProxy.Frame;


namespace Torrira.CatiProxy.Core.Network
{
    public class TorriraSocket
    {
        private TorriraLogger m_Logger = new TorriraLogger("TorriraSocket", "");

        /// <summary>
        /// Serializes Connect and Close, so the two worker threads never build or tear down the
        /// connection at the same time.
        /// </summary>
        private Object m_ConnectSynchornisation = new Object();

        private Thread m_SocketReadThread;
        private Thread m_SocketWriteThread;
        /// <summary>
        /// Set only by Stop; both worker loops and Connect poll it and end at their next check.
        /// </summary>
        private bool m_bStop;
        /// <summary>
        /// Written by Connect, Close and after every send or receive wait on both worker threads;
        /// Send reads it to refuse frames while the link is down.
        /// </summary>
        private bool m_bSocketConnected = false;
        /// <summary>
        /// Filled by Send and drained only by the write thread.
        /// </summary>
        private SystemQueue m_SendingQueue = new SystemQueue();
        private SystemQueue m_ReceivingQueue = new SystemQueue();
        private IReceiver m_CallBackReceiver;
        private CServerList m_ServerList;
        /// <summary>
        /// The server entry in use; Connect replaces it with the next popped entry when a socket
        /// can't be created or a first connect fails.
        /// </summary>
        private CSocketHandler m_hSocket;
        private String m_szError = "";

        public TorriraSocket()
        {
        }

        public bool Create(IReceiver CallBackReceiver, CServerList ServerList)
        {
            // An empty list ends here before any entry is popped or any thread started, with the
            // reason kept for getSocketError.
            if(ServerList.getCount() == 0)
            {
                _error("TorriraSocket.Create> Unable to create socket interface to communicate with peer server. We did find any telephomy bridge register on the torrira network");
                return false;
            }
            m_ServerList = ServerList;
            m_ServerList.Serialize(m_Logger);
            m_hSocket = ServerList.Pop();

            if(m_hSocket == null)
            {
                _error("TorriraSocket.Create> Unable to create socket interface to communicate with peer server -- error: {0}",
                    "no server entry available");

                return false;
            }

            m_CallBackReceiver = CallBackReceiver;

            m_Logger._debug("TorriraSocket.Create> starting socket receiver thread");
            // Both threads get this instance as their start argument and each begins by calling
            // Connect.
            m_SocketReadThread = new Thread(new ParameterizedThreadStart(socketReadThread));
            m_SocketReadThread.Name = "socketReadThread";
            m_SocketReadThread.Start(this);

            m_Logger._debug("TorriraSocket.Create> starting socket sender thread");
            m_SocketWriteThread = new Thread(new ParameterizedThreadStart(socketWriteThread));
            m_SocketWriteThread.Name = "socketWriteThread";
            m_SocketWriteThread.Start(this);

            return true;
        }

        private void _error(String fmt, params object[] paramlist)
        {
            // Keeps only the latest message; each call replaces the previous text.
            m_szError = String.Format(fmt, paramlist);
            m_Logger._error(m_szError);
        }

        public string getSocketError()
        {
            return m_szError;
        }

        public string getPeerName()
        {
            return m_hSocket.getPeerLocation();
        }
 
        public void Stop()
        {
            TimeSpan hTime;

            // Raised first so the worker loops can see it while the joins below wait.
            m_bStop = true;

            // Each join waits at most 5 seconds, so Stop returns within about 10 seconds even if a
            // thread is still blocked on a socket wait.
            hTime = new TimeSpan(0,0,5);

            if (m_SocketReadThread != null)
            {
                m_SocketReadThread.Join(hTime);
            }

            if (m_SocketWriteThread != null)
            {
                m_SocketWriteThread.Join(hTime);  
            }

            // The socket is closed after the joins whether or not the threads have ended.
            Close("Application stopped");
            m_SocketWriteThread = null;
            m_SocketReadThread = null;

        }

        private void Close(String fmt, params object[] paramlist)
        {
            // Tracks progress for the failure log: an exception from CloseSocket is reported with
            // state closing, one from formatting the message with state closed.
            String szState = "beginning";

            try
            {
                // Cleared before taking the lock, so Send refuses new frames even while the other
                // thread holds the lock inside Connect.
                m_bSocketConnected = false;

                lock (m_ConnectSynchornisation)
                {
                    szState = "closing";
                    m_hSocket.CloseSocket();
                    szState = "closed";
                    String szStr = String.Format(fmt, paramlist);
                    m_Logger._warning("TorriraSocket.Close> {0} ", szStr);
                }
            }
            catch (Exception ex)
            {
                _error("TorriraSocket.Close> failed to close socket. The close state is {0}.. Exception: {1}", szState, ex.Message);
            }
        }

        public void BroadCastTCPLinkUp()
        {
            if( m_CallBackReceiver == null)
            {
                // We are here because our peer system called our listener.
                return;
            }

            m_CallBackReceiver.LinkUp(m_hSocket.getPeerLocation());

        }

        public void BroadCastTCPLinkDown(String szReason)
        {
            if( m_CallBackReceiver == null)
            {
                // We are here because our peer system called our listener.
                return;
            }

            m_CallBackReceiver.LinkDown(m_hSocket.getPeerLocation(), szReason);

        }
        

        public Socket Connect(Boolean bClose, Boolean bStarted, String szReason)
        {
            // The read thread passes true to drop the broken socket before reconnecting; the write
            // thread passes false.
            if (bClose)
            {
                Close("Closing socket on peer {0} because: {1}",
                          m_hSocket.getPeerLocation(), szReason);
            }

            // A thread that waits here while the other connects finds the handler already
            // connected below.
            lock (m_ConnectSynchornisation)
            {
                // One-second pause before every connect decision, including when the socket is
                // already connected.
                Thread.Sleep(1000);

                // When the handler already holds a connected socket it is returned with no new
                // attempt, which is how the second worker thread picks up the first one's
                // connection.
                if (m_hSocket.getConnectedSocket() != null)
                {
                    m_Logger._debug("TorriraSocket.Connect> socket is already connected to  {0}", m_hSocket.getPeerLocation());
                    return m_hSocket.getConnectedSocket();
                }

                Boolean bSocketConnected = false;

                // bSocketConnected also ends the loop on stop or when no server entry is left, not
                // only after a successful connect.
                while (!bSocketConnected)
                {

                    // A null handler comes from ServerList.Pop having no entry left after a
                    // failure further down.
                    if (m_bStop == true || m_hSocket == null)
                    {
                        bSocketConnected = true;
                        continue;
                    }

                    m_Logger._info("TorriraSocket.Connect> trying to connect to peer system address {0} on hostname {1}", 
                        m_hSocket.getIPAddress(), m_hSocket.getHostName());

                    Socket hConnectSocket = m_hSocket.CreateSocket();

                    // A socket that can't be created drops this entry for the next one from the
                    // list, with a one-second pause before the retry.
                    if (hConnectSocket == null)
                    {
                        m_Logger._info("TorriraSocket.Connect> Not able to create socket on host {0}. This server entry will be removed from serverlist -- error {1}",
                            m_hSocket.getHostName(), m_hSocket.getError());
                       
                        m_hSocket = m_ServerList.Pop();

                        Thread.Sleep(1000);
                        continue;
                    }

                    // we have a socket, call end point.
                    SocketConnectState cs = new SocketConnectState(hConnectSocket, m_hSocket);

                    // ConnectCallBack completes the connect and signals cs, which releases the
                    // Wait below.
                    hConnectSocket.BeginConnect(m_hSocket.getEndPoint(),
                           new System.AsyncCallback(ConnectCallBack), cs);

                    // Wait for the connection.
                    m_bSocketConnected = cs.Wait();

                    // A failed attempt is logged and reported to the receiver as link down; on the
                    // first connect (bStarted true) the next server entry is tried, while a
                    // reconnect retries the same entry after one second.
                    if (!m_bSocketConnected)
                    {
                        m_Logger._warning("TorriraSocket.Connect> {0}", cs.error());

                        if(bStarted == true)
                        m_hSocket = m_ServerList.Pop();

                        BroadCastTCPLinkDown(cs.error());
                        Thread.Sleep(1000);
                        cs = null;
                        continue;
                    }

                    if (bStarted == true)
                    {
                        m_Logger._info("TorriraSocket.Connect> We have selected host {0} to connect to TorriraBridge Service. We are now ready to send request...",
                            m_hSocket.getPeerLocation());
                    }
                    else
                    {
                        m_Logger._info("TorriraSocket.Connect> We are connected to peer system at address {0}",
                             m_hSocket.getPeerLocation());
                    }

                    bSocketConnected = true;

                    // The receiver hears link up only after a successful connect.
                    BroadCastTCPLinkUp();
                }
            }

            return m_hSocket.getConnectedSocket();
        }

        public Boolean isStopped()
        {
            return m_bStop;
        }

        public Boolean isPeerConnected()
        {
            return m_bSocketConnected;
        }

        private static void ConnectCallBack(IAsyncResult ar)
        {
            // The state object is the SocketConnectState passed to BeginConnect.
            SocketConnectState hConnection = (SocketConnectState)ar.AsyncState;

            try
            {
                Socket hSocket = hConnection.getSocket();

                // EndConnect throws when the attempt failed; each catch branch records the error
                // and releases the waiting Connect with false.
                hSocket.EndConnect(ar);
                hConnection.Connected(true);
            }
            catch (SocketException ex)
            {
                hConnection._error("TorriraSocket.ConnectCallBack> not able to connect to {0}... errno {1} -- {2}",
                        hConnection.getPeer(), ex.SocketErrorCode, ex.NativeErrorCode);

                hConnection.Connected(false);
            }
            catch (Exception ex)
            {
                if( hConnection != null)
                {
                    hConnection._error("TorriraSocket.ConnectCallBack> caught a general exception when trying to connect to {0} ",
                        hConnection.getPeer(), ex.Message);
                    hConnection.Connected(false);
                }
            }
        }



        public Boolean Send(IFrame Message)
        {
            Tag t = new Tag(Message.getUserContextId());

            // Frames are refused, not queued, when the service is stopped or the link is down; the
            // reason is written into the frame and false returned so the caller handles it.
            if (isStopped() == true)
            {
                Message.Reason(errorclass.serviceStoppedStatus, "SERVICE.STOPPED");
                m_Logger._warning("{0}TorriraSocket.Send>  The service has been stopped ... {1}.{2} request is ignored.", t.getTag(), Message.Name(), Message.Id());
                return false;
            }

            if (isPeerConnected() == false)
            {
                Message.Reason(errorclass.failStatus, "SOCKET.DISCONNECTED");
                m_Logger._warning("{0}TorriraSocket.Send> We are not connected on the peer system {1} ... {2} request is ignored.",
                    t.getTag(), m_hSocket.getPeerLocation(), Message.Name());
                return false;
            }

            // Queued frames are marked in progress; the write thread later sends them or returns
            // them through ReplyFailed.
            Message.Status(errorclass.inprogressStatus);
            m_Logger._debug("{0}TorriraSocket.Send> Queuing {1} request for peer {2}... id.{3}", t.getTag(),
                Message.getCmdName(), m_hSocket.getPeerLocation(), Message.Id());
            m_SendingQueue.Push(Message);

            return true;
        }

        private static void SocketWriteCallback(IAsyncResult ar)
        {
            // One SocketIOSocketState is shared across the chain of partial sends for a single
            // frame.
            SocketIOSocketState hState = (SocketIOSocketState)ar.AsyncState;

            Socket hSocket = hState.getSocket();

            try
            {
                int nRemainingData;

                // EndSend returns the bytes sent by this call; nRemainingData holds that count
                // despite its name.
                nRemainingData = hSocket.EndSend(ar);

                // Zero bytes sent counts as a lost link: Signal(false) releases the write thread,
                // which then reconnects.
                if (nRemainingData == 0)
                {
                    hState.Signal(false);
                    hState._error(false, "SocketWriteCallback> communication lost on peer system {0} .. received 0 byte",
                        hState.getPeer());
                    return;
                }

                // setRemaining takes the bytes just sent; a result of 0 means the whole frame is
                // out and the write thread is released with success.
                if( hState.setRemaining(nRemainingData) == 0)
                {
                    hState.Signal(true);
                    return;
                }

                // Otherwise another send covers the offset and length the state now reports, using
                // this same callback, until the frame is complete or fails.
                hSocket.BeginSend(hState.getBuffer(), hState.getOffset(), hState.getRemaining(), SocketFlags.None,
                    new System.AsyncCallback(SocketWriteCallback), hState);
            }
            catch (ObjectDisposedException ex)
            {
                // A socket disposed while the send is pending ends here; the false signal makes
                // the write thread reconnect.
                hState._error(false, "SocketWriteCallback> The peer connection has been closed {0} -- {1}", hState.getPeer(), ex.Message);
                hState.Signal(false);
                return;
            }
            catch (SocketException ex)
            {
                hState._error(false, "SocketWriteCallback> Lost tcp communication to {0}... errno {1} -- {2}",
                        hState.getPeer(), ex.SocketErrorCode, ex.NativeErrorCode);
                hState.Signal(false);
                return;
            }
            catch (Exception ex)
            {
                // Any other exception is logged with true as the first argument of _error and the
                // signal keeps the link marked up, so the write thread, checking
                // isGeneralException, fails only this frame without reconnecting.
                hState._error(true, "SocketWriteCallback> Caught a general exception {0} .. {1}", hState.getPeer(), ex.Message);
                hState._error(true, "SocketWriteCallback> stack trace: {0}", ex.StackTrace);
                hState.Signal(true);
                return;
            }
        }
 
        public static void socketWriteThread(Object _SocketClass)
        {
            TorriraSocket hTCPSocket = (TorriraSocket)_SocketClass;

            // Blocks until the first connect succeeds or the service stops.
            Socket hSocket = hTCPSocket.Connect(false, true, "starting sending thread...");
            TorriraLogger logger = hTCPSocket.m_Logger;

            while (hTCPSocket.m_bStop == false)
            {
                // Waits at most 10 ms for a frame, so m_bStop is checked about every 10 ms while
                // the queue is empty.
                IFrame hMessage = hTCPSocket.m_SendingQueue.Pop(10);

                if (hMessage == null && hTCPSocket.m_bSocketConnected == true)
                {
                    continue;
                }

                // While disconnected a popped frame is failed back to the receiver (a null one is
                // ignored by ReplyFailed) and a reconnect is tried without closing the socket
                // first.
                if (hTCPSocket.m_bSocketConnected == false)
                {
                    hTCPSocket.ReplyFailed(hMessage, "SOCKET.DISCONNECTED");

                    hSocket = hTCPSocket.Connect(false, false, "");
                    continue;
                }

                Tag t = new Tag(hMessage.getUserContextId());
                // We have a message to send to our peer system.
                // Create a new socket state.                

                SocketIOSocketState hsocketState = new SocketIOSocketState(hSocket,logger);

                hsocketState.Set(hMessage.Get());

                logger._debug("{0}TorriraSocket.socketWriteThread> sending request {1}",t.getTag() ,hMessage.getCmdName());
                logger._trace("TorriraSocket.socketWriteThread> TX: {0}", hMessage.Get());

                // SocketWriteCallback finishes the send, continuing with partial sends if needed,
                // and signals the state.
                hSocket.BeginSend(hsocketState.getBuffer(), hsocketState.getOffset(), hsocketState.getLength(), 
                    SocketFlags.None, new System.AsyncCallback(SocketWriteCallback), hsocketState);

                // The send outcome becomes the shared connection flag read by Send and the read
                // thread.
                hTCPSocket.m_bSocketConnected = hsocketState.Wait();

                // Either failure returns the frame with SOCKET.DISCONNECTED; only a lost
                // connection leads to a reconnect, a general exception is just logged.
                if (hTCPSocket.m_bSocketConnected == false || hsocketState.isGeneralException() == true)
                {
                    // our messag has not been sent to peer system
                    hTCPSocket.ReplyFailed(hMessage, "SOCKET.DISCONNECTED");

                    if (hTCPSocket.m_bSocketConnected == false)
                    {
                        // Our peer connection has been broken.
                        hSocket = hTCPSocket.Connect(false, false, hsocketState.error());
                    }
                    else
                    {
                        logger._error("{0}TorriraSocket.socketWriteThread>  failed to send message {1}", 
                            t.getTag(), hsocketState.error());
                    }
                    continue;
                }

                // message successfully sent
                logger._debug("{0}TorriraSocket.socketWriteThread> message sent...", t.getTag());
            }

            logger._info("TorriraSocket.socketWriteThread> The service is stopped ... stopping sending thread..");
        }

        /// <summary>
        /// Mirrors SocketWriteCallback for receives: zero bytes read means the peer closed,
        /// setRemaining returning 0 means the buffer is full, otherwise another receive fills the
        /// rest.
        /// </summary>
        private static void SocketReadCallback(IAsyncResult ar)
        {
            SocketIOSocketState hState = (SocketIOSocketState)ar.AsyncState;

            Socket hSocket = hState.getSocket();

            try
            {
                int nRemainingData;

                // EndReceive returns the bytes read by this call.
                nRemainingData = hSocket.EndReceive(ar);

                if (nRemainingData == 0)
                {
                    hState.Signal(false);
                    hState._error(false, "SocketReadCallback> communication lost on peer system {0} .. received 0 byte",
                        hState.getPeer());
                    return;
                }

                if( hState.setRemaining(nRemainingData) == 0)
                {
                    hState.Signal(true);
                    return;
                }

                hSocket.BeginReceive(hState.getBuffer(), hState.getOffset(), hState.getRemaining(), SocketFlags.None,
                       new System.AsyncCallback(SocketReadCallback), hState);
            }
            catch (ObjectDisposedException ex)
            {
                hState._error(false, "SocketReadCallback> The peer connection has been closed {0} -- {1}",
                    hState.getPeer(), ex.Message);
                hState.Signal(false);
                return;
            }
            catch (SocketException ex)
            {
                hState._error(false, "SocketReadCallback> Lost tcp communication to {0}... errno {1} -- {2}",
                        hState.getPeer(), ex.SocketErrorCode, ex.NativeErrorCode);
                hState.Signal(false);
                return;
            }
            catch (Exception ex)
            {
                // As in the write callback, a general exception signals true and marks the state,
                // so the read thread can tell it from a lost link.
                hState._error(true, "SocketReadCallback> Caught a general exception {0} .. {1}", 
                    hState.getPeer(), ex.Message);
                hState._error(true, "SocketReadCallback> stack trace: .. {0}", ex.StackTrace);
                hState.Signal(true);
                return;
            }
        }

        private static void socketReadThread(Object _SocketClass)
        {
            TorriraSocket hTCPSocket = (TorriraSocket)_SocketClass;
            // Like the write thread, blocks in Connect until the link is up or the service stops.
            Socket hSocket = hTCPSocket.Connect(false, true, "starting receiving thread...");
            TorriraLogger logger = hTCPSocket.m_Logger;

            while (hTCPSocket.m_bStop == false)
            {

                // Each frame is read with two waits: a fixed-size header, then a body state built
                // from that header.
                SocketIOSocketState hState = new SocketIOSocketState(hSocket, logger);

                // Set the size of Message on a temp buffer used to received message from peer system. (the size is the first 5 bytes);
                hState.Set(5);

                // The receive starts at offset 0 of the header buffer; any shortfall is completed
                // by the callback chain.
                hSocket.BeginReceive(hState.getBuffer(), 0, hState.getLength(), SocketFlags.None,
                     new System.AsyncCallback(SocketReadCallback), hState);

                // Wait for reply.
                hTCPSocket.m_bSocketConnected = hState.Wait();
                
                // A failed header read closes the socket (bClose true) before reconnecting, and
                // here a general exception is handled the same way, unlike the body read below.
                if(hTCPSocket.m_bSocketConnected == false 
                    || hState.isGeneralException() == true)
                {
                    // try to reconnect.
                    hSocket = hTCPSocket.Connect(true, false, hState.error());
                    continue;
                }
 
                // We have received the size of the message; so set the buffer to receive the body of the message.

                SocketIOSocketState hState2 = new SocketIOSocketState(hSocket, logger);

                hState2.Set(hState.getBuffer());

                hSocket.BeginReceive(hState2.getBuffer(), 0, hState2.getLength(), SocketFlags.None,
                        new System.AsyncCallback(SocketReadCallback), hState2);

                hTCPSocket.m_bSocketConnected = hState2.Wait();

                // For the body only a lost link closes and reconnects; a general exception drops
                // this frame and the loop goes back to reading a header.
                if (hTCPSocket.m_bSocketConnected == false 
                    || hState2.isGeneralException() == true)
                {
                    // reconnect to new Server.

                    if(hTCPSocket.m_bSocketConnected == false)
                    {
                        // Lost socket connection to our peer. Try to reconnect and get the current error for logging
                        hSocket = hTCPSocket.Connect(true, false, hState2.error());
                    }
                    else
                    {
                        // we have a general exception
                        logger._error("TorriraSocket.socketReadThread> {0} -- continue reading ...", hState2.error());
                    }
                    continue;
                }

                // The complete body is handed to the receiver on this read thread.
                hTCPSocket.Reply(hState2.getBuffer());
            }
            logger._debug("TorriraSocket.socketReadThread> The service is stopped ... stopping receiving thread.");
        }

        private void ReplyFailed(IFrame message, String szReason)
        {

            // With no receiver, a failed frame is only logged.
            if (m_CallBackReceiver == null)
            {
                // We are here because our peer system called our listener.
                m_Logger._warning("TorriraSocket.Receive> Receiving message is ignored, No callback set...");
                return;
            }
            // A null frame comes from the write thread when its queue wait timed out while
            // disconnected.
            if (message == null)
            {
                return;
            }

            // The reason is written into the frame, which is then returned to the receiver like a
            // reply.
            message.Reason(errorclass.failStatus, szReason);
            m_CallBackReceiver.Receive(message);

        }

        private void Reply(byte[] buffer)
        {
            if (m_CallBackReceiver == null)
            {
                // We are here because our peer system called our listener.
                m_Logger._warning("TorriraSocket.Receive> Receiving message is ignored, No callback set...");
                return;
            }

            // The raw body bytes are wrapped as a ReplyMessage before delivery.
            ReplyMessage hMessage = new ReplyMessage(buffer);
            m_Logger._trace("TorriraSocket.Reply> RX: {0}", hMessage.Get());

            m_CallBackReceiver.Receive(hMessage);
        }
    }
}
