/*
 * Holds the connection and request settings used by the dispatcher. CServer is a string-keyed bag
 * built from "host:port" text. CServerList validates each server by resolving it through a
 * CSocketHandler, queues the ones it accepts and prefers a default server on Pop until that server
 * is trashed. CSocketHandler turns a CServer into an IPv4 address and an unconnected TCP socket,
 * writing any failure into its own error text and the server's reason parameter. RequestParameters
 * is a separate name/value bag for request fields, with key names and command strings defined as
 * constants.
 */
using System;
using System.Collections.Generic;
using Torrira.CatiProxy.Core.Trace;

namespace Torrira.CatiProxy.Parameter
{
    /// <summary>
    /// A process-wide counter shared through a static lock. The pre-increment makes the first id 1,
    /// so issued ids differ from the 0 that Register treats as having no pending id.
    /// </summary>
    public class TransactionIdGenerator
    {
        private static Object m_Lock = new object();
        private static int m_iTransId = 0;
        public static int Get()
        {
            lock (m_Lock)
            {
                return ++m_iTransId;
            }
        }
    }
    /// <summary>
    /// Parameter keys: the "System." entries describe the server, while error and reason hold the
    /// latest failure text written by validation, parsing or socket handling.
    /// </summary>
    public class CServer
    {

        public const String tcpport = "System.tcpport";
        public const string hostname = "System.ComputerName";
        public const String namingserviceadress = "System.NamingServiceAdress";
        public const String serverno = "System.ServerNo";
        public const string servertypename = "System.ServerTypeName";
        public const string ipaddress = "ipadress";
        public const string peerlocation = "peerlocation";
        public const string error = "error";
        public const string reason = "reason";
        /// <summary>
        /// Set by CSocketHandler.CreateSocket when socket creation fails for the default server;
        /// CServerList.Pop then stops returning that server.
        /// </summary>
        bool m_bTrash;
        bool m_bDefault;
        Dictionary<String, String> m_parameters = new Dictionary<string, string>();
        public CServer()
        {

        }

        /// <summary>
        /// An empty string leaves the bag empty and the server not default, and a null string
        /// throws from Length. Otherwise three placeholders are added, and "host1:7000" splits into
        /// hostname "host1", tcpport "7000" and peerlocation "host1:7000". Only the first two colon
        /// fields are used, and text without a colon sets no host or port, so isValidServer later
        /// rejects it.
        /// </summary>
        public CServer(string szConnectionPoint, bool bDefault = true)
        {
            if (szConnectionPoint.Length == 0)
            {
                return;
            }
            m_bDefault = bDefault;
            AddParameter(namingserviceadress, "unknown");
            AddParameter(serverno, "unknown");
            AddParameter(servertypename, "unknown");
            string[] parameters = szConnectionPoint.Split(':');
            if (parameters.Length > 1)
            {
                AddParameter(hostname, parameters[0]);
                AddParameter(tcpport, parameters[1]);
                AddParameter(peerlocation, szConnectionPoint);
            }
        }
        public bool isTrash()
        {
            return m_bTrash;
        }
        public void Trash()
        {
            m_bTrash = true;
        }

