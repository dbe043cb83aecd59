/*
 * Replaces inline tokens of the form [@Name] in email content with clickable HTML answer blocks.
 * Replace runs a regex over the content, and EvaluateQuestion loads each named question through
 * the shared EmailQuestionLoader. A RadioButton question becomes a table of choice links and a
 * NetPromoter question becomes a row of 0 to 10 rating links. Any other type, or a name with no
 * question, becomes an empty string. Every link is built from the survey link plus an encrypted
 * survey token made from the id and PIN properties, so those must be set before Replace is called.
 */
using Evsano.API.Entities;
using Evsano.Data;
using Evsano.Utilities;
using System;
using System.Linq;
using System.Text.RegularExpressions;
namespace Torrira.EmailManagement.Business
{
    public class InlineQuestionParser
    {
        /// <summary>
        /// Matches "[@", then an optional run of word characters captured as QUESTION, then "]".
        /// "[@]" also matches, with an empty name.
        /// </summary>
        private const string INLINE_QUESTION_MATCH_QUESTION = @"\[\@(?<QUESTION>[\w]+)?\]";
        private const string INLINE_QUESTION_MATCH_GROUP = @"QUESTION";

        public string Language { get; set; }
        public int ClientId { get; set; }
        public int SurveyId { get; set; }
        public int SurveyVersion { get; set; }
        public int InvitationId { get; set; }
        public int DistributionId { get; set; }
        public int RespondentId { get; set; }
        public string RespondentPIN { get; set; }
        private EmailTheme Theme { get; set; }
        private EmailQuestionLoader QuestionLoader { get; set; }
        public InlineQuestionParser(EmailQuestionLoader questionLoader, EmailTheme theme) { 
            Theme = theme;
            QuestionLoader = questionLoader;
        }
        public string Replace(string content)
        {
            // Every match is replaced, so tokens whose question is not found or has an unhandled
            // type are removed from the output.
            content = Regex.Replace(content, INLINE_QUESTION_MATCH_QUESTION, EvaluateQuestion, RegexOptions.IgnoreCase);
            return content;
        }
        public string EvaluateQuestion(Match match)
        {
            string html = string.Empty;
            var question = QuestionLoader.GetQuestion(match.Groups[INLINE_QUESTION_MATCH_GROUP].Value);
            if (question != null)
            {
                // The type name is compared case-sensitively against the two handled names.
                switch (question.Type.Name)
                {
                    case "RadioButton":
                        html = RenderRadioQuestion(question);
                        break;
                    case "NetPromoter":
                        html = RenderNPSQuestion(question);
                        break;
                }
            }
            return html;
        }
        private string RenderRadioQuestion(Evsano.API.Entities.IQuestion question)
        {
            // Placeholders: {0} is the cell style, {1} the answer URL and {2} the choice text in
            // the current Language.
            string choiceHtml = "<tr><td style=\"{0}padding:5px 15px 5px 15px;\" > <a href=\"{1}\" style=\"display:block;" + GetChoiceLinkStyle() + "\" width=\"100%\">{2}</a></td></tr>";
            // Only the first variable of the question is used; GetAnswerLink reads its Name, so
            // the question needs at least one variable.
            IVariable variable = question.Variables.FirstOrDefault();
            // One row per choice, in the order GetAllChoices returns them, concatenated into the
            // inner table.
            string choicesHtml = string.Concat(question.GetAllChoices().Select(choice => string.Format(choiceHtml, GetChoiceStyle(), GetAnswerLink(variable, choice.Value), choice.GetText(Language), Theme.PrimaryColor)));
            var html = "<table align=\"center\" cellpadding=\"0\" " +
                       "style=\"border-radius:3px; border: 1px solid " + Theme.ChoiceBackgroundColor + "; max-width:700px;" + Theme.GetFont() + "\"><tr><td style=\"padding: 15px 15px 15px 15px;\">" + question.GetText(Language) + "<td></tr>" +
                       "<tr><td style=\"padding:0px 15px 15px 15px;\"><table width=\"100%\">" + choicesHtml + "</table></td></tr></table>";
            return html;
        }
        private string RenderNPSQuestion(Evsano.API.Entities.IQuestion question)
        {
            // Placeholders: {0} is the answer URL, {1} the cell style and {2} the rating number.
            string ratingHTMLTemplate = "<td style=\"{1}width:40px;\"><a href=\"{0}\" style=\"" + GetChoiceLinkStyle() + "display:block;\" target=\"_blank\">{2}</a></td>";
            IVariable variable = question.Variables.FirstOrDefault();
            var ratingList = new System.Collections.Generic.List<string>();
            // Eleven cells, 0 through 10 inclusive, each submitting its own number as the answer
            // value.
            for (int i = 0; i <= 10; i++)
            {
                ratingList.Add(string.Format(ratingHTMLTemplate, GetAnswerLink(variable, i.ToString()), GetChoiceStyle(), i));
            }

            // Spacer cells are placed only between ratings, so the 11 ratings get 10 spacers.
            string ratingHtml = string.Join("<td style=\"width:4px; height:40px\">&nbsp;</td>", ratingList);
            // Both scale-end labels are read as translatable settings in the current Language.
            string leftLabel = question.GetTranslatableSetting<string>(Language, "LeftLabel");
            string rightLabel = question.GetTranslatableSetting<string>(Language, "RightLabel");
            string html = "<table align=\"center\" border=\"0\" cellpadding=\"0\" " +
                          "style=\"border-radius:3px; border: 1px solid " + Theme.ChoiceBackgroundColor + ";" + 
                          Theme.GetFont() + "max-width:700px\"><tbody>" +
                          "<tr><td style=\"padding:15px 15px 15px 15px;\">"+question.GetText(Language)+"</td></tr>" +
                          "<tr><td style=\"padding:0 15px 15px 15px\"> <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" style=\"text-align:center\" width=\"100%\"><tbody>" +
                          "<tr>" + ratingHtml + "</tr>" +
                          "</tbody></table><tr><td style=\"padding:0 15px 5px 15px\"><table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" style=\"\" width=\"100%\"><tbody>" +
                          "<tr><td align=\"left\" style=\"" + Theme.GetFont() + "\">" + leftLabel + "</td><td align=\"right\" style=\"" + Theme.GetFont() + "\">" + 
                          rightLabel + "</td></tr></tbody></table></td></tr></td></tr></tbody></table>";
            return html;
        }
        
