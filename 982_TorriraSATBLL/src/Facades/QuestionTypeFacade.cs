/*
 * Exposes question types and their groups through the unit of work's QuestionTypes and
 * QuestionTypeGroups repositories: lookups by id or name, removal, ordered lists for display, and
 * the quick editor control name for one type. New types come from the injected builder and are
 * filled in but not added to any repository here, so storing them is left to the caller. None of
 * these methods read the questionnaire context, so one constructor can pass null for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evsano.API.Entities;

using Evsano.API.SAT;
using Torrira.SAT.DAL;

namespace Torrira.SAT.BLL.Facades
{
    public class QuestionTypeFacade : EntityFacade<IQuestionType>, IQuestionTypeFacade
    {
        private IEntityBuilder<IQuestionType> questionTypeBuilder;

        internal QuestionTypeFacade (IUnitOfWork _unitOfWork, IEntityBuilder<IQuestionType> _questionTypeBuilder) : this (_unitOfWork, null, _questionTypeBuilder)
        {
        }

        internal QuestionTypeFacade (IUnitOfWork _unitOfWork, IQuestionnaireContext _context, IEntityBuilder<IQuestionType> _questionTypeBuilder) : base (_unitOfWork, _context)
        {
            this.questionTypeBuilder = _questionTypeBuilder;
        }

        public IQuestionType CreateQuestionType (string _name, IQuestionTypeGroup _group, string _managerClassName, string _managerAssemblyName)
        {
            // The builder supplies the instance, and the four arguments are copied onto it as
            // given, with no checks for null or duplicate names.
            var questionType = this.questionTypeBuilder.Build ();
            questionType.Name = _name;
            questionType.QuestionTypeGroup = _group;
            questionType.ManagerClassName = _managerClassName;
            questionType.ManagerAssemblyName = _managerAssemblyName;

            return questionType;
        }

        public override IQuestionType GetById (int _id)
        {
            return this.unitOfWork.QuestionTypes.FindById (_id);
        }

        public IQuestionType GetByName (string _name)
        {
            // Returns null when no type has this name; if several types share the name, whichever
            // row the query yields first is returned.
            return this.unitOfWork.QuestionTypes.FindWhere (x => x.Name == _name).FirstOrDefault ();
        }

        public override void Delete (IQuestionType _entity)
        {
            this.unitOfWork.QuestionTypes.Remove (_entity);
        }

        public IQuestionTypeGroup CreateGroup ()
        {
            return null;
        }

        public IQuestionTypeGroup GetGroupById (int _id)
        {
            return this.unitOfWork.QuestionTypeGroups.FindById (_id);
        }

        public void Delete (IQuestionTypeGroup _group)
        {
            this.unitOfWork.QuestionTypeGroups.Remove (_group);
        }

        public string GetQuickEditorName (int _questionTypeId)
        {
            var questionType = this.unitOfWork.QuestionTypes.GetQueryable ().Where (qt => qt.Id == _questionTypeId);
            var qTypes = questionType.Select (qt => new { qt.QuickEditorControlName });
            // Counting first sends both an unknown id (count 0) and a duplicated id (count 2) to
            // the same exception instead of returning null.
            if (qTypes.Count () == 1)
                return qTypes.Single ().QuickEditorControlName;
            else
                throw new Exception ("Invalid QuestionType ID or QuestionType definition");
        }

        public IEnumerable<IQuestionTypeGroup> GetAllQuestionTypesForDisplay ()
        {
            // Include loads each group's QuestionTypes together with the group, and ToList runs
            // the query now, so callers get groups sorted by DisplayOrder ascending with their
            // types already attached.
            var questionTypes = this.unitOfWork.QuestionTypeGroups.FindAll ().Include ("QuestionTypes").OrderBy (qt => qt.DisplayOrder);
            return questionTypes.ToList ();
        }

        public IEnumerable<IQuestionType> GetQuestionTypes ()
        {
            var questionTypes = this.unitOfWork.QuestionTypes.FindAll ().OrderBy (qt => qt.Name);
            return questionTypes.ToList ();
        }
    }
}
