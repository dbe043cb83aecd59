/*
 * Each test stops at one early check of the import path. The first calls ImportPanelist with an
 * empty stream; the second calls ProcessPanelistImport with a header but no rows. The third calls
 * ValidateImportRequiredFields on a helper built with nulls only.
 */
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Torrira.A4Panel.Data.Repository;
using Torrira.A4Panel.Services;
using Xunit;

namespace Panel.Tests
{
    /// <summary>
    /// The panelist file import (the panel import job and its processing task): the file is read and checked
    /// before anything is written to the panel database, which points at this machine and is not reached here.
    /// </summary>
    public class PanelImportTests
    {
        private const string PanelDatabase = "Data Source=127.0.0.1;Initial Catalog=Panel;User ID=sa;Password=;Connect Timeout=1";

        [Fact]
        public void A_file_without_a_header_line_is_refused_for_missing_required_fields()
        {
            var panel = new PanelServicesFacade(PanelDatabase);

            // An empty stream has no header line, so none of the required fields can be found.
            Assert.Throws<PanelistMissingRequiredFieldsException>(() =>
                panel.PanelistImport.ImportPanelist(5, 12, ',', new MemoryStream(new byte[0]), 1));
        }

        [Fact]
        public void A_file_holding_its_header_alone_imports_nothing()
        {
            var helper = new PanelistImportHelper(new PanelistImportRepository(PanelDatabase, 1), null, null, null, null, null);
            // The header is passed separately as an array, so the empty reader gives no rows and
            // nothing can be imported.
            var file = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes("")));

            Assert.Throws<PanelistNoImportedDataException>(() =>
                helper.ProcessPanelistImport(5, 12, new[] { "Email", "FirstName" }, new PanelAttributeDTO[0], file, new Regex(","), 1));
        }

        [Fact]
        public void The_header_must_name_every_required_field_and_attribute_in_any_letter_case()
        {
            var helper = new PanelistImportHelper(null, null, null, null, null, null);
            string[] required = { "Email", "UserName" };

            // Matching ignores letter case and allows extra columns such as Age; the second call
            // fails because the attribute Region is missing, and the third because UserName is
            // missing.
            Assert.True(helper.ValidateImportRequiredFields(required, new[] { "Region" }, new[] { "email", "USERNAME", "region", "Age" }));
            Assert.False(helper.ValidateImportRequiredFields(required, new[] { "Region" }, new[] { "Email", "UserName" }));
            Assert.False(helper.ValidateImportRequiredFields(required, new string[0], new[] { "Email", "Region" }));
        }
    }
}
