using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Variable;
using Torrira.SurveyEngine.Parser;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic {
    /// <summary>
    /// Represents a set of 'client-side' skip logic conditions (javascript generator)
    /// </summary>
    public class ClientSideSkipLogic : SimpleSkipLogic {

        #region Fields

        /// <summary>
        /// Contains all different variables names used by the skip logic (no duplicates)
        /// </summary>
        private HashSet<string> evaluatedVariableNames;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="skipLogic">A <see cref="ISkipLogic"/></param>
        public ClientSideSkipLogic(ISkipLogic skipLogic)
            : base(skipLogic) {
             // Must be set before InitializeSimpleSkipLogic, because that call reaches the
             // overridden GetVariableName, which writes to this set.
             evaluatedVariableNames = new HashSet<string>();
            this.InitializeSimpleSkipLogic(skipLogic);
        }

        #endregion Constructors

        /// <summary>
        /// True when the client-side logic holds conditions the server can evaluate (a row open end
        /// with no display condition is not evaluated).
        /// </summary>
        public static bool PrepareForServerEvaluation(ISkipLogic skipLogic) {
            return skipLogic != null && skipLogic.SkipLogicConditions != null && skipLogic.SkipLogicConditions.Any();
        }

        #region Public Methods

        protected override string GetVariableName(ISkipLogicCondition condition) {
            var name = base.GetVariableName(condition);

            // Records every variable the conditions read, so the client can watch exactly these
            // names; duplicates collapse in the set.
            evaluatedVariableNames.Add(name);

            return name;
        }
        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Gets a <see cref="SkipLogicCondition"/> by position.
        /// </summary>
        /// <param name="_position">The condition's position</param>
        /// <returns>The client-side condition</returns>
        protected IEvaluatableSkipLogicExpression GetClientSkipLogicCondition(int _position) {
            var condition = this.conditions.FirstOrDefault(_c => _c.Position == _position);

            if(condition == null) {
                // An empty condition is returned for positions the syntax refers to but no
                // condition holds.
                return new ClientSideSkipLogicCondition();
            }

            // Single quotes are escaped, presumably so the value stays valid inside a
            // single-quoted script string literal.
            return new ClientSideSkipLogicCondition(condition.Id, condition.VariableName, condition.Operator, condition.Value.Replace("'", "\\'"));
        }

        /// <summary>
        /// Gets an array of the variables names used by skip logic conditions
        /// </summary>
        public IEnumerable<string> EvaluatedVariableNames {
            get { return evaluatedVariableNames; }
        }

        /// <summary>
        /// The parser's word operators are turned into script operators. Only " and " and " or " in
        /// lower case with surrounding spaces are replaced.
        /// </summary>
        public string ToJavascript() => Torrira.SurveyEngine.Parser.NormalSkipLogicParser.Parse(GetSyntax(), GetClientSkipLogicCondition).ToString().Replace(" and ", " && ").Replace(" or ", " || ");

        public override string ToString()
        {
            return base.ToString();
        }
        #endregion
    }
}
