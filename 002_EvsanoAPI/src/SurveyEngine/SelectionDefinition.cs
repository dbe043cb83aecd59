/*
 * Plain data holder for a selection setup. It has a list of selections, each with a value,
 * inclusion formula, priority and score formula as strings, and a list of variables, each with a
 * name, a mention number and an IVariable.
 */
using System.Collections.Generic;
using Evsano.API.Entities;

namespace Evsano.API.SurveyEngine
{
    public class SelectionDefinition
    {
        /// <summary>
        /// Both lists start empty rather than null, though their public setters can replace them.
        /// </summary>
        public SelectionDefinition()
        {
            Selections = new List<Selection>();
            Variables = new List<Variable>();
        }

        public List<Selection> Selections { get; set; }

        public List<Variable> Variables { get; set; }

        public class Selection
        {
            public string Value { get; set; }
            public string InclusionFormula { get; set; }
            public string Priority { get; set; }
            public string ScoreFormula { get; set; }
        }

        public class Variable
        {
            public string VariableName { get; set; }
            public int Mention { get; set; }
            public IVariable DBVariable { get; set; }
        }
    }
}
