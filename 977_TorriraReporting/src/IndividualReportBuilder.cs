/*
 * Renders one respondent's questionnaire in a project as HTML. It looks up the project's
 * questionnaire id, fetches that respondent's individual questionnaire data, and passes it with
 * the stored date and response-date flag to HtmlQuestion. The constructor fixes these values for
 * every render. Private helpers turn a DataTable into a row array and test whether a question or
 * its choices carry a skipTo target.
 */
using System;
using System.Data;
using System.Xml.Schema;
using Syncfusion.XlsIO;
using Torrira.Data.Reporting;
using Torrira.Reporting.HTML;
using static Torrira.Service.Configuration;

namespace Torrira.Reporting
{
   public class IndividualReportBuilder
    {
       #region ctor
       public IndividualReportBuilder(int _projectID,string _respondentId,string _generatedDate,bool _hasResponseDate)
        {
            this.projectID = _projectID;
            this.respondentId = _respondentId;
            this.generatedDate = _generatedDate;
            this.hasResponseDate = _hasResponseDate;
        }
       #endregion

       #region variables
       int projectID;
       string respondentId;
       string generatedDate = "";
       bool hasResponseDate = false;
       #endregion

       #region public

       public string BuildIndividualQuestionnaire(string _generatedDate)
       {
           int questionnaireId = Torrira.Data.Reporting.Manager.GetQuestionnaireId(this.projectID);
           // The questionnaire is fetched by the id from the previous call, so both lookups depend
           // on projectID; the date handed to HtmlQuestion is the one stored by the constructor.
           HtmlQuestion question = new HtmlQuestion(Torrira.Data.Reporting.Manager.Questionnaires.GetObject(questionnaireId).GetIndividualQuestionnaire(this.projectID, respondentId),generatedDate,hasResponseDate);

           return question.RenderHtml();
        }

       #endregion

       #region private

       private bool HasSkipTo(System.Data.DataRow _questionData)
        {
            return HasSkipTo(_questionData,null);
        }
       /// <summary>
       /// A question-level skipTo returns true without reading the choices. Otherwise the loop
       /// stops at the first choice whose skipTo is non-empty. A null choice array gives false, and
       /// DBNull cells convert to an empty string, so they count as no skip.
       /// </summary>
       private bool HasSkipTo(System.Data.DataRow _questionData, System.Data.DataRow[] _questionChoices)
        {
            bool b = false;

            if (_questionData["skipTo"].ToString() != String.Empty)
            {
                b = true;
            }
            else if (_questionChoices != null)
            {
                for (int i = 0; i < _questionChoices.Length && b == false; i++)
                {
                    if (_questionChoices[i]["skipTo"].ToString() != String.Empty)
                    {
                        b = true;
                    }
                }
            }

            return b;
        }

       /// <summary>
       /// Returns null, not an empty array, when the table is null or has no rows; a three-row
       /// table yields a three-element array in row order.
       /// </summary>
       private System.Data.DataRow[] ToDataRowArray(System.Data.DataTable _table)
        {
            System.Data.DataRow[] rows = null;

            if (_table != null && _table.Rows.Count > 0)
            {
                rows = new System.Data.DataRow[_table.Rows.Count];

                for (int i = 0; i < _table.Rows.Count; i++)
                {
                    rows[i] = _table.Rows[i];
                }
            }

            return rows;
        }

       #endregion
    }
}
