/*
 * Logs a directory client in against a naming service on the local machine. It then creates a
 * group item under the root node and reads that item back three ways: by name, by a string page
 * field, and through the root's group list.
 */
using System.Linq;
using DirectoryServer;
using Xunit;

namespace Platform.Tests
{
    public class DirectoryServerClientTests
    {
        [Fact]
        public void LoginThenCreateAnItemAndReadItsPageField()
        {
            var client = new DirectoryServerClient { NamingServiceAdress = "127.0.0.1", UserName = "tester", Password = "x", Context = "system" };
            // Login returns 0 on success, so the calls that follow run on a logged-in client.
            Assert.Equal(0, client.Login());

            uint id = client.CreateItem(client.GetRootNodeId(), VxItemType.TYPE_GROUP, DirSrvCDLL.KIND_PLACE_HOLDER_PROJECTS, 0, "Projects");
            Assert.NotEqual(0u, id);
            Assert.Equal("Projects", client.GetItemName(id));

            client.SetStringItemPageField(id, DirSrvCDLL.KIND_PLACE_HOLDER_PROJECTS, "Owner", "tester");
            Assert.Equal("tester", client.GetItemPageProperties(id, DirSrvCDLL.KIND_PLACE_HOLDER_PROJECTS)["Owner"]);
            var groups = client.GetGroups(client.GetRootNodeId()).GetDataTable();
            Assert.Contains(groups.Rows.Cast<System.Data.DataRow>(), row => (string)row["Name"] == "Projects");
        }
    }
}
