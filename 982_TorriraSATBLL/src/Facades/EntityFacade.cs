/*
 * Abstract base for facades over one entity type, where subclasses supply lookup and deletion and
 * the id-based delete is built from those two.
 */
using Evsano.API.SAT;
using Evsano.API.Entities;
using Evsano.API.Exceptions;
using Evsano.API;
using System.Linq.Expressions;

namespace Torrira.SAT.BLL.Facades
{
    public abstract class EntityFacade<T> : BaseFacade, IEntityFacade<T> where T : Evsano.API.Entities.IEntity
    {
        public abstract T GetById(int _id);

        public virtual void Delete(int _id)
        {
            T entity = GetById(_id);
            if (entity != null)
            {
                Delete(entity);
                return;
            }
            // Reached only when GetById returned null, so an unknown id raises
            // ItemNotFoundException instead of passing silently.
            throw new ItemNotFoundException(_id);
        }

        public abstract void Delete(T _entity);

        public EntityFacade(IUnitOfWork _unitOfWork, IQuestionnaireContext _context) : base(_unitOfWork, _context)
        {

        }
    }
}
