/*
 * Splits a daily time window (DayTime) into fixed-length slots keyed by ScheduleEntry hour and
 * minute. It files each call into a slot, or into a before-window or after-window list, then
 * builds per-slot, per-project, per-date and per-agent report objects from them. A Schedule comes
 * from CreateSchedule and can be given a wait-threshold list through addWaitList. That list should
 * be set before addCall and addCallPerDate, which hand its current reference to the reports they
 * create. addCall and addCallPerDate collect calls; prepareProjects, prepareSchedule and
 * prepareAgents then build reports that the enumerators and getters expose. ScheduleReport counts
 * only calls that CCall reports as processed, and ScheduleAgentReport adds an agent id and name.
 * ScheduleEntry ordering drives every sorted dictionary keyed by slot.
 */
using System;
using NLog;
using System.Collections.Generic;
using System.Linq;

namespace Torrira.Reporting.InboundCalls
{
    /// <summary>
    /// Hour and minute pair used as a slot key; CompareTo orders by hour, then minute, so the
    /// sorted dictionaries treat entries with equal values as the same key.
    /// </summary>
    public class ScheduleEntry : IComparable
    {
        private int m_hours = 0;
        private int m_min = 0;
        public ScheduleEntry()
        {
        }
        public ScheduleEntry(int hours, int min)
        {
            m_hours = hours;
            m_min = min;
        }
        public ScheduleEntry(KeyValuePair<int, int> kv)
        {
            m_hours = kv.Key;
            m_min = kv.Value;
        }
        public int hours
        {
            get { return m_hours; }
            set { m_hours = value; }
        }

        public KeyValuePair<int, int> pair
        {
            get { return new KeyValuePair<int, int>(m_hours, m_min); }
            set
            {
                m_hours = value.Key;
                m_min = value.Value;
            }
        }

        public int min
        {
            get { return m_min; }
            set { m_min = value; }
        }

