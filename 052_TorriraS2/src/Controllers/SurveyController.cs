/*
 * Serves a respondent's questionnaire to the client and primes a survey cache. The two JSON
 * actions read the compiled questionnaire flow from the project in RespondentContext.Current. One
 * returns it as stored, and the other rebuilds it as blocks of questions whose texts are resolved
 * for one language with recalls transformed. The cache action carries no respondent filter; it
 * sets the culture from the request and hands the survey identifiers to SurveyProvider.
 */
using Evsano.API.Enums;
using Evsano.API.DTO.WebAPI.Definition.Questionnaire;
using Evsano.API.WebAPI.Definition.Questionnaire;
using Evsano.Model.SAT.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.S2.Filters;
using Torrira.S2.Helpers;

namespace Torrira.S2.Controllers
{
    public class SurveyController : Controller
    {
        [RespondentFilter]
        [Compress]
        public string GetJson()
        {
            // The compiled string is returned unparsed.
            return RespondentContext.Current.Project.QuestionnaireFlow.Compiled;
        }

        [RespondentFilter]
        [Compress]
        public string GetProcessedSurveyBlocksJson(string language)
        {
            // Question texts and choice texts share this key.
            var textKey = "TEXT";
            // One evaluator serves every text transformed during this request.
            var recallEvalutor = new RecallEvaluator(RecallMode.Default);

            // Get the JSON containing blocks
            var questionnaire = JsonConvert.DeserializeObject<Questionnaire>(RespondentContext.Current.Project.QuestionnaireFlow.Compiled);

            // Project the JSON into ProcessedSurveyBlock
            var processedBlockList = questionnaire.Blocks.Select(block => new ProcessedSurveyBlock
            {
                Id = block.Id,
                Name = block.Name,
                Questions = block.Questions.Select(question =>
                {
                    // Captures the requested language. A missing key, or a key without that
                    // language, yields an empty string rather than throwing.
                    string GetTranslatedText(IDictionary<string, IDictionary<string, string>> translatedTexts, string key)
                    {
                        // Check if the translated text exists by language
                        if (!translatedTexts.TryGetValue(key, out var languages) || !languages.TryGetValue(language, out var translatedText))
                        {
                            return string.Empty;
                        }

                        // Recalls are transformed only for texts that were found; empty results
                        // skip this call.
                        return recallEvalutor.TransformRecalls(translatedText, RecallMode.Default, null, true);
                    }

                    // Only RespondentLanguage questions keep their variables. Choices come from
                    // each variable that has a ChoiceListId, which is used as a position in
                    // ChoiceLists: a ChoiceListId of 2 takes the third list. The choices of all
                    // such variables are flattened into one list.
                    var processedQuestion = new ProcessedQuestion
                    {
                        Id = question.Id,
                        Name = question.Name,
                        Type = question.Type,
                        Variables = question.Type == QuestionTypes.RespondentLanguage ? question.Variables : new List<Variable>(),
                        Title = GetTranslatedText(question.TranslatedTexts, "TITLE"),
                        Text = GetTranslatedText(question.TranslatedTexts, textKey),
                        ShortText = GetTranslatedText(question.TranslatedTexts, "SHORT_TEXT"),
                        CustomErrorMessage = GetTranslatedText(question.TranslatedTexts, "CustomErrorMessage"),
                        Settings = question.Settings,
                        Choices = question.Variables.Where(m => m.ChoiceListId.HasValue).SelectMany(variable =>
                            questionnaire.ChoiceLists.ElementAt(variable.ChoiceListId.Value).Select(choice => new ChoiceBasicInfo
                            {
                                Name = choice.Name,
                                ParentValue = choice.ParentValue,
                                Position = choice.Position,
                                Value = choice.Value,
                                Text = GetTranslatedText(choice.TranslatedTexts, textKey)
                            })
                        ).ToList(),
                    };
                    return processedQuestion;
                }).ToList()
            });

            // Serialize the list of ProcessedSurveyBlocks
            return JsonConvert.SerializeObject(processedBlockList);
        }

        /// <summary>
        /// The culture is initialized before caching, so the provider runs under the request's
        /// language. Nothing is returned to the caller.
        /// </summary>
        public void CacheSurvey(int surveyId, int surveyVersion, int clientId)
        {
            LanguageHelper.InitializeCulture(Request);
            SurveyProvider.CacheSurvey(clientId, surveyId, surveyVersion);
        }
    }
}
