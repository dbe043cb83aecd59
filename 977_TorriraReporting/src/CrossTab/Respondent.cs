/*
 * One respondent's answers, each question alias mapping to its mentions in the order added,
 * duplicates kept.
 */
using System.Collections.Generic;

namespace Torrira.Reporting.CrossTab
{
  internal class Respondent : Dictionary<string, List<string>>
  {
    private string respondentId = "";

    public Respondent(string _respondentId)
      : base()
    {
      this.respondentId = _respondentId;
    }

    public bool HaveResponseFor(string _questionAlias)
    {
      return ContainsKey(_questionAlias);
    }

    public string RespondentId
    {
      get { return this.respondentId;  }
    }

    public void AddResponse(string _question, string _mention)
    {
      if (!ContainsKey(_question))
      {
        Add(_question, new List<string>());
      }
      this[_question].Add(_mention);
    }

    /// <summary>
    /// An alias with no answers throws KeyNotFoundException, so check HaveResponseFor first.
    /// </summary>
    public List<string> GetResponsesPerQuestion(string _questionAlias)
    {
      return this[_questionAlias];
    }
  }
}
