/*
 * Builds the panel's Entity Framework model by hand with PanelContext.CreateModel for schema dbo,
 * compiles it for SqlClient with manifest token 2008, and inspects the SQL of two queries without
 * running them.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;
using Torrira.A4Panel.Data;
using Xunit;

namespace Panel.Tests
{
    public class PanelModelTests
    {
        [Fact]
        public void Panelists_are_read_by_panel_and_group_from_the_columns_and_tables_the_panel_sql_names()
        {
            var builder = new DbModelBuilder();
            PanelContext.CreateModel(builder, "dbo");
            DbCompiledModel model = builder.Build(new DbProviderInfo("System.Data.SqlClient", "2008")).Compile();

            // true gives the context ownership of the connection, so it is disposed with the
            // context; ToString on a query only renders its SQL, so no server has to answer.
            using (var context = new PanelContext(new SqlConnection("Data Source=127.0.0.1;Initial Catalog=Panel"), model, true))
            {
                string sql = context.Panelists.Where(p => p.PanelId == 5).ToString();

                Assert.Contains("[Panel_Id]", sql);
                // Navigating from panelists to their groups must go through the PanelistGroup
                // table in the dbo schema.
                Assert.Contains("[dbo].[PanelistGroup]", context.Panelists.SelectMany(p => p.Groups).ToString());
            }
        }
    }
}
