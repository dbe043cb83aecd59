using System.ComponentModel;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Evsano.API.WebAPI.Definition.Survey.Question
{
    /// <summary>
    /// Definition of a Choice of a Variable.
    /// </summary>
    [DataContract]
    public class Choice
    {
        /// <summary>
        /// Each argument is assigned unchanged to its property. The defaultChoice argument maps to
        /// Default because "default" is a C# keyword and cannot be a parameter name.
        /// </summary>
        public Choice(string code, string text, string image, bool hasOpenEnd, bool visible, bool defaultChoice) 
        {
            Code = code;
            Text = text;
            Image = image;
            HasOpenEnd = hasOpenEnd;
            Visible = visible;
            Default = defaultChoice;
        }

        /// <summary>
        /// Choice code.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Choice code")]
        public string Code { get; set; }

        /// <summary>
        /// Choice text.
        /// </summary>
        [DataMember]
        [Description("Choice text")]
        public string Text { get; set; }

        /// <summary>
        /// Choice image.
        /// </summary>
        [DataMember]
        [Description("Choice image")]
        public string Image { get; set; }

        /// <summary>
        /// Choice has open end.
        /// </summary>
        [DataMember]
        [Description("Choice has open end")]
        public bool HasOpenEnd { get; set; }

        /// <summary>
        /// Choice is visible.
        /// </summary>
        [DataMember]
        [Description("Choice is visible")]
        public bool Visible { get; set; }

        /// <summary>
        /// Choice is the default choice.
        /// </summary>
        [DataMember]
        [Description("Choice is the default choice")]
        public bool Default { get; set; }

    }
}