        /// <summary>
        /// The cast throws for an object that is not a ScheduleEntry; e.g. 9:05 against 9:30 gives
        /// -1, and 10:00 against 9:59 gives 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            ScheduleEntry sObj = (ScheduleEntry)obj;
            int ret = 0;
            if (m_hours == sObj.m_hours)
            {
                if (m_min == sObj.m_min)
                {
                    ret = 0;
                }
                else if (m_min > sObj.m_min)
                {
                    ret = 1;
                }
                else
                {
                    ret = -1;
                }
            }
            else if (m_hours > sObj.m_hours)
            {
                ret = 1;
            }
            else
            {
                ret = -1;
            }
            return ret;
        }
    }

    #region Schedule

    /// <summary>
    /// Daily window stored as begin and end clock values plus both converted to minutes since
    /// midnight, which the range tests compare.
    /// </summary>
    public class DayTime
    {
        private int m_bHours = 0;
        private int m_eHours = 0;
        private int m_bMin = 0;
        private int m_eMin = 0;
        private int m_bTime = 0;
        private int m_eTime = 0;

        public DayTime(int bHours, int bMin, int eHours, int eMin)
        {
            initVar(bHours, bMin, eHours, eMin);
        }

        /// <summary>
        /// Only the Hours and Minutes parts of the span are added and minutes are not normalised;
        /// e.g. begin 8:30 plus 1h45 stores 9:75, which m_eTime still turns into 615 minutes
        /// (10:15).
        /// </summary>
        public DayTime(int bHours, int bMin, TimeSpan timeSpan)
        {
            int hours = timeSpan.Hours + bHours;
            int min = timeSpan.Minutes + bMin;
            initVar(bHours, bMin, hours, min);
        }
        /// <summary>
        /// The end is elapseHours later at the same minute; e.g. 8:15 with 9 gives 17:15.
        /// </summary>
        public DayTime(int bHours, int bMin, int elapseHours)
        {
            initVar(bHours, bMin, bHours + elapseHours, bMin);
        }
        public int getBeginHour()
        {
            return m_bHours;
        }
        public int getBeginMinute()
        {
            return m_bMin;
        }
        /// <summary>
        /// True only when the time is strictly before the window begin.
        /// </summary>
        protected internal bool isLowerThanDayTime(int hours, int min)
        {
            bool ret = false;
            int newTime = hours * 60 + min;
            if (m_bTime > newTime)
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// True only when the time is strictly after the window end.
        /// </summary>
        protected internal bool isHigherThanDayTime(int hours, int min)
        {
            bool ret = false;
            int newTime = hours * 60 + min;
            if (m_eTime < newTime)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Both bounds are inclusive; e.g. for 8:00 to 17:00, 17:00 is inside and 17:01 is not. A
        /// window whose end is before its begin contains no time.
        /// </summary>
        protected internal bool isInDayTime(int hours, int min)
        {
            bool ret = false;
            int newTime = hours * 60 + min;
            if ((newTime >= m_bTime) && (newTime <= m_eTime))
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// m_bTime and m_eTime are minutes since midnight, e.g. 8:30 becomes 510.
        /// </summary>
        private void initVar(int bHours, int bMin, int eHours, int eMin)
        {
            m_bHours = bHours;
            m_bMin = bMin;
            m_eHours = eHours;
            m_eMin = eMin;
            m_bTime = bHours * 60 + m_bMin;
            m_eTime = eHours * 60 + m_eMin;
        }

        /// <summary>
        /// Borrows an hour when the end minute is smaller; e.g. 8:45 to 10:15 gives 2 h and -30
        /// min, adjusted to 1 h and 30 min, so 90.
        /// </summary>
        protected internal int getNbrMinutes()
        {
            int numHours = m_eHours - m_bHours;
            int numMin = m_eMin - m_bMin;
            if (m_bMin > m_eMin)
            {
                numHours -= 1;
                numMin += 60;
            }
            int nbrMinutes = (numHours * 60) + numMin;
            return nbrMinutes;
        }
    }

    public class Schedule
    {
        /// <summary>
        /// Project report per project id, created on first sight in addCall or prepareProjects.
        /// </summary>
        private Dictionary<int, CProjectInboundScheduledReport> m_projectHandle = new Dictionary<int, CProjectInboundScheduledReport>();
        /// <summary>
        /// Slot keys that received calls, per project id; the entries are the key objects from
        /// m_intervalList.
        /// </summary>
        private Dictionary<int, List<ScheduleEntry>> m_listOfProject = new Dictionary<int, List<ScheduleEntry>>();
        /// <summary>
        /// Every slot key from the constructor, mapped to calls grouped by project id; a value
        /// stays null until its slot gets a call.
        /// </summary>
        private SortedDictionary<ScheduleEntry, Dictionary<int, List<CCall>>> m_intervalList = new SortedDictionary<ScheduleEntry, Dictionary<int, List<CCall>>>();
        private SortedDictionary<ScheduleEntry, ScheduleReport> m_scheduleReport = new SortedDictionary<ScheduleEntry, ScheduleReport>();
        private SortedDictionary<InterviewerPronto, SortedDictionary<ScheduleEntry, ScheduleAgentReport>> m_scheduleAgentReport = new SortedDictionary<InterviewerPronto, SortedDictionary<ScheduleEntry, ScheduleAgentReport>>();
        private SortedDictionary<InterviewerPronto, SortedDictionary<DateTime, AgentReport>> m_scheduleDateAgentReport = new SortedDictionary<InterviewerPronto, SortedDictionary<DateTime, AgentReport>>();
        /// <summary>
        /// Calls before the window (m_lowerList) and after it (m_higherList), grouped by project
        /// id.
        /// </summary>
        private Dictionary<int, List<CCall>> m_lowerList = new Dictionary<int, List<CCall>>();
        private Dictionary<int, List<CCall>> m_higherList = new Dictionary<int, List<CCall>>();
        /// <summary>
        /// Per-day report keyed by the date at midnight of the call time.
        /// </summary>
        private SortedDictionary<DateTime, DateReport> m_DateTimeReport = new SortedDictionary<DateTime, DateReport>();
        private DayTime m_dayTime;
        /// <summary>
        /// Wait thresholds, shared by reference with each report created after addWaitList.
        /// </summary>
        private List<uint> m_waitList = null;
        public static Schedule CreateSchedule(DayTime dayTime, int minutesInterval)
        {
            return new Schedule(dayTime, minutesInterval);
        }
        /// <summary>
        /// Slot count is the window length divided by the interval, rounded up; e.g. 8:00 to 8:50
        /// with 20-minute slots gives 3 slots: 8:00, 8:20 and 8:40.
        /// </summary>
        private Schedule(DayTime dayTime, int minutesInterval)
        {
            m_dayTime = dayTime;
            uint nbrInterval = (uint)Math.Ceiling((double)dayTime.getNbrMinutes() / minutesInterval);
            int currentHours = dayTime.getBeginHour();
            int currentMinute = dayTime.getBeginMinute();
            for (uint cntInterval = 0; cntInterval < nbrInterval; cntInterval++)
            {
                // Carries whole hours out of the running minute; e.g. 8:40 plus 20 gives 8:60,
                // which becomes 9:00.
                if (currentMinute >= 60)
                {
                    int addedTime = currentMinute / 60;
                    currentMinute -= addedTime * 60;
                    currentHours += addedTime;
                }
                ScheduleEntry entryKey = new ScheduleEntry(currentHours, currentMinute);
                m_intervalList.Add(entryKey, null);
                currentMinute += minutesInterval;
            }
        }
        public void addWaitList(List<uint> waitList)
        {
            m_waitList = waitList;
        }
        protected ScheduleEntry getEntry(DateTime valueTime)
        {
            return getEntry(valueTime.Hour, valueTime.Minute);
        }

        /// <summary>
        /// Walks the sorted slots and returns the last one starting at or before the time. The
        /// result is the actual key object, or (-1,-1) when no slot precedes the time within its
        /// hour. A time later than every slot gets the last slot. Example: with slots 8:00, 8:30
        /// and 9:00, a time of 8:45 returns 8:30.
        /// </summary>
        protected ScheduleEntry getEntry(int hour, int minute)
        {
            ScheduleEntry entry = new ScheduleEntry(-1, -1);
            foreach (KeyValuePair<ScheduleEntry, Dictionary<int, List<CCall>>> kv in m_intervalList)
            {
                if (kv.Key.hours > hour)
                {
                    if (entry.hours != -1)
                    {
                        break;
                    }
                    entry = kv.Key;
                    break;
                }
                else if (kv.Key.hours == hour)
                {
                    if (kv.Key.min >= minute)
                    {
                        if (kv.Key.min != minute)
                        {
                            break;
                        }
                        entry = kv.Key;
                        break;
                    }
                    entry = kv.Key;
                }
                entry = kv.Key;
            }
            return entry;
        }
        public int getCountOfTimeSlot()
        {
            return m_intervalList.Count;
        }
        /// <summary>
        /// Counts only slots built by prepareSchedule, so it returns 0 before that step.
        /// </summary>
        public int getCountOfTimeSlotNotEmpty()
        {
            int count = 0;
            foreach (KeyValuePair<ScheduleEntry, ScheduleReport> kv in m_scheduleReport)
            {
                if (kv.Value.getNumberOfCall() > 0)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Reads the slots built by prepareAgents; an agent with no slot dictionary gives 0.
        /// </summary>
        public int getCountOfTimeSlotNotEmpty(InterviewerPronto agent)
        {
            int count = 0;
            if (m_scheduleAgentReport.ContainsKey(agent))
            {
                foreach (KeyValuePair<ScheduleEntry, ScheduleAgentReport> kv in m_scheduleAgentReport[agent])
                {
                    if (kv.Value.getNumberOfCall() > 0)
                    {
                        count++;
                    }
                }
            }
            return count;
        }
        public bool isMapInSchedule(int hours, int min)
        {
            return m_dayTime.isInDayTime(hours, min);
        }
        private bool isLowerThanSchedule(int hours, int min)
        {
            return m_dayTime.isLowerThanDayTime(hours, min);
        }
        private bool isHigherThanSchedule(int hours, int min)
        {
            return m_dayTime.isHigherThanDayTime(hours, min);
        }
        /// <summary>
        /// The project report is created from the project's own id and name with the current wait
        /// list. The call is then filed by the call's project id into a slot, the before list or
        /// the after list.
        /// </summary>
        public void addCall(DateTime callTime, CCall call, ProjectReport project)
        {
            LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("Schedule.Schedule.AddCall CallId: " + call.getCallId().ToString());
            if (!m_projectHandle.ContainsKey(project.projectId))
            {
                m_projectHandle.Add(project.projectId, new CProjectInboundScheduledReport(project.projectId, project.getProjectName(), m_waitList));
            }
            if (isMapInSchedule(callTime.Hour, callTime.Minute))
            {
                ScheduleEntry entry = getEntry(callTime.Hour, callTime.Minute);
                // Skips a time that getEntry could not map, reported as hour -1.
                if (entry.hours >= 0)
                {
                    if (!m_listOfProject.ContainsKey(call.projectId))
                    {
                        m_listOfProject.Add(call.projectId, new List<ScheduleEntry>());
                    }
                    // List.Contains compares references here, which works because getEntry returns
                    // the stored key objects.
                    if (!m_listOfProject[call.projectId].Contains(entry))
                        m_listOfProject[call.projectId].Add(entry);
                    if (m_intervalList[entry] == null)
                    {
                        m_intervalList[entry] = new Dictionary<int, List<CCall>>();
                    }
                    if (!m_intervalList[entry].ContainsKey(call.projectId))
                    {
                        m_intervalList[entry][call.projectId] = new List<CCall>();
                    }
                    m_intervalList[entry][call.projectId].Add(call);
                }
            }
            else if (isLowerThanSchedule(callTime.Hour, callTime.Minute))
            {
                if (!m_lowerList.ContainsKey(call.projectId))
                {
                    m_lowerList.Add(call.projectId, new List<CCall>());
                }
                m_lowerList[call.projectId].Add(call);
            }
            else if (isHigherThanSchedule(callTime.Hour, callTime.Minute))
            {
                if (!m_higherList.ContainsKey(call.projectId))
                {
                    m_higherList.Add(call.projectId, new List<CCall>());
                }
                m_higherList[call.projectId].Add(call);
            }
        }
        /// <summary>
        /// Feeds each project report its calls slot by slot. Projects not yet known get an empty
        /// name. Before- and after-window calls are then looked up in m_projectHandle by the call's
        /// project id.
        /// </summary>
        public void prepareProjects()
        {
            foreach (KeyValuePair<int, List<ScheduleEntry>> kv in m_listOfProject)
            {
                int projectId = kv.Key;
                if (!m_projectHandle.ContainsKey(projectId))
                {
                    m_projectHandle.Add(projectId, new CProjectInboundScheduledReport(projectId, "", m_waitList));
                }
                foreach (ScheduleEntry entry in kv.Value)
                {
                    Dictionary<int, List<CCall>> projectList = m_intervalList[entry];
                    if (projectList.ContainsKey(projectId))
                    {
                        foreach (CCall call in projectList[projectId])
                        {
                            LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("Schedule.Schedule.AddCall Add call to m_projectHandle CallId: " + call.getCallId().ToString());
                            m_projectHandle[projectId].addCall(call);
                        }
                    }
                }
            }
            if (m_lowerList.Count > 0)
            {
                foreach (KeyValuePair<int, List<CCall>> kv in m_lowerList)
                {
                    foreach (CCall call in m_lowerList[kv.Key])
                    {
                        m_projectHandle[kv.Key].addLowerCall(call);
                    }
                }
            }
            if (m_higherList.Count > 0)
            {
                foreach (KeyValuePair<int, List<CCall>> kv in m_higherList)
                {
                    foreach (CCall call in m_higherList[kv.Key])
                    {
                        m_projectHandle[kv.Key].addHigherCall(call);
                    }
                }
            }
        }

        /// <summary>
        /// Files the call under the date of its own call time, not callDate. A call outside the
        /// window goes to that day's before-schedule list when it is earlier than the window begin,
        /// and otherwise to the after-schedule list.
        /// </summary>
        public void addCallPerDate(DateTime callDate, CCall call)
        {

            DateTime keyDate = new DateTime(call.getDateTime().Year, call.getDateTime().Month, call.getDateTime().Day);
            if (!m_DateTimeReport.ContainsKey(keyDate))
            {
                m_DateTimeReport.Add(keyDate, new DateReport(call.getDateTime().Year, call.getDateTime().Month, call.getDateTime().Day, m_waitList));
            }
            if (!isMapInSchedule(call.getDateTime().Hour, call.getDateTime().Minute))
            {
                if (isLowerThanSchedule(call.getDateTime().Hour, call.getDateTime().Minute))
                {
                    m_DateTimeReport[keyDate].addLowerThanSchedule(call);
                }
                else
                {
                    m_DateTimeReport[keyDate].addHigherThanSchedule(call);
                }
                return;
            }
            LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("Schedule.Schedule.addCallPerDate Add call to m_DateTimeReport CallId: " + call.getCallId().ToString() + " dTime: " + keyDate.ToString());
            m_DateTimeReport[keyDate].addCall(call);
        }

        public IEnumerator<KeyValuePair<int, CProjectInboundScheduledReport>> getProjectListEnumerator()
        {
            return m_projectHandle.GetEnumerator();
        }

        /// <summary>
        /// Creates a ScheduleReport for every slot, even an empty one, so getScheduledEnumerator
        /// lists the whole day; calls of all projects in a slot are merged into it.
        /// </summary>
        public void prepareSchedule()
        {
            foreach (KeyValuePair<ScheduleEntry, Dictionary<int, List<CCall>>> entryList in m_intervalList)
            {
                if (!m_scheduleReport.ContainsKey(entryList.Key))
                {
                    m_scheduleReport.Add(entryList.Key, new ScheduleReport(entryList.Key.hours, entryList.Key.min));
                }
                if (entryList.Value != null)
                {
                    foreach (KeyValuePair<int, List<CCall>> projectList in entryList.Value)
                    {
                        if (projectList.Value != null)
                        {
                            foreach (CCall call in projectList.Value)
                            {
                                LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("Schedule.Schedule.prepareSchedule Add call to m_scheduleReport CallId: " + call.getCallId().ToString() + " entry.Key: " + entryList.Key.ToString());
                                m_scheduleReport[entryList.Key].addCall(call);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// listofCallPerSession is keyed by the same agent Guid as listOfAgents and lists ids
        /// looked up in listOfCalls, whose indexer throws for a missing id. Every agent gets a slot
        /// dictionary, but the per-date dictionary is created only when the agent has a call.
        /// </summary>
        public void prepareAgents(Dictionary<Guid, List<Guid>> listofCallPerSession, Dictionary<Guid, InterviewerPronto> listOfAgents, Dictionary<Guid, CCall> listOfCalls)
        {
            foreach (KeyValuePair<Guid, InterviewerPronto> agentList in listOfAgents)
            {
                InterviewerPronto agent = agentList.Value;
                if (!m_scheduleAgentReport.ContainsKey(agent))
                {
                    m_scheduleAgentReport.Add(agent, new SortedDictionary<ScheduleEntry, ScheduleAgentReport>());
                }
                if (listofCallPerSession.ContainsKey(agentList.Key))
                {
                    foreach (Guid sessionId in listofCallPerSession[agentList.Key])
                    {
                        CCall call = listOfCalls[sessionId];
                        if (!m_scheduleDateAgentReport.ContainsKey(agent))
                        {
                            m_scheduleDateAgentReport.Add(agent, new SortedDictionary<DateTime, AgentReport>());
                        }
                        // In-window calls go to both the agent's slot report and its daily report;
                        // calls outside the window only reach the daily report's before or after
                        // totals.
                        if (isMapInSchedule(call.getDateTime().Hour, call.getDateTime().Minute))
                        {
                            ScheduleEntry entry = getEntry(call.getDateTime());
                            if (!m_scheduleAgentReport[agent].ContainsKey(entry))
                            {
                                m_scheduleAgentReport[agent].Add(entry, new ScheduleAgentReport(agent.agentId, agent.agentName, entry.hours, entry.min));
                            }
                            LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("Schedule.Schedule.prepareAgents Add call to m_scheduleReport CallId: " + call.getCallId().ToString() + " Agent: " + agent.agentId.ToString() + " Time:" + entry.hours.ToString() + ":" + entry.min);
                            m_scheduleAgentReport[agent][entry].addCall(call);

                            SortedDictionary<DateTime, AgentReport> scheduleDateAgent = m_scheduleDateAgentReport[agent];
                            DateTime dDate = new DateTime(call.getDateTime().Year, call.getDateTime().Month, call.getDateTime().Day);
                            if (!scheduleDateAgent.ContainsKey(dDate))
                            {
                                scheduleDateAgent.Add(dDate, new AgentReport(agent.agentId, agent.agentName));
                            }
                            scheduleDateAgent[dDate].addCall(call);
                        }
                        else
                        {
                            SortedDictionary<DateTime, AgentReport> scheduleDateAgent = m_scheduleDateAgentReport[agent];
                            DateTime dDate = new DateTime(call.getDateTime().Year, call.getDateTime().Month, call.getDateTime().Day);
                            if (!scheduleDateAgent.ContainsKey(dDate))
                            {
                                scheduleDateAgent.Add(dDate, new AgentReport(agent.agentId, agent.agentName));
                            }
                            AgentReport agentReport = scheduleDateAgent[dDate];
                            if (isLowerThanSchedule(call.getDateTime().Hour, call.getDateTime().Minute))
                            {
                                agentReport.addCallLowerSchedule(call);
                            }
                            else
                            {
                                agentReport.addCallHigherSchedule(call);
                            }
                        }
                    }
                }
            }
        }
        public IEnumerator<KeyValuePair<ScheduleEntry, ScheduleReport>> getScheduledEnumerator()
        {
            return m_scheduleReport.GetEnumerator();
        }

        public SortedDictionary<InterviewerPronto, SortedDictionary<ScheduleEntry, ScheduleAgentReport>> getAgentsSchedule()
        {
            return m_scheduleAgentReport;
        }

        public IEnumerator<KeyValuePair<InterviewerPronto, SortedDictionary<ScheduleEntry, ScheduleAgentReport>>> getAgentsScheduledEnumerator()
        {
            return m_scheduleAgentReport.GetEnumerator();
        }

        public IEnumerator<KeyValuePair<DateTime, DateReport>> getCallPerDate()
        {
            return m_DateTimeReport.GetEnumerator();
        }

        public IEnumerator<KeyValuePair<InterviewerPronto, SortedDictionary<DateTime, AgentReport>>> getCallPerAgentPerDate()
        {
            return m_scheduleDateAgentReport.GetEnumerator();
        }

    }

    /// <summary>
    /// Running counters for one slot, in seconds. Talk, wait and wrap-up figures cover only calls
    /// connected to an agent.
    /// </summary>
    public class ScheduleReport
    {
        private uint m_numberOfCall = 0;
        private uint m_maxTalkTime = 0;
        /// <summary>
        /// Sentinel large enough that the first positive talk time replaces it; getMinTalkTime
        /// hides it when no call reached an agent.
        /// </summary>
        private uint m_minTalkTime = 99999999;
        private uint m_numberDropCall = 0;
        private uint m_numberOfCallToAgent = 0;
        private uint m_totalTalkTime = 0;
        private uint m_totalWaitTime = 0;
        private uint m_totalWrapUpTime = 0;
        private uint m_maxWaitTime = 0;
        private int m_hour = 0;
        private int m_min = 0;
        /// <summary>
        /// Per threshold, the number of connected calls counted by ComputeAcceptableWaitingOption.
        /// </summary>
        private Dictionary<uint, uint> m_waitTimeCntList = new Dictionary<uint, uint>();
        private List<uint> m_waitList = null;
        private uint m_numberWithoutWait = 0;
        private uint m_numberOfWait = 0;

        public ScheduleReport(int hours, int min)
        {
            m_hour = hours;
            m_min = min;
        }
        /// <summary>
        /// Calls whose replay never reached END_CALL are skipped entirely. Drops are counted over
        /// all processed calls, the rest only over connected calls.
        /// </summary>
        public void addCall(CCall call)
        {
            LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("Schedule.ScheduleReport.AddCall CallId: " + call.getCallId().ToString());
            if (!call.isValidCall())
            {
                return;
            }
            this.m_numberOfCall++;
            if (call.isDropInIVR())
            {
                this.m_numberDropCall++;
            }

            if (call.isConnectedToAgent())
            {
                this.m_numberOfCallToAgent++;

                uint talkTime = (uint)call.getTalkTime();
                this.m_totalTalkTime += talkTime;
                // A zero talk time adds to the totals and averages but never becomes the minimum.
                if (talkTime > 0)
                {
                    if (m_minTalkTime > talkTime)
                    {
                        m_minTalkTime = talkTime;
                    }
                }
                if (talkTime > m_maxTalkTime)
                {
                    m_maxTalkTime = talkTime;
                }

                uint waitTime = (uint)call.getWaitTime();

                this.m_totalWaitTime += waitTime;
                m_totalWrapUpTime += (uint)call.wrapUpTime;
                // Calls with no wait are counted apart and never reach the threshold counters.
                if (waitTime == 0)
                {
                    m_numberWithoutWait++;
                }
                else
                {
                    m_numberOfWait++;
                    if (m_maxWaitTime < waitTime)
                    {
                        m_maxWaitTime = waitTime;
                    }
                    ComputeAcceptableWaitingOption(waitTime);
                }
            }
        }

        /// <summary>
        /// Walks the thresholds in list order and increments each one until it reaches a threshold
        /// the wait meets or exceeds. E.g. a list of 60, 40, 20 with a 30 s wait counts 60 and 40.
        /// Does nothing while no list is set.
        /// </summary>
        public void ComputeAcceptableWaitingOption(uint _waitTime)
        {
            if (m_waitList != null)
            {
                uint val = 0;
                foreach (uint waitTime in m_waitList)
                {
                    if (_waitTime >= waitTime)
                    {
                        break;
                    }
                    if (m_waitTimeCntList.TryGetValue(waitTime, out val))
                    {
                        val++;
                    }
                    else
                    {
                        val = 1;
                    }
                    m_waitTimeCntList[waitTime] = val;
                }
            }
        }
        public uint getNumberOfCall()
        {
            return m_numberOfCall;
        }

        /// <summary>
        /// Integer division truncates; e.g. 125 s over 2 connected calls gives 62.
        /// </summary>
        public uint getAverageTalkTime()
        {
            uint averageTime = 0;
            if (m_numberOfCallToAgent > 0)
            {
                averageTime = m_totalTalkTime / m_numberOfCallToAgent;
            }
            return averageTime;
        }
        public uint getAverageWaitTime()
        {
            uint averageTime = 0;
            if (m_numberOfCallToAgent > 0)
            {
                averageTime = m_totalWaitTime / m_numberOfCallToAgent;
            }
            return averageTime;
        }

        public uint getMaxTalkTime()
        {
            return m_maxTalkTime;
        }

        /// <summary>
        /// Returns 0 when no call reached an agent, instead of the sentinel.
        /// </summary>
        public uint getMinTalkTime()
        {
            if (m_numberOfCallToAgent > 0)
                return m_minTalkTime;
            return 0;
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
        /// Averages over connected calls, the only ones whose wrap-up time is summed.
        /// </summary>
        public uint getAverageWrapUpTime()
        {
            if (m_numberOfCallToAgent > 0)
            {
                return m_totalWrapUpTime / m_numberOfCallToAgent;
            }
            return 0;
        }
/// <summary>
/// When no counter exists for the exact value, it snaps to the listed threshold equal to it or the
/// one before the first larger one. E.g. a list of 10, 20, 30 and a request of 25 reads 20. A value
/// below the first threshold reads 0, a value past the last reads 1. Any lookup failure returns 0.
/// </summary>
public uint getNumberOfCallWaitingLessThan(uint nbrSecond)
{
            uint nbrCallLess = 0;
            try
            {
                if (!(m_waitTimeCntList.ContainsKey(nbrSecond)))
                {
                    uint associatedTime = 1;
                    uint prevTime = 0;
                    foreach (uint waitTime in m_waitList)
                    {
                        if (waitTime == nbrSecond)
                        {
                            associatedTime = waitTime;
                            break;
                        }
                        if (waitTime > nbrSecond)
                        {
                            associatedTime = prevTime;
                            break;
                        }
                        prevTime = waitTime;
                    }
                    nbrSecond = associatedTime;
                }
                nbrCallLess = m_waitTimeCntList[nbrSecond];
            }
            catch (Exception e)
            {
                string msg = e.Message;
            }
            return nbrCallLess;
}
public void process()
{
}
}

    /// <summary>
    /// Same slot counters kept for one agent, with the agent id and name carried alongside for
    /// output.
    /// </summary>
    public class ScheduleAgentReport : ScheduleReport
    {
        private string m_agentName = "";
        private int m_agentId = 0;
        public ScheduleAgentReport(int agentId, string agentName, int hours, int min)
            : base(hours, min)
        {
            m_agentName = agentName;
            m_agentId = agentId;
        }
        public string getAgentName()
        {
            return m_agentName;
        }
        public int getAgentId()
        {
            return m_agentId;
        }
    }

    #endregion
}
