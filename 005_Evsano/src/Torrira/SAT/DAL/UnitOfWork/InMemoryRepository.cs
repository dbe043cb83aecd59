namespace Torrira.SAT.DAL.UnitOfWork
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Evsano.API.Entities;
    using Evsano.API.SAT;

    /// <summary>
    /// The in memory entity event args.
    /// </summary>
    public class InMemoryEntityEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the entity.
        /// The entity.
        /// </summary>
        public IEntity Entity { get; set; }
    }

    /// <summary>
    /// The in memory repository.
    /// </summary>
    /// <typeparam name="I">
    /// The Interface of the Entity to use
    /// </typeparam>
    public class InMemoryRepository<I> : IRepository<I>, IRepository where I : IEntity
    {
        /// <summary>
        /// Entities are kept by hash code. Whatever equality the entity type defines decides what
        /// counts as a duplicate.
        /// </summary>
        private readonly HashSet<I> set;

        /// <summary>
        /// This wraps the live set, so queries see later adds and removes. Changing the set while a
        /// query result is being enumerated throws InvalidOperationException.
        /// </summary>
        private readonly IQueryable<I> queryableSet;

        /// <summary>
        /// Generated ids start above this floor. With no entities, the first generated id is
        /// 1000001.
        /// </summary>
        private int lastId = 1000000;

        /// <summary>
        /// The entity added.
        /// Event fired when entity is added
        /// </summary>
        public event EventHandler<InMemoryEntityEventArgs> EntityAdded;

        /// <summary>
        /// The entity removed.
        /// Event fired when entity is removed
        /// </summary>
        public event EventHandler<InMemoryEntityEventArgs> EntityRemoved;

        /// <summary>
        /// Initializes a new instance of the <see cref="InMemoryRepository{I}"/> class.
        /// Constructor for the repository
        /// </summary>
        public InMemoryRepository()
            : this(Enumerable.Empty<I>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InMemoryRepository{I}"/> class.
        /// Constructor of repository
        /// </summary>
        /// <param name="_entities">
        /// Entites of the type
        /// </param>
        public InMemoryRepository(IEnumerable<I> _entities)
        {
            this.set = new HashSet<I>();

            // The start value is the largest existing id, but never below 1000000. For example,
            // ids 5, 0 and 1000010 give a start of 1000010, and the entity with id 0 then gets
            // 1000011. The sequence is enumerated twice, so it must yield the same items both
            // times.
            this.lastId = Math.Max(1000000, _entities.Select((I e) => e.Id).DefaultIfEmpty(0).Max());

            foreach (I entity in _entities)
            {
                if (entity.Id == 0)
                {
                    // Only an id of zero counts as unassigned and gets the next generated id.
                    entity.Id = ++this.lastId;
                }
                else if (entity.Id > this.lastId)
                {
                    this.lastId = entity.Id;
                }

                // An entity that equals one already added is dropped silently.
                this.set.Add(entity);
            }

            this.queryableSet = this.set.AsQueryable();
        }

        /// <summary>
        /// Retrieves a queryable
        /// </summary>
        /// <returns>
        /// The <see cref="IQueryable"/>.
        /// </returns>
        public IQueryable<I> GetQueryable()
        {
            return this.queryableSet;
        }

        /// <summary>
        /// Filters elements based on the type of an interface
        /// </summary>
        /// <typeparam name="TResult">
        /// The new type
        /// </typeparam>
        /// <returns>
        /// The <see cref="IQueryable"/>.
        /// </returns>
        public IQueryable<TResult> OfType<TResult>()
        {
            return this.queryableSet.OfType<TResult>();
        }

        /// <summary>
        /// Retrieves all entities of a type
        /// </summary>
        /// <returns>
        /// The <see cref="IQueryable"/>.
        /// </returns>
        public IQueryable<I> FindAll()
        {
            return this.queryableSet;
        }

        /// <summary>
        /// Retrieves entities satisfying a condition
        /// </summary>
        /// <param name="_predicate">
        /// The predicate.
        /// </param>
        /// <returns>
        /// The <see cref="IQueryable"/>.
        /// </returns>
        public IQueryable<I> FindWhere(System.Linq.Expressions.Expression<Func<I, bool>> _predicate)
        {
            return this.queryableSet.Where(_predicate);
        }

        /// <summary>
        /// Retrieves an entity by its id
        /// </summary>
        /// <param name="_id">
        /// The identifier.
        /// </param>
        /// <returns>
        /// The requested Entity
        /// </returns>
        public I FindById(int _id)
        {
            this.queryableSet.Where(o => ((IEntity)o).Id == _id).ToArray();
            // Returns the default value when nothing matches. Throws when two entities share the
            // id.
            return this.queryableSet.SingleOrDefault(o => ((IEntity)o).Id == _id);
        }

        /// <summary>
        /// Adds an entity to the repository
        /// </summary>
        /// <param name="_entity">
        /// The entity.
        /// </param>
        public void Add(I _entity)
        {
            if (_entity.Id == 0)
            {
                // A caller-supplied nonzero id is kept as given and does not move lastId forward.
                _entity.Id = ++this.lastId;
            }

            // HashSet.Add ignores a duplicate, but EntityAdded below still fires for it.
            this.set.Add(_entity);
            if (this.EntityAdded != null)
            {
                this.EntityAdded(this, new InMemoryEntityEventArgs { Entity = _entity });
            }
        }

        /// <summary>
        /// Remove an entitiy from the repository
        /// </summary>
        /// <param name="_entity">
        /// The entity.
        /// </param>
        public void Remove(I _entity)
        {
            // EntityRemoved fires only when something was actually removed from the set.
            if (this.set.Remove(_entity) && this.EntityRemoved != null)
            {
                this.EntityRemoved(this, new InMemoryEntityEventArgs() { Entity = _entity });
            }
        }

        /// <summary>
        /// Recalculate hashing when GetHashCode value of entity changes
        /// </summary>
        public void ReHash()
        {
            // HashSet places each item by the hash code it had when it was inserted. If that hash
            // code later changes, for example because the id was assigned, lookups and Remove miss
            // the item until the set is rebuilt.
            I[] entities = this.set.ToArray();
            this.set.Clear();
            foreach (I entity in entities)
            {
                this.set.Add(entity);
            }
        }

        /// <summary>
        /// Retrieves an entity by its id
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <returns>
        /// The requested entity
        /// </returns>
        IEntity IRepository.FindById(int id)
        {
            return this.FindById(id);
        }

        /// <summary>
        /// Gets hashset of repository entities
        /// </summary>
        IEnumerable<IEntity> IRepository.Entities => this.set as IEnumerable<IEntity>;

        /// <summary>
        /// Adds an entity to the repository
        /// </summary>
        /// <param name="_entity">
        /// The entity.
        /// </param>
        void IRepository.Add(IEntity _entity)
        {
            // Throws InvalidCastException if the entity is not of type I.
            this.Add((I)_entity);
        }

        /// <summary>
        /// Removes an entity from the repository
        /// </summary>
        /// <param name="_entity">
        /// The entity.
        /// </param>
        void IRepository.Remove(IEntity _entity)
        {
            this.Remove((I)_entity);
        }
    }
}
