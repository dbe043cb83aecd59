/*
 * Entity Framework context exposing sets for schedules, their recurrence details, logs, tasks,
 * objects and linguistic resources. OnModelCreating throws UnintentionalCodeFirstException, so the
 * model must come from the mapping metadata named by the connection string and not from code-first
 * conventions.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace Torrira.WebScheduler.Library.Models
{
    public class TorriraSystemEntities : DbContext
    {
        public TorriraSystemEntities()
            : base("name=TorriraSystemEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        public DbSet<tblObject> tblObjects { get; set; }
        public DbSet<RecurType> RecurTypes { get; set; }
        public DbSet<RecurTypeDay> RecurTypeDays { get; set; }
        public DbSet<RecurTypeMonth> RecurTypeMonths { get; set; }
        public DbSet<RecurTypeMonthDay> RecurTypeMonthDays { get; set; }
        public DbSet<RecurTypeWeek> RecurTypeWeeks { get; set; }
        public DbSet<Schedule> Schedules { get; set; }
        public DbSet<ScheduleLog> ScheduleLogs { get; set; }
        public DbSet<Task> Tasks { get; set; }
        public DbSet<LinguisticResource> LinguisticResources { get; set; }

        /// <summary>
        /// A null or empty argument falls back to the named TorriraSystemEntities connection
        /// string, the same one the parameterless constructor uses.
        /// </summary>
        public TorriraSystemEntities(string _connectionString)
            : base(!string.IsNullOrEmpty(_connectionString)?_connectionString:"name=TorriraSystemEntities")
        {

        }
    }
}
