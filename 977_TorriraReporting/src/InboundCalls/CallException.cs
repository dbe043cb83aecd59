/*
 * Exception that records the id of the call whose replay failed, as CCall.process raises it. The
 * text goes to m_msg rather than the Exception base constructor, and the call id is Guid.Empty
 * unless given.
 */
using System;

namespace Torrira.Reporting.InboundCalls
{
    public class CallException : Exception
    {
        private Guid m_callId;
        private string m_msg = "";
        public CallException()
        {
            m_msg = "Call exception occurred";
            m_callId = Guid.Empty;
        }
        public CallException(string msg)
        {
            m_msg = msg;
            this.m_callId = Guid.Empty;
        }
        public CallException(string msg, Guid callId)
        {
            m_msg = msg;
            m_callId = callId;
        }
        public Guid getCallId()
        {
            return m_callId;
        }
    }
}
