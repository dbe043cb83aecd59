/*
 * Collects the events of one inbound call and, when process runs, replays them in list order to
 * work out the call duration, the ACD queue time, the talk time, the wait before the first agent
 * and several flags. The flags are: reached an agent, dropped in IVR, abandoned before any action,
 * and managed. addCallEvent appends events and pulls the call time back to the earliest event.
 * process must run after the events are added and before the getters are read, because the getters
 * return the fields it fills. The flag getters and wrapUpTime report false or 0 until process has
 * replayed an END_CALL that follows a NEW_CALL. Segments still open at the last event are measured
 * up to DateTime.Now, and any replay failure is rethrown as CallException carrying the call id.
 */
using System;
using System.Collections.Generic;
using NLog;

/// <summary>
/// Summary description for CCall
/// </summary>

namespace Torrira.Reporting.InboundCalls
{
    public class CCall
    {
        private int m_projectId;
        private Guid m_callId;

        /// <summary>
        /// Set true when process replays a NEW_CALL while the state is still unset; process returns
        /// it, but isValidCall reads m_processCall instead.
        /// </summary>
        private bool m_isAValidCall;

        //VI Commentaire --> Contient un eEventCall == ENTER_ACD
        private bool m_callAction;

        //VI Commentaire --> Contient un eEventCall == CONNECT_AGENT --> Si l'appel a permis à l'utilisateur de parler à un INTERVIEWER
        private bool m_callConnected;

        /// <summary>
        /// Becomes true only when an END_CALL is replayed after a NEW_CALL; it gates isValidCall,
        /// wrapUpTime and the flag getters.
        /// </summary>
        private bool m_processCall;
        /// <summary>
        /// Starts at CS_NOT_SET (0), moves to CS_IN_CALL on the first NEW_CALL and to CS_TERMINATED
        /// on END_CALL; an END_CALL seen while unset is ignored.
        /// </summary>
        private CALL_STATE m_currentState;
        /// <summary>
        /// Time of the NEW_CALL event, the base from which m_callDuration is measured.
        /// </summary>
        private DateTime m_callDate;

