/*
 * Builds ProntoReportPackage instances from the telephony history database for inbound calls
 * grouped by dialed number (DNIS). A ReportTelephonyMng opens a ProntoReportDBManager and counts
 * the History_CallEvent indexes when constructed. CreateInboundDNISReportPackage fills a SQL
 * template with the date range, time zone, project ids and, optionally, a DNIS list.
 * processQueryDNIS then streams the result rows into the package, creating one project report per
 * distinct DNIS and making one addCallEvent call per row. The file also defines the call event
 * value type, the per-agent aggregate AgentReport, and the exception raised when construction
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using NLog;

namespace Torrira.Reporting.InboundCalls
{
    public class ReportTelephonyMng
    {
        private ProntoReportDBManager m_dbManager;
        private int m_nbrIndexCallEvent_table;
        /// <summary>
        /// addWaitList keeps this list free of duplicates and sorted ascending. The same list
        /// object is handed to every ProjectInboundReport created while reading rows.
        /// </summary>
        private List<uint> m_waitingList = new List<uint>();

        /// <summary>
        /// Any failure while connecting or counting indexes is rethrown as
        /// ReportTelephonyMngException. Its message is the original message plus a fixed suffix
        /// naming retrieveNumberofIndex, even when the connection step was the one that failed.
        /// </summary>
        public ReportTelephonyMng(String connectString)
        {
            try
            {
                m_dbManager = new ProntoReportDBManager(connectString);
                m_nbrIndexCallEvent_table = m_dbManager.retrieveNumberofIndex("History_CallEvent");
            }
            catch (Exception e)
            {
                throw new ReportTelephonyMngException(e.Message + " - ReportTelephonyMng::retrieveNumberofIndex");
             }
        }

        /// <summary>
        /// Same as the other constructor, but takes server, database name and credentials as
        /// separate values.
        /// </summary>
        public ReportTelephonyMng(String dbServer, String dbName, String userName, String password)
        {
            try
            {
                m_dbManager = new ProntoReportDBManager(dbServer, dbName, userName, password);
                m_nbrIndexCallEvent_table = m_dbManager.retrieveNumberofIndex("History_CallEvent");
            }
            catch (Exception e)
            {
                throw new ReportTelephonyMngException(e.Message + " - ReportTelephonyMng::retrieveNumberofIndex");
            }
        }

        /// <summary>
        /// Returns true when more than one index was counted or when the count is -1. For example,
        /// 0 or 1 gives false and 2 gives true.
        /// </summary>
        public Boolean hasIndexCreatedForReportExecution()
        {
            Boolean result = false;
            if (m_nbrIndexCallEvent_table > 1)
            {
                result = true;
            }
            if (m_nbrIndexCallEvent_table == -1)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Placeholders that are replaced in the two query templates below before execution.
        /// </summary>
        private static String s_BeginDate = "##BEGIN_DATE##";
        private static String s_EndDate = "##END_DATE##";
        private static String s_Projectlist = "##PROJECT_LIST##";
        private static String s_DNISlist = "##DNIS_PROJECT_LIST##";
        private static String s_timeZoneId = "##TIMEZONE_ID##";

        /// <summary>
        /// Reads with READ UNCOMMITTED. The range bounds are converted to UTC with dbo.VX_fn_ToUTC
        /// and event times back with dbo.VX_fn_FromUTC, both using the given time zone id. A call
        /// is included when it has call type 110, a project in the list, a non-blank DNIS and an
        /// event of type 0 inside the range; once included, all of its events are returned, even
        /// those outside the range. AgentActivity rows of type 4 are summed per call into DURATION,
        /// which is 0 when there are none. The ORDER BY on DNIS first lets processQueryDNIS treat
        /// each DNIS as one contiguous run.
        /// </summary>
        private static String s_getAllDNISInboundProjects = "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED                                        " +
                                                                   "DECLARE @FromDate datetime " +
                                                                   "DECLARE @ToDate datetime " +
                                                                   "SET @FromDate = dbo.VX_fn_ToUTC(##BEGIN_DATE##,##TIMEZONE_ID##) " +
                                                                   "SET @ToDate = dbo.VX_fn_ToUTC(##END_DATE##,##TIMEZONE_ID##) " +
                                                                   "SELECT HCE.EventTypeId, HCE.CallId, dbo.VX_fn_FromUTC(HCE.DateTime,##TIMEZONE_ID##) AS DateTime, HCE.IvrId, HCE.AcdId, HCE.ResultClassId, HC.ProjectId,   AA.[type], ISNULL(AA.duration,0) AS DURATION, HCE.SessionId, HC.Dnis  " +
                                                                   "from dbo.History_CallEvent HCE " +

                                                                   "LEFT JOIN (SELECT CallId, max([type]) as [Type], sum(duration) as Duration " +
                                                                   "                  FROM AgentActivity WHERE Type = 4  GROUP BY CallId) AA " +
                                                                   "         ON  AA.CallId = HCE.CallId " +

                                                                   "JOIN dbo.History_Call HC " +                                                                
                                                                   "                                                                                                  " +
                                                                   "            ON  HC.CallId = HCE.CallId " +
                                                                   "                  " +
                                                                   "            AND HC.ProjectId IN ( ##PROJECT_LIST## )" +
                                                                   "                  " +
                                                                   "            AND HC.CallId IN (SELECT DISTINCT HCE2.CallId " + 
                                                                   "                               FROM dbo.History_Call HC2 " +
                                                                   "                              JOIN History_CallEvent HCE2      ON HCE2.CallId = HC2.CallId " +
                                                                   "                               WHERE HC2.CAllTypeId = 110 " +
                                                                   "                               AND HCE2.DateTime BETWEEN @FromDate AND @ToDate " + 
                                                                   "                                AND HCE2.EventTypeId = 0 AND HC2.DNIS <> ' ') " +

                                                                   "            AND HC.CallTypeId = 110 " +

                                                                   "  ORDER BY HC.DNIS, HCE.CallId, HCE.DateTime                                                                ";


        /// <summary>
        /// Same as s_getAllDNISInboundProjects, with one extra filter restricting HC.DNIS to the
        /// values that replace ##DNIS_PROJECT_LIST##.
        /// </summary>
        private static String s_getSelectedDNISInboundProjects = "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED                                        " +
                                                                    "DECLARE @FromDate datetime DECLARE @ToDate datetime SET @FromDate = dbo.VX_fn_ToUTC(##BEGIN_DATE##,##TIMEZONE_ID##) " +
                                                                    "SET @ToDate = dbo.VX_fn_ToUTC(##END_DATE##,##TIMEZONE_ID##) " +
                                                                    "SELECT HCE.EventTypeId, HCE.CallId, dbo.VX_fn_FromUTC(HCE.DateTime,##TIMEZONE_ID##) AS DateTime, HCE.IvrId, HCE.AcdId, HCE.ResultClassId,   HC.ProjectId, AA.[type], ISNULL(AA.duration,0) AS DURATION, HCE.SessionId, HC.Dnis  " +
                                                                   "from dbo.History_CallEvent HCE " +

                                                                   "LEFT JOIN (SELECT CallId, max([type]) as [Type], sum(duration) as Duration " +
                                                                   "                  FROM AgentActivity WHERE Type = 4  GROUP BY CallId) AA " +
                                                                   "         ON  AA.CallId = HCE.CallId " +

                                                                   "JOIN dbo.History_Call HC " +                                                                
                                                                   "                                                                                                  " +
                                                                   "            ON  HC.CallId = HCE.CallId " +
                                                                   "                  " +
                                                                   "            AND HC.ProjectId IN ( ##PROJECT_LIST## )" +
                                                                   "                  " +
                                                                   "            AND HC.CallId IN (SELECT DISTINCT HCE2.CallId " +
                                                                   "                               FROM dbo.History_Call HC2 " +
                                                                   "                              JOIN History_CallEvent HCE2      ON HCE2.CallId = HC2.CallId " +
                                                                   "                               WHERE HC2.CAllTypeId = 110 " +
                                                                   "                               AND HCE2.DateTime BETWEEN @FromDate AND @ToDate " +
                                                                   "                                AND HCE2.EventTypeId = 0 AND HC2.DNIS <> ' ') " +

                                                                   "            AND HC.DNIS IN ( ##DNIS_PROJECT_LIST## ) " +
                                                                   "            AND HC.CallTypeId = 110 " +

                                                                   "  ORDER BY HC.DNIS, HCE.CallId, HCE.DateTime                                                                ";

        /// <summary>
        /// Dates are written in the culture-invariant sortable format yyyy-MM-ddTHH:mm:ss and
        /// quoted, so SQL Server reads them unambiguously. The time zone id is also passed to the
        /// package as its date bias.
        /// </summary>
        public ProntoReportPackage CreateInboundDNISReportPackage(String ProjectList, DateTime _beginDate, DateTime _endDate, Int32 _timezoneId)
        {
            ProntoReportPackage reportPackage = new ProntoReportPackage(m_dbManager, _beginDate, _endDate, _timezoneId);

            String beginDate = "'" + string.Format("{0:s}", _beginDate) + "'";
            String endDate = "'" + string.Format("{0:s}", _endDate) + "'";

            String query = s_getAllDNISInboundProjects;
            query = m_dbManager.replaceDateTimeZoneId(query, s_timeZoneId, _timezoneId);
            query = m_dbManager.replaceVar(query, s_BeginDate, beginDate);
            query = m_dbManager.replaceVar(query, s_EndDate, endDate);
            // Project ids are normalized through formatProjectIdList before they are put into the
            // IN list.
            query = m_dbManager.replaceVar(query, s_Projectlist, formatProjectIdList(ProjectList));

            processQueryDNIS(reportPackage, query);

            return reportPackage;
        }

        /// <summary>
        /// With an empty DNIS list this falls back to the all-DNIS overload, so an empty list means
        /// no DNIS filter rather than no rows.
        /// </summary>
        public ProntoReportPackage CreateInboundDNISReportPackage(String ProjectList, List<String> DNISList, DateTime _beginDate, DateTime _endDate, Int32 _timezoneId)
        {
            ProntoReportPackage reportPackage = null;
            if (DNISList.Count > 0)
            {
                reportPackage = new ProntoReportPackage(m_dbManager, _beginDate, _endDate, _timezoneId);
                String beginDate = "'" + string.Format("{0:s}", _beginDate) + "'";
                String endDate = "'" + string.Format("{0:s}", _endDate) + "'";

                String query = s_getSelectedDNISInboundProjects;
                query = m_dbManager.replaceDateTimeZoneId(query, s_timeZoneId, _timezoneId);
                query = m_dbManager.replaceVar(query, s_BeginDate, beginDate);
                query = m_dbManager.replaceVar(query, s_EndDate, endDate);
                // ProntoReportDBManager.replaceList formats the DNIS values into the IN list.
                query = m_dbManager.replaceList(query, s_DNISlist, DNISList);
                query = m_dbManager.replaceVar(query, s_Projectlist, formatProjectIdList(ProjectList));

                processQueryDNIS(reportPackage, query);
            }
            else
            {
                reportPackage = CreateInboundDNISReportPackage(ProjectList, _beginDate, _endDate, _timezoneId);
            }

            return reportPackage;
        }

        /// <summary>
        /// Splits on commas, trims each part, skips empty parts and reparses each one as Int32 with
        /// the invariant culture. For example, " 12, +5,," becomes "12,5", and null or an empty
        /// string gives an empty result. A part such as "x", or a number outside Int32 range, makes
        /// Int32.Parse throw.
        /// </summary>
        private static String formatProjectIdList(String projectList)
        {
            List<String> ids = new List<String>();
            foreach (String item in (projectList ?? String.Empty).Split(','))
            {
                String trimmed = item.Trim();
                if (trimmed.Length == 0)
                {
                    continue;
                }
                int id = Int32.Parse(trimmed, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
                ids.Add(id.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            return String.Join(",", ids);
        }

        /// <summary>
        /// Turns rows into call events with one project per ACD id. It reads AcdId and TEXT by name
        /// and fields 0, 1, 2, 9 and 10 by position, so the query it is given must return exactly
        /// that layout.
        /// </summary>
        private void processQueryACD(ProntoReportPackage reportPackage, String query)
        {
            try
            {
                int acdProjectId = 0;
                SqlDataReader reader = m_dbManager.ExecuteQuery(query);
                ProjectInboundReport project = null;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        /*
                         * field 0 = eventTypeId
                         * field 1 = callGuId
                         * field 2 = DateTime (datetime)
                         * field 3 = IVR ID
                         * field 4 = AcdId
                         */

                        //get of the ACD Id
                        int acdId = reader.GetInt32(reader.GetOrdinal("AcdId"));
                        string acdName = reader.GetString(reader.GetOrdinal("TEXT"));
                        // A project is created when the ACD id differs from the previous row's and
                        // is non-zero. Rows with ACD id 0 still pass their events on with project
                        // id 0, and addCallEvent keeps those calls without a project.
                        if (acdId != acdProjectId)
                        {
                            if (acdId != 0)
                            {
                                //first time that AcdId changed
                                if (!reportPackage.hasProntoProject(acdId))
                                {
                                    project = new ProjectInboundReport(acdId, acdName, m_waitingList);
                                    reportPackage.addProntoProject(project);
                                }
                                acdProjectId = acdId;
                            }
                        }

                        uint eventId = (uint)reader.GetInt32(0);
                        Guid callId = reader.GetGuid(1);
                        DateTime dateTime = reader.GetDateTime(2);
                        Guid sessionId = Guid.Empty;
                        if (!reader.IsDBNull(10))
                        {
                            sessionId = reader.GetGuid(10);
                        }
                        Int64 duration = reader.GetInt64(9);
                        CCallEvent callEvent = new CCallEvent(callId, eventId, dateTime);

                        NLog.LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("ReportTelephonyMng.processQueryACD.AddCallEvent CallId: " + callEvent.getCallId().ToString() + " EventId: " + callEvent.getEventId().ToString());
                        reportPackage.addCallEvent(callEvent, acdId, duration, sessionId);
                    }
                }
                // Reached only when every row was read without an exception; any exception goes to
                // the catch and is rethrown.
                m_dbManager.releaseReaderAndCloseConnection(reader);
            }
            catch (Exception e)
            {
                e.ToString();
                throw e;
            }
        }

        /// <summary>
        /// Streams the query result into the package. It creates a ProjectInboundReport for each
        /// new DNIS and forwards every row as one call event under that DNIS's key.
        /// </summary>
        private void processQueryDNIS(ProntoReportPackage reportPackage, String query)
        {
            try
            {
                string DNISPrevious = string.Empty;
                int key = 0;
                SqlDataReader reader = m_dbManager.ExecuteQuery(query);
                ProjectInboundReport project = null;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        /*
                         * field 0 = eventTypeId
                         * field 1 = callGuId
                         * field 2 = DateTime (datetime)
                         * field 3 = IVR ID
                         * field 4 = AcdId
                         */

                        string dnis = reader.GetString(reader.GetOrdinal("Dnis"));
                        // Rows whose DNIS is empty or only spaces are skipped entirely, events
                        // included.
                        if (dnis.Trim().Length == 0)
                        {
                            //if the phone number is empty, we do not process the call"
                            continue;
                        }
                        // Relies on the query's ORDER BY HC.DNIS, where a change of value starts a
                        // new run. For example, rows A, A, B give one key lookup for A and one for
                        // B. hasProntoProject prevents a second project if the same number appears
                        // again later.
                        if (dnis != DNISPrevious && dnis.Trim().Length > 0)
                        {
                            //first time that the phone number changed
                            //the hash function to generate a unique key
                            key = reportPackage.keepPhoneNumber(dnis);
                            if (!reportPackage.hasProntoProject(key))
                            {
                                project = new ProjectInboundReport(key, dnis, m_waitingList);
                                reportPackage.addProntoProject(project);
                            }
                            DNISPrevious = dnis;
                        }

                        // Positions 0, 1 and 2 are EventTypeId, CallId and DateTime in the SELECT
                        // list; SessionId and DURATION are read by name.
                        uint eventId = (uint)reader.GetInt32(0);
                        Guid callId = reader.GetGuid(1);
                        DateTime dateTime = reader.GetDateTime(2);
                        Guid sessionId = Guid.Empty;
                        // A null SessionId leaves Guid.Empty, which addCallEvent treats as no
                        // agent session.
                        if (!reader.IsDBNull(reader.GetOrdinal("SessionId")))
                        {
                            sessionId = reader.GetGuid(reader.GetOrdinal("SessionId"));
                        }
                        // The query wraps the sum in ISNULL, so a call with no matching
                        // AgentActivity rows arrives with 0.
                        Int64 duration = reader.GetInt64(reader.GetOrdinal("DURATION"));
                        CCallEvent callEvent = new CCallEvent(callId, eventId, dateTime);
                        NLog.LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("ReportTelephonyMng.processQueryDNIS.AddCallEvent CallId: " + callEvent.getCallId().ToString() + " EventId: " + callEvent.getEventId().ToString());
                        // key still holds the value from the last DNIS change, and because of the
                        // ordering that value belongs to this row's DNIS.
                        reportPackage.addCallEvent(callEvent, key, duration, sessionId);
                    }
                }
                m_dbManager.releaseReaderAndCloseConnection(reader);
            }
            catch (Exception e)
            {
                e.ToString();
                throw e;
            }
        }

        /// <summary>
        /// Ignores duplicates and keeps the list ascending. Adding 30 to [10, 60] gives [10, 30,
        /// 60]; adding 30 again changes nothing.
        /// </summary>
        public void addWaitList(uint waitTime)
        {
            if (!m_waitingList.Contains(waitTime))
            {
                m_waitingList.Add(waitTime);
                m_waitingList.Sort();
            }
        }

        /// <summary>
        /// Applies the same rule to each element, so duplicates within the argument are also added
        /// only once.
        /// </summary>
        public void addWaitList(List<uint> waitTime)
        {
            foreach (uint entry in waitTime)
            {
                if (!m_waitingList.Contains(entry))
                {
                    m_waitingList.Add(entry);
                    m_waitingList.Sort();
                }
            }
        }
    }

    /************************************/
    /* CCallEvent                       */
    /************************************/
    public class CCallEvent
    {
        private DateTime m_dateTime;
        private uint m_eventId;
        private Guid m_callId;

        /// <summary>
        /// Holds one history row's call id, event type and local time. Only the event id can change
        /// afterwards, through the eventId setter.
        /// </summary>
        public CCallEvent(Guid callId, uint eventId, DateTime dateTime)
        {
            m_callId = callId;
            m_dateTime = dateTime;
            m_eventId = eventId;
        }

        public Guid getCallId()
        {
            return m_callId;
        }

        /// <summary>
        /// This property and getEventId read and write the same field.
        /// </summary>
        public uint eventId
        {
            get { return m_eventId; }
            set { m_eventId = value; }
        }
        public DateTime getDateTime()
        {
            return m_dateTime;
        }

        public uint getEventId()
        {
            return m_eventId;
        }
    }

    /************************************/
    /* AgentReport                      */
    /************************************/
    public class AgentReport
    {
        private int m_agentId;
        private String m_agentName;

        private uint m_numberOfCall;
        private uint m_maxTalkTime;
        /// <summary>
        /// Starts at 99999999, so the first agent-connected call with a positive talk time below
        /// that value replaces it.
        /// </summary>
        private uint m_minTalkTime = 99999999;
        private uint m_numberDropCall;
        private uint m_numberOfCallToAgent;
        private uint m_totalWrapUpTime;
        private uint m_totalTalkTime;
        private uint m_totalWaitTime;

        /// <summary>
        /// Only addCallLowerSchedule and addCallHigherSchedule change these counters, and both
        /// ignore their call argument.
        /// </summary>
        private uint m_totalCallLowerSchedule;
        private uint m_totalCallHigherSchedule;

        public AgentReport(int agentId, String agentName)
        {
            m_agentId = agentId;
            m_agentName = agentName;
        }

        public String getAgentName()
        {
            return m_agentName;
        }

        public int getAgentId()
        {
            return m_agentId;
        }

        /// <summary>
        /// Invalid calls are ignored. Every valid call counts toward m_numberOfCall and the total
        /// and maximum talk time, but wait time, wrap-up time and the minimum talk time come only
        /// from calls connected to an agent.
        /// </summary>
        public void addCall(CCall call)
        {
            NLog.LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("ReportTelephonyMng.AddCall: " + call.getCallId().ToString());
            if (!call.isValidCall())
            {
                return;
            }
            uint tTime = (uint)call.getTalkTime();
            m_numberOfCall++;
            if (call.isDropInIVR())
            {
                m_numberDropCall++;
            }
            m_totalTalkTime += tTime;
            if (tTime > m_maxTalkTime)
            {
                m_maxTalkTime = tTime;
            }
            if (call.isConnectedToAgent())
            {
                m_numberOfCallToAgent++;
                m_totalWaitTime += (uint)call.getWaitTime();

                // Zero talk time is left out of the minimum, so a connected call with 0 talk time
                // does not pull the minimum down to 0.
                if (tTime > 0)
                {
                    if (m_minTalkTime > tTime)
                    {
                        m_minTalkTime = tTime;
                    }
                }

                m_totalWrapUpTime += (uint)call.wrapUpTime;
            }
        }

        public uint getNumberOfCall()
        {
            return m_numberOfCall;
        }

        /// <summary>
        /// Divides the talk time of all valid calls by the number of calls connected to an agent,
        /// truncating. For example, calls with 120 and 0 talk time where only the first reached an
        /// agent give 120 / 1 = 120, and 251 over 2 agent calls gives 125.
        /// </summary>
        public uint getAverageTalkTime()
        {
            // should not occured, but will check for safety
            uint result = 0;
            if (m_numberOfCallToAgent > 0)
            {
                result = m_totalTalkTime / m_numberOfCallToAgent;
            }
            return result;
        }


        /// <summary>
        /// Wait time is summed only for agent-connected calls, so the average is taken over that
        /// same set; it is 0 when there are none.
        /// </summary>
        public uint getAverageWaitTime()
        {
            // should not occured, but will check for safety
            uint result = 0;
            if (m_numberOfCallToAgent > 0)
            {
                result = m_totalWaitTime / m_numberOfCallToAgent;
            }
            return result;
        }

        public uint getMaxTalkTime()
        {
            return m_maxTalkTime;
        }

        /// <summary>
        /// Returns 0 when there are no valid calls. When valid calls exist but none reached an
        /// agent with positive talk time, the starting value 99999999 is returned.
        /// </summary>
        public uint getMinTalkTime()
        {
            uint result = 0;
            if (m_numberOfCall > 0)
            {
                result = m_minTalkTime;
            }
            return result;
        }

        public uint getNumberDropCall()
        {
            return m_numberDropCall;
        }

        public uint getNumberOfCallToAgent()
        {
            return m_numberOfCallToAgent;
        }

        public uint getTotalTalkTime()
        {
            return m_totalTalkTime;
        }

        /// <summary>
        /// Truncating average of wrap-up time over agent-connected calls; 0 when there are none.
        /// </summary>
        public uint getAverageWrapUpTime()
        {
            uint result = 0;
            if (m_numberOfCallToAgent > 0)
            {
                result = m_totalWrapUpTime / m_numberOfCallToAgent;
            }
            return result;
        }

        public void addCallLowerSchedule(CCall call)
        {
            m_totalCallLowerSchedule++;
        }

        public int getCallLowerSchedule()
        {
            return (int)m_totalCallLowerSchedule;
        }

        public int getCallHigherSchedule()
        {
            return (int)m_totalCallHigherSchedule;
        }

        public void addCallHigherSchedule(CCall call)
        {
            m_totalCallHigherSchedule++;
        }

        public void process() { }
    }

    /// <summary>
    /// The ReportTelephonyMng constructors raise this, with a message built from the underlying
    /// exception.
    /// </summary>
    public class ReportTelephonyMngException : Exception
    {
        public ReportTelephonyMngException(String message)
            : base(message)
        {
        }
    }
}
