using System.Collections.Generic;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using Newtonsoft.Json;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;

namespace Torrira.SurveyEngine.Web.Rendering
{
    /// <summary>
    /// Decorator over another logic provider: evaluation calls pass straight through, while every
    /// compiled client-side logic it hands out also records the variables that logic reads, for the
    /// client script.
    /// </summary>
    public class LogicRenderer : ILogicProvider
    {
        private ILogicProvider innerProvider;
        /// <summary>
        /// Maps each variable name to its block matrix value; the first value seen for a name is
        /// kept for the life of this instance.
        /// </summary>
        private Dictionary<string, int> variablesMatrixIndex = new Dictionary<string, int>();

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Torrira.SurveyEngine.Web.Rendering.LogicRenderer"></see> class.
        /// </summary>
        /// <param name="provider">The provider.</param>
        public LogicRenderer(ILogicProvider provider)
        {
            innerProvider = provider;
        }
        /// <summary>
        /// Gets a value indicating whether this instance has logic variables.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has logic variables; otherwise, <c>false</c>.
        /// </value>
        public bool HasLogicVariables
        {
            get
            {
                // True only after at least one compiled logic with variables has passed through a
                // Get method, so the answer depends on call order.
                return variablesMatrixIndex.Keys.Count > 0;
            }
        }
        /// <summary>
        /// Executes the specified logic.
        /// </summary>
        /// <param name="logic">The logic.</param>
        /// <param name="question">The question.</param>
        /// <returns></returns>
        public bool Execute(ISkipLogic logic, IQuestion question)
        {
            return innerProvider.Execute(logic, question);
        }

        

        /// <summary>
        /// Executes the advanced.
        /// </summary>
        /// <param name="logicSyntax">The logic syntax.</param>
        /// <param name="question">The question.</param>
        /// <returns></returns>
        public bool ExecuteAdvanced(string logicSyntax, IQuestion question)
        {
            return innerProvider.ExecuteAdvanced(logicSyntax, question);
        }

        /// <summary>
        /// Computes the specified logic syntax.
        /// </summary>
        /// <param name="logicSyntax">The logic syntax.</param>
        /// <param name="question">The question.</param>
        /// <returns></returns>
        public double Compute(string logicSyntax, IQuestion question)
        {
            return innerProvider.Compute(logicSyntax, question);
        }

        /// <summary>
        /// Gets the hide if logic.
        /// </summary>
        /// <param name="questionId">The question id.</param>
        /// <returns></returns>
        public CompiledClientSideLogic GetHideIfLogic(int questionId)
        {
            CompiledClientSideLogic logic = innerProvider.GetHideIfLogic(questionId);
            ExtractVariablesMatrix(logic);
            return logic;
        }
        /// <summary>
        /// Gets the display if logic.
        /// </summary>
        /// <param name="questionId">The question id.</param>
        /// <returns></returns>
        public CompiledClientSideLogic GetDisplayIfLogic(int questionId)
        {
            CompiledClientSideLogic logic = innerProvider.GetDisplayIfLogic(questionId);
            ExtractVariablesMatrix(logic);
            return logic;
        }
        /// <summary>
        /// Gets the compiled logic.
        /// </summary>
        /// <param name="skipLogic">The skip logic.</param>
        /// <returns></returns>
        public CompiledClientSideLogic GetCompiledLogic(ISkipLogic skipLogic)
        {
            CompiledClientSideLogic logic = innerProvider.GetCompiledLogic(skipLogic);
            ExtractVariablesMatrix(logic);
            return logic;
        }
        /// <summary>
        /// Gets the variables matrix json.
        /// </summary>
        /// <returns></returns>
        public string GetVariablesMatrixJson()
        {
            // Serialized as a flat JSON object of name to number, for example {"Q1":0,"Q2":3};
            // empty when no logic was collected.
            return JsonConvert.SerializeObject(variablesMatrixIndex);
        }
        /// <summary>
        /// A null logic is skipped. Reads the current respondent context, so it must run inside a
        /// request that has a project and a session.
        /// </summary>
        private void ExtractVariablesMatrix(CompiledClientSideLogic compiledLogic)
        {
            if (compiledLogic != null)
            {
                IQuestionnaireDataProvider questionnaireDesignProvider = RespondentContext.Current.Project.GetQuestionnaireDataProvider();
                foreach (string variable in compiledLogic.Variables)
                {
                    // Duplicate variables across several logics are added once; later lookups for
                    // the same name are skipped.
                    if (!variablesMatrixIndex.ContainsKey(variable))
                    {
                        // Resolves the variable to its block id, then asks the session for that
                        // block's matrix value.
                        variablesMatrixIndex.Add(variable, RespondentContext.Current.Session.GetBlockMatrix(questionnaireDesignProvider.GetBlockId(variable)));
                    }
                }
            }
        }
    }
}
