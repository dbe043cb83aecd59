/*
 * Holds the open-end text box settings used by grid rows and column choices, with a copy
 * constructor behind Clone and value-style equality. Type stores the kind as a nullable byte,
 * while TypeEnum converts it to and from GridOpenEndType, mapping a null Type to the enum's zero
 * value.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using Evsano.API.Enums;
using MelviVio.Web.Controls.Logic;

namespace MelviVio.Web.Controls.Grids
{
    public class OpenEndSettings : ICloneable
    {
        /// <summary>
        /// New instances enforce the open end by default; the copy constructor takes this flag from
        /// its source instead.
        /// </summary>
        public OpenEndSettings()
        {
            this.EnforceOpenEnd = true;
        }

        /// <summary>
        /// Copies TypeEnum, and through it Type, plus the scalar settings; DisplayIf and
        /// DisplayIfDisableInstead are not copied, so a clone has them as null and false.
        /// </summary>
        public OpenEndSettings(OpenEndSettings settings)
        {
            TypeEnum = settings.TypeEnum;
            Height = settings.Height;
            Width = settings.Width;
            MaxLength = settings.MaxLength;
            MinLength = settings.MinLength;
            VariableName = settings.VariableName;
            EnforceOpenEnd = settings.EnforceOpenEnd;
            AnswerCode = settings.AnswerCode;
            Size = settings.Size;
            Lines = settings.Lines;
        }

        public virtual object Clone()
        {
            return new OpenEndSettings(this);

        }

        public Byte? Type { get; set; }
        public string Height { get; set; }
        public string Width { get; set; }
        public string Size { get; set; }
        public int? Lines { get; set; }
        public int? MaxLength { get; set; }
        public int? MinLength { get; set; }
        public string VariableName { get; set; }
        public bool EnforceOpenEnd { get; set; }
        public string AnswerCode { get; set; }
        public ClientSkipLogic DisplayIf { get; set; }
        public bool DisplayIfDisableInstead { get; set; }

        /// <summary>
        /// same as type but with Enum type
        /// so in code we can easyly use it without opting to unbox type for getting {GridOpenEndType} info
        /// </summary>
        [ScriptIgnore]
        public GridOpenEndType TypeEnum
        {
            get
            {
                // A null Type reads as (GridOpenEndType)0.
                return (GridOpenEndType)this.Type.GetValueOrDefault();
            }
            set
            {
                // Convert.ToByte throws OverflowException if the enum value lies outside 0 to 255.
                this.Type = Convert.ToByte(value);
            }


        }

        /// <summary>
        /// Hashing only VariableName keeps equal instances with equal hashes, since Equals also
        /// compares VariableName; every instance with a null name hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (VariableName != null)
                return VariableName.GetHashCode();
            return 0;
        }

        public override bool Equals(object obj)
        {
            if (obj is OpenEndSettings)
            {
                var settings = (OpenEndSettings)obj;
                // Equality covers eight fields and compares Type rather than TypeEnum; Size,
                // Lines, DisplayIf and DisplayIfDisableInstead do not affect it.
                return settings.AnswerCode == this.AnswerCode &&
                       settings.EnforceOpenEnd == this.EnforceOpenEnd &&
                       string.Equals(settings.Height, this.Height) &&
                       settings.MaxLength == this.MaxLength &&
                       settings.MinLength == this.MinLength &&
                       settings.Type == this.Type &&
                       string.Equals(settings.VariableName, this.VariableName) &&
                       string.Equals(settings.Width, this.Width);
            }
            return false;
        }
    }
}