        public bool isDefault()
        {
            return m_bDefault;
        }
        /// <summary>
        /// Splits text such as "name=value" on the separator and keeps the first two fields; text
        /// without the separator is ignored.
        /// </summary>
        void AddParameter(string szNameValue, char szSeparator)
        {
            string[] szParameters = szNameValue.Split(szSeparator);
            if (szParameters.Length > 1)
            {
                AddParameter(szParameters[0], szParameters[1]);
            }
        }
        /// <summary>
        /// Null or empty names are ignored and an existing name is overwritten, so error and reason
        /// keep only the latest message.
        /// </summary>
        public void AddParameter(string szName, string szValue)
        {
            if (szName == null || szName.Length == 0)
            {
                return;                        
            }
           
            if (m_parameters.ContainsKey(szName) == false)
            {
                m_parameters.Add(szName, szValue);
            }
            else
            {
                m_parameters[szName] = szValue;
            }

        }
        /// <summary>
        /// Any key makes the bag non-empty, including the placeholders added by the string
        /// constructor when no host or port was given.
        /// </summary>
        public bool isEmpty()
        {
            bool empty = false;
            if (m_parameters.Count == 0)
            {
                empty = true;
            }
            return empty;
        }
        /// <summary>
        /// The port must parse to a non-zero int, and missing or non-numeric text yields the
        /// default 0. The hostname must be non-empty. Each failure writes a message under the error
        /// key and returns false.
        /// </summary>
        public bool isValidServer()
        {
            if (Get(CServer.tcpport, 0) == 0)
            {
                AddParameter(error, String.Format("The tcp port propertie is not valid -- tcpport: {0}", Get(CServer.tcpport, "unlknown")));
                return false;
            }
            if (Get(CServer.hostname, "").Length == 0)
            {
                AddParameter(error, String.Format("The server properties is not valid. Hostname is empty."));
                return false;
            }
            return true;
        }
        /// <summary>
        /// True only when the name exists with a non-empty value.
        /// </summary>
        public bool isParameterExist(string szName)
        {
            bool bFound = false;
            if (m_parameters.ContainsKey(szName) != true)
            {
                return bFound;
            }
            if (m_parameters[szName].Length == 0)
            {
                return bFound;
            }
            return true;
        }

        public string Get(string szName, string szDefault = "")
        {
            if (m_parameters.ContainsKey(szName) != true)
            {
                return szDefault;
            }
            return m_parameters[szName];
        }
        /// <summary>
        /// Missing, empty and unparsable values all return iDefault and record why under the error
        /// key; for example, tcpport "70a0" gives iDefault plus the parse exception text.
        /// </summary>
        public int Get(string szName, int iDefault)
        {
            String szValue = Get(szName, "");
            if (szValue.Length == 0)
            {
                AddParameter(error, String.Format("ConnectParameter.Get> the variable name {0} is empty", szName));
                return iDefault;
            }
            int iValue = iDefault;
            try
            {
                iValue = int.Parse(szValue);
            }
            catch (Exception e)
            {
                AddParameter(error, String.Format("ConnectParameter.Get>  object caught an exception when trying to convert property name {0} with value of({1}) to int  --  exception: {2}", szName, szValue, e.Message));
            }
            return iValue;
        }
    }
    /// <summary>
    /// Accepted servers wait in a FIFO queue, and m_Default is pushed there too when it is valid.
    /// </summary>
    public class CServerList
    {
        Queue<CServer> m_Queue = new Queue<CServer>(); 
        TorriraLogger m_Logger = new TorriraLogger("CServerList");
        CServer m_Default;
        public CServerList()
        {

        }
        public CServerList(string szConnectionPoint)
        {
            setDefault(szConnectionPoint);
        }
        /// <summary>
        /// Going through Push gives the default the same validation and DNS check. On rejection
        /// m_Default is cleared, so Pop falls back to the queue.
        /// </summary>
        public void setDefault(string szConnectionPoint)
        {
            m_Default = new CServer(szConnectionPoint, true);
            if (Push(m_Default) == false)
            {
                m_Logger._warning("CServerList.setDefaut> not able to add default server name {0} --- reason: {1}", m_Default.Get(CServer.hostname, "unknown"), m_Default.Get(CServer.reason, "reason unknown"));
                m_Default = null;
            }
        }
        /// <summary>
        /// Rejects a server with a bad host or port, then rejects it if the CSocketHandler built
        /// for it, which resolves the host in its constructor, reports an error. Before queuing,
        /// peerlocation is rewritten as host:port from the stored fields.
        /// </summary>
        public bool Push(CServer Server)
        {
            if (Server.isValidServer() == false)
            {
                return false;
            }

            CSocketHandler handler = new CSocketHandler(Server);
            if (handler.isHealty() == false)
            {
                m_Logger._warning("ServerList.Push> Server {0} is not healty. Server is rejected -- {1}", Server.Get(CServer.hostname, "hostname.not.found"), handler.getError());
                return false;
            }
            string szHostname = Server.Get(CServer.hostname, "");
            string szTcpPort = Server.Get(CServer.tcpport, "");
            string szPeerLocation = String.Format("{0}:{1}", szHostname, szTcpPort);
            Server.AddParameter(CServer.peerlocation, szPeerLocation);
            m_Logger._info("ServerList.Push> adding server {0} to the list...", szPeerLocation);

            m_Queue.Enqueue(Server);
            return true;

        }
        /// <summary>
        /// While the default exists and is not trashed, each call returns a new handler for it
        /// without touching the queue. After that, each call dequeues one server and returns null
        /// once the queue is empty. Because the default was queued as well, it can come out of the
        /// queue once more after being trashed.
        /// </summary>
        public CSocketHandler Pop()
        {
            if (m_Default != null)
            {
                if (m_Default.isTrash() == false)
                {
                    return new CSocketHandler(m_Default);
                }
            }
            CSocketHandler Handler = null;
            if (m_Queue.Count != 0)
            {
                Handler = new CSocketHandler(m_Queue.Dequeue());
            }
            return Handler;
        }
        /// <summary>
        /// Counts the queued servers, including the default when it was accepted.
        /// </summary>
        public int getCount()
        {
            return m_Queue.Count;
        }
        /// <summary>
        /// Logs each queued server's peerlocation; an exception is logged with its stack instead of
        /// being thrown.
        /// </summary>
        public void Serialize(TorriraLogger Logger)
        {
            try
            {
                foreach (CServer cserver in m_Queue)
                {
                   Logger._info("ServerList.Serialize> One of the available server address to connect to voxcobrige service: {0}", cserver.Get(CServer.peerlocation, ""));
                }
            }
            catch (Exception e)
            {
                Logger._warning("ServerList.Serialize> caugth an exception when looking in server list -- error: {0}", e.Message);
                Logger._warning("ServerList.Serialize> stack: {0}", e.StackTrace);
            }
        }
    }
    /// <summary>
    /// Wraps one CServer: it resolves the address on construction and owns at most one socket.
    /// Health means only that m_szError is empty, so later failures in getTCPPort or CreateSocket
    /// also make the handler unhealthy.
    /// </summary>
    public class CSocketHandler
    {
        CServer m_Server;
        System.Net.Sockets.Socket m_hSocket;
        System.Net.IPEndPoint m_EndPoint;
        Object m_Lock = new object();
        public String m_szError = "";
        TorriraLogger m_Logger = new TorriraLogger("CSocketHandler");
        public CSocketHandler(CServer Server)
        {
            m_Server = Server;
            resolve();
        }
        public CServer getServer()
        {
            return m_Server;
        }
        /// <summary>
        /// Exceptions from parsing or resolving, such as one caused by a null peer string, are
        /// stored as the error instead of being thrown.
        /// </summary>
        public CSocketHandler(String szPeer)
        {
            try
            {
                m_Server = new CServer(szPeer);
                resolve();
            }
            catch (Exception e)
            {
                m_szError = string.Format("ConnectParameter object caught an exception --{0} -- input parameter ConnectParameter( {1})",e.Message,szPeer);
            }
        }
        /// <summary>
        /// Joins the two parts as "peer:port" and parses the result like the single-string form.
        /// </summary>
        public CSocketHandler(string szPeer, string szPort)
        {
            string szConnectPoint = String.Format("{0}:{1}", szPeer, szPort);
            m_Server = new CServer(szConnectPoint);
            resolve();
        }

