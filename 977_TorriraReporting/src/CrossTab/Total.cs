/*
 * Two counters for one alias: mentions count every hit, respondents only when the respondent id
 * changes.
 */
namespace Torrira.Reporting.CrossTab
{
  internal class Total
  {
    private double totalRespondent = 0;
    private double totalMention = 0;
        
    public double TotalRespondent
    {
      get { return this.totalRespondent; }
      set { this.totalRespondent = value; }
    }

    public double TotalMention
    {
      get { return this.totalMention; }
      set { this.totalMention = value; }
    }
  }
}
