/*
 * Manages question type styles. New styles come from an injected builder and are attached to a
 * question type. Lookups read the current unit of work. Deletion works in a separately created
 * unit of work for the same client. The style list depends on the questionnaire version in the
 * context.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Evsano.API.Entities;
using Evsano.API.Exceptions;
using Evsano.API.SAT;

namespace Torrira.SAT.BLL.Facades
{
    public class QuestionTypeStyleFacade : EntityFacade<IQuestionTypeStyle>, IQuestionTypeStyleFacade
    {
        IEntityBuilder<IQuestionTypeStyle> questionTypeStyleBuilder;


        internal QuestionTypeStyleFacade(IUnitOfWork _unitOfWork, IQuestionnaireContext _context, IEntityBuilder<IQuestionTypeStyle> _questionTypeBuilder)
            : base(_unitOfWork, _context)
        {
            questionTypeStyleBuilder = _questionTypeBuilder;
        }


        public IQuestionTypeStyle CreateQuestionTypeStyle(IQuestionType _questionType, string _name)
        {
            // The builder makes the instance and the question type takes ownership of it; nothing
            // is saved here.
            IQuestionTypeStyle style = questionTypeStyleBuilder.Build();
            style.Name = _name;
            _questionType.AddQuestionTypeStyle(style);

            return style;
        }

        public IQuestionTypeStyle GetByName(string _name)
        {
            // Returns null when no style has that name, and the first match when several do.
            return unitOfWork.QuestionTypeStyles.FindWhere(q => q.Name == _name).FirstOrDefault();
        }

        public override IQuestionTypeStyle GetById(int _id)
        {
            // Returns whatever FindById gives and does not throw when the style is missing.
            return unitOfWork.QuestionTypeStyles.FindById(_id);
        }

        public override void Delete(IQuestionTypeStyle _entity)
        {
            // Only the passed entity's Id is used; the style is reloaded and deleted in a new unit
            // of work, which is saved at once.
            IUnitOfWork work = ContextProvider.CreateUnitOfWork(this.unitOfWork.ClientId, 0, false);
            IQuestionTypeStyle style = work.QuestionTypeStyles.FindById(_entity.Id);
            work.QuestionTypeStyles.Remove(style);
            work.SaveChanges();
        }

        public IEnumerable<IBaseQuestionTypeStyle> GetAllStyles()
        {
            // With no version, or version 0, the full style list is used instead of the version's
            // own styles.
            if (context.QuestionnaireVersion == null || context.QuestionnaireVersion.Version == 0)
            {

                return from _style in unitOfWork.QuestionTypeStyles.FindAll() select _style;
            }

            return context.QuestionnaireVersion.QuestionnaireQuestionTypeStyles;
        }

    }
}
