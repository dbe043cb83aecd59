/*
 * Records pending changes across in-memory repositories, one per entity type, and applies them in
 * SaveChanges. A subclass calls CreateRepository for each type and the unit of work subscribes to
 * that repository's events, so every entity that enters or leaves it is queued in AddedEntities or
 * RemovedEntities. InMemoryUnitOfWork_CollectionChanged queues collection changes too, but an add
 * and a remove of the same item cancel out. SaveChanges gives new entities negative ids, replays
 * the queues through the repositories, empties them and calls the subclass's RefreshRepositories.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Objects;
using System.Linq;
using System.Reflection;

namespace Evsano.Model
{
    public abstract class InMemoryUnitOfWork : IDisposable
    {
        /// <summary>
        /// Only ever decremented, so assigned ids run -1, -2, -3 and so on for the life of this
        /// instance.
        /// </summary>
        private int lastId;

        /// <summary>
        /// True only inside SaveChanges, and while it is set AddEntityToRepository also assigns
        /// ids. The finally block clears it even when saving throws.
        /// </summary>
        private bool saving = false;

        public event ContextResetEventHandler ContextReset;

        private ICollection<object> addedEntities;
        private ICollection<object> removedEntities;

        private ICollection<object> AddedEntities
        {
            // Created on first use, and because SaveChanges sets both queues to null, the next
            // access starts an empty list.
            get { return addedEntities ?? (addedEntities = new LinkedList<object>()); }
            set { addedEntities = value; }
        }

        private ICollection<object> RemovedEntities
        {
            get { return removedEntities ?? (removedEntities = new LinkedList<object>()); }
            set { removedEntities = value; }
        }

        protected IDictionary<Type, IRepository> repositories = new Dictionary<Type, IRepository>();

        protected abstract void RefreshRepositories();


        public void Dispose()
        {
        }


        private void ResetContext()
        {
            if (ContextReset != null)
            {
                ContextReset(
                    this,
                    new EventArgs()
                );
            }
        }

        public IEnumerable<IRepository> Repositories
        {

            get
            {
                foreach (IRepository r in repositories.Values)
                    yield return r;
            }
        }


        protected IRepository<T> CreateRepository<T>() where T : class
        {
            var rep = new InMemoryRepository<T>();
            rep.EntityAdded += InMemoryUnitOfWork_EntityAdded;
            rep.EntityRemoved += InMemoryUnitOfWork_EntityRemoved;
            repositories.Add(typeof (T), rep);
            return rep;
        }

        protected IRepository<T> GetRepository<T>() where T : class
        {
            return (IRepository<T>)GetRepository(typeof(T));
        }

        protected IRepository GetRepository(Type _type)
        {
            IRepository repository = null;

            if (repositories.TryGetValue(_type, out repository))
                return repository;

            // Walks the inheritance chain. For a type B deriving from a registered A, the lookup
            // for B misses and then A is found. Reaching object, whose BaseType is null, returns
            // null.
            if (_type.BaseType != null)
                return GetRepository(_type.BaseType);

            return null;
        }

        protected virtual void EntityAddedToRepository(IRepository repository, object entity)
        {
            
        }

        protected virtual void EntityRemovedFromRepository(IRepository repository, object entity)
        {
            
        }

        protected void InMemoryUnitOfWork_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (object oldItem in e.OldItems)
                {
                    // Removing an item that was queued as added only cancels that add, and
                    // otherwise the item is queued for removal. New items below work the other way
                    // round.
                    if (!AddedEntities.Remove(oldItem))
                    {
                        RemovedEntities.Add(oldItem);
                    }
                }
            }

            if (e.NewItems != null)
            {
                foreach (object newItem in e.NewItems)
                {
                    if (!RemovedEntities.Remove(newItem))
                    {
                        AddedEntities.Add(newItem);
                    }
                }
            }
        }

        void InMemoryUnitOfWork_EntityAdded(object sender, InMemoryEntityEventArgs e)
        {
            AddedEntities.Add(e.Entity);
            if (sender is IRepository)
                EntityAddedToRepository((IRepository)sender, e.Entity);
        }

        void InMemoryUnitOfWork_EntityRemoved(object sender, InMemoryEntityEventArgs e)
        {
            RemovedEntities.Add(e.Entity);
            if (sender is IRepository)
                EntityRemovedFromRepository((IRepository)sender, e.Entity);
        }

        protected int AddEntitiesToRepository(IEnumerable entities)
        {
            int count = 0;

            foreach (object newEntity in entities)
            {
                count += AddEntityToRepository(newEntity) == true ? 1 : 0;
            }

            return count;
        }

        protected bool AddEntityToRepository(object entity)
        {
            if (entity != null)
            {
                // Uses the entity's runtime type, so the entity goes to the nearest registered
                // type in its hierarchy, and false means no repository matched.
                IRepository repository = GetRepository(entity.GetType());

                if (repository != null)
                {
                    if (saving) AssignIdToEntity(entity);

                    repository.Add(entity);
                    return true;
                }
            }
            return false;
        }

        protected int RemoveEntitiesFromRepository(IEnumerable<object> entities)
        {
            int count = 0;

            // Copies first, since each Remove raises EntityRemoved and the handler appends to
            // RemovedEntities, which may be the collection passed in.
            foreach (object newEntity in entities.ToArray())
            {
                count += RemoveEntityFromRepository(newEntity) == true ? 1 : 0;
            }

            return count;
        }

        protected bool RemoveEntityFromRepository(object entity)
        {
            if (entity != null)
            {
                IRepository repository = GetRepository(entity.GetType());

                if (repository != null)
                {
                    repository.Remove(entity);
                    return true;
                }
            }
            return false;
        }

        public bool DefaultSecurityCheck
        {
            get { return true; }
        }

        private void AssignIdToEntity(object entity)
        {
            PropertyInfo propertyInfo = entity.GetType().GetProperty("Id");

            // An id is set only when the current value's string form is empty. The counter is
            // decremented before use, so the first entity gets -1.
            if (propertyInfo != null && string.IsNullOrEmpty(propertyInfo.GetValue(entity, null).ToString()))
            {
                propertyInfo.SetValue(entity, --lastId, null);
            }
        }

        public int SaveChanges()
        {
            try
            {
                saving = true;

                foreach (object newEntity in AddedEntities)
                {
                    AssignIdToEntity(newEntity);
                }

                // Removals run before additions. The count includes every entity that found a
                // repository, even one its set already held, so with repositories for all of them,
                // two queued adds and one queued remove give 3. Both ToArray copies matter because
                // the event handlers append to the queues during the replay.
                int result = RemoveEntitiesFromRepository(RemovedEntities.ToArray()) + AddEntitiesToRepository(AddedEntities.ToArray());

                RemovedEntities = null;
                AddedEntities = null;

                // Runs after ids are assigned, so repositories rehash entities whose hash codes
                // may have changed with their new ids.
                RefreshRepositories();

                return result;
            }
            finally
            {
                saving = false;
            }
        }

        public T CreateObject<T>() where T : class, new()
        {
            var newEntity = new T();

            // Adding through the repository raises EntityAdded, which queues the entity, and no id
            // is assigned until SaveChanges. Throws InvalidProgramException when neither T nor any
            // base type has a repository.
            if (!AddEntityToRepository(newEntity))
            {
                throw new InvalidProgramException("Type does not exists in unit of work");
            }

            return newEntity;
        }

        public IEnumerable<T> ExecuteStoreQuery<T>(string commandText, params object[] parameters)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<T> Translate<T>(System.Data.Common.DbDataReader reader)
        {
            throw new NotImplementedException();
        }

        public void Refresh(RefreshMode refreshMode, object entity)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The cast requires a repository made by CreateRepository, and any other
        /// IRepository&lt;T&gt; implementation throws InvalidCastException.
        /// </summary>
        protected void RefreshRepository<T>(IRepository<T> repository) where T : class
        {
            ((InMemoryRepository<T>)repository).ReHash();
        }
    }
}
