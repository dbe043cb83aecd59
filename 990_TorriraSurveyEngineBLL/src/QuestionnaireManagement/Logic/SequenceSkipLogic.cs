/*
 * Builds and runs ask-if and skip-if logic for questions in a sequence. A factory turns each
 * stored skip logic into a normal (condition-list) or advanced (expression syntax) definition. The
 * advanced one compiles its expression once and reuses it, while the normal one reparses its
 * condition syntax on each run. SkipLogicFactory evaluates logic for the respondent in
 * RespondentContext.Current and produces client-side versions for the survey application, caching
 * them by skip logic id. SequenceSkipLogic holds the pair of definitions attached to one question.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic
{
	public static class SequenceSkipLogicFactory
	{
		/// <summary>
		/// Returns null for a null input or for any syntax type other than Normal and Advanced.
		/// </summary>
		public static ISkipLogicDefinition CreateSkipLogic(ISkipLogic _skipLogic)
		{
			if (_skipLogic != null)
			{
				switch (_skipLogic.SkipLogicSyntaxType)
				{
					case SkipLogicSyntaxType.Normal:
						return new NormalSkipLogic(_skipLogic);

					case SkipLogicSyntaxType.Advanced:
						return new AdvancedSkipLogic(_skipLogic);
				}
			}

			return null;
		}
	}

	public class SkipLogicFactory : Evsano.API.SurveyEngine.ILogicProvider
	{
		public SkipLogicFactory(IQuestionnaireDataProvider questionnaireDataProvider)
		{
			this.questionnaireDataProvider = questionnaireDataProvider;
			this.advancedLogicParser = new Torrira.SurveyEngine.BLL.Parser.AdvancedParser(questionnaireDataProvider);
			// Compiled client logic is cached per skip logic id for the lifetime of this factory
			// instance.
			this.clientLogicCache = new System.Collections.Concurrent.ConcurrentDictionary<int, Evsano.API.SurveyEngine.CompiledClientSideLogic>();
		}

		private IQuestionnaireDataProvider questionnaireDataProvider;
		private Torrira.SurveyEngine.BLL.Parser.IAdvancedParser advancedLogicParser;

		private readonly System.Collections.Concurrent.ConcurrentDictionary<int, Evsano.API.SurveyEngine.CompiledClientSideLogic> clientLogicCache;

		/// <summary>
		/// Advanced logic goes straight to the expression parser. Normal logic builds respondent
		/// and quota providers from the current respondent context and a new NormalSkipLogic on
		/// each call, so nothing is cached on this path.
		/// </summary>
		public bool Execute(ISkipLogic logic, Evsano.API.Entities.IQuestion question)
		{
			if (logic.SkipLogicSyntaxType == SkipLogicSyntaxType.Advanced)
			{
				return advancedLogicParser.ExecuteExpression(question, logic.Syntax);
			}

			var parserRespondentProvider = new Torrira.SurveyEngine.BLL.Parser.ParserRespondentProvider(Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Project, Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Session, question, null);
			var parserQuotaProvider = new Torrira.SurveyEngine.BLL.Parser.ParserQuotasProvider(Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Project.QuestionnaireQuota);

			NormalSkipLogic normalSkipLogic = new NormalSkipLogic(logic);

			return normalSkipLogic.Execute(parserRespondentProvider, parserQuotaProvider);
		}

		public bool ExecuteAdvanced(string logicSyntax, Evsano.API.Entities.IQuestion question)
		{
			return advancedLogicParser.ExecuteExpression(question, logicSyntax);
		}

		public double Compute(string logicSyntax, Evsano.API.Entities.IQuestion question)
		{
			return advancedLogicParser.ComputeExpression(question, logicSyntax);
		}

		#region ClientLogic (used in survey application)

		public Evsano.API.SurveyEngine.CompiledClientSideLogic GetHideIfLogic(int questionId)
		{
			// The question is looked up in the current project's sequence. Null is returned when
			// it has no skip logic or no skip-if part.
			SequenceQuestion question = Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceQuestion(questionId);

			if (!question.HasSkipLogic)
			{
				return null;
			}

			if (question.SkipLogic.SkipIfLogic == null)
			{
				return null;
			}
			return GetCompiledLogic(question.SkipLogic.SkipIfLogic);
		}

		/// <summary>
		/// Same lookup as GetHideIfLogic, but compiles the ask-if part.
		/// </summary>
		public Evsano.API.SurveyEngine.CompiledClientSideLogic GetDisplayIfLogic(int questionId)
		{
			SequenceQuestion question = Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceQuestion(questionId);

			if (!question.HasSkipLogic)
			{
				return null;
			}

			if (question.SkipLogic.AskIfLogic == null)
			{
				return null;
			}
			return GetCompiledLogic(question.SkipLogic.AskIfLogic);
		}

		public Evsano.API.SurveyEngine.CompiledClientSideLogic GetCompiledLogic(Evsano.API.Entities.ISkipLogic skipLogic)
		{
			// Both overloads share one cache keyed only by id, so an ISkipLogic and an
			// ISkipLogicDefinition with the same id get whichever entry was added first. Under
			// concurrent first calls the builder may run more than once, but only one result is
			// kept.
			return clientLogicCache.GetOrAdd(skipLogic.Id, (_) => InitializeFromSkipLogic(skipLogic));
		}

		public Evsano.API.SurveyEngine.CompiledClientSideLogic GetCompiledLogic(ISkipLogicDefinition skipLogicDefinition)
		{
			return clientLogicCache.GetOrAdd(skipLogicDefinition.Id, (_) => InitializeFromSkipLogicDefinition(skipLogicDefinition));
		}

		private Evsano.API.SurveyEngine.CompiledClientSideLogic InitializeFromSkipLogic(Evsano.API.Entities.ISkipLogic skipLogic)
		{
			Evsano.API.SurveyEngine.CompiledClientSideLogic clientLogic = new Evsano.API.SurveyEngine.CompiledClientSideLogic();
			clientLogic.SyntaxType = skipLogic.SkipLogicSyntaxType;
			// For normal logic this call also fills clientLogic.Variables as a side effect. For
			// advanced logic it returns the raw syntax, and the variables are collected just
			// below.
			clientLogic.Conditions = GetClientSideLogicCondition(skipLogic, clientLogic);

			if (skipLogic.SkipLogicSyntaxType == SkipLogicSyntaxType.Advanced)
			{
				// for advanced we only need the variables
				ParseAndClearAdvSyntax(clientLogic, skipLogic.Syntax);
			}

			return clientLogic;
		}

		private Evsano.API.SurveyEngine.CompiledClientSideLogic InitializeFromSkipLogicDefinition(ISkipLogicDefinition skipLogicDefinition)
		{
			// A NormalSkipLogic returns the instance it built in its constructor, while an
			// AdvancedSkipLogic returns a new object whose Conditions is its raw syntax.
			Evsano.API.SurveyEngine.CompiledClientSideLogic clientLogic = skipLogicDefinition.ConvertToClientSide();

			if (clientLogic.SyntaxType == SkipLogicSyntaxType.Advanced)
			{
				// for advanced we only need the variables
				ParseAndClearAdvSyntax(clientLogic, clientLogic.Conditions);
			}
			return clientLogic;
		}

		private string GetClientSideLogicCondition(ISkipLogic skiplogic, Evsano.API.SurveyEngine.CompiledClientSideLogic clientSideLogic)
		{
			if (skiplogic.SkipLogicSyntaxType == SkipLogicSyntaxType.Normal)
			{
				ClientSideSkipLogic clientSkipLogic = new ClientSideSkipLogic(skiplogic);

				clientSideLogic.Variables.AddRange(clientSkipLogic.EvaluatedVariableNames);

				return clientSkipLogic.ToJavascript();
			}
			else
			{
				return skiplogic.Syntax;
			}
		}

		private void ParseAndClearAdvSyntax(Evsano.API.SurveyEngine.CompiledClientSideLogic logic, string syntax)
		{
			// The extractor is passed to the parser as its variable provider, and after the
			// expression is built its Variables list is copied into the logic. The built
			// expression itself is discarded. The parser mode comes from the
			// UseLegacyExpressionParser client setting, defaulting to true.
			Torrira.SurveyEngine.Parser.ParserVariableExtrator extractor = new Torrira.SurveyEngine.Parser.ParserVariableExtrator(Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Project.GetQuestionnaireDataProvider());
			bool advancedParser2 = Evsano.Data.DataContext.Current.Configuration.GetClientSetting<bool>("UseLegacyExpressionParser", true);
			new Torrira.SurveyEngine.Parser.ExpressionParser(extractor, advancedParser2).CreateExpression(syntax);
			logic.Variables.AddRange(extractor.Variables);
		}

		#endregion ClientLogic (used in survey application)
	}

	public class AdvancedSkipLogic : ISkipLogicDefinition
	{
		/// <summary>
		/// Built lazily on the first Execute and kept for the object's lifetime. The lock with a
		/// second null check lets only one thread compile it.
		/// </summary>
		private Torrira.SurveyEngine.Parser.ParserExpression expression;
		private readonly object expressionLock = new object();

		public AdvancedSkipLogic(ISkipLogic skipLogic)
		{
			this.Id = skipLogic.Id;
			this.Syntax = skipLogic.Syntax;
		}

		public int Id { get; }

		public string Syntax { get; }

		public bool Execute(Torrira.SurveyEngine.Parser.IParserRespondentProvider _parserRespondentProvider, Torrira.SurveyEngine.Parser.IParserQuotasProvider _parserQuotaProvider)
		{
			if (expression == null)
			{
				lock (expressionLock)
				{
					if (expression == null)
					{
						// The variable data provider of the first caller is the one used to
						// compile the expression. Later calls reuse that expression and pass their
						// own providers only to Execute.
						Torrira.SurveyEngine.Parser.IVariableDataProvider variableDataProvider = _parserRespondentProvider.VariableDataProvider;
						bool useLegacyParser = Evsano.Data.DataContext.Current.Configuration.GetClientSetting<bool>("UseLegacyExpressionParser", true);
						Torrira.SurveyEngine.Parser.ExpressionParser expressionParser = new Torrira.SurveyEngine.Parser.ExpressionParser(variableDataProvider, useLegacyParser);
						expression = expressionParser.CreateExpression(Syntax, true);
						Torrira.SurveyEngine.Parser.ParserExpressionExtensions.Log(expression, Syntax, Id);
					}
				}
			}

			return expression.Execute(_parserRespondentProvider, _parserQuotaProvider);
		}

		public Evsano.API.SurveyEngine.CompiledClientSideLogic ConvertToClientSide()
		{
			return new Evsano.API.SurveyEngine.CompiledClientSideLogic() { SyntaxType = SkipLogicSyntaxType.Advanced, Conditions = Syntax };
		}

		public override string ToString()
		{
			return string.Format("##SkipLogic_Syntax##" + Syntax);
		}

		public string ToString(System.Globalization.CultureInfo cultureInfo)
		{
			return string.Format(cultureInfo, "##SkipLogic_Syntax##" + Syntax);
		}
	}

	public class NormalSkipLogic : SimpleSkipLogic, ISkipLogicDefinition
	{
		private Evsano.API.SurveyEngine.CompiledClientSideLogic clientSideLogic;

		public NormalSkipLogic(ISkipLogic skipLogic) : base(skipLogic)
		{
			InitializeSimpleSkipLogic(skipLogic);
			InitializeClientSideLogic(skipLogic);
		}

		public bool Execute(Torrira.SurveyEngine.Parser.IParserRespondentProvider _parserRespondentProvider, Torrira.SurveyEngine.Parser.IParserQuotasProvider _parserQuotaProvider)
		{
			// No conditions means false. Otherwise the syntax from GetSyntax is parsed on every
			// call, each position number in it is resolved through GetSkipLogicCondition, and the
			// result is evaluated for the respondent.
			return conditions != null
				&& conditions.Count > 0
				&& Torrira.SurveyEngine.Parser.NormalSkipLogicParser.Parse(GetSyntax(), GetSkipLogicCondition).Evaluate(_parserRespondentProvider);
		}

		private void InitializeClientSideLogic(ISkipLogic skipLogic)
		{
			ClientSideSkipLogic clientSkipLogic = new ClientSideSkipLogic(skipLogic);
			// Built once here and returned as is by ConvertToClientSide, so callers share this
			// object.
			clientSideLogic = new Evsano.API.SurveyEngine.CompiledClientSideLogic() { SyntaxType = SkipLogicSyntaxType.Normal, Conditions = clientSkipLogic.ToJavascript() };
			clientSideLogic.Variables.AddRange(clientSkipLogic.EvaluatedVariableNames);
		}

		public Evsano.API.SurveyEngine.CompiledClientSideLogic ConvertToClientSide()
		{
			return clientSideLogic;
		}
	}

	public class SequenceSkipLogic
	{
		public ISkipLogicDefinition AskIfLogic { get; private set; }

		public ISkipLogicDefinition SkipIfLogic { get; private set; }

		public SequenceSkipLogic(ISkipLogic askIfLogic, ISkipLogic skipIfLogic)
		{
			// A null or empty logic yields null, and so does a syntax type the factory does not
			// handle.
			AskIfLogic = askIfLogic == null || askIfLogic.IsEmpty() ? null : SequenceSkipLogicFactory.CreateSkipLogic(askIfLogic);
			SkipIfLogic = skipIfLogic == null || skipIfLogic.IsEmpty() ? null : SequenceSkipLogicFactory.CreateSkipLogic(skipIfLogic);
		}

		public bool HasValidDefinition
		{
			// True when at least one of the two parts was built.
			get { return AskIfLogic != null || SkipIfLogic != null; }
		}

		public override string ToString()
		{
			string result = "";

			if (AskIfLogic != null)
			{
				result = "##SkipLogic_AskIf##\n" + AskIfLogic.ToString();
			}

			if (SkipIfLogic != null)
			{
				result = result + "##SkipLogic_AskIf##\n" + SkipIfLogic.ToString();
			}

			return result;
		}
	}
}
