/*
 * Holds each respondent's answers and geolocation in a thread-safe dictionary keyed by respondent
 * id, on top of the base respondent data manager. Reads ask the base manager first and fall back
 * to the in-memory AnswerCollection. Writes go to both stores, under a lock on that collection's
 * SyncRoot. Entries are made on demand by GetOrAdd with CreateRespondentData, so reading answers
 * or setting a location for an unseen id adds an empty entry. Most respondent lifecycle members
 * return fixed placeholder objects or values, or do nothing, so only answers and location are
 * kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API;
using Evsano.API.SurveyEngine;
using Evsano.API.Enums;
using System.Collections.Concurrent;

namespace Torrira.SurveyEngine.DAL
{
    /// <summary>
    /// Stores respondent answers in in-memory cache
    /// </summary>
    public class InMemoryRespondentDataManager : BaseRespondentDataManager
    {
        /// <summary>
        /// ConcurrentDictionary keeps GetOrAdd and TryGetValue consistent across concurrent
        /// requests. Each respondent's answer collection is guarded separately by its own SyncRoot.
        /// </summary>
        readonly ConcurrentDictionary<int, InMemoryRespondentData> respondents;

        public InMemoryRespondentDataManager(IRespondentDataProvider respondentDataProvider, ISurveyProjectSettings projectInfo) : base(respondentDataProvider, projectInfo)
        {
            this.respondents = new ConcurrentDictionary<int, InMemoryRespondentData>();
        }

        /// <summary>
        /// Answers are keyed first by upper-cased variable name, then by matrix. The base manager
        /// is asked first, then the cached collection. If neither has the answer, an empty answer
        /// from AnswerFactory is returned instead of null.
        /// </summary>
        public override Answer GetAnswer(int respondentId, IVariable variable, int matrix)
        {
            var variableNameKey = variable.Name.ToUpper();
            var respondentAnswer = base.GetAnswer(respondentId, variable, matrix);
            if (respondentAnswer == null)
            {
                var answers = GetAnswers(respondentId);
                if (answers != null && answers.ContainsKey(variableNameKey) && answers[variableNameKey].ContainsKey(matrix))
                    return answers[variableNameKey][matrix];

            }
            if (respondentAnswer == null)
                respondentAnswer = AnswerFactory.CreateEmptyAnswer(variable, matrix);
            return respondentAnswer;
        }

        public override void SetAnswer(ISurveyRespondent respondent, Answer answer)
        {
            // The first write for a respondent creates its cache entry.
            var inMemoryRespondentData = respondents.GetOrAdd(respondent.Id, CreateRespondentData);

            // Holding the lock across both writes means readers and RemoveAnswers on this
            // respondent see the base and in-memory stores change together.
            lock (inMemoryRespondentData.Answers.SyncRoot)
            {
                base.SetAnswer(respondent, answer);
                inMemoryRespondentData.Answers.AddOrUpdate(answer);
            }
        }

        /// <summary>
        /// With the debugger flag, the cached collection is returned at once. Otherwise the base
        /// manager's collection is used when it has any entries, and the cached one is the
        /// fallback. Either way the caller gets the collection object itself, and the lock is
        /// released on return.
        /// </summary>
        public override AnswerCollection GetAnswers(int respondentId, bool isS1AnswerDebugger = false)
        {
            var inMemoryRespondentData = respondents.GetOrAdd(respondentId, CreateRespondentData);
            lock (inMemoryRespondentData.Answers.SyncRoot)
            {
                if (isS1AnswerDebugger) return inMemoryRespondentData.Answers;
                var answerCollection = base.GetAnswers(respondentId);
                return answerCollection != null && answerCollection.Any() ? answerCollection : inMemoryRespondentData.Answers;
            }
        }

        /// <summary>
        /// Does nothing for a respondent with no cache entry. The nested GetAnswers takes the same
        /// lock again, which Monitor allows on the same thread. Removal applies to whichever
        /// collection GetAnswers picks, which may be the base manager's.
        /// </summary>
        public override void RemoveAnswers(ISurveyRespondent respondent, AnswerInfo[] answersToRemove)
        {
            if (respondents.TryGetValue(respondent.Id, out var inMemoryRespondentData))
            {
                lock (inMemoryRespondentData.Answers.SyncRoot)
                {
                    var answers = GetAnswers(respondent.Id);
                    foreach (var answerInfo in answersToRemove)
                    {
                        var variableNameKey = answerInfo.VariableName.ToUpper();
                        if (answers.ContainsKey(variableNameKey) && answers[variableNameKey].ContainsKey(answerInfo.Matrix))
                        {
                            answers[variableNameKey].Remove(answerInfo.Matrix);
                        }
                        // Equals is case-sensitive against the upper-cased key, so only a current
                        // answer whose VariableName is already upper case is cleared.
                        var match = respondent.CurrentAnswers.FirstOrDefault(answer => answer.VariableName.Equals(variableNameKey));
                        match?.ClearMentions();
                    }
                }
            }
        }

        /// <summary>
        /// Clears only the cached answers. An unknown id is ignored and no entry is created.
        /// </summary>
        public void ResetAnswers(int respondentId)
        {
            if (respondents.TryGetValue(respondentId, out var inMemoryRespondentData))
            {
                lock (inMemoryRespondentData.Answers.SyncRoot)
                {
                    inMemoryRespondentData.Answers.Clear();
                }
            }
        }

        /// <summary>
        /// Each call returns a new RespondentData with Id 0; nothing is stored.
        /// </summary>
        public override ISurveyRespondent NewRespondent(string autoGeneratePinMask)
        {
            return new RespondentData { Id = 0 };
        }
        public override ISurveyRespondent NewRespondentWithPin(string autoGeneratePinMask)
        {
            return new RespondentData { Id = 0 };
        }
        /// <summary>
        /// Builds a new object on each call with only the id set, so no state carries over between
        /// calls.
        /// </summary>
        public override ISurveyRespondent GetRespondent(int id, bool readLastHistory)
        {
            return new RespondentData() { Id = id };
        }

        /// <summary>
        /// A pin lookup yields Id 0 with the pin copied onto the object.
        /// </summary>
        public override ISurveyRespondent GetRespondent(string pin, bool readLastHistory)
        {
            return new RespondentData() { Id = 0, Pin = pin };
        }

        /// <summary>
        /// Every block reports matrix 1.
        /// </summary>
        public override int? GetBlockMatrix(int respondentId, int blockId)
        {
            return 1;
        }

        /// <summary>
        /// These update methods, and the other empty overrides below, discard their input.
        /// </summary>
        public override void UpdateRespondent(ISurveyRespondent respondent)
        {
        }

        public override void UpdateRespondentDisplayedQuestions(ISurveyRespondent respondent, int matrix, List<int> questionsIds)
        {
        }

        public override void UpdateRespondentDisplayedVariables(ISurveyRespondent respondent, int matrix, List<string> variableIds)
        {
        }

        /// <summary>
        /// Each call returns a new empty list.
        /// </summary>
        public override IEnumerable<IRespondentDisplayedQuestion> GetRespondentDisplayedQuestions(ISurveyRespondent respondent)
        {
            return new List<IRespondentDisplayedQuestion>();
        }

        public override IEnumerable<IRespondentDisplayedVariable> GetRespondentDisplayedVariables(ISurveyRespondent respondent)
        {
            return new List<IRespondentDisplayedVariable>();
        }

        public override void CreateNewRespondentHistory(ISurveyRespondent respondent, Device device, int distributionId)
        {
        }

        public override void SetBlockMatrix(int respondentId, int blockId, int value)
        {
        }

        public override void UpdateRespondentDispositionOnly(ISurveyRespondent respondent)
        {
        }

        public override void UpdateRespondentOnlineStatus(ISurveyRespondent respondent, bool isOnline)
        {
        }

        /// <summary>
        /// Creates the entry if it is missing; these two assignments are not under the answer lock.
        /// </summary>
        public override void UpdateRespondentGeoLoc(int respondentId, decimal longitude, decimal latitude)
        {
            var inMemoryRespondentData = respondents.GetOrAdd(respondentId, CreateRespondentData);
            inMemoryRespondentData.Longitude = longitude;
            inMemoryRespondentData.Latitude = latitude;
        }

        /// <summary>
        /// Returns "latitude, longitude", for example "45.5, -73.6", formatted with the current
        /// culture. It returns null when there is no entry or either value is unset.
        /// </summary>
        public override string GetRespondentGeoLoc(int respondentId)
        {
            if (respondents.TryGetValue(respondentId, out var inMemoryRespondentData))
            {
                if (inMemoryRespondentData.Latitude != null && inMemoryRespondentData.Longitude != null)
                {
                    return $"{inMemoryRespondentData.Latitude.Value}, {inMemoryRespondentData.Longitude.Value}";
                }
            }
            return null;
        }

        public override void UpdateRespondentPanelistId(int respondentId, int panelistId)
        {
        }

        /// <summary>
        /// Display-order and randomization positions are all reported as 0.
        /// </summary>
        public override int GetRespondentQuestionDisplayOrderPosition(int respondentId, int questionId, int matrix)
        {
            return 0;
        }

        public override int GetRespondentBlockRandomizationPosition(int respondentId, int blockId, int matrix)
        {
            return 0;
        }

        public override int GetRespondentQuestionRandomizationPosition(int respondentId, int questionId, int matrix)
        {
            return 0;
        }

        public override void UpdateRespondentQuestionsDisplayOrder(int respondentId, RespondentDisplayOrder displayOrder)
        {
        }

        public override void UpdateRespondentTraversedQuestions(ISurveyRespondent respondent, int matrix, List<int> questionsIds)
        {
        }
        /// <summary>
        /// Factory for GetOrAdd; the id only satisfies the delegate signature.
        /// </summary>
        InMemoryRespondentData CreateRespondentData(int id)
        {
            return new InMemoryRespondentData();
        }
    }
}