        /// <summary>
        /// All four durations are whole seconds, truncated from TimeSpan.TotalSeconds.
        /// </summary>
        private int m_callDuration;
        /// <summary>
        /// Sum of the ENTER_ACD to LEAVE_ACD spans that end before the first agent connection.
        /// </summary>
        private int m_timeAcd;
        private int m_talkTime;
        /// <summary>
        /// Copy of m_timeAcd taken at the first CONNECT_AGENT, floored at 0.
        /// </summary>
        private int m_waitTime;
        /// <summary>
        /// True when process sees the event that matches the managedState passed to it.
        /// </summary>
        private bool m_callManaged;
        /// <summary>
        /// Starts as the constructor time and is lowered by addCallEvent to the earliest event
        /// time; Schedule uses it to place the call in a slot and date.
        /// </summary>
        private DateTime m_callTime;
        private List<CCallEvent> m_eventList = new List<CCallEvent>();
        /// <summary>
        /// Defaults to true and is cleared by any ENTER_ACD, so a processed call that never queued
        /// counts as dropped in IVR.
        /// </summary>
        private bool m_dropIVR = true;
        /// <summary>
        /// Only set from outside through the property; the getter hides it as 0 until the call is
        /// processed.
        /// </summary>
        private long m_wrapUpTime;
        /// <summary>
        /// Stays Guid.Empty until addSessionId is called.
        /// </summary>
        private Guid m_sessionId = Guid.Empty;
        public CCall(int projectId, Guid callId, DateTime callTime)
        {
            m_projectId = projectId;
            m_callId = callId;
            m_callTime = callTime;
        }
        /// <summary>
        /// Returns m_processCall (an END_CALL was seen), not the NEW_CALL-based value that process
        /// returns.
        /// </summary>
        public bool isValidCall()
        {
            return m_processCall;
        }
        /// <summary>
        /// Reads 0 for an unprocessed call, so report totals add nothing for it.
        /// </summary>
        public long wrapUpTime
        {
            get
            {
                if (!m_processCall)
                {
                    return 0;
                }
                return m_wrapUpTime;
            }
            set { m_wrapUpTime = value; }
        }
        public void addSessionId(Guid sessionId)
        {
            m_sessionId = sessionId;
        }
        public Guid getSessionId()
        {
            return m_sessionId;
        }
        public Guid getCallId()
        {
            return m_callId;
        }
        public DateTime getDateTime()
        {
            return m_callTime;
        }
        /// <summary>
        /// Events are kept in arrival order and process replays them without sorting, so the
        /// durations assume the events arrive in time order.
        /// </summary>
        public void addCallEvent(CCallEvent callEvent)
        {
            LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("ReportTelephonyMng.CCall.AddCallEvent CallId: " + callEvent.getCallId().ToString() + " EventId: " + callEvent.getEventId().ToString());
            DateTime eventTime = callEvent.getDateTime();
            // Example: a call built at 10:00:05 that receives an event stamped 10:00:02 moves
            // m_callTime to 10:00:02; a later event never moves it forward.
            if (eventTime < m_callTime)
            {
                m_callTime = eventTime;
            }
            m_eventList.Add(callEvent);
        }
        public int getCallDuration()
        {
            return m_callDuration;
        }
        public bool isConnectedToAgent()
        {
            if (!m_processCall)
            {
                return false;
            }
            return m_callConnected;
        }
        /// <summary>
        /// True for a processed call when no ENTER_ACD, LEAVE_ACD or CONNECT_AGENT was replayed,
        /// since each of those sets m_callAction.
        /// </summary>
        public bool isCallAbandonBeforeAction()
        {
            if (!m_processCall)
            {
                return false;
            }
            return !m_callAction;
        }
        public bool isCallManageable()
        {
            if (!m_processCall)
            {
                return false;
            }
            return m_callManaged;
        }
        public bool isDropInIVR()
        {
            if (!m_processCall)
            {
                return false;
            }
            return m_dropIVR;
        }
        public int getTalkTime()
        {
            return m_talkTime;
        }
        /// <summary>
        /// Turns managedState into the one event type whose presence marks this call as managed;
        /// any other value maps to NEW_CALL.
        /// </summary>
        public bool process(CallManaged managedState)
        {
            // DateTime.MinValue in the two start times means "no open queue or talk segment"; the
            // *Tmp values hold provisional spans measured to now.
            DateTime timeBegTimeAcd = DateTime.MinValue;
            DateTime timeBegTalk = DateTime.MinValue;
            EventCall newCallEvent = EventCall.NEW_CALL;
            bool updateTalkTime = false;
            bool connectedProcessed = false;
            bool firstConnected = true;

            switch (managedState)
            {
                case CallManaged.NEW_ACD_MANAGED:
                    {
                        newCallEvent = EventCall.ENTER_ACD;
                        break;
                    }
                case CallManaged.NEW_AGENT_MANAGED:
                    {
                        newCallEvent = EventCall.CONNECT_AGENT;
                        break;
                    }
                case CallManaged.NEW_IVR_MANAGED:
                    {
                        newCallEvent = EventCall.ENTER_IVR;
                        break;
                    }
                default:
                    {
                        newCallEvent = EventCall.NEW_CALL;
                        break;
                    }
            }
            try
            {
                int talkTimeTmp = 0;
                int callDurationTmp = 0;
                int timeAcdTmp = 0;
                foreach (CCallEvent callEvent in this.m_eventList)
                {
                    // A talk segment opened by CONNECT_AGENT is closed by the next event of any
                    // type; e.g. connect at 10:01:00 and next event at 10:04:30 adds 210 s.
                    if (updateTalkTime)
                    {
                        TimeSpan talkT = callEvent.getDateTime().Subtract(timeBegTalk);
                        this.m_talkTime += (int)talkT.TotalSeconds;
                        talkTimeTmp = 0;
                        updateTalkTime = false;
                    }
                    switch ((EventCall)callEvent.getEventId())
                    {
                        case EventCall.NEW_CALL:
                            {
                                if (this.m_currentState == CALL_STATE.CS_NOT_SET)
                                {
                                    m_currentState = CALL_STATE.CS_IN_CALL;
                                    m_callDate = callEvent.getDateTime();
                                    // Provisional duration up to the current clock, kept only if
                                    // no END_CALL follows to replace it.
                                    callDurationTmp = (int)DateTime.Now.Subtract(m_callDate).TotalSeconds;
                                    m_isAValidCall = true;
                                    m_callAction = false;
                                    if (newCallEvent == EventCall.NEW_CALL)
                                    {
                                        this.m_callManaged = true;
                                    }
                                }
                                break;
                            }
                        case EventCall.ENTER_IVR:
                            {
                                //callEvent = IVR
                                if (newCallEvent == EventCall.ENTER_IVR)
                                {
                                    this.m_callManaged = true;
                                }
                                break;
                            }
                        case EventCall.ENTER_ACD:
                            {
                                // Entering the ACD means the call left the IVR and counts as an
                                // action.
                                this.m_dropIVR = false;
                                this.m_callAction = true;
                                timeBegTimeAcd = callEvent.getDateTime();
                                if (newCallEvent == EventCall.ENTER_ACD)
                                {
                                    m_callManaged = true;
                                }
                                // Queue time is only counted until the first agent connection; the
                                // open span is measured to now until a LEAVE_ACD closes it.
                                if (!connectedProcessed)
                                {
                                    timeAcdTmp = (int)DateTime.Now.Subtract(timeBegTimeAcd).TotalSeconds;
                                }
                                break;
                            }
                        case EventCall.LEAVE_ACD:
                            {
                                this.m_callAction = true;
                                // A LEAVE_ACD with no open ENTER_ACD adds nothing; e.g. ENTER at
                                // 10:00:10 and LEAVE at 10:00:40 adds 30 s and drops the
                                // provisional value.
                                if (timeBegTimeAcd != DateTime.MinValue)
                                {
                                    if (!connectedProcessed)
                                    {
                                        TimeSpan timeAcd = callEvent.getDateTime().Subtract(timeBegTimeAcd);
                                        m_timeAcd += (int)timeAcd.TotalSeconds;
                                        timeAcdTmp = 0;
                                    }
                                    timeBegTimeAcd = DateTime.MinValue;
                                }
                                break;
                            }
                        case EventCall.CONNECT_AGENT:
                            {
                                updateTalkTime = true;
                                connectedProcessed = true;
                                if (newCallEvent == EventCall.CONNECT_AGENT)
                                {
                                    this.m_callManaged = true;
                                }
                                this.m_callConnected = true;
                                this.m_callAction = true;
                                timeBegTalk = callEvent.getDateTime();
                                // Only the first connection fixes the wait time, so later
                                // transfers or reconnections do not change it.
                                if (firstConnected)
                                {
                                    firstConnected = false;
                                    this.m_waitTime = this.m_timeAcd;
//VI Invalid case : Data corruption
                                    if (this.m_waitTime < 0)
                                    {
                                        this.m_waitTime = 0;
                                    }
                                }
                                // Provisional talk time to now, reset to 0 when the next event
                                // closes the segment.
                                talkTimeTmp = (int)DateTime.Now.Subtract(timeBegTalk).TotalSeconds;
                                break;
                            }
                        case EventCall.CALLER_HANG:
                            {
                                break;
                            }
                        case EventCall.END_CALL:
                            {
                                // Example: NEW_CALL at 10:00:00 and END_CALL at 10:05:30 give a
                                // duration of 330 s and mark the call processed.
                                if (this.m_currentState != CALL_STATE.CS_NOT_SET)
                                {
                                    this.m_currentState = CALL_STATE.CS_TERMINATED;
                                    DateTime endCall = callEvent.getDateTime();
                                    TimeSpan ts = endCall.Subtract(this.m_callDate);
                                    this.m_callDuration = (int)ts.TotalSeconds;
                                    this.m_processCall = true;
                                    callDurationTmp = 0;
                                }
                                break;
                            }
                        case EventCall.CPA_COMPLETED:
                        case EventCall.LEAVE_IVR:
                        case EventCall.DISCONNECT_AGENT:
                        default: { break; }
                    }
                }
                // Any provisional value left after the loop belongs to a segment still open at the
                // last event, so it is added as measured against the current clock.
                if (talkTimeTmp > 0)
                {
                    this.m_talkTime += talkTimeTmp;
                }
                if (callDurationTmp > 0)
                {
                    this.m_callDuration = callDurationTmp;
                }
                if (timeAcdTmp > 0)
                {
                    this.m_timeAcd += timeAcdTmp;
                }
            }
            catch (Exception e)
            {
                // Only the message of the original exception is carried over, together with this
                // call's id.
                throw new CallException(e.Message, m_callId);
            }
            // True once a NEW_CALL was replayed, even if no END_CALL followed.
            return m_isAValidCall;
        }
        public int getWaitTime()
        {
            return m_waitTime;
        }
        public int projectId
        {
            get { return m_projectId; }
            set { m_projectId = value; }
        }

        //##########################################################################################

        private enum CALL_STATE
        {
            CS_NOT_SET = 0,
            CS_IN_CALL = 1,
            CS_TERMINATED = 100
        }
    }
}
