/*
 * Carries one asynchronous connect attempt between the thread that starts it and the completion
 * callback. The starter builds it with the new socket and server entry, passes it as the
 * BeginConnect state and blocks in Wait. The callback records any error text through _error and
 * then calls Connected, whose Set releases Wait with the outcome.
 */
using System;
using System.Threading;
using System.Net.Sockets;
using Torrira.CatiProxy.Core.Trace;
using Torrira.CatiProxy.Parameter;


namespace Torrira.CatiProxy.Core.Network
{
    public class SocketConnectState
    {
        private Socket m_hSocket = null;
        /// <summary>
        /// Auto-reset, so one Connected call releases one Wait; a Connected that comes before Wait
        /// stays signalled until Wait consumes it.
        /// </summary>
        private AutoResetEvent m_hEvent = new AutoResetEvent(false);
        private CSocketHandler m_ConnectParameter = null;
        /// <summary>
        /// UTC ticks at construction, used only to log connect time; a tick is 100 ns, so a
        /// difference of 2,500,000 means 250 ms.
        /// </summary>
        private long m_lStartedTick = 0L;
        private bool m_bConnected = false;
        private String m_Error ="";
        
        private TorriraLogger m_Logger = new TorriraLogger("TorriraSocket", "");

        public SocketConnectState(Socket hSocket, CSocketHandler _ConnectParameter)
        {
            m_lStartedTick = DateTime.UtcNow.Ticks;
            m_hSocket = hSocket;
            m_bConnected = false;
            m_ConnectParameter = _ConnectParameter;
        }

        ~SocketConnectState()
        {
            m_hEvent.Close();
            m_hEvent = null;
        }

        public string getPeer()
        {
            string szstr = "";

            try
            {
                szstr = m_ConnectParameter.getPeerLocation();
            }
            catch (Exception ex)
            {
                m_Logger._warning("SocketConnectState.getPeer> unable to get peer address -- caught an exception {0}", ex.Message);
            }

            return szstr;
        }

        public void Connected(bool bConnected)
        {
            if(bConnected == true)
            {
                m_Logger._info("SocketConnectState.Connected> connected elapse time is : {0}",
                DateTime.UtcNow.Ticks - m_lStartedTick);
            }

            // Stored before Set so the thread released from Wait reads the final result.
            m_bConnected = bConnected;
            m_hEvent.Set();
        }

        public Socket getSocket()
        {
            return m_hSocket;
        }

        public bool Wait()
        {
            m_hEvent.WaitOne();
            return m_bConnected;
        }

        public void _error(String fmt, params object[] paramlist)
        {
            // Cleared first so a format failure leaves an empty message, not one from an earlier
            // call.
            m_Error = String.Empty;

            try
            {
                m_Error = String.Format(fmt, paramlist);
            }
            catch (Exception ex)
            {
                m_Logger._warning("SocketConnectState._error> unable to set error message -- caught an exception {0}", ex.Message);
            }
        }

        public string error()
        {
            return m_Error;
        }

        public Boolean isConnected()
        {
            return m_bConnected;
        }
    }
}
