/*
 * Adds version and name-based property lookup, addition and update to QuestionTypeStyle, all
 * working on the QuestionTypeStyleProperties collection that the entity part keeps in sync.
 */
using System;
using System.Collections.Generic;
using Evsano.Framework.Extensions;
using System.Linq;
using Evsano.API.Entities;

namespace Torrira.SAT.DAL.Entities
{
    public partial class QuestionTypeStyle : IVersionable, IBaseQuestionTypeStyle
    {
        public int Version
        {
            // Fixed at 0; nothing in this class increments it.
            get { return 0; }
        }

        public IBaseQuestionTypeStyleProperty GetProperty(string _name)
        {
            // Returns the first property whose name matches regardless of case, or null when none
            // does.
            return QuestionTypeStyleProperties.FirstOrDefault(p => p.Name.Equals(_name, StringComparison.InvariantCultureIgnoreCase));
        }

        public IQuestionTypeStyleProperty AddProperty(string _name, string _value)
        {
            // Does not check for an existing name, so with a duplicate name GetProperty returns
            // the earlier entry.
            var property = new QuestionTypeStyleProperty { Name = _name, Value = _value };
            QuestionTypeStyleProperties.Add(property);
            return property;
        }

        public void UpdateProperty(string _name, string _value)
        {
            // Matches names exactly, case included, and changes only the first match; an unknown
            // name adds nothing.
            var property = QuestionTypeStyleProperties.FirstOrDefault(p => p.Name == _name);
            if (property != null)
            {
                property.Value = _value;
            }
        }

        IEnumerable<IBaseQuestionTypeStyleProperty> IBaseQuestionTypeStyle.QuestionTypeStyleProperties
        {
            get { return QuestionTypeStyleProperties.Select(_property => (IBaseQuestionTypeStyleProperty)_property); }
        }

        /// <summary>
        /// Empty hook run at the end of GenerateChildMapping; an override can add further
        /// original-to-copy pairs.
        /// </summary>
        protected virtual void CustomizeChildMapping(Evsano.API.SAT.IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
        }
    }
}
