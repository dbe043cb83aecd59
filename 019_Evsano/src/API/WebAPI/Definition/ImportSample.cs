/*
 * Describes one sample-import request: the target survey and language, the raw file bytes with
 * their format, delimiter and header settings, how rows become cases and link to panelists, and
 * the list of variable-to-column mappings. Data annotations on the properties and on each
 * MappingDefinition carry the validation rules. The data-contract attributes decide which members
 * are serialized. The constructor seeds only the mapping list, the format and the importation
 * mode. ImportSampleExtensions lists the formats accepted for import.
 */
using Evsano.API.Enums;
using Evsano.WebAPI.Attributes;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System;

namespace Evsano.API.WebAPI.Definition
{
    [DataContract]
    public class ImportSample
    {
        [DataMember(IsRequired = true)]
        [Required]
        [Description("The name to give to the importation. Must be unique")]
        public string Name { get; set; }

        /// <summary>
        /// Range starts at 1, so a SurveyId of 0 fails validation. An unset int holds 0, and
        /// Required alone would let that through, because a non-nullable int is never null.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("The survey id to import into")]
        [SurveyExistsValidation()]
        [Range(1, Int32.MaxValue)]
        public int SurveyId { get; set; }

        [DataMember(IsRequired = true)]
        [Required]
        [Description("The default language of the imported sample")]
        [LanguageValidation()]
        public string Language { get; set; }

        [DataMember()]
        [Description("Format of the provided binary data (FileData). Default: CSV")]
        [DefaultValue(ImportationFormat.CSV)]
        public ImportationFormat ImportFormat { get; set; }

        [DataMember()]
        [Description("Importation mode. Default: Insert")]
        [DefaultValue(ImportationType.Insert)]
        public ImportationType ImportationType { get; set; }

        /// <summary>
        /// [DefaultValue] only documents a default and assigns nothing. Unless set, this property
        /// holds the enum's zero-valued member, as do DuplicateEmailAction and FieldDelimiter.
        /// </summary>
        [DataMember()]
        [Description("Select one of the following options to determine how panelists are linked to cases. Default: DoNotLink")]
        [DefaultValue(LinkPanelistType.DoNotLink)]
        public LinkPanelistType LinkPanelistType { get; set; }

        [DataMember()]
        [Description("The variable name to use for updating cases. ImportationType must not be Insert")]
        public string UpdateCasesUsingVariableName { get; set; }

        [DataMember()]
        [Description("Specify option to deal with duplicate emails. Default: Ignore")]
        [DefaultValue(DuplicateEmailsOptions.Ignore)]
        public DuplicateEmailsOptions DuplicateEmailAction { get; set; }

        [DataMember()]
        [Description("Specify if the first row is the header")]
        public bool HeaderRowIncluded { get; set; }

        [DataMember()]
        [Description("Field delimiter used between values. Default: Comma")]
        [DefaultValue(FieldDelimiterType.Comma)]
        public FieldDelimiterType FieldDelimiter { get; set; }

        [DataMember()]
        [Description("Specify if users must be imported as inactive")]
        public bool ImportAsInactive { get; set; }

        /// <summary>
        /// Nullable, so an omitted cap stays null and can be told apart from an explicit 0.
        /// </summary>
        [DataMember()]
        [Description("Maximum number of cases to import")]
        public int? NbOfCases { get; set; }

        [DataMember()]
        [Description("Generate a PIN for each imported user")]
        public bool GeneratePIN { get; set; }

        [DataMember()]
        [Description("Mask for PIN generation. GeneratePIN must be set to true")]
        public string PINGenerationMask { get; set; }

        [DataMember()]
        [Description("Access importation. Specify the table for the importation")]
        public string TableToImport { get; set; }

        [DataMember(IsRequired = true)]
        [Required]
        [Description("The mappings of the variables")]
        public List<MappingDefinition> VariableMappings { get; set; }

        [DataMember(IsRequired = true)]
        [Required]
        [Description("Data to use for the importation")]
        public byte[] FileData { get; set; }

        /// <summary>
        /// With no [DataMember], this property is left out of data-contract serialization and stays
        /// false unless set in code.
        /// </summary>
        [Description("Generate questions automatically if field is not mapped")]
        public bool GenerateQuestions { get; set; }

        /// <summary>
        /// Deserializers that bypass constructors, as DataContractSerializer does, skip these
        /// assignments. VariableMappings then stays null and both enums keep their zero values.
        /// </summary>
        public ImportSample()
        {
            this.VariableMappings = new List<MappingDefinition>();
            this.ImportFormat = ImportationFormat.CSV;
            this.ImportationType = ImportationType.Insert;
        }
    }

    public static class ImportSampleExtensions
    {
        /// <summary>
        /// Each read walks every ImportationFormat value, keeps Access, CSV, ExcelXlsx and Spss,
        /// and copies them into a new array in the enum's numeric order. Callers therefore never
        /// share or alter a common list.
        /// </summary>
        public static IEnumerable<ImportationFormat> GetSupportedFormats
        {
            get
            {
                return Enum.GetValues(typeof(ImportationFormat)).Cast<ImportationFormat>()
                    .Where(x => x == ImportationFormat.Access || x==ImportationFormat.CSV || x==ImportationFormat.ExcelXlsx || x==ImportationFormat.Spss).ToArray();
            }
        }
    }
}
