/*
 * For one respondent, walks a survey's questions and picks those whose settings ask for sentiment
 * or topic analysis. For each chosen variable it loads that respondent's open-ended responses and
 * checks the license. It then saves a placeholder sentiment record and starts the external
 * sentiment call on a background task that is not awaited. All data access goes through
 * DataContext.Current. Exceptions raised before the background task starts are logged, not
 * rethrown.
 */
using Evsano.Data.SentimentAnalysis;
using System;
using Evsano.Data;
using Torrira.Diagnostic;
using System.Threading.Tasks;
using Evsano.API.Entities;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.DTO.Dashboard;
using Evsano.API.DTO.SentimentAnalysis;
namespace Torrira.SentimentAnalysis
{
    public class SentimentAnalysisAdapter
    {
        /// <summary>
        /// Call Sentiment API at Real time instance.
        /// </summary>
        public static void ExecuteSentimentAPI(int respondentId, int surveyId, string language)
        {
            try
            {
                IEnumerable<IQuestion> questions = DataContext.Current.Question.GetQuestions(surveyId);
                for (var i = 0; i < questions.Count(); i++)
                {
                    IQuestion question = questions.ElementAt(i);
                    if (question != null)
                    {
                        bool hasSentiment = question.GetSetting<bool>("HasSentimentAnalysis");
                        bool hasTopics = question.GetSetting<bool>("HasTopicAnalysis");
                        bool hasMsa = question.GetSetting<bool>("HasMSA");
                        // The HasMSA flag alone never triggers a request; it only rides along as
                        // the language-detect option.
                        if (hasSentiment || hasTopics)
                        {
                            // NetPromoter questions get one request per open-ended variable, named
                            // by the variable. Other types use the first variable's id with the
                            // question's name.
                            if (question.Type.Name.Equals("NetPromoter"))
                            {
                                IEnumerable<IVariable> variables = question.Variables;
                                for (var j = 0; j < variables.Count(); j++)
                                {
                                    IVariable variable = variables.ElementAt(j);
                                    if (variable != null && variable.HasOpenEnd)
                                    {
                                        CheckLicenseAndTriggerApi(respondentId, surveyId, hasSentiment, hasTopics, hasMsa, variable.Id, variable.Name, language);
                                    }
                                }
                            }
                            else
                            {
                                // A question with no variables makes ElementAt(0) throw, which is
                                // logged and stops processing of any remaining questions.
                                CheckLicenseAndTriggerApi(respondentId, surveyId, hasSentiment, hasTopics, hasMsa, question.Variables.ElementAt(0).Id, question.Name, language);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        private static void CheckLicenseAndTriggerApi(int respondentId, int surveyId, bool hasSentiment, bool hasTopics, bool hasMsa, int variableId, string questionName, string language)
        {
            List<ResponsesDTO> questionResponses = DataContext.Current.AdvancedAnalytics.GetOpenEndedQuestionResponsesByRespondentId(questionName, surveyId, respondentId);
            // License capacity is requested for the full response count, so an empty list asks for
            // zero.
            bool hasLicense = DataContext.Current.AdvancedAnalytics.HasRemainingLicenseCountForRealTimeSA(questionResponses.Count());
            // Only the first response's text is tested for emptiness; later responses are sent as
            // they are.
            if (questionResponses.Count() > 0 && hasLicense && !questionResponses.ElementAt(0).ResponseText.Equals(""))
            {
                // These are read here, on the calling thread, and passed to the background call as
                // plain values.
                int clientId = DataContext.Current.ClientId;
                int userId = DataContext.Current.UserId;
                SentimentRequest sentimentRequest = new SentimentRequest();
                sentimentRequest.SurveyId = surveyId;
                sentimentRequest.QuestionName = questionName;
                sentimentRequest.QuestionId = variableId;
                sentimentRequest.QuestionVersion = 0;
                sentimentRequest.HasSentimentAnalysis = hasSentiment;
                sentimentRequest.HasTopicAPI = hasTopics;
                sentimentRequest.Language = language;
                sentimentRequest.HasLanguageDetect = hasMsa;
                sentimentRequest.SurveyMode = SentimentMode.RealTimeSA.ToString();
                sentimentRequest.Source = SentimentAuthHelper.GetSentimentStoreApi();
                sentimentRequest.CompletedResponsesCount = questionResponses.Count();
                sentimentRequest.Responses = questionResponses;
                ResponsesDTO questionResponse = questionResponses.ElementAt(0);
                // The placeholder record uses the first response's matrix, mention and text and is
                // saved before the API call begins.
                DataContext.Current.SentimentData.SaveSentimentWithEmptyResponses(surveyId, variableId, questionName, respondentId,
                questionResponse.ResponseMatrix, questionResponse.ResponseMention, language, questionResponse.ResponseText,
                hasSentiment, hasTopics);
                // Fire-and-forget: this method returns before the call finishes, and its
                // exceptions never reach the caller's catch block.
                Task.Run(async () => await SentimentAPIAdapter.ExecuteSentimentAPI(sentimentRequest, clientId, userId));
            }
        }
    }
}
