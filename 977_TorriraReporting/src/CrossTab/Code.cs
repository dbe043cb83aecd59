/*
 * Nodes of a cross-tab tree: a Code owns child questions keyed by string, a Question owns child
 * codes, and each links back to its parent, up to the code valued "ROOT". Every node keeps
 * per-alias Total counters. A hit on a code climbs through every ancestor to the root. Codes under
 * a last-level question also count in the root's TotalPerRow.
 */
using System.Collections.Generic;

namespace Torrira.Reporting.CrossTab
{
  internal class Code : Questions
  {
    private string codeValue;
    private string label;
    private int columnIndex;
    private int rowIndex;
    private int codeIndex;
    private Question parent;
    private Totals totals = new Totals();
    private CrossTabGridEngine.CalculationType calculationType = CrossTabGridEngine.CalculationType.ResponseBase;
      private Dictionary<string, string> previousRespondentForQuestion = new Dictionary<string, string>();
      private Dictionary<string, double> totalPerRow = new Dictionary<string, double>();

      public Code(string _code, string _label, int _codeIndex, int _columnIndex, int _rowIndex, Question _parent, CrossTabGridEngine.CalculationType _calculationType)
    {
      this.parent = _parent;
      this.codeValue = _code;
      this.label = _label;
      this.columnIndex = _columnIndex;
      this.rowIndex = _rowIndex;
      this.calculationType = _calculationType;
      this.codeIndex = _codeIndex;
    }

    /// <summary>
    /// Walks up parents until a code valued "ROOT" is reached; a chain without one reaches a null
    /// Parent and throws NullReferenceException.
    /// </summary>
    public Code GetRoot
    {
      get
      {
        if (this.codeValue == "ROOT") return this;
        return this.Parent.GetRoot;
      }
    }

    public string CodeLabel
    {
      get
      {
        return this.label;
      }
    }

      public Dictionary<string, double> TotalPerRow
      {
          get
          {
              return totalPerRow;
          }
      }


    /// <summary>
    /// Labels from the root down joined by " x ", so codes labelled A, B, C along the path give "A
    /// x B x C".
    /// </summary>
    public string CodeChaine
    {
      get
      {
        if (this.parent != null)
        {
          return this.parent.CodeChaine + " x " + this.label;
        }
        return this.label;
      }
    }

    /// <summary>
    /// Follows the first child question in dictionary order; see Question.Title.
    /// </summary>
    public string Title
    {
      get
      {
        if (this.Count == 0) return "";
        foreach (Question q in this.Values)
        {
          return q.Title;
        }
        return "";
      }
    }

    public Question Parent
    {
      get { return this.parent; }
    }

    public int CodeIndex
    {
      get
      {
        return this.codeIndex;
      }
    }

      public string CodeValue
      {
          get
          {
              return this.codeValue;
          }
      }

      /// <summary>
      /// Counts only codes directly under this code's child questions, and RowCount computes the
      /// same sum.
      /// </summary>
      public int CodeCount
    {
      get
      {
        int toReturn = 0;
        foreach (Question questionCode in this.Values)
        {
          toReturn += questionCode.CodeCount;
        }
        return toReturn;
      }
    }

      /// <summary>
      /// An unseen alias gets a zero Total. The result is mentions under ResponseBase and distinct
      /// respondents otherwise.
      /// </summary>
      public double TotalHit(string _questionAlias)
    {
      if (!this.totals.ContainsKey(_questionAlias))
      {
        this.totals.Add(_questionAlias, new Total());
      }

      if (this.calculationType == CrossTabGridEngine.CalculationType.ResponseBase) return this.totals[_questionAlias].TotalMention;

      return this.totals[_questionAlias].TotalRespondent;
    }

    /// <summary>
    /// Every call adds a mention, but a respondent is added only when the id differs from the
    /// previous one for this alias. Example: R1, R1, R2, R1 gives 4 mentions and 3 respondents.
    /// </summary>
    public void IncrementTotalHit(string _respondentId, string _questionAlias)
    {
      if (!this.totals.ContainsKey(_questionAlias))
      {
        this.previousRespondentForQuestion.Add(_questionAlias, "");
        this.totals.Add(_questionAlias, new Total());
      }

      this.totals[_questionAlias].TotalMention++;


      if (this.previousRespondentForQuestion[_questionAlias] != _respondentId)
      {
        this.totals[_questionAlias].TotalRespondent++;
      }

      this.previousRespondentForQuestion[_questionAlias] = _respondentId;

      if (this.Parent != null)
      {
        this.Parent.IncrementTotalHit(_respondentId, _questionAlias);
      }
            // Runs at each code on the way up, but only codes whose parent question is last level
            // add to the root's "alias:code" count.
            if (this.parent != null && this.parent.IsLastLevel)
            {
                string key = this.Parent.Alias + ":" + this.CodeValue;
                if (!this.Parent.GetRoot.TotalPerRow.ContainsKey(key))
                {
                    this.Parent.GetRoot.TotalPerRow.Add(key, 1);
                }
                else
                {
                    this.Parent.GetRoot.TotalPerRow[key]++;
                }
            }
    }

    public override string ToString()
    {
      double nbRespondent = 0;
      foreach (Total total in this.totals.Values)
      {
        nbRespondent += total.TotalRespondent;
      }

      return this.codeValue + "[" + nbRespondent.ToString() + "]";

    }

    public int ColumnIndex
    {
      get { return this.columnIndex; }
   }

    public int RowIndex
    {
      get { return this.rowIndex; }
    }

    /// <summary>
    /// Returns 1 as soon as a last-level child question is met and the sum of child spans
    /// otherwise, so a code with no children spans 0.
    /// </summary>
    public int ColumnSpan
    {
      get
      {
        int ret = 0;

        foreach (Question qu in Values)
        {
          if (qu.IsLastLevel) return 1;
          ret += qu.ColumnSpan;
        }
        return ret;
      }
    }

    public int RowCount
    {
      get
      {
        int ret = 0;

        foreach (Question qu in Values)
        {
          ret += qu.CodeCount;
        }
        return ret;
      }
    }
  }
}
