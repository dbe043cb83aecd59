/*
 * Creates entities through a unit of work and lets subclasses fill in defaults before the caller
 * gets them. Build asks the unit of work for a new T, passes it to the OnEntityCreated hook, then
 * returns it. QuestionnaireVersionBuilder uses that hook to give a new questionnaire version its
 * survey options, timestamps and a theme built in the same unit of work.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Torrira.SAT.DAL.Entities.Builders;
using System;
using Torrira.SAT.DAL.UnitOfWork;

namespace Torrira.SAT.DAL.Entities.Builders
{
    public class EntityBuilder<I, T> : IEntityBuilder<I> where I : IEntity where T : class, I, new()
    {
        /// <summary>
        /// Protected so that subclass hooks can build related entities in the same unit of work.
        /// </summary>
        protected IUnitOfWork unitOfWork;

        private IUnitOfWork UnitOfWork
        {
            get { return unitOfWork; }
        }

        public EntityBuilder(IUnitOfWork _unitOfWork)
        {
            unitOfWork = _unitOfWork;
        }

        public I Build()
        {
            // Requires a BaseUnitOfWork; any other IUnitOfWork implementation fails this cast with
            // InvalidCastException.
            var result = ((BaseUnitOfWork)unitOfWork).CreateObject<T>();
            OnEntityCreated(result);
            return result;
        }

        public virtual void OnEntityCreated(T _entity)
        {

        }
    }
    public class QuestionnaireVersionBuilder : EntityBuilder<IQuestionnaireVersion, QuestionnaireVersion>   {
        public const string NEW_QUESTIONNAIRE_DEFAULTLANGUAGE = "en";
        public QuestionnaireVersionBuilder(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public override void OnEntityCreated(QuestionnaireVersion entity)
        {
            var surveyOption = new SurveyOptions()
            {
                SurveyTerminationValue = "",
                PageOptions = SurveyPageBreakOptions.Previous_And_Next_Pages,
                DefaultLanguage = NEW_QUESTIONNAIRE_DEFAULTLANGUAGE 
            };
            entity.SurveyOption = surveyOption;
            entity.CreationDate = DateTime.Now;
            entity.CreatedBy = 0;
            entity.LastModificationDate = DateTime.Now;
            entity.LastModifiedBy = 0;
            // The theme gets the same language as the survey's default language.
            ThemeBuilder builder = new ThemeBuilder(unitOfWork, NEW_QUESTIONNAIRE_DEFAULTLANGUAGE);
            ITheme theme = builder.Build();
            ((IQuestionnaireVersion)entity).Theme = theme;
        }
    }

}
