/*
 * Finds the quota strata a question depends on by scanning its logic text for quota function
 * calls. Extract fills one QuotaLogic from the question's ask and skip logic, the skip logic of
 * its settings and choices, and then every logic text of the given actions, in that order. Each
 * text goes through one shared regex, and matched numbers are appended without removing
 * duplicates.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic
{
    public class QuotaLogicFactory : IQuotaLogicFactory
    {
        #region Fields
        /// <summary>
        /// Stratum</summary>
        /// <example>
        /// QTA(12), QTF(12), QTC(13)<br></br>
        /// STR(2)<br></br>
        /// QTISAVAIL(2,4)<br></br>
        /// QTAREAVAIL(45,,45,45)<br></br>
        /// GETAVAILQT(,234,,564,)<br></br>
        /// SELRANDQT(234,4234,,36), NBC(3,5,6,0)<br></br>
        /// Not detected:<br></br>
        /// QTABLE("where",2)
        /// </example>
        private static Regex quotaLogicRegex = new Regex(@"((QTA|QTF|QTC|STR|NBC)[(](?<stratum>[\d]*)?[)])|((QTISAVAIL|QTAREAVAIL|GETAVAILQT|SELRANDQT|QTISAVAILRESP|QTAREAVAILRESP|GETAVAILQTRESP|SELRANDQTRESP)[(](?<stratums>.*)?[)])");
        #endregion
        #region Public Methods
        /// <summary>
        /// questionActions must not be null, because it is enumerated.
        /// </summary>
        public virtual QuotaLogic Extract(IQuestion question, IEnumerable<QuestionAction> questionActions)
        {
            QuotaLogic quotaLogic = new QuotaLogic();

            ExtractStrataFromLogics(quotaLogic, question);
            ExtractStrataFromActions(quotaLogic, questionActions);

            return quotaLogic;
        }
        #endregion


        #region Private Methods
        /// <summary>
        /// question.Settings and GetAllChoices must not be null, since both are enumerated.
        /// </summary>
        public void ExtractStrataFromLogics(QuotaLogic quotaLogic, IQuestion question)
        {
            // Check question level skip logics
            ExtractStrata(quotaLogic, question.AskQuestionLogic);
            ExtractStrata(quotaLogic, question.SkipQuestionLogic);

            foreach (IQuestionSetting setting in question.Settings)
                ExtractStrata(quotaLogic, setting.SkipLogic);

            // Check question setting skip logics
            foreach (IQuestionSetting setting in question.Settings)
                ExtractStrata(quotaLogic, setting.SkipLogic);

            // Check choice skip logics
            foreach (IChoice choice in question.GetAllChoices())
                ExtractStrata(quotaLogic, choice.SkipLogic);
        }

        private void ExtractStrataFromActions(QuotaLogic quotaLogic, IEnumerable<QuestionAction> questionActions)
        {
            // Check actions
            foreach (QuestionAction questionAction in questionActions)
                foreach (string logicText in questionAction.GetLogicTexts())
                    ExtractStrata(quotaLogic, logicText);
        }

        private void ExtractStrata(QuotaLogic quotaLogic, ISkipLogic skipLogic)
        {
            // Only Normal syntax is scanned; null logic and other syntax types add nothing.
            if (skipLogic != null && skipLogic.SkipLogicSyntaxType == SkipLogicSyntaxType.Normal)
                ExtractStrata(quotaLogic, skipLogic.Syntax);
        }

        /// <summary>
        /// Single-argument calls fill the stratum group with the digits in their parentheses.
        /// List-style calls fill stratums with the whole argument text, which is split on commas
        /// with the first element skipped. Example: STR(2) adds 2, and QTAREAVAIL(45,,45,45) adds
        /// 45 twice, because the first 45 is skipped and the empty entry fails to parse.
        /// </summary>
        private void ExtractStrata(QuotaLogic quotaLogic, string syntax)
        {
            if (!string.IsNullOrEmpty(syntax))
                foreach (Match match in quotaLogicRegex.Matches(syntax))
                {
                    int stratum;
                    if (int.TryParse(match.Groups["stratum"]?.Value, out stratum))
                        quotaLogic.Strata.Add(stratum);

                    // For a single-argument match the stratums value is empty, so nothing is left
                    // after Skip(1). For a list-style match the stratum parse above fails, so only
                    // this loop adds. Entries are trimmed before parsing.
                    foreach (string stratumText in match.Groups["stratums"]?.Value.Split(',').Skip(1))
                        if (int.TryParse(stratumText.Trim(), out stratum))
                            quotaLogic.Strata.Add(stratum);
                }
        }
        #endregion
    }
}
