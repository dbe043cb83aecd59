namespace Torrira.A4Panel.Data
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;
    using Torrira.A4Panel.Core.Entities;

    [GeneratedCode("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class TorriraDbVersionConfiguration : EntityTypeConfiguration<TorriraDbVersion>
    {
        public TorriraDbVersionConfiguration()
            : this("dbo")
        {
        }

        public TorriraDbVersionConfiguration(string schema)
        {
            ToTable("TorriraDBVersion", schema);
            HasKey(x => x.VersionId);
            Property(x => x.VersionId).HasColumnName(@"VersionId").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Version).HasColumnName(@"Version").HasColumnType("varchar").IsRequired().IsUnicode(false).HasMaxLength(100);
            Property(x => x.UpgradeDate).HasColumnName(@"UpgradeDate").HasColumnType("datetime").IsOptional();
            Property(x => x.Comment).HasColumnName(@"Comment").HasColumnType("nvarchar").IsOptional().HasMaxLength(255);
        }
    }
}
