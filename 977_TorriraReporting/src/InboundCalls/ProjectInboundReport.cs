/*
 * Builds per-project inbound call reports in two phases. First, addCall collects calls keyed by
 * their id. Then process walks the collected calls once to fill the counters, talk and wait
 * figures and per-threshold wait counts. The getters only return what the last process run stored,
 * so process must run after all calls are added. The base ProjectReport supplies the name and id
 * and returns zero for each figure until a subclass overrides it; the scheduled variant adds lists
 * of calls below or above a schedule, counted by list size.
 */
using System;
using System.Collections.Generic;


namespace Torrira.Reporting.InboundCalls
{
  public class ProjectReport
  {
    private int    m_projectId   = 0;
    private string m_projectName = "";

    /// <summary>
    /// Arguments are name then id, the reverse of the order the subclass constructors take.
    /// </summary>
    public ProjectReport(string projectName, int projectId)
    {
      m_projectName = projectName;
      m_projectId = projectId;
    }
    public virtual void process()
    {

    }

    public virtual uint getAverageTalkTime()
    {
      return 0;
    }

    public virtual uint getMaxTalkTime()
    {
      return 0;
    }

    public virtual uint getMinTalkTime()
    {
      return 0;
    }

    public virtual uint getNumberDropCall()
    {
      return 0;
    }

    public virtual uint getNumberOfCall()
    {
      return 0;
    }

    public virtual uint getNumberOfCallToAgent()
    {
      return 0;
    }

    public virtual uint getTotalTalkTime()
    {
      return 0;
    }

    public virtual uint getAverageWrapUpTime()
    {
      return 0;
    }

    public virtual string getProjectName()
    {
      return this.m_projectName;
    }

    public virtual int projectId
    {
      get { return m_projectId; }
      set { m_projectId = value; }
    }
  }

  public class ProjectInboundReport : ProjectReport
  {
    int      m_projectId             = 0;
    string   m_projectName           = "";
    uint     m_numberOfCall          = 0;
    uint     m_dropInIVRCnt          = 0;
    uint     m_dropACD               = 0;
    uint     m_numberOfCallToAgent   = 0;
    uint     m_numberWithoutWait     = 0;
    uint     m_numberOfWait          = 0;
    uint     m_totalWaitTime         = 0;
    uint     m_averageWaitTime       = 0;
    uint     m_maxWaitTime           = 0;
    uint     m_averageTalkTime       = 0;
    uint     m_maxTalkTime           = 0;
    uint     m_averageDuration       = 0;
    uint     m_totalTalkTime         = 0;
    /// <summary>
    /// Sentinel above any expected talk time; the first positive talk time replaces it, and
    /// getMinTalkTime returns 0 while no call has reached an agent.
    /// </summary>
    uint     m_minTalkTime           = 99999999;

    List<uint> m_waitList            = null;
    /// <summary>
    /// Threshold-to-count map filled during process, following the same rules as the per-day
    /// report.
    /// </summary>
    Dictionary<uint, uint> m_waitTimeCntList = new Dictionary<uint, uint>();
    /// <summary>
    /// Calls keyed by call id; addCall keeps the first call seen for an id and ignores later ones.
    /// </summary>
    Dictionary<Guid, CCall> m_callList = new Dictionary<Guid, CCall>();
    /// <summary>
    /// Ids of calls whose processing threw CallException.
    /// </summary>
    List<Guid> m_exceptionCall = new List<Guid>();

    protected internal ProjectInboundReport(int projectId, string projectName, List<uint> waitList) 
      : base(projectName, projectId)
    {
      m_projectId = projectId;
      m_projectName = projectName;
      m_waitList = waitList;
    }

    public override void process()
    {
      Dictionary<Guid, CCall>.Enumerator list = m_callList.GetEnumerator();
      this.m_numberOfCall = 0;
      int totalDurationCallInSec = 0;
      int longestCallTime = 0;
      int shortestCallTime = int.MaxValue;

      while (list.MoveNext())
      {
        KeyValuePair<Guid, CCall> kvp = list.Current;
        CCall call = kvp.Value;
        // A CallException from any call records its id and moves on to the next call; counters
        // already incremented for that call keep their values.
        try
        {          
          if (call.isValidCall())
          {
            m_numberOfCall++;
            m_dropInIVRCnt+= (uint)(call.isDropInIVR() ? 1 :0);
            // A valid call that neither ended in the IVR nor reached an agent is counted as
            // dropped in the ACD, which is what getNumberDropCall reports.
            if (!call.isDropInIVR() && !call.isConnectedToAgent())
            {
              m_dropACD++;
            }

            m_numberOfCallToAgent+= (uint)(call.isConnectedToAgent() ? 1 : 0);

            totalDurationCallInSec += call.getCallDuration();
            
            if(longestCallTime < call.getCallDuration()) { longestCallTime = call.getCallDuration(); }
            if(shortestCallTime > call.getCallDuration()) { shortestCallTime = call.getCallDuration(); }
            
            // Talk figures here cover every valid call, not only agent-connected ones, while the
            // average below still divides by the number of agent-connected calls.
            int talkTime = call.getTalkTime();
            m_totalTalkTime += (uint)talkTime;
            if (m_maxTalkTime < talkTime)
            {
              m_maxTalkTime = (uint)talkTime;
            }
            if ((talkTime > 0)&&(talkTime < m_minTalkTime))
            {
              m_minTalkTime = (uint)talkTime;
            }

            // Only agent-connected calls feed the wait figures; a zero wait counts as answered
            // without waiting and adds nothing to the wait total.
            int waitTime = call.getWaitTime();
            if ((waitTime == 0) && call.isConnectedToAgent())
            {
              m_numberWithoutWait++;
            }
            else if ((waitTime != 0) && call.isConnectedToAgent())
            {
              if (m_maxWaitTime < waitTime)
              {
                m_maxWaitTime = (uint)waitTime;
              }
              m_totalWaitTime+= (uint)waitTime;
              m_numberOfWait++;

              // m_waitList must not be null once a connected call has a nonzero wait, since only
              // CallException is caught. It uses the same walk as the per-day report: each
              // threshold greater than the wait gains one, up to the first threshold that is not.
              foreach (var s in m_waitList)
              {
                if (waitTime >= s)
                {
                  break;
                }
                else
                {
                  uint value = 0;
                  if (m_waitTimeCntList.TryGetValue(s, out value))
                  {
                    value++;
                  }
                  else
                  {
                    value = 1;
                  }
                  m_waitTimeCntList[s] = value;
                }
              }
            }
          }
        }
        catch (CallException ex)
        {
          m_exceptionCall.Add(ex.getCallId());
        }
      }

      if (m_numberOfCall > 0)
      {
        m_averageDuration = (uint)totalDurationCallInSec / m_numberOfCall;
      }

      // Both averages divide by all agent-connected calls, including those that did not wait; for
      // example, waits of 0, 30 and 60 over three connected calls give 30.
      if (m_numberOfCallToAgent > 0)
      {
        m_averageTalkTime = m_totalTalkTime / m_numberOfCallToAgent;
        m_averageWaitTime = m_totalWaitTime / m_numberOfCallToAgent;
      }
    }

