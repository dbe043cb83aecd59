using Evsano.API.Panel;
using Evsano.API.Exceptions;
using Torrira.A4Panel.Services;
using Xunit;

namespace Panel.Tests
{
    /// <summary>
    /// Panel attributes (the panel job's attribute editor): a name is checked before the panel database, which
    /// points at this machine and is not reached here.
    /// </summary>
    public class PanelAttributeTests
    {
        private const string PanelDatabase = "Data Source=127.0.0.1;Initial Catalog=Panel;User ID=sa;Password=;Connect Timeout=1";

        [Theory]
        [InlineData("2_Region", typeof(InvalidAttributeNameSyntaxException))]
        [InlineData("Age-Group", typeof(InvalidAttributeNameSyntaxException))]
        [InlineData("max", typeof(InvalidAttributeNameKeywordException))]
        [InlineData("FirstName", typeof(InvalidAttributeNameKeywordException))]
        [InlineData("   ", typeof(DuplicatedNameException))]
        public void An_attribute_name_that_is_no_identifier_or_is_reserved_is_refused(string name, System.Type refusal)
        {
            var panel = new PanelServicesFacade(PanelDatabase);

            Assert.Throws(refusal, () => panel.PanelAttribute.CreateAttribute(5, name, AttributeType.Text, false, false, false, true, null, 1));
        }
    }
}
