/*
 * Renders a free-form HTML content setting as a question. It replaces %variable:choice:openend%
 * tokens with the stored answer and rewrites name attributes so that fields named after a variable
 * use that variable's control name. On postback, GetAnswerFromForm reads the answer back from the
 * form under that control name: choice variables split a comma-separated value into mentions, each
 * with an open end, and other types keep the whole value as one mention. Simulation gives comment
 * variables fixed text and every other type a random, probability-weighted answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Evsano.API;
using Evsano.API.SurveySimulator;
using Evsano.API.Entities;
namespace MelviVio.Web.Controls.Standard
{
    public class CustomQuestion : BaseSimpleControl
    {
        public override string Render()
        {

            return base.Render();
        }
        public override void RenderContent(System.Web.UI.HtmlTextWriter htmlWriter)
        {
            string content = Provider.GetTranslatableSetting<string>("Content");
            if (!string.IsNullOrWhiteSpace(content))
            {

                // The token is a word-character variable name with optional ":choice" and
                // ":openend" word parts; %Q1:2:O% gives variable Q1, choice 2 and openend O, while
                // %Q1% leaves both of the latter empty.
                Regex rx = new Regex(@"%(?<variable>\w+):?(?<choice>\w*):?(?<openend>\w*)%",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);

                content = rx.Replace(content, new MatchEvaluator(SubstituteAnswer));


                // The three alternatives match a quoted name with a colon suffix, a quoted name
                // without one, or an unquoted name; for name="Q1:2:O" only Q1 is captured, so the
                // ":2:O" suffix that GetChoiceAnswer reads open ends from is left in place.
                Regex rx2 = new Regex("name\\s*=\\s*(?:[\"'](?<name>[^\"':]*?):[^\"']*?[\"']|[\"'](?<name>[^\"':]*?)[\"']|(?<name>\\S+))",
                     RegexOptions.IgnoreCase | RegexOptions.Singleline);

                content = rx2.Replace(content, new MatchEvaluator(SubstituteName));

                htmlWriter.Write(content);
            }
        }

        /// <summary>
        /// A match whose name is empty or names no known variable is returned unchanged; otherwise
        /// the captured name is replaced with the control name inside the matched text, so quotes
        /// and any colon suffix are kept.
        /// </summary>
        private string SubstituteName(Match match)
        {
            string variableName = match.Groups["name"].Value;
            if (string.IsNullOrEmpty(variableName))
                return match.Value;

            //get first variable in data matrix
            IVariable variable = Provider.GetVariables(false, false).FirstOrDefault(v =>
                    v.Name.Equals(variableName, StringComparison.CurrentCultureIgnoreCase));

            if (variable == null) return match.Value;

            return match.Value.Replace(variableName, GetValidControlName(variable));
        }
        private string SubstituteAnswer(Match match)
        {
            string replaceValue = string.Empty;
            string variableName = match.Groups["variable"].Value;
            // An empty or unknown variable yields an empty string, so the token simply disappears
            // from the output.
            if (string.IsNullOrEmpty(variableName)) 
                return replaceValue;

            //get first variable in data matrix
            IVariable variable = Provider.GetVariables(false, false).FirstOrDefault(v =>
                    v.Name.Equals(variableName, StringComparison.CurrentCultureIgnoreCase));

            if (variable == null) return replaceValue;

            //Get answer
            Answer answer = this.GetAnswerForRender(variable);

            if (answer != null)
            {
                // Comment variables output the first mention's text, HTML-encoded.
                if (variable.VariableTypeEnum ==
                      Evsano.API.Enums.VariableType.Comment)
                {
                    Mention mention = answer.GetFirstMention();
                    if (mention != null)
                        replaceValue = HttpUtility.HtmlEncode(mention.Value);

                }
                else
                {
                    // Other types look up the mention for the token's choice part; without an
                    // openend part the output is "checked selected", meant to sit inside an input
                    // or option tag, otherwise it is that mention's encoded open-end text.
                    Mention mention = answer.GetFirstMentionWithValue(match.Groups["choice"].Value);
                    if (mention != null)
                    {
                        if (string.IsNullOrEmpty(match.Groups["openend"].Value))
                        {
                            replaceValue = "checked selected";
                        }
                        else
                        {
                            replaceValue = HttpUtility.HtmlEncode(mention.OpenEnd);
                        }
                    }
                }
            }
            return replaceValue;

        }



        #region Overrides


        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            // Choice variables are split into several mentions; every other type is read as one
            // text mention.
            if (variable.VariableTypeEnum == Evsano.API.Enums.VariableType.Choice)
            {
                return GetChoiceAnswer(variable);
            }
            else
            {
                return GetTextAnswer(variable);
            }
        }
        private Answer GetChoiceAnswer(IVariable variable)
        {
            //Get Answers
            Answer answer = new Answer(variable.Id, variable.Name, Provider.CurrentMatrix, false);

            string formFieldId = GetValidControlName(variable);
            string value = this.GetFormValue(formFieldId);
            if (value != null)
            {
                // A posted value of "1,3" gives mentions 1 and 3, with open ends read from the
                // fields "ctl:1:O" and "ctl:3:O", where ctl is the control name.
                string[] mentionArray = value.Split(new char[] { ',' });
                for (int i = 0; i < mentionArray.Length; i++)
                {
                    //handle OpenEnds 
                    string openEnd = GetFormValue(string.Format("{0}:{1}:O", formFieldId, mentionArray[i]));
                    answer.AddMention(mentionArray[i], openEnd);
                }
            }
            return answer;
        }


        /// <summary>
        /// A missing form field leaves an answer with no mentions; otherwise the raw value becomes
        /// a single mention without an open end.
        /// </summary>
        private Answer GetTextAnswer(IVariable variable)
        {
            Answer answer = new Answer(variable.Id, variable.Name, Provider.CurrentMatrix, false);
            string value = GetFormValue(GetValidControlName(variable));
            if (value != null)
            {
                answer = new Answer(variable.Id, variable.Name, Provider.CurrentMatrix, false);
                answer.AddMention(value, null);
            }

            return answer;
        }

        public override Answer GetSimulatedAnswer(IVariable variable,
            IEnumerable<ChoiceProbability> choiceProbabilities )
        {
            // Comment variables get fixed text, and all other types are delegated to
            // RandomChoiceSelector with the given probabilities.
            if(variable.VariableTypeEnum ==
                      Evsano.API.Enums.VariableType.Comment)
            {
                return new Answer(variable.Id, variable.Name, Provider.CurrentMatrix, "Comment generated by Simulation Engine");

            }
            
            var selector = new RandomChoiceSelector(Provider, variable, choiceProbabilities);
            return selector.GetRandomAnswerByProbabilities();
        }
        #endregion
    }
}
