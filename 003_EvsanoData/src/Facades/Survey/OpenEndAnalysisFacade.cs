/*
 * Runs text analytics on a survey's open-ended answers, stores the results and serves them as
 * grids, lists and summary scores. GetDocuments first calls AnalyzeNewOpenEnds, which fetches
 * unanalyzed responses through a stored procedure, sends them to the provider in batches and saves
 * each result as a document tree (score, sentences with topics, key phrases) via
 * CreateDocumentEntity. The query methods project the stored entities from the unit of work into
 * DTOs and hand the queries to DataTableHelper. Wherever a score is computed per row, it is
 * positive minus negative with nulls counted as 0. GetSentiment turns a score into a band, and
 * SurveyId and Context come from the base facade.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evsano.API.DTO;
using Evsano.API.Interfaces.Facades;
using Evsano.API.OpenEndAnalysis;
using Evsano.API.TextAnalytics;
using Evsano.Model.SurveyData;
using Evsano.Data.DataGrid;
using SurveyResponse = Evsano.Data.SurveyDataModel.Response;
using SurveyTextAnalyticsDocument = Evsano.Data.SurveyDataModel.TextAnalyticsDocument;

namespace Evsano.Data.Facades.Survey
{
    public partial class OpenEndAnalysisFacade : SurveyDataContextFacade, IOpenEndAnalysisFacade
    {
        /// <summary>
        /// Batch size for provider calls: 23 new answers give slices of 10, 10 and 3, so there are
        /// three Analyze calls and three saves.
        /// </summary>
        private const int MaxDocumentsPerBatch = 10;
        private ITextAnalyticsProvider provider;
        private IUnitOfWork UnitOfWork { get; set; }

        public OpenEndAnalysisFacade(DataContext context, IUnitOfWork unitOfWork, ITextAnalyticsProvider provider)
            : base(context)
        {
            this.provider = provider;
            UnitOfWork = unitOfWork;
        }

        /// <summary>
        /// Because analysis runs before the query, the grid includes answers that arrived since the
        /// last call, and any call may reach the text analytics provider.
        /// </summary>
        public DataTableResultDTO<OpenEndAnalysisDocumentDTO> GetDocuments(DataTableParamsDTO tableParams, string variable, string[] topics)
        {
            AnalyzeNewOpenEnds(variable);

            // Both sides are lower-cased, so "Q5" and "q5" name the same variable.
            var query = UnitOfWork.TextAnalyticsDocuments.Where(entity => entity.Variable.ToLower() == variable.ToLower());

            // A null or empty topic array means no topic filter.
            if (topics != null && topics.Length > 0)
            {
                // A document is kept if any of its sentences has at least one topic whose text
                // equals one of the requested topics.
                query = query.Where(entity => entity.TextAnalyticsSentences.Any(s => s.TextAnalyticsTopics.Any(t => topics.Contains(t.Text))));
            }

            // Topics are flattened across all sentences of the document. Score, for example, is
            // positive 0.7 minus negative 0.1, giving 0.6.
            var outputQuery = query.Select(entity => new OpenEndAnalysisDocumentDTO
            {
                Id = entity.Id,
                Variable = entity.Variable,
                RespondentId = entity.RespondentId,
                Matrix = entity.Matrix,
                Text = entity.Text,
                Topics = entity.TextAnalyticsSentences.SelectMany(s => s.TextAnalyticsTopics.Select(t => new OpenEndAnalysisTopicDTO
                {
                    Text = t.Text,
                    Offset = t.Offset,
                    Length = t.Length
                })),
                Sentiment = (TextAnalyticsSentimentType)entity.TextAnalyticsScore.Sentiment,
                Score = (entity.TextAnalyticsScore.PositiveScore ?? 0) - (entity.TextAnalyticsScore.NegativeScore ?? 0),
                NegativeScore = entity.TextAnalyticsScore.NegativeScore,
                NeutralScore = entity.TextAnalyticsScore.NeutralScore,
                PositiveScore = entity.TextAnalyticsScore.PositiveScore
            });

            // This call passes false, "Id" and true to the helper, as the other per-row grids here
            // do. The topic grid passes true instead of false.
            return DataTableHelper.GetDataTableResult(tableParams, outputQuery, false, "Id", true);
        }

        /// <summary>
        /// Lists the stored sentences of a single document, each with its topics and sentiment
        /// scores.
        /// </summary>
        public DataTableResultDTO<OpenEndAnalysisSentenceDTO> GetSentences(DataTableParamsDTO tableParams, int documentId)
        {
            var query = UnitOfWork.TextAnalyticsSentences.Where(entity => entity.TextAnalyticsDocumentId == documentId).Select(entity => new OpenEndAnalysisSentenceDTO()
            {
                Id = entity.Id,
                Text = entity.Text,
                Topics = entity.TextAnalyticsTopics.Select(t => new OpenEndAnalysisTopicDTO
                {
                    Text = t.Text,
                    Offset = t.Offset,
                    Length = t.Length
                }),
                Sentiment = (TextAnalyticsSentimentType)entity.TextAnalyticsScore.Sentiment,
                Score = (entity.TextAnalyticsScore.PositiveScore ?? 0) - (entity.TextAnalyticsScore.NegativeScore ?? 0),
                NegativeScore = entity.TextAnalyticsScore.NegativeScore,
                NeutralScore = entity.TextAnalyticsScore.NeutralScore,
                PositiveScore = entity.TextAnalyticsScore.PositiveScore
            });
            return DataTableHelper.GetDataTableResult(tableParams, query, false, "Id", true);
        }

        public DataTableResultDTO<OpenEndAnalysisSentenceDTO> GetSentences(DataTableParamsDTO tableParams, string topic)
        {
            // Matches the topic text exactly and applies no variable filter, so sentences from any
            // variable that carry this topic are returned.
            var query = UnitOfWork.TextAnalyticsSentences.Where(entity => entity.TextAnalyticsTopics.Any(t => t.Text == topic)).Select(entity => new OpenEndAnalysisSentenceDTO()
            {
                Id = entity.Id,
                Text = entity.Text,
                Topics = entity.TextAnalyticsTopics.Select(t => new OpenEndAnalysisTopicDTO
                {
                    Text = t.Text,
                    Offset = t.Offset,
                    Length = t.Length
                }),
                Sentiment = (TextAnalyticsSentimentType)entity.TextAnalyticsScore.Sentiment,
                Score = (entity.TextAnalyticsScore.PositiveScore ?? 0) - (entity.TextAnalyticsScore.NegativeScore ?? 0),
                NegativeScore = entity.TextAnalyticsScore.NegativeScore,
                NeutralScore = entity.TextAnalyticsScore.NeutralScore,
                PositiveScore = entity.TextAnalyticsScore.PositiveScore
            });
            return DataTableHelper.GetDataTableResult(tableParams, query, false, "Id", true);
        }

        /// <summary>
        /// The topics found in the variable's answers, one row per topic text (the smallest topic
        /// id stands for it) with its frequency and mean score, most frequent first; the variable
        /// matches regardless of case, as the other variable queries do.
        /// </summary>
        private IQueryable<OpenEndAnalysisTopicDTO> GetTopicsQuery(string variable)
        {
            // Groups topics by exact text, orders the groups by how many times each text occurs,
            // and uses the smallest topic id as the row id. For example, three "price" topics
            // scoring 0.5, -0.1 and 0.2 give Frequency 3 and Score 0.2.
            return UnitOfWork.TextAnalyticsTopics.Where(t => t.TextAnalyticsSentence.TextAnalyticsDocument.Variable.ToLower() == variable.ToLower())
                .GroupBy(t => t.Text)
                .OrderByDescending(g => g.Count())
                .Select(g => new OpenEndAnalysisTopicDTO
                {
                    Id = g.Min(t => t.Id),
                    Text = g.Key,
                    Frequency = g.Count(),
                    Score = g.Average(t => (t.TextAnalyticsScore.PositiveScore ?? 0) - (t.TextAnalyticsScore.NegativeScore ?? 0)),
                    NegativeScore = g.Average(t => t.TextAnalyticsScore.NegativeScore),
                    PositiveScore = g.Average(t => t.TextAnalyticsScore.PositiveScore)
                });
        }

        public IEnumerable<OpenEndAnalysisTopicDTO> GetTopics(string variable)
        {
            // ToArray runs the query now, so the caller gets a fixed list rather than a deferred
            // query. Sentiment stays unset on these rows.
            return GetTopicsQuery(variable).ToArray();
        }

        //wrapper to have the data grid directly
        public DataTableResultDTO<OpenEndAnalysisTopicDTO> GetTopics(DataTableParamsDTO tableParams, string variable)
        {
            // Grouped rows carry no sentiment of their own. The loop derives one from the averaged
            // score, and only for the rows on the returned page: a Score of 0.25 becomes Positive.
            var output = DataTableHelper.GetDataTableResult<OpenEndAnalysisTopicDTO>(tableParams, GetTopicsQuery(variable), true, "Id", true);
            foreach (var topic in output.TData)
            {
                topic.Sentiment = GetSentiment(topic.Score);
            }
            return output;
        }

        public DataTableResultDTO<OpenEndAnalysisTopicDTO> GetDocumentTopics(DataTableParamsDTO tableParams, int documentId)
        {
            // Collects topics from every sentence of the document, one row per topic with no
            // grouping.
            var query = UnitOfWork.TextAnalyticsTopics.Where(entity => entity.TextAnalyticsSentence.TextAnalyticsDocumentId == documentId).Select(entity =>
                new OpenEndAnalysisTopicDTO
                {
                    Id = entity.Id,
                    Text = entity.Text,
                    Sentiment = (TextAnalyticsSentimentType)entity.TextAnalyticsScore.Sentiment,
                    Score = (entity.TextAnalyticsScore.PositiveScore ?? 0) - (entity.TextAnalyticsScore.NegativeScore ?? 0),
                    NegativeScore = entity.TextAnalyticsScore.NegativeScore,
                    PositiveScore = entity.TextAnalyticsScore.PositiveScore
                });

            return DataTableHelper.GetDataTableResult(tableParams, query, false, "Id", true);
        }

        public DataTableResultDTO<OpenEndAnalysisTopicDTO> GetSentenceTopics(DataTableParamsDTO tableParams, int sentenceId)
        {
            // Topics of one sentence only, with sentiment and scores taken from each topic's own
            // stored score.
            var query = UnitOfWork.TextAnalyticsTopics.Where(s => s.TextAnalyticsSentenceId == sentenceId).Select(s =>
                new OpenEndAnalysisTopicDTO
                {
                    Id = s.Id,
                    Text = s.Text,
                    Sentiment = (TextAnalyticsSentimentType)s.TextAnalyticsScore.Sentiment,
                    Score = (s.TextAnalyticsScore.PositiveScore ?? 0) - (s.TextAnalyticsScore.NegativeScore ?? 0),
                    NegativeScore = s.TextAnalyticsScore.NegativeScore,
                    PositiveScore = s.TextAnalyticsScore.PositiveScore
                });

            return DataTableHelper.GetDataTableResult(tableParams, query, false, "Id", true);
        }

        public IEnumerable<OpenEndAnalysisKeyPhraseDTO> GetKeyPhrases(string variable)
        {
            // Key phrases for the variable are grouped by exact text and ordered most frequent
            // first. Only text and count are returned, with no score.
            return UnitOfWork.TextAnalyticsKeyPhrases.Where(k => k.TextAnalyticsDocument.Variable.ToLower() == variable.ToLower())
                .GroupBy(k => k.Text)
                .OrderByDescending(entity => entity.Count())
                .Select(entity => new OpenEndAnalysisKeyPhraseDTO
                {
                    Text = entity.Key,
                    Frequency = entity.Count(),
                }).ToArray();
        }

        public OpenEndSentimentDTO GetOverallSentiment(string variable)
        {
            // An empty or null variable yields score 0 and therefore Neutral.
            var score = GetOverallSentimentScore(variable);

            return new OpenEndSentimentDTO
            {
                Score = score,
                Sentiment = GetSentiment(score)
            };
        }

        private void AnalyzeNewOpenEnds(string variable)
        {
            // The dictionary key joins respondent, variable, matrix and mention with underscores.
            // The same key becomes the input Id, so each provider result can be mapped back to its
            // response. Two responses producing the same key make ToDictionary throw
            // ArgumentException.
            Dictionary<string, SurveyResponse> openEnds = UnitOfWork.ExecuteStoreQuery<SurveyResponse>("EXEC A4S_sp_GetUnanalyzedOpenEnds @surveyId=@p0, @variable=@p1", new object[] { SurveyId, variable })
                .ToDictionary(r => r.RespondentId + "_" + r.VariableName + "_" + r.Matrix + "_" + r.Mention, r => r);

            Context.Questionnaire[SurveyId, 0].GetDefaultLanguage(null);

            //analyze the new open ends
            if (openEnds != null && openEnds.Count > 0)
            {
                // Every input is sent with language "en" and the raw opened-answer text.
                TextAnalyticsInput[] inputs = openEnds.Select(r => new TextAnalyticsInput
                {
                    Id = r.Key,
                    Text = r.Value.Opened,
                    Language = "en"
                }).ToArray();

                for (int i = 0; i < inputs.Length; i += MaxDocumentsPerBatch)
                {
                    // Skip and Take cut the current slice. The final slice may hold fewer than
                    // MaxDocumentsPerBatch inputs.
                    var inputBatch = inputs.Skip(i).Take(MaxDocumentsPerBatch);
                    var results = provider.Analyze(inputBatch);
                    foreach (var result in results)
                    {
                        // Results are matched to responses by Id. An Id that was not sent in the
                        // batch would throw KeyNotFoundException.
                        var response = openEnds[result.Id];
                        var documentEntity = CreateDocumentEntity(response, result);
                        UnitOfWork.TextAnalyticsDocuments.Add(documentEntity);
                    }
                    // Saving after each batch keeps earlier batches stored if a later Analyze call
                    // throws.
                    UnitOfWork.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Converts one provider result into a document entity graph. Nothing is saved here; the
        /// caller adds the entity and saves it.
        /// </summary>
        private SurveyTextAnalyticsDocument CreateDocumentEntity(SurveyResponse response, TextAnalyticsDocument result)
        {
            var score = new Evsano.Data.SurveyDataModel.TextAnalyticsScore();
            // If the result has no sentiment, the document still gets a score entity, but with its
            // default values.
            if (result.Sentiment != null)
            {
                score.Sentiment = (int)result.Sentiment.Sentiment;
                score.NegativeScore = result.Sentiment.NegativeScore;
                score.NeutralScore = result.Sentiment.NeutralScore;
                score.PositiveScore = result.Sentiment.PositiveScore;
            }

            // The stored text is the provider's returned text, and the timestamp is recorded in
            // UTC.
            var document = new SurveyTextAnalyticsDocument
            {
                RespondentId = response.RespondentId,
                Text = result.Text,
                TextAnalyticsScore = score,
                Variable = response.VariableName,
                Matrix = response.Matrix,
                Mention = response.Mention,
                DateTime = DateTime.UtcNow,
            };

            // Each sentence and each of its topics gets its own score entity, copied from that
            // item's sentiment.
            if (result.Sentences != null)
            {
                foreach (var s in result.Sentences)
                {
                    var sentence = new Evsano.Data.SurveyDataModel.TextAnalyticsSentence()
                    {
                        Text = s.Text,
                        Offset = s.Offset,
                        Length = s.Length,
                        TextAnalyticsScore = new Evsano.Data.SurveyDataModel.TextAnalyticsScore()
                        {
                            Sentiment = (int)s.Sentiment.Sentiment,
                            NegativeScore = s.Sentiment.NegativeScore,
                            NeutralScore = s.Sentiment.NeutralScore,
                            PositiveScore = s.Sentiment.PositiveScore,
                        }
                    };
                    // Sentences may come back without topics; they are still stored, just with no
                    // topic rows.
                    if (s.Topics != null)
                    {
                        foreach (var t in s.Topics)
                        {
                            sentence.TextAnalyticsTopics.Add(new Evsano.Data.SurveyDataModel.TextAnalyticsTopic()
                            {
                                Text = t.Text,
                                Offset = t.Offset,
                                Length = t.Length,
                                TextAnalyticsScore = new Evsano.Data.SurveyDataModel.TextAnalyticsScore()
                                {
                                    Sentiment = (int)t.Sentiment.Sentiment,
                                    NegativeScore = t.Sentiment.NegativeScore,
                                    NeutralScore = t.Sentiment.NeutralScore,
                                    PositiveScore = t.Sentiment.PositiveScore,
                                }
                            });
                        }
                    }
                    document.TextAnalyticsSentences.Add(sentence);
                }
            }

            // Key phrases are iterated without a null check, so result.KeyPhrases must be
            // non-null.
            foreach (var keyPhrase in result.KeyPhrases)
            {
                document.TextAnalyticsKeyPhrases.Add(new Evsano.Data.SurveyDataModel.TextAnalyticsKeyPhrase()
                {
                    Text = keyPhrase
                });
            }

            return document;
        }

        /// <summary>
        /// Averages positive minus negative over the variable's documents and rounds to two
        /// decimals, so 0.456 becomes 0.46. A document with a null positive or negative score drops
        /// out of the average, and when no document qualifies the null average becomes 0.
        /// </summary>
        private double GetOverallSentimentScore(string variable)
        {
            if (string.IsNullOrEmpty(variable))
            {
                return 0;
            }
            return Math.Round(UnitOfWork.TextAnalyticsDocuments.Where(d => d.Variable.ToLower() == variable.ToLower()).Average(e => (e.TextAnalyticsScore.PositiveScore - e.TextAnalyticsScore.NegativeScore)) ?? 0, 2);
        }

        /// <summary>
        /// The bands are strict: exactly -0.2 or 0.2 is Neutral, -0.35 is Negative and 0.21 is
        /// Positive.
        /// </summary>
        private TextAnalyticsSentimentType GetSentiment(double score)
        {
            if (score < -0.2)
            {
                return TextAnalyticsSentimentType.Negative;
            }
            else if (score > 0.2)
            {
                return TextAnalyticsSentimentType.Positive;
            }
            return TextAnalyticsSentimentType.Neutral;
        }
    }
}
