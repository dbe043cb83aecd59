/*
 * A named syntactic element that carries a numeric value; its Label is normalized and mirrored
 * into the inherited Value, so both always hold the same spelling.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class AutonomousVariable : SyntacticElement
    {
        private string mLabel;
        public string Label
        {
            get { return mLabel; }
            set 
            {
                // Trim then upper-case, so " age " and "Age" both become "AGE"; a null value
                // throws on Trim.
                mLabel = value.Trim().ToUpper();
                this.Value = mLabel;
            }
        }
        public double NumericValue { get; set; }

        public AutonomousVariable() : base()
        {
            Label = "";
            NumericValue = 0;
        }

        public override void Copy(object destination)
        {
            base.Copy(destination);
            ((AutonomousVariable)destination).NumericValue = NumericValue;
        }

        public override string ToDebugString()
        {
            return string.Format("{0} {{{{Value: \"{1}\", Priority: {2} | Label: \"{3}\", NumericValue: {4}}}}}", this.GetType(), Value, Priority, Label, NumericValue);
        }
    }
}
