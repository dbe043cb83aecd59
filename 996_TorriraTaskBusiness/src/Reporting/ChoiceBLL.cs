using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Enums;
using Torrira.SAT.DAL.Entities;

namespace Torrira.Task.Business.Reporting
{
    /// <summary>
    /// The choices of a variable for the reporting model. In this version a variable's choices
    /// stand in its choice list, so a variable without one has none.
    /// </summary>
    public class ChoiceBLL
    {
        /// <summary>
        /// The variable's choices, ordered by the comma-separated property names given (such as
        /// "Position, Id").
        /// </summary>
        public IEnumerable<Choice> GetMany(object filter, bool includeTexts, Variable variable, string orderBy)
        {
            IEnumerable<Choice> choices = variable.ChoiceList?.Choices ?? Enumerable.Empty<Choice>();
            IOrderedEnumerable<Choice> ordered = null;
            foreach (string name in (orderBy ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()))
            {
                var property = typeof(Choice).GetProperty(name);
                ordered = ordered == null ? choices.OrderBy(c => property.GetValue(c)) : ordered.ThenBy(c => property.GetValue(c));
            }
            return ordered ?? choices;
        }
    }

    public static class VariableTypeExtensions
    {
        /// <summary>
        /// True for the variable types whose answers are codes of a choice list, which the reporting
        /// model gives choices.
        /// </summary>
        public static bool EnforceFromQuestionLibrary(this byte variableType)
        {
            switch ((VariableType)variableType)
            {
                case VariableType.Single:
                case VariableType.SingleList:
                case VariableType.MultiList:
                case VariableType.MultiSelect:
                case VariableType.Categorical:
                case VariableType.Choice:
                    return true;
                default:
                    return false;
            }
        }
    }
}
