using Evsano.API;
using Evsano.WebAPI.Models.Definition.Respondent;
using System.Data;

namespace Evsano.WebAPI.Converters
{
    public static class DeviceDefinitionConverter
    {
        /// <summary>
        /// Converts a device definition from a data row.<br/>
        /// The data row must contains the following fields: DeviceType, DeviceOs, DeviceOsVersion, DeviceBrowser and DeviceBrowserVersion.
        /// </summary>
        public static DeviceDefinition Convert(DataRow row) => new DeviceDefinition
        {
            Type = row.Field<byte?>("DeviceType").HasValue ? (DeviceType?)row.Field<byte?>("DeviceType") : null,
            OS = row.Field<byte?>("DeviceOs").HasValue ? (DeviceOS?)row.Field<byte?>("DeviceOs") : null,
            OSVersion = row.Field<string>("DeviceOsVersion"),
            Browser = row.Field<byte?>("DeviceBrowser").HasValue ? (DeviceBrowserType?)row.Field<byte?>("DeviceBrowser") : null,
            BrowserVersion = row.Field<string>("DeviceBrowserVersion")
        };
    }
}
