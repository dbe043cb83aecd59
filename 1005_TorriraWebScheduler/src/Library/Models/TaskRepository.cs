/*
 * Wraps a TorriraSystemEntities context for task storage. The constructor turns a plain SQL Server
 * connection string into an Entity Framework connection string that points at the model's embedded
 * metadata resources. Add and the delete methods only stage changes, which reach the database when
 * SaveChanges is called. The query methods return deferred queries tied to this context.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlClient;
using System.Linq;

namespace Torrira.WebScheduler.Library.Models
{
    public class TaskRepository
    {
        /// <summary>
        /// Static, so each new repository overwrites the one value shared by all instances.
        /// </summary>
        private static string ConnectionString { get; set; }
 
        private readonly TorriraSystemEntities _context;

        public TaskRepository(string _connectionString)
        {
            SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder(_connectionString);
            EntityConnectionStringBuilder entityConnectionStringBuilder = new EntityConnectionStringBuilder
            {
                Metadata = "res://*/Models.Model.csdl|res://*/Models.Model.ssdl|res://*/Models.Model.msl",
                Provider = "System.Data.SqlClient",
                ProviderConnectionString = sqlConnectionStringBuilder.ConnectionString
            };
            ConnectionString = entityConnectionStringBuilder.ToString();
            _context = new TorriraSystemEntities(ConnectionString);
        }

        public int Count()
        {
            return _context.Tasks.Count();
        }

        public void Add(Task _task)
        {
            _context.Tasks.Add(_task);
        }

        public void Delete(Task _task)
        {
            // Looks the tracked entity up by id, so an instance loaded elsewhere can be passed;
            // when no row matches, Remove receives null.
            _context.Tasks.Remove(_context.Tasks.FirstOrDefault(o => o.taskId == _task.taskId));
        }

        public void DeleteById(Guid _id)
        {
            _context.Tasks.Remove(_context.Tasks.FirstOrDefault(o => o.taskId == _id));
        }

        public void SaveChanges()
        {
            _context.SaveChanges();
        }

        public Task GetById(Guid _id)
        {
            return _context.Tasks.FirstOrDefault(o => o.taskId == _id);
        }

        /// <summary>
        /// The filter runs only when the result is enumerated, and this context must still be
        /// usable at that point.
        /// </summary>
        public IEnumerable<Task> GetByUserId(string id)
        {
            return _context.Tasks.Where(_o => _o.userId == id);
        }

        public IEnumerable<Task> GetByProjectId(string id)
        {
            return _context.Tasks.Where(_o => _o.projectId == id);
        }

        public IEnumerable<Task> GetAll()
        {
            return _context.Tasks;
        }
    }
}
