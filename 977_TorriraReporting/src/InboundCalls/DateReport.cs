/*
 * Accumulates inbound call statistics for one calendar day. Calls are fed in one at a time through
 * addCall, so each getter reflects the calls added so far with no separate processing step. Only
 * valid calls are counted. Agent-connected calls also feed the talk, wait and wrap-up totals, and
 * calls that waited also feed per-threshold wait counts built against the caller-supplied
 * threshold list. Averages are integer divisions by the number of agent-connected calls, and the
 * schedule counters are bumped separately by the caller.
 */
using System;
using System.Collections.Generic;
using Torrira.Reporting.InboundCalls;

namespace Torrira.Reporting.InboundCalls
{
  public class DateReport
  {
    private DateTime m_dateTime;
    private uint     m_numberOfCall          = 0;
    private uint     m_maxTalkTime           = 0;
    private uint     m_numberDropCall        = 0;
    private uint     m_numberOfCallToAgent   = 0;
    private uint     m_totalTalkTime         = 0;
    private uint     m_totalWaitTime         = 0;
    private uint     m_maxWaitTime           = 0;
    private uint     m_numberOfWait          = 0;
    private uint     m_totalWrapUpTime       = 0;
    private uint     m_numberWithoutWait     = 0;
    /// <summary>
    /// Threshold list supplied by the caller and read in its own order; when it is null, no
    /// per-threshold wait counts are kept.
    /// </summary>
    private List<uint> m_waitList            = null;
    /// <summary>
    /// Maps a threshold to how many waiting calls had a wait below it; a threshold only gets a key
    /// once some call is counted under it.
    /// </summary>
    private Dictionary<uint, uint> m_waitTimeCntList = new Dictionary<uint, uint>();
    private uint     m_lowerThanSchedule     = 0;
    private uint     m_higherThanSchedule    = 0;
    /// <summary>
    /// Start value larger than any expected talk time, so the first positive talk time replaces it;
    /// getMinTalkTime hides it while no call has reached an agent.
    /// </summary>
    private uint     m_minTalkTime           = 99999999;


    public DateReport(int year, int month, int day, List<uint> waitList)
    {
      m_dateTime = new DateTime(year, month, day);
      m_waitList = waitList;
    }
    
    public void addCall(CCall call)
    {
      NLog.LogManager.GetLogger("Torrira.Reporting.InboundCallReport").Trace("DateReport.AddCall: " + call.getCallId());
      // Invalid calls are ignored entirely and count in no total.
      if (!call.isValidCall()) { return; }
      m_numberOfCall++;
      if (call.isDropInIVR()) { m_numberDropCall++; }

      if (call.isConnectedToAgent())
      {
        m_numberOfCallToAgent++;
        uint talkTime = (uint)call.getTalkTime();
        m_totalTalkTime += talkTime;
        // Zero talk times are skipped so they never become the minimum.
        if((talkTime > 0)&&(m_minTalkTime > talkTime)) { m_minTalkTime = talkTime; }
        if (talkTime > m_maxTalkTime) { m_maxTalkTime = talkTime; }

        uint wait = (uint)call.getWaitTime();
        // Zero waits still add to the total and to the divisor used by getAverageWaitTime, which
        // pulls the average down.
        m_totalWaitTime += wait;
        if (wait == 0)
        {
          m_numberWithoutWait++;
        }
        else
        {
          m_numberOfWait++;
          if(m_maxWaitTime < wait) { m_maxWaitTime = wait; }
          ComputeAcceptableWaitingOption(wait);
        }
        m_totalWrapUpTime += (uint)call.wrapUpTime;
      }
    }

    /// <summary>
    /// Walks the thresholds in list order, adding one to each threshold larger than the wait and
    /// stopping at the first one that is not larger. With list {30, 20, 10} and a wait of 15,
    /// thresholds 30 and 20 are counted and 10 stops the walk.
    /// </summary>
    public void ComputeAcceptableWaitingOption(uint _waitTime)
    {
      if (m_waitList != null)
      {
        foreach (var s in m_waitList)
        {
          if (_waitTime >= s)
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

    /// <summary>
    /// An exact key is read directly. Otherwise the walk picks the list entry equal to nbrSecond,
    /// or the entry before the first larger one (0 if that is the first entry), or 1 if no entry is
    /// larger. With list {10, 20, 30} and 25, it reads the count for 20. A missing key or a null
    /// list raises an exception that is caught here, giving 0.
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
    
    public uint getNumberOfCall()
    {
      return m_numberOfCall;
    }

    public uint getAverageTalkTime()
    {
      uint ret = 0;
      if (m_numberOfCallToAgent > 0)
      {
        // Integer division truncates: 125 seconds over 4 calls gives 31.
        ret = m_totalTalkTime / m_numberOfCallToAgent;
      }
      return ret;
    }

    public uint getAverageWaitTime()
    {
      uint ret = 0;
      if (m_numberOfCallToAgent > 0)
      {
        ret = m_totalWaitTime / m_numberOfCallToAgent;
      }
      return ret;
    }

    public uint getMaxTalkTime()
    {
      return m_maxTalkTime;
    }
    
    public uint getMinTalkTime()
    {
      if (m_numberOfCallToAgent > 0) return m_minTalkTime;
      else return 0;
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
    /// The call is not inspected; each call adds one regardless of its content.
    /// </summary>
    public void addHigherThanSchedule(CCall call)
    {
      m_higherThanSchedule++;
    }

    public void addLowerThanSchedule(CCall call)
    {
      m_lowerThanSchedule++;
    }

    public int getLowerOutSchedule()
    {
      return (int)m_lowerThanSchedule;
    }

    public int getHigherOutSchedule()
    {
      return (int)m_higherThanSchedule;
    }

    public uint getAverageWrapUpTime()
    {
      if (m_numberOfCallToAgent > 0)
        return m_totalWrapUpTime / m_numberOfCallToAgent;
      else
        return 0;
    }

    public void process()
    {

    }
  }
}
