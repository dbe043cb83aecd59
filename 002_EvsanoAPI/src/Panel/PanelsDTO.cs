/*
 * Holds one panel's listing data, view and modify permission flags and import options, and maps
 * panel attribute types to .NET types through an extension method.
 */
using Evsano.API.DTO;
using Evsano.API.Enums.Panel;
using System;

namespace Evsano.API.Panel
{
    public class PanelDTO
    {
        public int Id { get; set; }
        [DataTableSearchable]
        public string Name { get; set; }
        [DataTableSearchable]
        public string Description { get; set; }
        public int Size { get; set; }

        public string ModifiedBy { get; set; }
        public DateTime ModifiedOn { get; set; }

        public int RequiredFields { get; set; }
        public bool CanViewPanelSetup { get; set; }
        public bool CanViewPanelists { get; set; }
        public bool CanViewSamples { get; set; }
        public bool CanViewImport { get; set; }
        public bool CanModifyPanelSetup { get; set; }
        public bool CanViewExportPanelist { get; set; }
        public bool EnableModificationTracking { get; set; }
        public bool EnableVersioning { get; set; }
        public bool FilterIsMaximized { get; set; }
        public ImportAutoResolveOptions ImportAutoResolveOptions { get; set; }
        public ImportDuplicateOptions ImportDuplicateOptions { get; set; }
    }
    

    public static class AttributeTypeExtensions
    {
        /// <summary>
        /// Maps each attribute type to the .NET type used for its values; any other type returns
        /// null.
        /// </summary>
        public static Type GetSystemType(this AttributeType type)
        {
            Type systemType = null;
            switch (type)
            {
                case AttributeType.Text:
                    systemType = Type.GetType("System.String");
                    break;
                case AttributeType.Boolean:
                    systemType = Type.GetType("System.Boolean");
                    break;
                case AttributeType.Numeric:
                    // Numeric resolves by name to Nullable<double>, while Boolean and Date map to
                    // the non-nullable bool and DateTime.
                    systemType = Type.GetType("System.Nullable`1[[System.Double]]");
                    break;
                case AttributeType.Date:
                    systemType = typeof(DateTime);
                    break;
                // Unlisted members fall through with systemType still null.
                default:
                    break;
            }

            return systemType;
        }
    }
}