        public bool isHealty()
        {
            return m_szError.Length > 0 ? false : true;
        }
        public string getError()
        {
            return m_szError;
        }
        /// <summary>
        /// A stored ipaddress is reused and a literal address is stored as it is; otherwise DNS is
        /// queried and the first IPv4 entry is stored. If DNS returns only non-IPv4 entries,
        /// nothing is stored, false is returned and m_szError stays empty. An empty address list or
        /// a lookup exception records an error. The constructors ignore the return value.
        /// </summary>
        bool resolve()
        {
            if (m_Server.isParameterExist(CServer.ipaddress) == true)
            {
                m_Logger._debug("CSocketHandler.resolve> The ip address is already resolved... {0}.", m_Server.Get(CServer.ipaddress, "unknow"));
                return true;
            }
            string szHost = m_Server.Get(CServer.hostname, "");

            System.Net.IPAddress IPAddress;
            if(System.Net.IPAddress.TryParse(szHost,out IPAddress) == true)
            {
                m_Server.AddParameter(CServer.ipaddress, szHost);
                return true;
            }
            bool bResolved = false;
            int iIndex = 0;
            try
            {
                System.Net.IPHostEntry ipHost = System.Net.Dns.GetHostEntry(szHost);
                if (ipHost.AddressList.Length > 0)
                {
                    for (; iIndex < ipHost.AddressList.Length; iIndex++)
                    {
                        if (ipHost.AddressList[iIndex].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            m_Server.AddParameter(CServer.ipaddress, ipHost.AddressList[iIndex].ToString());
                            bResolved = true;
                            break;
                        }
                    }
                }
                else
                {
                    m_szError = String.Format("ConnectParameter.resolve> Trying to resolve hostname {0} but nothing found. No communincation will be established", szHost);
                }
            }
            catch( Exception e)
            {
                bResolved = false;
                m_Server.AddParameter(CServer.reason, e.Message);
                m_szError = String.Format("CSocketHandler.resolve> object caught an exception when trying to get host address for {0} -- error {1}", szHost, e.Message);
            }
            m_Logger._info("CSocketHandler.resolve> The resolved ip address for host {0} is {1}.", m_Server.Get(CServer.hostname,"unknown"), m_Server.Get(CServer.ipaddress, "unknown"));
            return bResolved;
        }
        /// <summary>
        /// Returns null unless a socket exists and reports that it is connected.
        /// </summary>
        public System.Net.Sockets.Socket getConnectedSocket()
        {
            if (m_hSocket == null || m_hSocket.Connected == false)
            {
                return null;
            }
            return m_hSocket;

        }
        /// <summary>
        /// Closes and drops the socket, so the value returned is always null.
        /// </summary>
        public System.Net.Sockets.Socket CloseSocket()
        {
            if (m_hSocket != null)
            {
                m_hSocket.Close();
                m_hSocket = null;
            }
            return m_hSocket;
        }
        public System.Net.IPEndPoint getEndPoint()
        {
            return m_EndPoint;
        }

