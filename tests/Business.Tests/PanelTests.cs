/*
 * Builds the panel's Entity Framework model for the SQL Server 2008 provider manifest and compiles
 * it, which throws if an entity or relation cannot be mapped.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using Torrira.A4Panel.Data;
using Xunit;

namespace Business.Tests
{
    public class PanelTests
    {
        [Fact]
        public void The_panel_model_maps_every_entity_with_its_relations()
        {
            var builder = new DbModelBuilder();
            PanelContext.CreateModel(builder, "panel");

            DbCompiledModel model = builder.Build(new DbProviderInfo("System.Data.SqlClient", "2008")).Compile();

            Assert.NotNull(model);
        }
    }
}
