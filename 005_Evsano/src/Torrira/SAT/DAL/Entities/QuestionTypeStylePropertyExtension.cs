/*
 * Gives QuestionTypeStyleProperty a fixed Version of 0 and an empty hook called by
 * GenerateChildMapping during deep copies.
 */
using System;

namespace Torrira.SAT.DAL.Entities
{
    public partial class QuestionTypeStyleProperty : Evsano.API.Entities.IBaseQuestionTypeStyleProperty
    {
        public int Version
        {
            get { return 0; }
        }

        protected virtual void CustomizeChildMapping(Evsano.API.SAT.IUnitOfWork unitOfWork, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
        {
        }
    }
}
