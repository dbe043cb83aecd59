/*
 * Checks small rules from three libraries. Directory error codes and their texts must map both
 * ways. Logins with an empty user name or an empty password must be refused. The long-table filter
 * text is checked for a string field.
 */
using DirectoryServer;
using LongTablesEx.Helpers;
using Torrira.USM.LDAP;
using Xunit;

namespace Platform.Tests
{
    public class RuleTests
    {
        [Fact]
        public void DirectoryErrorTextsMapBackToTheirCodes()
        {
            Assert.Equal(DirSrvCDLL.DSC_ER_PARENT_ITEM_NOT_FOUND, DirSrvCDLL.GetErrorId(DirSrvCDLL.GetErrorDescription(DirSrvCDLL.DSC_ER_PARENT_ITEM_NOT_FOUND)));
            Assert.Equal(DirSrvCDLL.DSC_ER_ITEM_NOT_FOUND, DirSrvCDLL.GetErrorId(DirSrvCDLL.GetErrorDescription(DirSrvCDLL.DSC_ER_ITEM_NOT_FOUND)));
            // A code that has no text is described as Unknown Error followed by the code in
            // parentheses.
            Assert.Equal("Unknown Error (4242).", DirSrvCDLL.GetErrorDescription(4242));
            // A text that matches no code maps back to DSC_ER_RFU_2 rather than raising an error.
            Assert.Equal(DirSrvCDLL.DSC_ER_RFU_2, DirSrvCDLL.GetErrorId("no such text"));
        }

        [Fact]
        public void DirectoryLoginWithoutUserIsRefused()
        {
            var client = new DirectoryServerClient { NamingServiceAdress = "127.0.0.1", UserName = "", Password = "x", Context = "system" };
            // Login reports its failure as an int code, here VXD_ER_USER_CONTEXT_PSW_NOT_FOUND for
            // an empty user name.
            Assert.Equal((int)DirSrvCDLL.VXD_ER_USER_CONTEXT_PSW_NOT_FOUND, client.Login());
        }

        [Fact]
        public void LdapRefusesAnEmptyPasswordWithoutAskingTheServer()
        {
            var ldap = new LdapAuthentication { Domain = "CORP" };
            Assert.Equal((int)AuthResults.BAD_USERNAME_OR_PWD, ldap.AuthenticateUserToDomain("jdoe", ""));
        }

        [Fact]
        public void LongTablesFilterEscapesQuotesAndIgnoresTheBareWildcard()
        {
            // The value is wrapped in a starts-with LIKE on the string-converted field, and its
            // single quote is doubled. O'Brien therefore becomes 'O''Brien%'.
            Assert.Equal("CONVERT(Name,System.String) LIKE 'O''Brien%'", FiltersHelper.GetCondition(new Rules { field = "Name", data = "O'Brien" }, typeof(string)));
            // A bare % wildcard gives an empty condition, so the filter adds nothing.
            Assert.Equal("", FiltersHelper.GetCondition(new Rules { field = "Name", data = "%" }, typeof(string)));
        }
    }
}
