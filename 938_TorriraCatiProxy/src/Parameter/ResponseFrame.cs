/*
 * Parses the XML body of a peer server reply into a frame, reading the command name, agent id,
 * transaction id and status from fixed paths under dialer-message. The nested interface-message
 * type takes priority over the outer one. The command name then selects the typed response object
 * that wraps the document. Status drives isRequestSuccess and the reason, except for unsolicited
 * event names, which skip status handling. Any parsing error marks the frame unhealthy instead of
 * throwing.
 */
using Torrira.CatiProxy.Core.Trace;
using Torrira.CatiProxy.Frame;
using System;
using System.Xml;

namespace Torrira.CatiProxy.Parameter
{
    public class ResponseFrame : IFrame
    {

        private XmlDocument m_XmlDocument;
        private RemoteSignonResponse m_RemoteSignonResponse;
        private SupervisorSignonResponse m_SupervisorSignonResponse;
        private CommandResponse m_CommandResponse;
        private string          m_szStatus = "";
        public  bool            m_bHealty = true;
        /// <summary>
        /// Status starts as "OK", so a reply without a status element counts as a success.
        /// </summary>
        public ResponseFrame(string szBody) : base("ResponseFrame", Frame.UserFrameId.response)
        {
            m_szMessage = szBody;
            m_szStatus  = "OK";
            try
            {
                m_XmlDocument = new XmlDocument();
                m_XmlDocument.LoadXml(szBody);
                XmlNode node = m_XmlDocument.SelectSingleNode("dialer-message/type");
                if (node != null)
                {

                    m_szCmdName = node.InnerText;
                }
                node = m_XmlDocument.SelectSingleNode("dialer-message/agent-id");
                if (node != null)
                {
                    m_szUserContextId = node.InnerText;
                }


                node = m_XmlDocument.SelectSingleNode("dialer-message/status");
                if (node != null)
                {
                    m_szStatus = node.InnerText;
                }
                // The inner type replaces the outer one when both exist, while the inner agent-id
                // is used only when the outer one was missing or empty.
                node = m_XmlDocument.SelectSingleNode("dialer-message/interface-message/type");
                if (node != null)
                {

                    m_szCmdName = node.InnerText;
                }
                if (m_szUserContextId.Length == 0)
                {
                    node = m_XmlDocument.SelectSingleNode("dialer-message/interface-message/agent-id");
                    if (node != null)
                    {
                        m_szUserContextId = node.InnerText;
                    }
                }
                // A non-numeric id throws into the catch below, which leaves the frame unhealthy.
                node = m_XmlDocument.SelectSingleNode("dialer-message/interface-message/id");
                if (node != null)
                {
                    m_iTransactionId = int.Parse(node.InnerText);
                }
                // Any other command name, including none at all, gets a generic CommandResponse.
                switch (m_szCmdName)
                {

                    case Command.supervisorsignon:

                        m_SupervisorSignonResponse = new SupervisorSignonResponse(m_XmlDocument);
                        break;
                    case Command.remotesignon:
                        m_RemoteSignonResponse = new RemoteSignonResponse(m_XmlDocument);
                        break;
                    default:
                        m_CommandResponse = new CommandResponse(m_XmlDocument);
                        break;
                }
                // Event frames return here, so their reason is never set from the status.
                if (isUnsolictedEvent())
                {
                    return;
                }
                // The raw status becomes the reason and is then upper-cased so that "Ok" counts as
                // success. A failed status replaces the reason with its upper-cased form, so
                // "denied" ends as reason "DENIED".
                Reason(m_szStatus);
                m_szStatus = m_szStatus.ToUpper();
                if( isRequestSuccess() != true)
                {
                    Reason(m_szStatus);                  
                }
            }
            catch (Exception e)
            {
                // Fields read before the failure stay set, and the status "exception.internal"
                // makes isRequestSuccess false.
                m_szStatus = "exception.internal";
                m_bHealty = false;
                Reason(String.Format("ReponseFrame> Not able to process response from peer server ...  parsing xml document failed -- {0}",e.Message) );
            }
        }
        /// <summary>
        /// True for a fixed set of sixteen event command names; Register.Reply uses it to send
        /// frames to the notifier instead of the queue.
        /// </summary>
        public override bool isUnsolictedEvent()
        {
            bool bSolicited = false;
            switch (m_szCmdName)
            {
                case "remote-agent-disconnected":
                case "playing-stop":
                case "recording-stop":
                case "no-sample-available":
                case "evt-project-stopped":
                case "call-disconnect":
                case "evt-call-resume":
                case "evt-receive-call-automatic":
                case "evt-receive-call-preview":
                case "evt-receive-call-adv":
                case "evt-agent-state-changed":
                case "evt-switch-multisession":
                case "evt-line-disconnected":
                case "evt-switch-blend":
                case "evt-dtmf-received":
                case "evt-no-number":
                    bSolicited = true;
                    break;
            }
            return bSolicited;
        }
        public bool isCommand(string szCmd)
        {
            return szCmd == m_szCmdName;
        }
        void SetReponse()
        {

        }
        /// <summary>
        /// Builds the typed response on demand only for supervisor-signon; for any other command
        /// this returns null.
        /// </summary>
        public SupervisorSignonResponse getSupervisorSignonParameters()
        {
            if (m_szCmdName == Command.supervisorsignon)
            {
                if (m_SupervisorSignonResponse == null)
                {
                    m_SupervisorSignonResponse = new SupervisorSignonResponse(m_XmlDocument);
                }
            }
            return m_SupervisorSignonResponse;
        }
        public RemoteSignonResponse getRemoteSignonReponse()
        {
            if (m_szCmdName == Command.remotesignon)
            {
                if (m_RemoteSignonResponse == null)
                {
                    m_RemoteSignonResponse = new RemoteSignonResponse(m_XmlDocument);
                }
            }
            return m_RemoteSignonResponse;
        }
        /// <summary>
        /// Prefers the remote-signon response, then the supervisor one; any other command returns
        /// null, even when a CommandResponse was built.
        /// </summary>
        public override object getResponseParameters()
        {
            object response = null;
           
            if(m_RemoteSignonResponse != null)
            {
                response = m_RemoteSignonResponse;
            }
            else if (m_SupervisorSignonResponse != null)
            {
                response = m_SupervisorSignonResponse;
            }
            else
            {
                response = null;
            }
            return response;
        }
        /// <summary>
        /// Only an exact match with "ok" or "OK" counts as success.
        /// </summary>
        public override bool isRequestSuccess()
        {
            bool isSuccess = false;
            if( m_szStatus == "ok" ||
                m_szStatus == "OK" )
            {
                isSuccess = true;
            }
            return isSuccess;
        }
        public bool isHealty()
        {
            return m_bHealty;
        }
    }
}
