/*
 * Caches respondent answers in an IStateProvider, with one MatrixAnswers entry for each respondent
 * and variable name that holds that variable's answers by matrix index. Initialize sets the shared
 * instance, and Current throws until it has run. CacheAnswer creates and stores an entry the first
 * time, then updates that object in place. RemoveAnswer drops the whole entry, for every matrix
 * index.
 */
using Evsano.API;
using Evsano.API.SurveyEngine;
using Torrira.StateManagement;

namespace Torrira.SurveyEngine.BLL.Caching
{
	/// <summary>
	/// This cache uses the DataCollection cache provider
	/// </summary>
	public class RespondentDataManagerCache : IRespondentDataManagerCache
	{

		/// <summary>
		/// For example, respondent 17 and variable "Q1" give "R17_Q1".
		/// </summary>
		private const string RESPONDENT_ANSWERCACHE_KEY = "R{0}_{1}";

		private static RespondentDataManagerCache current;

		private IStateProvider stateProvider;

		private RespondentDataManagerCache(IStateProvider _stateProvider)
		{
			this.stateProvider = _stateProvider;
		}

		public static void Initialize(IStateProvider _stateProvider)
		{
			current = new RespondentDataManagerCache(_stateProvider);
		}

		public static RespondentDataManagerCache Current
		{
			get
			{
				if (current == null)
				{
					throw new System.InvalidOperationException("RespondentDataManagerCache is not initialized");
				}

				return current;
			}
		}

		public Answer GetAnswer(int _respondentId, string _variableName, int _matrix)
		{
			// A null entry means nothing is cached for this respondent and variable, and the
			// method then returns null.
			MatrixAnswers matrixAnswer = stateProvider.GetValue<MatrixAnswers>(FormatAnswerCacheKey(_respondentId, _variableName));
			if (matrixAnswer != null)
			{
				return matrixAnswer.GetAnswer(_matrix);
			}

			return null;
		}

		public void RemoveAnswer(int _respondentId, string _variableName)
		{
			// Writes null under the key, which clears the answers for every matrix index of that
			// variable at once.
			stateProvider.SetValue(FormatAnswerCacheKey(_respondentId, _variableName), null);
		}

		public void CacheAnswer(int _respondentId, Answer _answer)
		{
			// A null answer is ignored and nothing is cached.
			if (_answer != null)
			{
				MatrixAnswers matrixAnswer = stateProvider.GetValue<MatrixAnswers>(FormatAnswerCacheKey(_respondentId, _answer.VariableName));
				if (matrixAnswer == null)
				{
					matrixAnswer = new MatrixAnswers();
					// The new entry is stored before it is filled, and CreateOrUpdateAnswer below
					// then changes that same object.
					stateProvider.SetValue(FormatAnswerCacheKey(_respondentId, _answer.VariableName), matrixAnswer);
				}

				matrixAnswer.CreateOrUpdateAnswer(_answer);
			}
		}

		private string FormatAnswerCacheKey(int _respondentId, string _variableName)
		{
			return string.Format(RESPONDENT_ANSWERCACHE_KEY, _respondentId, _variableName);
		}
	}
}