    public override uint getNumberOfCall()
    {
      return this.m_numberOfCall;
    }

    public uint getNumberDropIVR()
    {
      return this.m_dropInIVRCnt;
    }

    public override uint getNumberDropCall()
    {
      return m_dropACD;
    }
    
    public override uint getAverageTalkTime()
    {
      return m_averageTalkTime;
    }

    public override uint getMaxTalkTime()
    {
      return m_maxTalkTime;
    }
    
    public override uint getMinTalkTime()
    {
      if (m_numberOfCallToAgent > 0) return m_minTalkTime; else return 0;
    }

    public override uint getNumberOfCallToAgent()
    {
      return this.m_numberOfCallToAgent;
    }

    public uint getNumberOfCallWaitingForAgent()
    {
      return m_numberOfWait;
    }

    public uint getNumberOfCallNotWaitingForAgent()
    {
      return m_numberWithoutWait;
    }

    /// <summary>
    /// Resolves nbrSecond the same way as the per-day report: an exact key, else the matching list
    /// entry, the entry before the first larger one, or 1. Any failed lookup is caught and yields
    /// 0.
    /// </summary>
    public uint getNumberOfCallWaitingLessThan(uint nbrSecond)
    {
      uint ret = 0;
      try
      {
        if (!m_waitTimeCntList.ContainsKey(nbrSecond))
        {
          uint step2 = 1;
          uint previous = 0;
          foreach (uint cur in m_waitList)
          {
            if (cur == nbrSecond)
            {
              step2 = cur;
              break;
            }
            else if (cur > nbrSecond)
            {
              step2 = previous;
              break;
            }
            previous = cur;
          }
          nbrSecond = step2;
        }
        ret = m_waitTimeCntList[nbrSecond];
      }
      catch (Exception exp)
      {
        exp.Message.ToString();
      }
      
      return ret;
    }

    public uint getMaxWaitingTime()
    {
      return this.m_maxWaitTime;
    }
    public uint getAverageWaitingTime()
    {
      uint ret = 0;
      if (m_numberOfCallToAgent > 0)
      {
        ret =  m_totalWaitTime / m_numberOfCallToAgent;
      }
      return ret;
    }

    public uint getNumberOfDropInIVR()
    {
      return this.m_dropInIVRCnt;
    }

    public override uint getTotalTalkTime()
    {
      return m_totalTalkTime;
    }

    public void addCall(CCall call)
    {
      NLog.LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("ProjectInboundReport.AddCall: "+ call.getCallId());
      // Duplicate ids are skipped, so a call added twice counts once in process.
      if (!m_callList.ContainsKey(call.getCallId()))
      {
        m_callList.Add(call.getCallId(), call);
      }
    }

    public virtual int getHigherOutSchedule()
    {
      return 0;
    }

    public virtual int getLowerOutSchedule()
    {
      return 0;
    }
  }

  /// <summary>
  /// Scheduled variant: callers add calls that fall outside the schedule, and the out-of-schedule
  /// getters return list sizes, so adding the same call twice counts it twice.
  /// </summary>
  public class CProjectInboundScheduledReport : ProjectInboundReport
  {
    protected internal CProjectInboundScheduledReport(int projectId, string projectName, List<uint> waitList) 
      : base(projectId, projectName, waitList)
    {
    }

    private List<CCall> m_lowerCallList = new List<CCall>();
    private List<CCall> m_higherCallList = new List<CCall>();

    public void addLowerCall(CCall call)
    {
      this.m_lowerCallList.Add(call);
    }

    public override int getLowerOutSchedule()
    {
      return this.m_lowerCallList.Count;
    }

    public void addHigherCall(CCall call)
    {
      this.m_higherCallList.Add(call);
    }

    public override int getHigherOutSchedule()
    {
      return this.m_higherCallList.Count;
    }
  }
}
