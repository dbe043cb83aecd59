/*
 * Writes a temporary file of four lines and collects every OnCommandFound event from Execute as
 * id|args. The expected list shows that a line without a leading star raises nothing, the command
 * name comes back upper-cased with its star, and the arguments keep their trailing space.
 */
using System.Collections.Generic;
using System.IO;
using Torrira.Lot;
using Xunit;

namespace Library.Tests
{
    public class LotFileReaderTests
    {
        [Fact]
        public void ReportsEachStarCommandUpperCasedWithItsArguments()
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "*load data.txt", "plain line", "*EXPORT", "*set a = b " });
            var found = new List<string>();
            var reader = new LotFileReader();
            reader.OnCommandFound += (sender, id, args) => found.Add(id + "|" + args);
            reader.Execute(file);
            Assert.Equal(new[] { "*LOAD|data.txt", "*EXPORT|", "*SET|a = b " }, found);
        }
    }
}
