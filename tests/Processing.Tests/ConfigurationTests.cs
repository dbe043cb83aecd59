using System;
using Torrira.Business.DataProcessing;
using Torrira.Business.DataProcessing.Adaptor;
using Xunit;

namespace Processing.Tests
{
    /// <summary>
    /// The configuration of an import or export is stored with its task as XML (Torrira.Util.Serializer)
    /// and read back by the task server by its type name.
    /// </summary>
    public class ConfigurationTests
    {
        [Fact]
        public void AnExportConfigurationIsReadBackAsItWasStored()
        {
            var config = new DTSBaseExportTaskConfiguration { DataFormat = "CSV", UserId = 3, UserTimeZone = "UTC" };
            config.SetParameter("FieldDelimitor", ";");
            config.ExportVariables.Add(new DTSExportVariableRecordNo());
            config.ExportVariables.Add(new DTSExportVariable("Q1", "Q1"));

            string xml = Torrira.Util.Serializer.Serialize(config);
            var stored = (DTSBaseExportTaskConfiguration)Torrira.Util.Serializer.Deserialize(xml, typeof(DTSBaseExportTaskConfiguration).FullName);

            Assert.Equal("CSV", stored.DataFormat);
            Assert.Equal("UTC", stored.UserTimeZone);
            Assert.Equal(";", stored.GetStringParameter("FieldDelimitor", ","));
            Assert.IsType<DTSExportVariableRecordNo>(stored.ExportVariables[0]);
            Assert.Equal("Q1", stored.ExportVariables[1].Name);
            Assert.True(stored.IsExportGenerateOutputFile);
        }
    }
}
