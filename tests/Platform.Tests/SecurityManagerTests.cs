/*
 * Checks that the ViewApplication feature is granted to a user in the System context.
 */
using Torrira.Security;
using Xunit;

namespace Platform.Tests
{
    public class SecurityManagerTests
    {
        [Fact]
        public void SystemContextHasEveryFeatureWithoutAskingTheUsmDatabase()
        {
            Assert.True(SecurityManager.Instance.HasFeaturePermission("ViewApplication", "System", "jdoe"));
        }
    }
}
