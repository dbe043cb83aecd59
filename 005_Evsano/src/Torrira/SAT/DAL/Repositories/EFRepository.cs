/*
 * Gives an Entity Framework ObjectSet of T the shape of a repository of interface type I. Every
 * query goes through GetQueryableObjectSet. That method returns the whole set for metadata
 * entities and otherwise keeps only rows whose Version equals the repository's Version. Add,
 * Remove and Create act on the underlying set, and the non-generic IRepository members forward to
 * the typed ones.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Linq.Expressions;
using Evsano.API.Entities;
using Evsano.API.SAT;

namespace Torrira.SAT.DAL.Repositories
{
    public class EFRepository<I, T> : IRepository<I> where T : class, I where I : IEntity
    {
        protected ObjectSet<T> _objectSet;

        public EFRepository(ObjectContext context, int version)
        {
            _objectSet = context.CreateObjectSet<T>();
            Version = version;
        }

        /// <summary>
        /// Read by every query on a non-metadata entity, so it decides which version's rows are
        /// visible.
        /// </summary>
        public int Version { get; set; }


        public IQueryable<TResult> OfType<TResult>() => GetQueryableObjectSet().OfType<TResult>();

        /// <summary>
        /// Metadata entities are detected by interface name and returned unfiltered. For other
        /// types, a repository with Version 3 sees only rows whose Version is 3.
        /// </summary>
        private IQueryable<T> GetQueryableObjectSet()
        {
            return
                typeof(T).GetInterface(typeof(IMetadataEntity).Name) != null ? _objectSet : _objectSet.Where((Expression<Func<T, bool>>)(x => x.Version == this.Version));
        }

        public IQueryable<I> GetQueryable() => GetQueryableObjectSet().OfType<I>();

        public IQueryable<I> FindAll() => GetQueryableObjectSet().OfType<I>();

        public IQueryable<I> FindWhere(Expression<Func<I, bool>> _predicate) => GetQueryableObjectSet().OfType<I>().Where(_predicate);

        /// <summary>
        /// SingleOrDefault within the version filter gives null when no row matches and throws when
        /// more than one matches.
        /// </summary>
        public I FindById(int _id) => (I) GetQueryableObjectSet().OfType<I>().SingleOrDefault(e => e.Id == _id);

        public void Add(I _entity) => _objectSet.AddObject((T) _entity);

        /// <summary>
        /// Returns quietly for an entity the context does not track or holds as Detached, so
        /// DeleteObject is only called on tracked objects.
        /// </summary>
        public void Remove(I _entity)
        {
            ObjectStateEntry stateEntry;
            if (!(_objectSet.Context.ObjectStateManager.TryGetObjectStateEntry((object) _entity, out stateEntry)) || stateEntry.State == EntityState.Detached)
                return;
            _objectSet.DeleteObject((T) _entity);
        }

        /// <summary>
        /// CreateObject only builds an instance. It stays outside the set until it is passed to
        /// Add.
        /// </summary>
        public I Create() => (I) _objectSet.CreateObject<T>();

        IEntity IRepository.FindById(int id) => FindById(id);

        IEnumerable<IEntity> IRepository.Entities => GetQueryableObjectSet().OfType<I>().AsEnumerable().Cast<IEntity>();

        void IRepository.Add(IEntity _entity) => Add((I) _entity);

        void IRepository.Remove(IEntity _entity) => Remove((I) _entity);
    }
}
