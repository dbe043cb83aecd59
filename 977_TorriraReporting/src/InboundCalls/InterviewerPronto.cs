/*
 * Holds an agent's id and name as a mutable pair, with a copy constructor and an ordering by name
 * alone, so sorting these arranges agents by culture-sensitive name comparison.
 */
using System;

namespace Torrira.Reporting.InboundCalls
{
  public class InterviewerPronto : IComparable
  {
    int    m_agentId   = 0;
    string m_agentName = "";

    public InterviewerPronto(int agentId, string agentName)
    {
      m_agentId = agentId;
      m_agentName = agentName;
    }

    public InterviewerPronto()
    {
    }

    public InterviewerPronto(InterviewerPronto I)
    {
      m_agentId = I.m_agentId;
      m_agentName = I.m_agentName;
    }

    public int agentId
    {
      get { return m_agentId; }
      set { m_agentId = value; }
    }

    public string agentName
    {
      get { return m_agentName; }
      set { m_agentName = value; }
    }

    public int CompareTo(object obj)
    {
      // Throws InvalidCastException when obj is not an InterviewerPronto.
      InterviewerPronto I  = (InterviewerPronto)obj;
      return this.m_agentName.CompareTo(I.m_agentName);
    }
  }
}
