using Borland.Delphi;

namespace uLegacyParser
{
    /// <summary>
    /// The expression TLegacyParser hands back: the parsed equation with its validity and error,
    /// evaluated for one respondent and quota set per call.
    /// </summary>
    internal partial class TLegacyExpression
    {
        internal static TClass ie;

        internal TEquation FEquation;
        internal bool fValid;
        internal int fErrorId;
        internal string fErrorMessage;
        protected internal bool Disposed_;

        public TLegacyExpression(TEquation Equation)
        {
            FEquation = Equation;
            fValid = false;
            fErrorId = 0;
            fErrorMessage = "";
        }

        public bool IsValid()
        {
            return fValid;
        }

        public int GetErrorId()
        {
            return fErrorId;
        }

        public string GetErrorMessage()
        {
            return fErrorMessage;
        }

        public string GetExpression()
        {
            return FEquation.Text;
        }

        /// <summary>
        /// True only when the value is exactly 1, the encoding of true on the stack.
        /// </summary>
        public bool GetBooleanResultThreadSafe(IRespondent respondent, IQuotas quotas)
        {
            return GetNumericResultThreadSafe(respondent, quotas) == 1;
        }

        public double GetNumericResultThreadSafe(IRespondent respondent, IQuotas quotas)
        {
            return FEquation.CalculThreadSafe(respondent, quotas);
        }

        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                FEquation.Dispose();
                Disposed_ = true;
            }
        }
    }
}
