using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Objects;
using System.Linq;
using System.Data.Metadata.Edm;
using System.Data;
using System.Data.Common;

namespace Evsano.Model
{
    /// <summary>
    /// Unit of work over an ObjectContext; it also corrects how one-to-one cascade deletes are
    /// saved.
    /// </summary>
    public abstract class EFUnitOfWork : System.IDisposable
    {

        private ObjectContext context;

        public ObjectContext Context
        {
            get
            {
                if (context == null)
                {
                    context = CreateContext();
                    // The handler is attached only once, when the context is created, so it
                    // follows that context's lifetime.
                    context.ContextOptions.LazyLoadingEnabled = true;

                    // have to ensure cascading delete for singular associations is processed correctly
                    // since the model we have uses foreign keys as properties
                    context.SavingChanges += new EventHandler(FixCascadeDeleteForSingularAssociations);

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
                // Detaching here keeps a disposed context from holding this unit of work through
                // its event.
                context.SavingChanges -= new EventHandler(FixCascadeDeleteForSingularAssociations);
                context.Dispose();
            }

            // Cleared so the next Context access creates and wires up a fresh context.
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

            // Repositories hold sets of the old context, so listeners must rebuild them.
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
        protected abstract ObjectContext CreateContext();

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
        /// Leaves repositories null; a subclass using this constructor must fill it before any
        /// lookup.
        /// </summary>
        protected EFUnitOfWork()
        {
        }

        public EFUnitOfWork(string connectionString)
        {
            this.connectionString = connectionString;
            // Runs from the base constructor, before subclass constructor bodies run.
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

            // Reuses an existing repository, so registering a type twice does not throw.
            if (!repositories.TryGetValue(typeof(T), out repository))
            {
                repository = new EFRepository<T>(Context);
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
        /// Walks up base types; returns null if none in the chain is registered.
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
            return Context.SaveChanges();
        }


        /// <summary>
        /// creates a new object via createObject on the underlying Object Context and
        /// adds it the relevant repository tracking that object
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T CreateObject<T>() where T : class, new()
        {
            T newObj = this.Context.CreateObject<T>();
            // Throws NullReferenceException if T has no registered repository.
            this.GetRepository(typeof(T)).Add(newObj);
            return newObj;
        }

        public IEnumerable<T> ExecuteStoreQuery<T>(string commandText, params object[] parameters)
        {
            return this.Context.ExecuteStoreQuery<T>(commandText, parameters);
        }

        public IEnumerable<T> Translate<T>(DbDataReader reader)
        {
            return this.Context.Translate<T>(reader);
        }


        public void Refresh(RefreshMode refreshMode, object entity)
        {
            this.Context.Refresh(refreshMode, entity);
        }


        /// <summary>
        /// Runs on SavingChanges. A deleted one-to-one relationship entry whose cascading end is
        /// deleted but whose other end is not is accepted, so no separate relationship delete is
        /// sent for it.
        /// </summary>
        public void FixCascadeDeleteForSingularAssociations(object sender, EventArgs args)
        {

            var context = Context;

            // Only relationships where neither end is Many are considered; one-to-many links are
            // saved unchanged.
            foreach (var e in context.ObjectStateManager.GetObjectStateEntries(EntityState.Deleted).Where(e => e.IsRelationship && AssociationIsSingular(e)))
           {
                // Index 0 and 1 are the two ends of the association as stored in the entry's
                // original values.
                if (IsDeleteCascade(e, 0) && EndIsPresentAndDeleted(e, 0) && !EndIsPresentAndDeleted(e, 1))
                {
                    // AcceptChanges detaches the deleted relationship entry, so the save sends
                    // nothing for it.
                    e.AcceptChanges();

                } else if (IsDeleteCascade(e, 1) && EndIsPresentAndDeleted(e, 1) && !EndIsPresentAndDeleted(e, 0)) {

                    e.AcceptChanges();

                }
          }
        }

        private bool IsDeleteCascade(ObjectStateEntry entry, int index)
        {
            // Reads the end's metadata from the original values, since a deleted entry has no
            // current values.
            var associationEndMember = (AssociationEndMember)(((IExtendedDataRecord)entry.OriginalValues).DataRecordInfo.FieldMetadata[index].FieldType);

            return associationEndMember.DeleteBehavior == OperationAction.Cascade;
        }


        private bool EndIsPresentAndDeleted(ObjectStateEntry entry, int index)
        {
            ObjectStateEntry endEntry = null;
            // The end's key may not be tracked by this context; it then counts as not present.
            if (!Context.ObjectStateManager.TryGetObjectStateEntry(entry.OriginalValues[index], out endEntry))
            {
                return false;
            }

            return endEntry.State == EntityState.Deleted;
        }

        private bool AssociationIsSingular(ObjectStateEntry entry)
        {
            var dataRecordInfo = ((IExtendedDataRecord)entry.OriginalValues).DataRecordInfo;
            return EndIsSingular(dataRecordInfo, 0) && EndIsSingular(dataRecordInfo, 1);
        }

        private bool EndIsSingular(DataRecordInfo dataRecordInfo, int index)
        {
            var end = (AssociationEndMember)dataRecordInfo.FieldMetadata[index].FieldType;
            // One and ZeroOrOne both count as singular.
            return end.RelationshipMultiplicity != RelationshipMultiplicity.Many;
        }

    }

}
