/*
 * Groups the string codes and integer statuses shared by the network and monitoring code.
 * MonitoringSession.createSession returns dispatchernotcreated, success, disable and sessionexist.
 * The other strings name socket, service and registration failures, and the integers are status
 * codes 1 to 4.
 */
namespace Torrira.CatiProxy.Core
{
    class errorclass
    {

        public const string socketRequestTimeout	= "SOCKET.REQUEST.TIMEOUT";
        public const string socketdisconnected		= "SOCKET.DISCONNECTED";
        public const string servicestopped			= "SERVICE.STOPPED";
        public const string socketthreadstopped		= "SOCKET.THREAD.STOP";
        public const string agentnotregister		= "AGENT.NOT.REGISTER";
        public const string noserverfound			= "NO-SERVER-FOUND";
        public const string dispatchernotcreated	= "DISPATCHER-NOT-CREATED";
        public const string createsessionsuccess	= "success";
		public const string createsessionfailed		= "failed";
		public const string audioenable				= "enable";
		public const string audiodisable			= "disable";
		public const string createsessionexist		= "sessionexist";

        public const int successStatus			= 1;
        public const int failStatus				= 2;
        public const int inprogressStatus		= 3;
        public const int serviceStoppedStatus	= 4;
    }

}
