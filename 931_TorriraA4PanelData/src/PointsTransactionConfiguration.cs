using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations.Schema;
using Torrira.A4Panel.Core.Entities;

namespace Torrira.A4Panel.Data
{
    // PointsTransaction
    [GeneratedCode("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class PointsTransactionConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<PointsTransaction>
    {
        public PointsTransactionConfiguration()
            : this("dbo")
        {
        }
    
        public PointsTransactionConfiguration(string schema)
        {
            ToTable("PointsTransactions", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Source).HasColumnName("Source").HasColumnType("tinyint").IsRequired();
            Property(x => x.SourceId).HasColumnName("SourceId").HasColumnType("int").IsRequired();
            Property(x => x.Operation).HasColumnName("Operation").HasColumnType("tinyint").IsRequired();
            Property(x => x.Amount).HasColumnName("Amount").HasColumnType("int").IsRequired();
            Property(x => x.Message).HasColumnName("Message").HasColumnType("nvarchar(max)").IsRequired();
            Property(x => x.CreatedBy).HasColumnName("CreatedBy").HasColumnType("int").IsRequired();
            Property(x => x.CreatedOn).HasColumnName("CreatedOn").HasColumnType("datetime").IsRequired();
            Property(x => x.PanelistId).HasColumnName("PanelistId").HasColumnType("int").IsRequired();

            // Foreign keys
            HasRequired(a => a.Panelist).WithMany(b => b.PointsTransactions).HasForeignKey(c => c.PanelistId);
        }
    }
}
