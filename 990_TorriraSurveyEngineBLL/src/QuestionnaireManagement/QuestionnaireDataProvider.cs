/*
 * Serves questionnaire questions, variables, blocks, shortcuts, themes and question type styles to
 * the survey engine. It reads from a per-project QuestionnaireDataCache first and falls back to
 * the database on a miss. Database reads go through GetExclusiveUnitOfWork, which takes a monitor
 * on syncObject and opens a read-uncommitted TransactionScope. Each such call is paired with
 * ReleaseUnitOfWork in a finally block, which completes the scope, disposes the unit of work and
 * leaves the monitor. Question and variable lookups check the cache once outside the lock and
 * again inside it. Shortcuts are loaded into a field on first request and reused afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.API.SurveyEngine;
using Torrira.Diagnostic;
using Torrira.SAT.DAL.Caching.EntityCaching;
using Torrira.SAT.DAL.Entities;
using Torrira.SurveyEngine.BLL.Caching;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.Parser;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
	public partial class QuestionnaireDataProvider : IQuestionnaireDataProvider, IVariableDataProvider
	{
		/// <summary>
		/// Ambient transaction opened by GetExclusiveUnitOfWork and nulled by ReleaseUnitOfWork; it
		/// is non-null only while a caller holds syncObject.
		/// </summary>
		private TransactionScope transactionScope;
		private QuestionnaireDataCache questionnaireDataCache;
		private IProject project;
		private IEnumerable<IShortcut> shortcuts;
		/// <summary>
		/// Monitor held from GetExclusiveUnitOfWork until the matching ReleaseUnitOfWork, so only
		/// one thread at a time runs an exclusive database read.
		/// </summary>
		private object syncObject = new object();

		public QuestionnaireDataProvider(IUnitOfWork _unitOfWork, IProject _project)
		{
			project = _project;
			questionnaireDataCache = new QuestionnaireDataCache(_project, this);
		}

		public IUnitOfWork GetUnitOfWork()
		{
			// Returns a unit of work for the project's client id and version without taking
			// syncObject or opening a transaction scope.
			return SurveyProvider.GetUnitOfWork(project.Settings.ClientId, project.Settings.Version);
		}

		public IUnitOfWork GetExclusiveUnitOfWork()
		{
			// The lock is taken before the scope check so only one thread creates or uses
			// transactionScope at a time. It stays held until ReleaseUnitOfWork calls
			// Monitor.Exit, so every call must be paired with a release, normally in a finally
			// block.
			System.Threading.Monitor.Enter(syncObject);

			if (transactionScope == null)
			{
				// ReadUncommitted isolation lets these reads see uncommitted rows instead of
				// waiting on locks held by other transactions.
				transactionScope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions()
				{
					IsolationLevel = IsolationLevel.ReadUncommitted
				});
			}
			else
			{
				// Other threads are blocked by the monitor, so this branch is reached when the
				// holding thread asks again before releasing. The existing scope is kept, and the
				// error is logged rather than thrown.
				Logger.Error(new Exception(), "Survey engine is attempting to reinitialize a transaction scope when one already exists.");
			}
			return SurveyProvider.GetUnitOfWork(project.Settings.ClientId, project.Settings.Version);
		}

		public void ReleaseUnitOfWork(IUnitOfWork unitOfWork)
		{
			// Complete marks the transaction as successful before Dispose ends it. Nulling the
			// field lets the next exclusive call open a fresh scope.
			if (transactionScope != null)
			{
				transactionScope.Complete();
				transactionScope.Dispose();
				transactionScope = null;
			}

			if (unitOfWork != null)
				unitOfWork.Dispose();

			// Exit runs last, after teardown, and must run on the thread that entered the monitor.
			// Calling release without a prior GetExclusiveUnitOfWork throws
			// SynchronizationLockException.
			System.Threading.Monitor.Exit(syncObject);
		}

		public IQuestion GetQuestion(int _questionId)
		{
			// Fast path: reads the cache without taking the lock.
			var cachedQuestion = questionnaireDataCache.GetQuestionById(_questionId);
			if (cachedQuestion == null)
			{
				var context = GetExclusiveUnitOfWork();

				try
				{
					// Checked again under the lock because another thread may have cached the
					// question between the first check and acquiring the monitor; this stops the
					// question from being loaded and cached twice.
					cachedQuestion = questionnaireDataCache.GetQuestionById(_questionId);
					if (cachedQuestion == null)
					{
						// Include eager-loads the listed navigation properties in the same query,
						// so they are populated before the finally block disposes the unit of
						// work.
						var question = context.BlockItems
							 .OfType<Question>().Include("Variables")
							 .Include("ShortTexts").Include("Texts").Include("Titles")
							 .Include("Settings").Include("TranslatableQuestionSettings")
							 .FirstOrDefault(q => q.Id == _questionId);

						if (question == null)
						{
							// The finally block still releases the lock and unit of work when this
							// throws.
							throw new ItemNotFoundException(_questionId);
						}

						// Callers receive the value returned by CacheQuestion, not the database
						// entity.
						cachedQuestion = questionnaireDataCache.CacheQuestion(question);
					}
				}
				finally
				{
					ReleaseUnitOfWork(context);
				}
			}

			return cachedQuestion;
		}

		public string[] GetVariableNames()
		{
			// Names come from the project's questionnaire sequence, not from the database or the
			// cache.
			return project.QuestionnaireFlow.QuestionnaireSequence.VariableNames;
		}

		public IVariable GetVariable(int _variableId)
		{
			var cachedVariable = questionnaireDataCache.GetVariableById(_variableId);
			if (cachedVariable == null)
			{
				var context = GetExclusiveUnitOfWork();

				try
				{
					cachedVariable = questionnaireDataCache.GetVariableById(_variableId);
					if (cachedVariable == null)
					{
						// The id lookup is not limited to this questionnaire. SingleOrDefault
						// throws if more than one row matches.
						var variable = context.Variables.GetQueryable().Where(var => var.Id == _variableId).SingleOrDefault();

						if (variable == null)
						{
							throw new ItemNotFoundException(_variableId);
						}

						cachedVariable = questionnaireDataCache.CacheVariable(variable);
					}
				}
				finally
				{
					ReleaseUnitOfWork(context);
				}
			}

			return cachedVariable;
		}

		public IVariable GetVariable(string _variableName)
		{
			// By name within this questionnaire, as GetVariable(int) does by id: cached once loaded.
			var cachedVariable = questionnaireDataCache.GetVariableByName(_variableName);
			if (cachedVariable == null)
			{
				var context = GetExclusiveUnitOfWork();

				try
				{
					cachedVariable = questionnaireDataCache.GetVariableByName(_variableName);
					if (cachedVariable == null)
					{
						// Names are matched only within this questionnaire, through the variable's
						// question's block. SingleOrDefault throws if two variables in the
						// questionnaire share the name.
						var variable = context.Variables.GetQueryable().Where(var => var.Name == _variableName && var.Question.Block.QuestionnaireId == project.Settings.Id).SingleOrDefault();

						if (variable == null)
						{
							throw new ItemNotFoundException(itemName: _variableName);
						}

						cachedVariable = questionnaireDataCache.CacheVariable(variable);
					}
				}
				finally
				{
					ReleaseUnitOfWork(context);
				}
			}

			return cachedVariable;
		}

		public IEnumerable<IVariable> GetVariables()
		{
			//Special case: do not use DAL Cache, always reload when variables collection is invoked 
			var context = GetUnitOfWork();

			// ToArray runs the query at once, so the results are materialized before returning.
			return context.Variables.GetQueryable().Where(var => var.Question.Block.QuestionnaireId == project.Settings.Id).ToArray();
		}

		public IVariable GetFirstVariableByQuestion(int _questionId)
		{
			var cachedQuestion = questionnaireDataCache.GetQuestionById(_questionId);
			if (cachedQuestion == null)
			{
				// Called only to load and cache the question, or to throw ItemNotFoundException
				// for an unknown id; the cache is then read again.
				GetQuestion(_questionId);
				cachedQuestion = questionnaireDataCache.GetQuestionById(_questionId);
			}

			// Null when the question has no variables.
			return cachedQuestion.Variables.FirstOrDefault();
		}

		public IEnumerable<string> GetVariableNamesForQuestions(params int[] _questionIds)
		{
			// Each id goes through GetQuestion, so an unknown id throws, but only when the result
			// is enumerated because evaluation is deferred. Example: ids 3 and 7 with variables
			// [a, b] and [c] yield a, b, c.
			return _questionIds.Select(questionId => GetQuestion(questionId)).SelectMany(question => question.Variables, (question, variable) => variable.Name);
		}

		public int GetMaxLoopSize(string _variableName)
		{
			var cachedVariable = questionnaireDataCache.GetVariableByName(_variableName);
			if (cachedVariable == null)
			{
				// Loads and caches the variable, or throws if this questionnaire has no variable
				// with that name.
				GetVariable(_variableName);
				cachedVariable = questionnaireDataCache.GetVariableByName(_variableName);
			}

			// The loop size comes from the block that contains the variable's question.
			return cachedVariable.Question.Block.MaxLoopSize;
		}

		public int GetBlockId(string _variableName)
		{
			var cachedVariable = questionnaireDataCache.GetVariableByName(_variableName);
			if (cachedVariable == null)
			{
				GetVariable(_variableName);
				cachedVariable = questionnaireDataCache.GetVariableByName(_variableName);
			}

			return cachedVariable.Question.Block.Id;
		}

		public IBlock GetBlock(int _blockId)
		{
			var cachedBlock = EntityCachingHelper.LoadCachedBlock(questionnaireDataCache, _blockId);

			return cachedBlock;
		}

		public void LoadShortcuts()
		{
			var context = GetExclusiveUnitOfWork();

			try
			{
				var dbQ1 = context.Shortcuts.GetQueryable();
				var dbQ2 = context.SurveyOptions.GetQueryable();
				// Shortcuts reach the questionnaire through their survey options, so the two
				// tables are joined on SurveyOptionsId and filtered by the options' questionnaire
				// id.
				var dbComb = dbQ1.Join(dbQ2, shortcut => shortcut.SurveyOptionsId, surveyOption => surveyOption.Id, (shortcut, surveyOption) => new { shortcut, surveyOption });

				// ToArray runs the query while the unit of work is still open; wrapping each row
				// in CachedShortcut happens in memory afterwards.
				var shortcutsArray = dbComb.Where(o => o.surveyOption.Questionnaire.Id == project.Settings.Id).Select(o => o.shortcut).ToArray();
				shortcuts = shortcutsArray.Select(shortcut => new CachedShortcut(questionnaireDataCache, shortcut)).ToList();
			}
			finally
			{
				ReleaseUnitOfWork(context);
			}
		}

		public IEnumerable<IShortcut> GetShorcuts()
		{
			// Loaded once and kept for the life of this provider, so later database changes are
			// not seen.
			if (shortcuts == null)
			{
				LoadShortcuts();
			}

			return shortcuts;
		}

		public IShortcut GetShorcut(int shortcutId)
		{
			if (shortcuts == null)
			{
				LoadShortcuts();
			}

			// Null when no shortcut has the id.
			return shortcuts.FirstOrDefault(o => o.Id == shortcutId);
		}

		public ITheme GetTheme(int themeId)
		{
			var context = GetExclusiveUnitOfWork();

			try
			{
				// Picks the first theme that belongs to this questionnaire.
				var theme = context.Themes.GetQueryable()
					.Where(t => t.Questionnaire.Id == project.Settings.Id)
					.FirstOrDefault();
				return new CachedTheme(questionnaireDataCache, theme);
			}
			finally
			{
				ReleaseUnitOfWork(context);
			}
		}

		#region GetQuestionTypeStyle
		/// <summary>
		/// Retrieve a style from the cache, or from the database when it is not cached yet.
		/// </summary>
		/// <param name="styleId"></param>
		/// <returns></returns>
		public IQuestionTypeStyle GetQuestionTypeStyle(int styleId)
		{
			var style = questionnaireDataCache.GetQuestionTypeStyleById(styleId);
			if (style == null)
			{
				var context = GetExclusiveUnitOfWork();

				try
				{
					// A missing id leaves style null, and the method returns null rather than
					// throwing.
					var s = (IQuestionTypeStyle)context.QuestionTypeStyles.FindById(styleId);
					if (s != null)
					{
						// The wrapper is built with a null second argument, and callers get the
						// instance returned by CacheQuestionTypeStyle.
						style = new CachedQuestionTypeStyle(questionnaireDataCache, null, s);
						if (style != null)
						{
							style = questionnaireDataCache.CacheQuestionTypeStyle(style);
						}
					}
				}
				finally
				{
					ReleaseUnitOfWork(context);
				}
			}

			return style;
		}
		#endregion
	}
}