        private string GetChoiceStyle()
        {
            // The background is a fixed colour; the shadow, border, text colour and font come from
            // the theme.
            return "box-shadow: " + Theme.BorderColor + " 0px 0px 0px 1px inset; color:" +
                Theme.TextColor + "; background: rgb(240, 239, 239); border-radius: 3px; border: 1px solid " +
                Theme.BorderColor + ";font-weight: bold;" + Theme.GetFont();
        }
        private string GetChoiceLinkStyle()
        { 
                return "text-decoration:none; color:" + Theme.TextColor + ";"; 
        }
        private string GetAnswerLink(IVariable variable, string choiceValue)
        {
            // The URL is the survey link, then "?st=" with the token, "URLIMPORT=1", "QUESTLIST"
            // naming the variable, and the variable set to the choice value. For example, variable
            // Q1 with value 3 ends in "&QUESTLIST=Q1&Q1=3".
            string surveyLink = DataContext.Current.Survey.GetSurveyLink(SurveyId);
            string st = Encrypter.GetEncryptedSurveyToken(ClientId, SurveyId, InvitationId, RespondentPIN, DistributionId, RespondentId,"");
            return surveyLink + "?st=" + st + "&URLIMPORT=1&QUESTLIST=" + variable.Name + "&" + variable.Name + "=" + choiceValue;
        }
    }
}