        /// <summary>
        /// Reuses an existing socket; otherwise builds the endpoint from the resolved address and
        /// port and creates an unconnected TCP stream socket. A missing address makes
        /// IPAddress.Parse throw, and an out-of-range port makes IPEndPoint throw. Either failure
        /// trashes a default server, records the reason and error, and returns null.
        /// </summary>
        public System.Net.Sockets.Socket CreateSocket()
        {
            if (m_hSocket != null)
            {
                return m_hSocket;
            }
            try
            {
                m_EndPoint = new System.Net.IPEndPoint(System.Net.IPAddress.Parse(getIPAddress()), getTCPPort());
                m_hSocket = new System.Net.Sockets.Socket(m_EndPoint.AddressFamily, System.Net.Sockets.SocketType.Stream,
                                       System.Net.Sockets.ProtocolType.Tcp);
              }
            catch (Exception e)
            {
                if (m_Server.isDefault() == true)
                {
                    m_Server.Trash();
                }
                m_Server.AddParameter(CServer.reason, e.Message);
                m_szError = String.Format("ConnectParameter.getSocket> object caught an exception could not create socket on ip address  {0} -- error {1}", getIPAddress(), e.Message);
            }
            return m_hSocket;
        }
        /// <summary>
        /// Missing or non-numeric port text yields 0 and records the error.
        /// </summary>
        public int getTCPPort()
        {
            int iPort = 0;
            string szTcp = m_Server.Get(CServer.tcpport, "");
            try
            {
                iPort = Int32.Parse(szTcp);

            }
            catch (Exception e)
            {
                m_Server.AddParameter(CServer.reason, e.Message);
                m_szError = String.Format("ConnectParameter.getTCPPort>  object caught an exception when trying to convert string ({0}) to int --  exception: {1}", szTcp, e.Message);
                iPort = 0;
            }
            return iPort;
        }
        public String getHostName()
        {
            return m_Server.Get(CServer.hostname, "");
        }
        public string getIPAddress()
        {
            return m_Server.Get(CServer.ipaddress, "");
        }
        public string getPeerLocation()
        {
            return m_Server.Get(CServer.peerlocation, "");
        }
    }
    
    /// <summary>
    /// Key names used in request parameters.
    /// </summary>
    public class Parameters
    {
        public class name
        {
            public const string monitorid = "monitorid";
            public const string agentid = "agentid";
            
