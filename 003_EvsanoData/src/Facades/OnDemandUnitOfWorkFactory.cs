using Evsano.Model;
using System;

namespace Evsano.Data.Facades
{
	/// <summary>
	/// The first call creates the unit of work; later calls return that same instance to every
	/// caller.
	/// </summary>
	public class OnDemandUnitOfWorkFactory<T> where T: IUnitOfWork
    {
        private T instance;
        private Func<T> creator; // the function that creates instances of T ...
        public OnDemandUnitOfWorkFactory(Func<T> unitOfWorkFunction)
        {
            this.creator = unitOfWorkFunction;
        }

        public T GetUoW()
        {
            if (this.instance == null) // if someone has not called GetUoW before then create it.
            {
                this.instance = creator();
            }
            return this.instance;
        }
    }
}
