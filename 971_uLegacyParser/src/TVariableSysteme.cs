/*
 * Defines the "$" system variables as parser elements that take no arguments, each built from its
 * "$" name. At evaluation, each Execute reads one value from the ParseurPile's LeRepondant or from
 * the clock and writes it to the stack's double or string operand. The base class fixes the
 * argument counts and holds the missing-value constant that $Q, $C and $R fall back on. $D, $H and
 * $J read Now on every execution, so the same expression can give different values at different
 * times.
 */
using System;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace uLegacyParser
{
    /// <summary>
    /// A "$" system variable: a function without arguments that pushes one value read from the
    /// respondent or the clock. -9.999999e+06 is the missing-value mark.
    /// </summary>
    internal class TVariableSysteme : TFonction
    {
        /// <summary>
        /// $Q and $C write this value when their lookup or conversion fails, and $R writes it when
        /// there is no respondent.
        /// </summary>
        protected internal const double ValeurManquante = -9.999999e+06;

        public TVariableSysteme(string Nom)
        {
            byte[] buffer = new byte[256];
            // The name given to the constructor goes into a 256-byte buffer, which then becomes
            // FValeur.Data.
            Borland.Delphi.Units.System.__nf957b88e6f47dace8bdf982e(ref buffer, 255, Nom);
            FValeur.Data = buffer;
            // Both counts are zero, so a system variable is a function that takes no arguments.
            FMinArguments = 0;
            FMaxArguments = 0;
        }

        public class cu : TElementSyntaxique.f
        {
            internal static TClass hl;

            public cu()
            {
                FInstanceTypeHandle = typeof(TVariableSysteme).TypeHandle;
                FClassParent = TElementSyntaxique.f.eb;
            }

            static cu()
            {
                hl = new cu();
            }
        }
    }

    /// <summary>$T: the interview duration.</summary>
    internal class TVariableSystemeDT : TVariableSysteme
    {
        public TVariableSystemeDT() : base("$T")
        {
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            ParseurPile.OperandeDouble = ParseurPile.LeRepondant.GetInterviewDuration();
        }
    }

    /// <summary>$A: how many entries the respondent's history log holds (0 when unknown).</summary>
    internal class TVariableSystemeDA : TVariableSysteme
    {
        public TVariableSystemeDA() : base("$A")
        {
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            int count = ParseurPile.LeRepondant.GetHistoryLogCount();
            // A negative count from the respondent is written as 0: for example, -1 becomes 0, and
            // 3 stays 3.
            ParseurPile.OperandeDouble = count >= 0 ? count : 0;
        }
    }

    /// <summary>$L: the respondent's language, upper-cased, as a string operand.</summary>
    internal class TVariableSystemeDL : TVariableSysteme
    {
        public TVariableSystemeDL() : base("$L")
        {
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            // Upper-casing makes the operand the same whatever case the respondent gives: "en" and
            // "EN" both give "EN".
            ParseurPile.OperandeString = SysUtils.UpperCase(ParseurPile.LeRepondant.GetLanguage());
        }
    }

    /// <summary>$Q: the case id; missing when the respondent cannot give it.</summary>
    internal class TVariableSystemeDQ : TVariableSysteme
    {
        public TVariableSystemeDQ() : base("$Q")
        {
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            double value;
            // Any exception from GetCaseId is caught, and the missing value is written in its
            // place.
            try
            {
                value = ParseurPile.LeRepondant.GetCaseId();
            }
            catch (Exception)
            {
                value = ValeurManquante;
            }
            ParseurPile.OperandeDouble = value;
        }
    }

    /// <summary>$C: the area code, the three digits after an optional leading 1 of the phone number.</summary>
    internal partial class TVariableSystemeDC
    {
        internal static TClass hp;

        public TVariableSystemeDC() : base("$C")
        {
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            // The number is trimmed before any character is checked, so spaces at the start do not
            // hide a leading 1.
            string phone = SysUtils.Trim(ParseurPile.LeRepondant.GetPhoneNo());
            string prefix = "";
            // With a leading 1, the prefix is characters 2 to 4: "15145551234" gives "514". A "1"
            // with fewer than four characters leaves the prefix empty.
            if (phone.Length > 0 && phone[0] == '1')
            {
                if (phone.Length >= 4)
                    prefix = phone.Substring(1, 3);
            }
            else if (phone.Length >= 3)
            {
                // Without a leading 1, the prefix is the first three characters: "5145551234"
                // gives "514". A number shorter than three characters leaves the prefix empty.
                prefix = phone.Substring(0, 3);
            }
            double value;
            try
            {
                // An empty or non-numeric prefix makes StrToFloat throw, and the catch then writes
                // the missing value, so "12" or "(51" both give -9.999999e+06.
                value = SysUtils.StrToFloat(prefix);
            }
            catch (Exception)
            {
                value = ValeurManquante;
            }
            ParseurPile.OperandeDouble = value;
        }
    }

    /// <summary>$M: the data collection mode.</summary>
    internal partial class TVariableSystemeDCollectMode
    {
        internal static TClass ia;

        public TVariableSystemeDCollectMode() : base("$M")
        {
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            ParseurPile.OperandeDouble = ParseurPile.LeRepondant.GetDataCollectionMode();
        }
    }

    /// <summary>$D: today as a day count where 1 is 1980-01-01, the form DAY, MON and YEA read.</summary>
    internal partial class TVariableSystemeDD
    {
        internal static TClass hq;

        public TVariableSystemeDD() : base("$D")
        {
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            // Subtracting the day before 1980-01-01 counts days, and Truncate drops the time of
            // day. Any moment on 1980-01-01 gives 1.x, which truncates to 1, and each later day
            // adds one.
            ParseurPile.OperandeDouble = System.Math.Truncate(SysUtils.Now() - SysUtils.EncodeDate(1979, 12, 31));
        }
    }

    /// <summary>$F: the respondent's database id.</summary>
    internal partial class TVariableSystemeDDatabaseId
    {
        internal static TClass hy;

        public TVariableSystemeDDatabaseId() : base("$F")
        {
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            ParseurPile.OperandeDouble = ParseurPile.LeRepondant.GetDatabaseID();
        }
    }

    /// <summary>$H: minutes since midnight.</summary>
    internal partial class TVariableSystemeDH
    {
        internal static TClass ht;

        public TVariableSystemeDH() : base("$H")
        {
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            // Time() is the fraction of the day elapsed, and multiplying by 1440 gives minutes:
            // 12:30 is 0.5208333 × 1440 = 750. The 1e-9 guards against a product like 749.9999999
            // truncating to 749.
            ParseurPile.OperandeDouble = System.Math.Truncate(SysUtils.Now().Time() * 24 * 60 + 1e-9);
        }
    }

    /// <summary>$J: the day of the week, 1 for Sunday up to 7 for Saturday.</summary>
    internal partial class TVariableSystemeDJ
    {
        internal static TClass hs;

        public TVariableSystemeDJ() : base("$J")
        {
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            // Delphi's DayOfWeek numbers Sunday as 1 and Saturday as 7, which is the range this
            // variable gives.
            ParseurPile.OperandeDouble = SysUtils.DayOfWeek(SysUtils.Now());
        }
    }

    /// <summary>$O: 0 when quotas block the respondent, else 1.</summary>
    internal partial class TVariableSystemeDO
    {
        internal static TClass hr;

        public TVariableSystemeDO() : base("$O")
        {
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            // The quota test is inverted here, so 1 means the respondent is not blocked.
            ParseurPile.OperandeDouble = ParseurPile.LeRepondant.IsBlockedByQuotas() ? 0 : 1;
        }
    }

    /// <summary>$X: the project id.</summary>
    internal partial class TVariableSystemeDProjectId
    {
        internal static TClass hz;

        public TVariableSystemeDProjectId() : base("$X")
        {
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            ParseurPile.OperandeDouble = ParseurPile.LeRepondant.GetProjectID();
        }
    }

    /// <summary>$R: the current row of the current question (1 without a current question).</summary>
    internal partial class TVariableSystemeDR
    {
        internal static TClass hw;

        public TVariableSystemeDR() : base("$R")
        {
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            // The value starts as missing, so with a null respondent it is written unchanged.
            double row = ValeurManquante;
            if (ParseurPile.LeRepondant != null)
            {
                string question = ParseurPile.LeRepondant.GetCurrentQuestion();
                // An empty or null current question gives row 1. Otherwise the respondent is asked
                // for the current row of that question.
                row = string.IsNullOrEmpty(question) ? 1 : ParseurPile.LeRepondant.GetCurrentRow(question);
            }
            ParseurPile.OperandeDouble = row;
        }
    }

    /// <summary>$S: the workstation number.</summary>
    internal partial class TVariableSystemeDS
    {
        internal static TClass hx;

        public TVariableSystemeDS() : base("$S")
        {
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            ParseurPile.OperandeDouble = ParseurPile.LeRepondant.GetWorkStationNo();
        }
    }

    /// <summary>$V: the call wave number (0 without a respondent).</summary>
    internal partial class TVariableSystemeDV
    {
        internal static TClass hv;

        public TVariableSystemeDV() : base("$V")
        {
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            // Unlike $R, a null respondent gives 0 here rather than the missing value.
            ParseurPile.OperandeDouble = ParseurPile.LeRepondant != null ? ParseurPile.LeRepondant.GetCallWaveNo() : 0;
        }
    }

    /// <summary>$Z: the respondent's time zone.</summary>
    internal partial class TVariableSystemeDZ
    {
        internal static TClass hu;

        public TVariableSystemeDZ() : base("$Z")
        {
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            ParseurPile.OperandeDouble = ParseurPile.LeRepondant.GetTimeZone();
        }
    }
}
