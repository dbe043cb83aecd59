using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Objects;
using System.Linq;
using System.Data.Common;

namespace Evsano.Model
{
    /// <summary>
    /// Unit of work that owns one lazily created DbContext and a repository per entity type.
    /// </summary>
    public abstract class DbContextUnitOfWork : IUnitOfWork
    {

        private DbContext context;

        /// <summary>
        /// Lazy initialised Object Context instance
        /// </summary>
        protected DbContext Context
        {

            get
            {
                // The context is created on first use, so constructing the unit of work opens
                // nothing.
                if (context == null)
                {
                    context = CreateContext();
                    context.Configuration.LazyLoadingEnabled = true;
                }
                return context;

            }

        }

        /// <summary>
        /// Disposes of Object Context
        /// </summary>
        private void DisposeContext()
        {
            if (context != null)
            {
                context.Dispose();
            }

            // Cleared so the next Context access builds a new context instead of using a disposed
            // one.
            context = null;

        }

        /// <summary>
        /// Disposes of object context
        /// </summary>
        public void Dispose()
        {
            this.DisposeContext();

        }

        /// <summary>
        /// Resets context by disposing context and firing event
        /// to reset repositories that are tied to context
        /// </summary>
        private void ResetContext()
        {

            // Repositories hold sets from the old context, so listeners must rebuild them after
            // this.
            this.DisposeContext();

            if (ContextReset != null)
            {
                ContextReset(
                    this,
                    new EventArgs()
                );
            }
        }

        public event ContextResetEventHandler ContextReset;

        /// <summary>
        /// Abstract method a subclass must override to create the typed context
        /// </summary>
        /// <returns></returns>
        protected abstract DbContext CreateContext();

        /// <summary>
        /// Dictionary of repository instances - supports repository-per-type
        /// </summary>
        protected IDictionary<Type, IRepository> repositories;

        /// <summary>
        /// Iteratively returns all repositories held by the Unit Of Work
        /// </summary>
        public IEnumerable<IRepository> Repositories
        {

            get
            {
                foreach (IRepository r in repositories.Values)
                    yield return r;
            }
        }

        /// <summary>
        /// Abstract method a subclass must override to populate the repositories dictionary
        /// </summary>
        protected abstract void CreateRepositories();

        protected string connectionString;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connectionString"></param>
        public DbContextUnitOfWork(string connectionString)
        {
            this.connectionString = connectionString;
            // Called from the base constructor, so subclass fields initialised in a subclass
            // constructor are not yet set here.
            this.CreateRepositories();
        }

        /// <summary>
        /// Factory method returning an instance of the requested generic repository and supporting the repository-per-type model
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        protected IRepository CreateRepository<T>() where T : class
        {
            IRepository repository = null;

            // Returns the existing repository for a type, so repeated calls never add a duplicate
            // key.
            if ( !repositories.TryGetValue(typeof(T), out repository) )
            {
                // Touching Context here forces the context to be created.
                repository = new DbContextRepository<T>(Context);
                repositories.Add(typeof(T), repository);
            }

            return repository;

        }

        /// <summary>
        /// Gets the specified typed Repository from the dictionary of repositories
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        protected IRepository<T> GetRepository<T>() where T : class
        {
            return (IRepository<T>)GetRepository(typeof(T));
        }

        /// <summary>
        /// Walks up the base types, so a derived entity uses its base type's repository; returns
        /// null when no type in the chain is registered.
        /// </summary>
        protected IRepository GetRepository(Type _type)
        {
            IRepository repository = null;
            
            if (repositories.TryGetValue(_type, out repository))
                return repository;

            if (_type.BaseType != null)
                return GetRepository(_type.BaseType);

            return null;
        }

        public bool DefaultSecurityCheck
        {
            get { return true; }
        }


        /// <summary>
        /// Object context SaveChanges implementation
        /// </summary>
        /// <returns></returns>
        public int SaveChanges()
        {
            return this.Context.SaveChanges();
        }


        /// <summary>
        /// creates a new object via createObject on the underlying Object Context and
        /// adds it the relevant repository tracking that object
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T CreateObject<T>() where T : class, new()
        {
            // Create may produce a proxy; the repository is found by typeof(T), not by the proxy
            // type.
            T newObj = this.Context.Set<T>().Create();
            // Throws NullReferenceException if no repository is registered for T or its bases.
            this.GetRepository(typeof(T)).Add(newObj);
            return newObj;

        }

        public IEnumerable<T> ExecuteStoreQuery<T>(string commandText, params object[] parameters)
        {
            // Runs raw SQL through the underlying ObjectContext; parameters are passed as given.
            return ((IObjectContextAdapter)Context).ObjectContext.ExecuteStoreQuery<T>(commandText, parameters);
        }

        public IEnumerable<T> Translate<T>(DbDataReader reader)
        {
            return ((IObjectContextAdapter)Context).ObjectContext.Translate<T>(reader);
        }


        public void Refresh(RefreshMode refreshMode, object entity)
        {
        }

    }
}
