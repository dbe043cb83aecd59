/*
 * Base for facades that work against one DataContext. Facades built with a unit of work also get
 * an audit-log facade, and SaveChanges couples the entity save with writing audit records.
 */
using System.Linq;

using Evsano.Model.Client;
using Evsano.API.Interfaces.Facades;

namespace Evsano.Data.Facades
{
	public abstract class DataContextFacade
	{
		protected DataContext Context { get; private set; }

		/// <summary>The same context, by the name that parts of the facades use.</summary>
		protected DataContext DataContext => Context;

		/// <summary>The configuration facade of the data context, as the facades name it unqualified.</summary>
		protected static ConfigFacade Config => DataContext.Config;

		protected int ClientId => Context.ClientId;

		protected int UserId => Context.UserId;

		protected IUnitOfWork UnitOfWork { get; }

		protected IAuditLogsFacade AuditLogs { get; }


		public DataContextFacade(DataContext context)
		{
			Context = context;
		}

		public DataContextFacade(DataContext context, IUnitOfWork unitOfWork)
		{
			Context = context;
			UnitOfWork = unitOfWork;
            AuditLogs = new AuditLogsFacade(context, unitOfWork);
        }

		public int SaveChanges()
		{
			// Facades built with the context-only constructor have neither, so SaveChanges returns
			// 0 and saves nothing.
			if (UnitOfWork == null || AuditLogs == null)
				return 0;

			// Modified entries are collected before the save and the change set is completed
			// afterwards. Audit logs are therefore written only after UnitOfWork.SaveChanges
			// returns without throwing.
			var entries = AuditLogs.GetModifiedEntries();
            var changeSet = AuditLogs.GetAuditLogsByEntity(entries);

            var result = UnitOfWork.SaveChanges();

            AuditLogs.SetAuditLogValuesAfterCreation(changeSet);

            AuditLogs.SaveAuditLogs(changeSet.Select(t => t.Item2));
            return result;
		}
	}
}