            public const string comfirmsignon = "confirmsignon";
            public const string prontono = "prontono";
            public const string projectid = "projectid"; 
            public const string monitortype = "monitortype";
            public const string workstationtype = "workstationtype";    
            public const string workstationid = "workstationid";
            public const string workstationname = "workstationname";
            public const string sessionguid = "sessionguid";
            public const string context = "context";
            public const string signoncmd = "signoncmd";
            public const string mode = "mode";
        }
        public class value
        {
        }
    }

    /// <summary>
    /// Command names; ResponseFrame compares its parsed type against supervisorsignon and
    /// remotesignon to choose the typed response.
    /// </summary>
    public class Command
    {
        public const string monitorstart = "monitor-start";
        public const string monitorstop = "monitor-stop";
        public const string supervisorsignon = "supervisor-signon";
        public const string logoff = "agent-signoff";
        public const string completesignon = "complete-remote-signon";
        public const string remotesignon = "remote-signon";
        public const string localsignon = "local-signon";
    }
    /// <summary>
    /// String name/value pairs for a request, with int overloads that convert on the way in and
    /// out.
    /// </summary>
    public class RequestParameters
    {
        Dictionary<string, string> m_parameters = new Dictionary<string, string>();
        TorriraLogger m_Logger = new TorriraLogger("RequestParameters");    
        public RequestParameters()
        {

        }
     
        public void Set(string szName, int iValue,bool bUpdate = false)
        {
            String szValue = String.Format("{0}", iValue);
            Set(szName, szValue, bUpdate);
        }
        /// <summary>
        /// A null name or value is logged and ignored. An existing name keeps its value unless
        /// bUpdate is true: Set("mode","a") then Set("mode","b") leaves "a", while the second call
        /// with bUpdate true makes it "b".
        /// </summary>
        public void Set(string szName, string szValue, bool bUpdate= false)
        {
            if (szName == null || szValue == null)
            {
                m_Logger._warning("RequestParameters.Set> invalid input parameters -- name({0}), value({1})",szName, szValue);
                return;
            }

            if (m_parameters.ContainsKey(szName) == false)
            {
                m_Logger._trace("RequestParameters.Set> Adding parameters {0} to {1}...", szName, szValue);
                m_parameters.Add(szName, szValue);
            }
            if( bUpdate == true)
            {
                m_Logger._trace("RequestParameters.Set> Updating parameters {0} to {1}...", szName, szValue);
                m_parameters[szName] = szValue;
            }
        }
        public string Get(string szName, string szDefaultvalue = "")
        {
            if (szName == null || szName.Length == 0)
            {
                return szDefaultvalue;
            }
            if (m_parameters.ContainsKey(szName) == false)
            {
                return szDefaultvalue;
            }
            return m_parameters[szName];
        }
        /// <summary>
        /// A missing or empty name returns the default, but a stored non-numeric value makes
        /// Int32.Parse throw to the caller.
        /// </summary>
        public int Get(string szName, int iDefaultvalue = 0)
        {
            if (szName == null || szName.Length == 0)
            {
                return iDefaultvalue;
            }
            if (m_parameters.ContainsKey(szName) == false)
            {
                return iDefaultvalue;
            }
            return Int32.Parse(m_parameters[szName]);
        }
        /// <summary>
        /// A null name is logged and ignored, and an unknown name does nothing.
        /// </summary>
        public void Remove(string szName)
        {
            if (szName == null )
            {
                m_Logger._warning("RequestParameters.Remove> invalid input parameter ... not able to remove parameter from list", szName);
                return;
            }
            if (m_parameters.ContainsKey(szName) == true)
            {
                m_Logger._trace("RequestParameters.Remove> Removing parameters {0} from list", szName);

                m_parameters.Remove(szName);
                return;
            }
        }
        /// <summary>
        /// True only when the name exists with a non-null, non-empty value.
        /// </summary>
        public bool isPresent(string szName)
        {
            bool bIsPresent = m_parameters.ContainsKey(szName);
            if( bIsPresent == true && m_parameters[szName] != null )
            {
                bIsPresent = m_parameters[szName].Length > 0 ? true : false;
            }
            else
            {
                bIsPresent = false;
            }
            return bIsPresent;
        }
        public void Clear()
        {
            m_parameters.Clear();
        }

    }

}
