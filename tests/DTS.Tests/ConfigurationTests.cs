/*
 * These tests check that export parameters survive a save to XML and a load back, that the typed
 * getters convert the stored strings and fall back to the given default, and that file name
 * variables are replaced with configuration values.
 */
using Torrira.DTS.Adaptor;
using Xunit;

namespace DTS.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void SavedParametersLoadBackAndReadWithTheirTypes()
        {
            var saved = new DTSBaseExportTaskConfiguration();
            saved.SetParameter("FieldDelimitor", ";");
            saved.SetBoolParameter("IncludeHeader", false);
            // "1" is stored as a plain string, yet GetBoolParameter reads it back as true.
            saved.SetParameter("IncludeOpenEnds", "1");
            saved.SetParameter("WorkingContainer", "42");

            var loaded = new DTSBaseExportTaskConfiguration();
            loaded.LoadFromXML(saved.SaveToXML());

            Assert.Equal(";", loaded.GetStringParameter("FieldDelimitor", ","));
            Assert.False(loaded.GetBoolParameter("IncludeHeader", true));
            Assert.True(loaded.GetBoolParameter("IncludeOpenEnds", false));
            Assert.Equal(42, loaded.GetIntParameter("WorkingContainer", 0));
            // EOLDelimitor was never set, so the default passed in is returned.
            Assert.Equal(",", loaded.GetStringParameter("EOLDelimitor", ","));
            Assert.True(loaded.GetBoolParameter("Unknown", true));
        }

        [Fact]
        public void FileNameVariablesAreReplaced()
        {
            var config = new DTSTaskConfiguration { ProjectId = 9, ProjectName = "Poll" };

            // {ProjectName} becomes "Poll" and {ProjectId} becomes 9, giving "Poll_9.csv".
            Assert.Equal("Poll_9.csv", config.ReplaceFileNameVariables("{ProjectName}_{ProjectId}.csv"));
        }
    }
}
