/*
 * Snapshots a question type style. The id and name are copied, each style property becomes a
 * CachedQuestionTypeStyleProperty, and the owning cached type is kept. QuestionTypeId is not
 * stored but read from the owner each time, so it always equals questionType.Id. LoadFromDatabase
 * fetches the live style by Id from a unit of work.
 */
using Evsano.API.Entities;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.SAT;
using System.Collections.Generic;
using Torrira.SAT.DAL.Entities;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedQuestionTypeStyle : QuestionTypeStyle, IQuestionTypeStyle
    {
        private CachedQuestionType questionType;
        private List<QuestionTypeStyleProperty> properties;

        public CachedQuestionTypeStyle(BaseQuestionnaireCache _cache, CachedQuestionType _questionType, IQuestionTypeStyle _questionTypeStyle)
        {
            Id = _questionTypeStyle.Id;
            Name = _questionTypeStyle.Name;
            questionType = _questionType;
            properties = new List<QuestionTypeStyleProperty>();

            // Properties are copied in source order into a list that this style owns; both
            // property views return that list.
            foreach (IQuestionTypeStyleProperty qtsp in _questionTypeStyle.QuestionTypeStyleProperties)
            {
                properties.Add(new CachedQuestionTypeStyleProperty(_cache, qtsp));
            }
        }

        public IEntity LoadFromDatabase(IUnitOfWork unitOfWork)
        {
            // Calls FindById on QuestionTypeStyles; what comes back for an unknown Id depends on
            // that repository.
            return unitOfWork.QuestionTypeStyles.FindById(Id);
        }

        #region Overriden properties

        public override QuestionType QuestionType
        {
            get { return questionType; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        public override int QuestionTypeId
        {
            get { return questionType.Id; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        public override ICollection<QuestionTypeStyleProperty> QuestionTypeStyleProperties
        {
            get { return properties; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        IEnumerable<IQuestionTypeStyleProperty> IQuestionTypeStyle.QuestionTypeStyleProperties
        {
            get { return properties; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        #endregion
    }
}
