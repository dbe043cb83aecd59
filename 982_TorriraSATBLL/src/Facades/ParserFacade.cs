/*
 * Evaluates advanced expressions against one respondent of the current questionnaire. Parsed
 * expressions are cached by their text. The parser, variable provider, quota provider and default
 * language are each created on first use and then reused for the facade's lifetime.
 * ExecuteAdvanced loads the respondent and runs the cached expression, passing a respondent
 * provider and the quota provider.
 */
using Evsano.API.SAT;
using Evsano.Data.SurveyDataModel;
using Evsano.API;
using System.Collections.Concurrent;
using Torrira.SurveyEngine.Parser;
using Evsano.Data;
using Evsano.API.Exceptions;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;

namespace Torrira.SAT.BLL.Facades
{
	public class ParserFacade : BaseFacade, IParserFacade
	{
		#region Private fields

		/// <summary>
		/// Keyed by the exact expression string, so texts that differ only in whitespace or case
		/// are parsed separately, and entries are never removed.
		/// </summary>
		private readonly ConcurrentDictionary<string, ParserExpression> expressionCache;
		private string defaultLanguage;
		private ExpressionParser expressionParser;
		private IVariableDataProvider variableProvider;
		private IParserQuotasProvider quotaProvider;

		#endregion Private fields

		#region Constructor

		public ParserFacade(IUnitOfWork unitOfWork, IQuestionnaireContext context)
			: base(unitOfWork, context)
		{
			expressionCache = new ConcurrentDictionary<string, ParserExpression>();
		}

		#endregion Constructor

		#region Private methods

		private ExpressionParser GetExpressionParser()
		{
			if (expressionParser == null)
			{
				// The client setting defaults to true, so the legacy parser is used unless the
				// configuration says otherwise.
				var useLegacyExpressionParser = DataContext.Current.Configuration.GetClientSetting("UseLegacyExpressionParser", true);
				expressionParser = new ExpressionParser(GetVariableProvider(), useLegacyExpressionParser);
			}
			return expressionParser;
		}

		private IVariableDataProvider GetVariableProvider()
		{
			if (variableProvider == null)
			{
				variableProvider = new Torrira.SAT.BLL.DataServices.QuestionnaireImportDataProvider(context, null);
			}
			return variableProvider;
		}

		private IParserQuotasProvider GetQuotaProvider()
		{
			if (quotaProvider == null)
			{
				quotaProvider = new ParserQuotasProvider(DataContext.Current.Quota.Get(context.QuestionnaireId).GetQuotas());
			}
			return quotaProvider;
		}

		private ParserExpression GetParserExpression(string expression)
		{
			// Under concurrent calls GetOrAdd may run this factory more than once for one key, but
			// only one parsed result is stored.
			return expressionCache.GetOrAdd(expression, exp =>
			{
				return GetExpressionParser().CreateExpression(exp);
			});
		}

		private string GetSurveyDefaultLanguage()
		{
			if (defaultLanguage == null)
			{
				defaultLanguage = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
			}
			return defaultLanguage;
		}

		#endregion Private methods

		#region IParserFacade interface

		public bool ExecuteAdvanced(int respondentId, string expression)
		{
			var respondent = DataContext.Current.Respondent.Get(context.QuestionnaireId).GetRespondentEntity(respondentId);
			// Returns false without parsing the expression when the respondent id is unknown.
			return respondent != null && GetParserExpression(expression)
				.Execute(new ParserRespondentProvider(GetVariableProvider(), respondent, GetSurveyDefaultLanguage()), GetQuotaProvider());
		}

		#endregion IParserFacade interface
	}
}
