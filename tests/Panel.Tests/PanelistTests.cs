using Evsano.API.Exceptions;
using Torrira.A4Panel.Data.Repository;
using Xunit;

namespace Panel.Tests
{
    /// <summary>
    /// Panelists (add/edit): the portal's add-panelist page shows the refusal of a password confirmation that
    /// differs from the password.
    /// </summary>
    public class PanelistTests
    {
        [Fact]
        public void A_password_confirmation_must_repeat_the_password_exactly()
        {
            var panelists = new PanelistRepository("Data Source=127.0.0.1;Initial Catalog=Panel;Connect Timeout=1", 1);

            panelists.ValidatePanelistPasswordMatch("Secret-1", "Secret-1");
            Assert.Throws<PanelistPasswordConfirmationDoNotMatchException>(() => panelists.ValidatePanelistPasswordMatch("Secret-1", "secret-1"));
            Assert.Throws<PanelistPasswordConfirmationDoNotMatchException>(() => panelists.ValidatePanelistPasswordMatch("Secret-1", ""));
        }
    }
}
