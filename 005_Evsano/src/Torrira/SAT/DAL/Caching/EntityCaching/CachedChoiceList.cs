/*
 * Holds a read-only copy of a choice list together with its choices. The scalar fields are copied
 * first, and only then does LoadChoices wrap each source choice as a CachedChoice whose parent is
 * this list. Choices exposes that list and refuses replacement. LoadFromDatabase reads the list
 * again by Id.
 */
using System.Linq;
using System.Collections.Generic;
using Torrira.SAT.DAL.Entities;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.API.Exceptions.SurveyEngine;


namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedChoiceList : ChoiceList 
    {
        private BaseQuestionnaireCache cache;
        private List<Choice> choices;
       
        public CachedChoiceList(BaseQuestionnaireCache _cache, IChoiceList _choiceListToCache)
        {
            cache = _cache;

            Id = _choiceListToCache.Id;
            MaxChoicesCodeLength = _choiceListToCache.MaxChoicesCodeLength;
            QuestionnaireVersionId = _choiceListToCache.QuestionnaireVersionId;

            // This runs last so that Id and the other fields are already set when each
            // CachedChoice receives this as its parent.
            LoadChoices(_cache, _choiceListToCache); 
        }

        private void LoadChoices(BaseQuestionnaireCache cache, IChoiceList choiceListToCache)
        {
            choices = new List<Choice>();

            // Ordered by Position. OrderBy is stable, so choices with equal Position keep their
            // source order.
            foreach (IChoice choice in choiceListToCache.Choices.OrderBy(c => c.Position))
            {
                choices.Add(new CachedChoice(cache, choice, this));
            }
        }
        public IEntity LoadFromDatabase(IUnitOfWork _unitOfWork)
        {
            IChoiceList dbChoiceList = _unitOfWork.ChoiceLists.FindById(Id);

            return dbChoiceList;
        }

        public override ICollection<Choice> Choices
        {
            get { return choices; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
    }
}
