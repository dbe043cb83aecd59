namespace Torrira.A4Panel.Data
{
    using System.CodeDom.Compiler;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;
    using Torrira.A4Panel.Core.Entities;

    [GeneratedCode("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class TorriraDbUpgradeConfiguration : EntityTypeConfiguration<TorriraDbUpgrade>
    {
        public TorriraDbUpgradeConfiguration()
            : this("dbo")
        {
        }

        public TorriraDbUpgradeConfiguration(string schema)
        {
            ToTable("TorriraDBUpgrade", schema);
            HasKey(x => x.UpgradeNumber);
            Property(x => x.UpgradeId).HasColumnName(@"UpgradeId").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.UpgradeNumber).HasColumnName(@"UpgradeNumber").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.UpgradeDate).HasColumnName(@"UpgradeDate").HasColumnType("datetime").IsRequired();
            Property(x => x.UpgradeComment).HasColumnName(@"UpgradeComment").HasColumnType("nvarchar").IsOptional().HasMaxLength(255);
        }
    }
}
