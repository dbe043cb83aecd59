using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Torrira.SurveyEngine.Parser;

namespace Torrira.SAT.BLL.DataServices
{
    /// <summary>
    /// Gives the expression parser the variables of a questionnaire import or export: the
    /// variables gathered in memory when there are any, else those of the context's questionnaire
    /// (as QuestionnaireDataService.GetVariable looks them up).
    /// </summary>
    public class QuestionnaireImportDataProvider : IVariableDataProvider
    {
        private readonly IQuestionnaireContext context;
        private readonly Dictionary<string, IVariable> variables;

        public QuestionnaireImportDataProvider(IQuestionnaireContext context, Dictionary<string, IVariable> variables)
        {
            this.context = context;
            this.variables = variables;
        }

        public string[] GetVariableNames()
        {
            return variables != null
                ? variables.Keys.ToArray()
                : context.Variables.GetAllVariables().Select(v => v.Name).ToArray();
        }

        public IVariable GetVariable(string variableName)
        {
            if (variables != null)
            {
                IVariable variable;
                return variables.TryGetValue(variableName, out variable) ? variable : null;
            }
            return context.Variables.GetByName(variableName);
        }
    }
}
