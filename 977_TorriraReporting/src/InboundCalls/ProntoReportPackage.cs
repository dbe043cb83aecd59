/*
 * Collects the call events of one inbound report run and turns them into per-call, per-project,
 * per-date and per-agent totals. Events arrive through addCallEvent, which creates one CCall per
 * call id on its first event, registers that call's day, and links the call to its project and to
 * each agent session it touched. addSchedule then hands every collected call to a Schedule.
 * processCall, processSchedule and processAgents fill the date, schedule and agent reports, and
 * all three forward to that Schedule, so addSchedule has to run before them. Agent names are
 * loaded from the session history tables in batches, and the get…Enumerator methods expose the
 * results to report writers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using NLog;

namespace Torrira.Reporting.InboundCalls
{
    /// <summary>
    /// ReportTelephonyMng builds one instance per query and fills it while reading rows; none of
    /// its dictionaries is ever cleared, so an instance serves a single report.
    /// </summary>
    public class ProntoReportPackage
    {
        private ProntoReportDBManager m_dbManager;
        private DateTime m_beginDate;
        private DateTime m_endDate;
        private double m_dateBias;

        //List of Call information
        private Dictionary<Guid, CCall> m_listOfCall = new Dictionary<Guid, CCall>();
        //List of inbound project
        private Dictionary<Int32, ProjectInboundReport> m_listOfProjectInbound = new Dictionary<int, ProjectInboundReport>();
        /// <summary>
        /// Calendar days, with the time part zeroed, that have at least one call, kept in date
        /// order. addCallEvent creates each entry and processCall fills it.
        /// </summary>
        private SortedDictionary<DateTime, DateReport> m_listOfCallPerDate = new SortedDictionary<DateTime, DateReport>();


        /// <summary>
        /// Maps a session id to the ids of calls seen with that session. A call id is appended once
        /// for each event carrying the session, so it can appear more than once in a list.
        /// </summary>
        private Dictionary<Guid, List<Guid>> m_listOfCallPerSession = new Dictionary<Guid, List<Guid>>();
        /// <summary>
        /// Whole-period totals per agent, built in retrieveListOfAgents and ordered by whatever
        /// ordering InterviewerPronto defines.
        /// </summary>
        private SortedDictionary<InterviewerPronto, AgentReport> m_listOfAgentReport = new SortedDictionary<InterviewerPronto, AgentReport>();
        /// <summary>
        /// For each agent, one AgentReport per calendar day on which that agent's sessions had
        /// calls.
        /// </summary>
        private SortedDictionary<InterviewerPronto, SortedDictionary<DateTime, AgentReport>> m_listOfAgentsPerDate = new SortedDictionary<InterviewerPronto, SortedDictionary<DateTime, AgentReport>>();
        /// <summary>
        /// Maps a session id to the agent read from the database; the first row seen for a session
        /// is the one kept.
        /// </summary>
        private Dictionary<Guid, InterviewerPronto> m_listOfAgentPerSession = new Dictionary<Guid, InterviewerPronto>();

        //keep track of phone number generate
        private Dictionary<Int32, String> m_listPhoneNumber = new Dictionary<int, string>();

        /// <summary>
        /// Set by addSchedule. processCall, processSchedule, processAgents and the schedule-backed
        /// enumerators all dereference it.
        /// </summary>
        private Schedule m_schedule;

        /// <summary>
        /// Placeholder in s_queryAgent that execAgentQuery replaces with a comma-separated list of
        /// quoted session ids.
        /// </summary>
        private static String s_listAgent = "##AGENT_LIST##";
        /// <summary>
        /// Joins session history to directory names. execAgentQuery reads its columns 0, 1 and 2 by
        /// position, as Guid, Int32 and String.
        /// </summary>
        private static String s_queryAgent = "SELECT SessionId, AgentId, Text FROM dbo.History_Session, dbo.History_DirSrvObjName Where AgentId = dbo.History_DirSrvObjName.Id AND dbo.History_Session.SessionId IN (##AGENT_LIST##)";

        //liste of talk time grouping
        private List<uint> m_waitList = new List<uint>();

        /// <summary>
        /// Only stores its arguments; the caller supplies projects, events and the schedule
        /// afterwards.
        /// </summary>
        protected internal ProntoReportPackage(ProntoReportDBManager dbManager, DateTime beginDate, DateTime endDate, double dateBias)
        {
            m_dbManager = dbManager;
            m_beginDate = beginDate;
            m_endDate = endDate;
            m_dateBias = dateBias;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate project id, which is why callers
        /// check hasProntoProject first.
        /// </summary>
        protected internal void addProntoProject(ProjectInboundReport projectInbound)
        {
            m_listOfProjectInbound.Add(projectInbound.projectId, projectInbound);
        }

        protected internal Boolean hasProntoProject(Int32 projectId)
        {
            return m_listOfProjectInbound.ContainsKey(projectId);
        }

        // call for each call event in the database
        // project id = 0 should be processed only if it is for an Agent
        protected internal void addCallEvent(CCallEvent callEvent, Int32 projectId, Int64 duration, Guid sessionId)
        {
            // One call usually reaches this method several times, once per event. Only the first
            // event creates the CCall, and that event's time decides both the call's day and its
            // wrap-up value.
            LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("ReportTelephonyMng.ProntoReportPackage.AddCallEvent CallId: " + callEvent.getCallId().ToString() + " EventId: " + callEvent.getEventId().ToString());
            Guid callid = callEvent.getCallId();
            CCall call = null;
            if (!m_listOfCall.ContainsKey(callid))
            {
                //first event for the call
                call = new CCall(projectId, callid, callEvent.getDateTime());
                // Later events for the same call leave wrapUpTime unchanged, so the duration
                // delivered with the first event is the one kept.
                call.wrapUpTime = duration;
                m_listOfCall.Add(callid, call);
                // Strips the time of day, so an event at 14:35 keys to midnight of the same day
                // and all calls of one day share a DateReport.
                DateTime date = new DateTime(call.getDateTime().Year, call.getDateTime().Month, call.getDateTime().Day);
                if (!m_listOfCallPerDate.ContainsKey(date))
                {
                    // The DateReport receives whatever list m_waitList refers to at this moment.
                    // After a call to addWaitList, calls added later hand over the new list object
                    // instead.
                    m_listOfCallPerDate.Add(date, new DateReport(date.Year, date.Month, date.Day, m_waitList));
                }
            }
            else
            {
                //not the first event for the call
                call = m_listOfCall[callid];
            }

            //push to a proper project
            if (projectId != 0)
            {
                // A call first seen with project 0 adopts the first non-zero project id that
                // arrives for it. Once set, later ids do not replace it.
                if (call.projectId == 0)
                {
                    call.projectId = projectId;
                }
                LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("ReportTelephonyMng.ProntoReportPackage.addCallEvent Add Call to m_listOfProjectInbound CallId: " + call.getCallId().ToString());
                // An event whose project id was never registered through addProntoProject still
                // creates or extends its call, but the call is added to no project report.
                if (m_listOfProjectInbound.ContainsKey(projectId))
                {
                    m_listOfProjectInbound[projectId].addCall(call);
                }
            }

            //add to list of agent
            if (sessionId != Guid.Empty)
            {
                if (!m_listOfCallPerSession.ContainsKey(sessionId))
                {
                    m_listOfCallPerSession.Add(sessionId, new List<Guid>());
                }
                //push to a proper agent
                m_listOfCall[callid].addSessionId(sessionId);
                m_listOfCallPerSession[sessionId].Add(callid);
            }

            // The event is attached to the call only after project and session linking are done.
            LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("ReportTelephonyMng.ProntoReportPackage.addCallEvent Add CallEvent to m_listOfCall CallId: " + callEvent.getCallId().ToString() + " EventId: " + callEvent.getEventId().ToString());
            //add this project event to the call list
            m_listOfCall[callid].addCallEvent(callEvent);

        }

        //add schedule
        public void addSchedule(Schedule schedule)
        {
            // Replaces any schedule set earlier. The wait list is passed to the schedule before
            // the calls are added.
            m_schedule = schedule;
            m_schedule.addWaitList(m_waitList);
            // A call whose project id has no registered project is passed to the schedule with a
            // null project.
            foreach (KeyValuePair<Guid, CCall> entry in m_listOfCall)
            {
                ProjectReport project = null;
                if (m_listOfProjectInbound.ContainsKey(entry.Value.projectId))
                {
                    project = m_listOfProjectInbound[entry.Value.projectId];
                }
                LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("ReportTelephonyMng.addSchedule.AddCall: " + entry.Value.getCallId().ToString());
                m_schedule.addCall(entry.Value.getDateTime(), entry.Value, project);
            }
        }

        public Schedule getSchedule()
        {
            return m_schedule;
        }

        /// <summary>
        /// Replaces the list reference instead of merging. The new list object reaches DateReports
        /// created after this call, and reaches the schedule through addSchedule or
        /// processSchedule.
        /// </summary>
        public void addWaitList(List<uint> waitList)
        {
            m_waitList = waitList;
        }

        public int getNumberOfInboundProjects()
        {
            return m_listOfProjectInbound.Count;
        }

        public List<KeyValuePair<int, String>> getProjectList()
        {
            List<KeyValuePair<int, String>> result = new List<KeyValuePair<int, string>>();
            foreach (KeyValuePair<int, ProjectInboundReport> project in m_listOfProjectInbound)
            {
                result.Add(new KeyValuePair<int, string>(project.Value.projectId, project.Value.getProjectName()));
            }
            return result;
        }

        /// <summary>
        /// Uses String.GetHashCode as the project key. Calling twice with the same DNIS in one
        /// process returns the same key and stores a single entry. Two different numbers with equal
        /// hash codes share one key, and the string stored first is kept.
        /// </summary>
        public int keepPhoneNumber(String phoneNumber)
        {
            int key = phoneNumber.GetHashCode();
            if (!m_listPhoneNumber.ContainsKey(key))
            {
                m_listPhoneNumber.Add(key, phoneNumber);
            }
            return key;
        }

        public IEnumerator<KeyValuePair<int, ProjectInboundReport>> getProjectInboundEnumerator()
        {
            return m_listOfProjectInbound.GetEnumerator();
        }

        /// <summary>
        /// This and the other enumerators backed by m_schedule need addSchedule to have run first.
        /// </summary>
        public IEnumerator<KeyValuePair<int, CProjectInboundScheduledReport>> getProjectInboundScheduledEnumerator()
        {
            return m_schedule.getProjectListEnumerator();
        }

        public IEnumerator<KeyValuePair<ScheduleEntry, ScheduleReport>> getInboundScheduledEnumerator()
        {
            return m_schedule.getScheduledEnumerator();
        }

        public int getInboundDateCount()
        {
            return m_listOfCallPerDate.Count;
        }

        public IEnumerator<KeyValuePair<DateTime, DateReport>> getInboundDateEnumerator()
        {
            return m_listOfCallPerDate.GetEnumerator();
        }

        public IEnumerator<KeyValuePair<DateTime, DateReport>> getInboundDateScheduleEnumerator()
        {
            return m_schedule.getCallPerDate();
        }

        public IEnumerator<KeyValuePair<InterviewerPronto, AgentReport>> getInboundAgentEnumerator()
        {
            return m_listOfAgentReport.GetEnumerator();
        }

        public IEnumerator<KeyValuePair<InterviewerPronto, SortedDictionary<DateTime, AgentReport>>> getInboundAgentPerDateEnumerator()
        {
            return m_listOfAgentsPerDate.GetEnumerator();
        }

        public IEnumerator<KeyValuePair<InterviewerPronto, SortedDictionary<ScheduleEntry, ScheduleAgentReport>>> getInboundAgentPerScheduleEnumerator()
        {
            return m_schedule.getAgentsScheduledEnumerator();
        }

        public IEnumerator<KeyValuePair<InterviewerPronto, SortedDictionary<DateTime, AgentReport>>> getInboundScheduleAgentPerDateEnumerator()
        {
            return m_schedule.getCallPerAgentPerDate();
        }

        public SortedDictionary<InterviewerPronto, SortedDictionary<ScheduleEntry, ScheduleAgentReport>> getAgentsSchedule()
        {
            return m_schedule.getAgentsSchedule();
        }

        //call to process raw data, such as total call, total talk time etc. 
        public void processCall()
        {
            // Uses CallManaged.NEW_ACD_MANAGED as the default managed state.
            processCall(CallManaged.NEW_ACD_MANAGED);
        }

        /// <summary>
        /// Each call is processed with the given state before it is counted, so DateReport and the
        /// schedule see its derived values. The day entry looked up here was created when the
        /// call's first event arrived in addCallEvent.
        /// </summary>
        public void processCall(CallManaged managedState){

            foreach (KeyValuePair<Guid, CCall> entry in m_listOfCall)
            {
                entry.Value.process(managedState);
                //retrieve the Date of the call
                DateTime date = new DateTime(entry.Value.getDateTime().Year, entry.Value.getDateTime().Month, entry.Value.getDateTime().Day);
                //push the call to list of date
                if (m_listOfCallPerDate.ContainsKey(date))
                {
                    LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("ReportTelephonyMng.ProntoReportPackage.processCall Add Call to m_listOfCallPerDate CallId: " + entry.Value.getCallId().ToString() + " Date:" + date.ToString());
                    m_listOfCallPerDate[date].addCall(entry.Value);
                    LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("ReportTelephonyMng.ProntoReportPackage.processCall m_schedule.addCallPerDate CallId: " + entry.Value.getCallId().ToString() + " Date:" + date.ToString());
                    m_schedule.addCallPerDate(date, entry.Value);
                }
            }
        }

        /// <summary>
        /// Passes the current wait list again, so a list set after addSchedule still reaches the
        /// schedule. Projects are prepared before the schedule itself.
        /// </summary>
        public void processSchedule()
        {
            m_schedule.addWaitList(m_waitList);
            m_schedule.prepareProjects();
            m_schedule.prepareSchedule();
        }

        /// <summary>
        /// Does nothing when no event carried a session id. Otherwise agent names are loaded first,
        /// because prepareAgents receives the session-to-agent map that loading fills.
        /// </summary>
        public void processAgents()
        {
            if (m_listOfCallPerSession.Count > 0)
            {
                retrieveListOfAgents();
                m_schedule.prepareAgents(m_listOfCallPerSession, m_listOfAgentPerSession, m_listOfCall);
            }
        }


        public int getAgentsCount()
        {
            return m_listOfAgentReport.Count;
        }

        /// <summary>
        /// Sends session ids to the database in batches, then builds the whole-period and per-day
        /// agent reports from the calls of each session that has a named agent.
        /// </summary>
        private void retrieveListOfAgents()
        {
            // The check is count > BATCH_SIZE, so a batch is sent once it holds 21 ids. For
            // example, 45 sessions go out as 21, 21 and 3.
            int BATCH_SIZE = 20; //execute the query a total of BATCH_SIZE per execution
            Boolean firstBatch = true;
            string listOfSession = "";
            int count = 0;
            System.Data.SqlClient.SqlDataReader reader = null;

            foreach (KeyValuePair<Guid, List<Guid>> entry in m_listOfCallPerSession)
            {
                // A new batch starts with no separator; every later id in the batch is prefixed
                // with a comma.
                if (firstBatch) //leading , (from second value to last)
                {
                    listOfSession = "";
                    firstBatch = false;
                    count = 0;
                }
                else
                {
                    listOfSession += ", ";
                }
                // Guid.ToString gives the hyphenated form, which is wrapped in single quotes for
                // the SQL IN list.
                listOfSession += "'" + entry.Key.ToString() + "'";
                count++;
                if (count > BATCH_SIZE)
                {
                    execAgentQuery(listOfSession, out reader);
                    listOfSession = "";
                    count = 0;
                    firstBatch = true;
                }
            }
            // Sends the leftover ids that did not fill a whole batch.
            if (count > 0)
            {
                execAgentQuery(listOfSession, out reader);
            }
            // Only the reader from the last execution is handed over here for release and
            // connection close.
            m_dbManager.releaseReaderAndCloseConnection(reader);

            //per agent
            //add those call using the informationon that was just added from the db

            foreach (KeyValuePair<Guid, InterviewerPronto> sessionId in m_listOfAgentPerSession)
            {
                if (m_listOfAgentPerSession.ContainsKey(sessionId.Key))
                {
                    InterviewerPronto agent = sessionId.Value;
                    // Report entries are created lazily, on the first session found for each
                    // agent.
                    if (!m_listOfAgentReport.ContainsKey(agent))
                    {
                        m_listOfAgentReport.Add(agent, new AgentReport(agent.agentId, agent.agentName));
                    }
                    if (!m_listOfAgentsPerDate.ContainsKey(agent))
                    {
                        m_listOfAgentsPerDate.Add(agent, new SortedDictionary<DateTime, AgentReport>());
                    }
                    // A session with no agent row in the database adds no calls to any agent
                    // report.
                    foreach (Guid callId in m_listOfCallPerSession[sessionId.Key])
                    {
                        CCall call = m_listOfCall[callId];
                        LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("ReportTelephonyMng.ProntoReportPackage.retrieveListOfAgents m_listOfAgentReport CallId: " + call.getCallId().ToString() + " AgentId:" + agent.agentId.ToString());
                        m_listOfAgentReport[agent].addCall(call);
                        SortedDictionary<DateTime, AgentReport> agentList;
                        agentList = m_listOfAgentsPerDate[agent];
                        // Uses the same midnight-of-day key as m_listOfCallPerDate, so per-agent
                        // days line up with the date report.
                        DateTime callDate = new DateTime(call.getDateTime().Year, call.getDateTime().Month, call.getDateTime().Day);
                        if (!agentList.ContainsKey(callDate))
                        {
                            agentList.Add(callDate, new AgentReport(agent.agentId, agent.agentName));
                        }
                        LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("ReportTelephonyMng.ProntoReportPackage.retrieveListOfAgents agentList[callDate].addCall(call) CallId: " + call.getCallId().ToString() + " Date:" + callDate.ToString());
                        agentList[callDate].addCall(call);
                    }
                }
            }
        }

        /// <summary>
        /// Fills m_listOfAgentPerSession from the result rows. The reader is released here only
        /// when it returned rows, and the caller closes the connection afterwards.
        /// </summary>
        private void execAgentQuery(String str, out System.Data.SqlClient.SqlDataReader reader)
        {
            String query = m_dbManager.replaceVar(s_queryAgent, s_listAgent, str);

            reader = m_dbManager.ExecuteQuery(query);
            //get the agents based on the result of the query
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    // Columns are read by position, in the SELECT order of s_queryAgent.
                    Guid sessionId = reader.GetGuid(0);
                    int agentId = reader.GetInt32(1);
                    string agentName = reader.GetString(2);
                    //1 guid is for 1 agent name
                    if (!m_listOfAgentPerSession.ContainsKey(sessionId))
                    {
                        m_listOfAgentPerSession.Add(sessionId, new InterviewerPronto(agentId, agentName));
                    }
                }
                m_dbManager.releaseReader(reader);
            }
        }
    }
}
