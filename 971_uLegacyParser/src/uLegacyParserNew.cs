/*
 * Defines expression-parser functions. Each one is a TFonction or TFonctionMatrice subclass. Its
 * constructor copies a four-byte identifier into FValeur.Data and sets FPriorite and the allowed
 * argument count, and its Execute pops the arguments off a TParseurPile and pushes back one
 * double. Arguments come off the stack in reverse order, so the first value popped is the last
 * argument written. Scalar functions compute directly from popped numbers, strings or
 * questionnaire variables read through LeRepondant. The TFonctionMatrice subclasses pass
 * themselves to CalculMatricielle and supply InitialiserCalcul and Calculer to start and update a
 * running value row by row, while RXY and RNB first read a stack copy made by ImagePile.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace uLegacyParser
{
    using uLegacyParser.Units;

    // TFonctionMOD
    class TFonctionMOD : TFonction
    {
        /// <summary>
        /// Takes exactly two arguments; FMinArguments and FMaxArguments give the accepted argument
        /// count.
        /// </summary>
        public TFonctionMOD() : base() 
        {
            FPriorite = 100;
            // Copies this function's four identifier bytes over the start of FValeur.Data; every
            // constructor below does the same with its own bytes.
            Buffer.BlockCopy(new byte[] { 0x03, 0x4D, 0x4F, 0x44 }, 0, FValeur.Data, 0, 4);
            FMinArguments = 2;
            FMaxArguments = 2;
        }

        /// <summary>
        /// Pushes round(first) % round(second), or -9999999 when either argument is -9999999 or the
        /// second is zero; for MOD(7, 3) a is 3, b is 7 and the result is 1.
        /// </summary>
        public override void Execute(TParseurPile ParseurPile)
        {
            try
            {
                // The first pop yields the last argument (the divisor), the second pop the first
                // argument (the dividend).
                double a = ParseurPile.OperandeDouble;
                double b = ParseurPile.OperandeDouble;

                // The zero test is on the unrounded divisor, so 0.4 passes here, rounds to 0 and
                // throws DivideByZeroException, which the catch below also turns into -9999999.
                if (b == -9999999d || a == -9999999d || a == 0)
                {
                    ParseurPile.OperandeDouble = -9999999d;
                }
                else
                {
                    // Math.Round defaults to round-half-to-even, so 2.5 becomes 2 and 3.5 becomes
                    // 4.
                    int valA = (int)System.Math.Round((double)a);
                    int valB = (int)System.Math.Round((double)b);
                    // C# % takes the sign of the dividend, so -7 % 3 gives -1 and 7 % -3 gives 1.
                    ParseurPile.OperandeDouble = valB % valA;
                }
            }
            catch (Exception e)
            {
                // Any exception while popping or computing still leaves exactly one result on the
                // stack.
                ParseurPile.OperandeDouble = -9999999d;
            }
        }
    }

    // TFonctionSMR
    class TFonctionSMR : TFonction
    {
        /// <summary>
        /// Accepts 2 to 5000 arguments; the upper bound matches the size of the valeurs buffer in
        /// Execute.
        /// </summary>
        public TFonctionSMR() : base()
        {
            Buffer.BlockCopy(new byte[] { 0x03, 0x53, 0x4D, 0x52 }, 0, FValeur.Data, 0, 4);
            FMinArguments = 2;
            FMaxArguments = 5000;
            FPriorite = 100;
        }

        /// <summary>
        /// Sums arguments 2..N, putting the first argument in place of any argument equal to
        /// -9999999; SMR(0, 5, -9999999, 2) gives 0 + 5 + 0 + 2 = 7, and if the first argument is
        /// itself -9999999 the result is -9999999.
        /// </summary>
        public override void Execute(TParseurPile ParseurPile)
        {
            int i;
            double somme;
            int count;
            double replacementVal;
            // Sized to FMaxArguments so index i - 1 stays in range for any accepted argument
            // count.
            double[] valeurs = new double[5000];
            bool missingVal = false;

            if (uLegacyParser.gFunctionDebug)
            {
                string unicodeMessage = "TFonctionSMR.Execute Starting";
                object[] boxedArgs = new object[] { };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }

            somme = 0;
            // The flag is raised before the operands are read with GetOperandeDoubleInternal and
            // lowered only after the result is pushed.
            ParseurPile.fUseReplacementValue = true;
            // Walks from the last argument down because the stack hands them back in reverse;
            // afterwards valeurs[0] holds the first argument.
            for (i = NombreArguments; i >= 1; i--)
            {
                // missingVal is filled by the call on each read and is used here only in the debug
                // log.
                valeurs[i - 1] = ParseurPile.GetOperandeDoubleInternal(true, ref missingVal);
                if (uLegacyParser.gFunctionDebug)
                {
                    string unicodeMessage = "TFonctionSMR.Execute valeurs[%d]: %g, value was missing: %s";
                    object[] boxedArgs = new object[] { i, valeurs[i - 1], SysUtils.BoolToStr(missingVal, true) };
                    uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
                }
            }

            replacementVal = valeurs[0];
            if (uLegacyParser.gFunctionDebug)
            {
                string unicodeMessage = "TFonctionSMR.Execute replacement value: %g";
                object[] boxedArgs = new object[] { replacementVal };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }

            if (replacementVal == -9999999d)
            {
                somme = -9999999d;
            }
            else
            {
                // count is N + 1, so i runs 2..N; with two arguments the body runs once.
                for (i = 2, count = NombreArguments + 1; i != count; i++)
                {
                    // The substituted value is the first argument, so a -9999999 never reaches the
                    // sum unless the first argument is one.
                    if (valeurs[i - 1] == -9999999d) somme = checked(somme + replacementVal);
                    else somme = checked(somme + valeurs[i - 1]);
                }
            }

            ParseurPile.OperandeDouble = somme;
            ParseurPile.fUseReplacementValue = false;
            if (uLegacyParser.gFunctionDebug)
            {
                string unicodeMessage = "TFonctionSMR.Execute Done. somme: %g";
                object[] boxedArgs = new object[] { somme};
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }
        }
    }

    // TFonctionRNK
    class TFonctionRNK : TFonction
    {
        public TFonctionRNK() : base()
        {
            Buffer.BlockCopy(new byte[] { 0x03, 0x52, 0x4E, 0x4B }, 0, FValeur.Data, 0, 4);
            FMinArguments = 2;
            FMaxArguments = 5000;
            FPriorite = 100;
        }

        /// <summary>
        /// Counts how many of arguments 2..N are less than or equal to the first; RNK(5, 3, 7, 5)
        /// gives 2, because 3 and 5 qualify and 7 does not.
        /// </summary>
        public override void Execute(TParseurPile ParseurPile)
        {
            int i;
            int count;
            bool valeurManquante;
            double somme, val;
            double[] valeurs = new double[5000];

            somme = 0;
            valeurManquante = false;
            // Fills valeurs from last to first so that valeurs[0] is the first argument, the
            // reference value.
            for (i = NombreArguments; i >= 1; i--)
            {
                valeurs[i - 1] = ParseurPile.OperandeDouble;
            }

            val = valeurs[0];
            // A -9999999 reference skips the counting loop and forces -9999999 as the result.
            if (val == -9999999d)
            {
                valeurManquante = true;
            }
            else
            {
                for (i = 2, count = checked(NombreArguments + 1); i != count; i++)
                {
                    // A -9999999 among the compared values does not stop the loop, but it makes
                    // the final result -9999999.
                    if (valeurs[i - 1] == -9999999d)
                    {
                        valeurManquante = true;
                    }
                    else if (valeurs[i - 1] <= val)
                    {
                        somme = checked(somme + 1);
                    }
                }
            }

            if (valeurManquante)
            {
                ParseurPile.OperandeDouble = -9999999d;
            }
            else
            {
                ParseurPile.OperandeDouble = somme;
            }
        }
    }

    // TFonctionNBC
    class TFonctionNBC : TFonction
    {
        public TFonctionNBC() : base() 
        {
            FPriorite = 100;
            Buffer.BlockCopy(new byte[] { 0x03, 0x4E, 0x42, 0x43 }, 0, FValeur.Data, 0, 4);
            FMinArguments = 1;
            FMaxArguments = 1;
        }

        /// <summary>
        /// Pops one question and pushes its choice count; any exception, such as a failed pop or
        /// call, pushes 0 instead.
        /// </summary>
        public override void Execute(TParseurPile ParseurPile)
        {
            try
            {
                IQuestionnaireVariable q = ParseurPile.OperandeQuestion;
                ParseurPile.OperandeDouble = q.GetChoiceCount();
            }
            catch (Exception e)
            {
                ParseurPile.OperandeDouble = 0;
            }
        }
    }

    // TFonctionCMP
    class TFonctionCMP : TFonction
    {
        public TFonctionCMP() : base()
        {
            Buffer.BlockCopy(new byte[] { 0x03, 0x43, 0x4D, 0x50 }, 0, FValeur.Data, 0, 4);
            FMinArguments = 5;
            FMaxArguments = 5;
            FPriorite = 100;
        }

        /// <summary>
        /// With arguments (x, y, p, q, r), pushes r when x &gt; y, q when x equals y and p when x
        /// &lt; y; CMP(4, 2, 10, 20, 30) gives 30.
        /// </summary>
        public override void Execute(TParseurPile ParseurPile)
        {
            double calculInitial, egal, alt2, alt1, alt0, result;
            // Pops run from the fifth argument down to the first, which is why alt0 is the last
            // argument and calculInitial the first.
            alt0 = ParseurPile.OperandeDouble;
            alt1 = ParseurPile.OperandeDouble;
            alt2 = ParseurPile.OperandeDouble;
            egal = ParseurPile.OperandeDouble;
            calculInitial = ParseurPile.OperandeDouble;

            // Only the two compared values are tested for -9999999; the alternatives are pushed as
            // they are, including -9999999.
            if (calculInitial == -9999999d || egal == -9999999d)
            {
                result = -9999999d;
            }
            else if (calculInitial > egal)
            {
                result = alt0;
            }
            else if (calculInitial == egal)
            {
                result = alt1;
            }
            else
            {
                result = alt2;
            }
            ParseurPile.OperandeDouble = result;
        }
    }

    // TFonctionCMR
    class TFonctionCMR : TFonction
    {
        public TFonctionCMR() : base()
        {
            FPriorite = 100;
            Buffer.BlockCopy(new byte[] { 0x03, 0x43, 0x4D, 0x52 }, 0, FValeur.Data, 0, 4);
            FMinArguments = 2;
            FMaxArguments = 5000;
        }

        /// <summary>
        /// Counts the codes present in the answer to the last question argument at row LigneMatrice
        /// that are also part of the answer to every other question argument.
        /// </summary>
        public override void Execute(TParseurPile ParseurPile)
        {
            int i;
            TStringList sl;
            int count;
            string s;
            // Starts at 0 so the outer finally has a value to push even if an exception occurs
            // before the count is taken.
            double result = 0;

            try
            {
                sl = new TStringList();
                try
                {
                    // The first pop is the last argument; its codes seed the candidate list.
                    IQuestionnaireVariable q1 = ParseurPile.OperandeQuestion;

                    // When code validation can be skipped, the candidates come from the stored
                    // answers at positions 1..GetAnswerCount; otherwise they come from the
                    // question's choice codes at indices 0..GetChoiceCount - 1.
                    if (q1.CanSkipCodeValidation())
                    {
                        int maxanswer = ParseurPile.LeRepondant.GetAnswerCount(q1.GetName(), ParseurPile.LigneMatrice);
                        try
                        {
                            for (i = 1, count = checked(maxanswer); i <= count; i++)
                            {
                                s = ParseurPile.LeRepondant.GetAnswer(q1.GetName(), ParseurPile.LigneMatrice, i);
                                // Each stored answer is kept only if TestCodeIsPartOfAnswer
                                // confirms it for this question and row.
                                if (ParseurPile.LeRepondant.TestCodeIsPartOfAnswer(q1.GetName(), ParseurPile.LigneMatrice, s))
                                {
                                    sl.Add(s);
                                }
                            }
                        }
                        finally
                        {
                        }
                    }
                    else
                    {
                        for (i = 0, count = checked(q1.GetChoiceCount() - 1); i <= count; i++)
                        {
                            s = q1.GetChoiceCode(i);
                            if (ParseurPile.LeRepondant.TestCodeIsPartOfAnswer(q1.GetName(), ParseurPile.LigneMatrice, s))
                            {
                                sl.Add(s);
                            }
                        }
                    }

                    int j;
                    int icount;
                    // Runs N - 1 times, popping one further question per pass, so every remaining
                    // argument is consumed even after sl has become empty.
                    for (j = 2, count = checked(NombreArguments), icount = j; icount <= count; icount++)
                    {
                        IQuestionnaireVariable q = ParseurPile.OperandeQuestion;
                        // i advances only when a code is kept, because Delete shifts the next code
                        // into slot i.
                        for (i = 0; i <= sl.Count - 1;)
                        {
                            s = sl[i];
                            if (ParseurPile.LeRepondant.TestCodeIsPartOfAnswer(q.GetName(), ParseurPile.LigneMatrice, s))
                            {
                                checked { i++; }
                            }
                            else
                            {
                                sl.Delete(i);
                            }
                        }
                    }

                    // With codes A, B, C from the first question and only A and C also present for
                    // the second, the result is 2.
                    result = sl.Count;
                }
                finally
                {
                    // Frees the list whether or not filtering succeeded.
                    sl.Free();
                }
            }
            finally
            {
                // Pushes result in a finally, so a value is on the stack even when an exception
                // propagates out of this method.
                ParseurPile.OperandeDouble = result;
            }
        }
    }

    // TFonctionMEQ
    class TFonctionMEQ : TFonction
    {
        public TFonctionMEQ() : base() 
        {
            FPriorite = 100;
            Buffer.BlockCopy(new byte[] { 0x03, 0x4D, 0x45, 0x51 }, 0, FValeur.Data, 0, 4);
            FMinArguments = 3;
            FMaxArguments = 3;
        }

        /// <summary>
        /// Pushes 1 when the answer to the question at position round(second argument), on the
        /// question's current row, exactly equals the third argument; otherwise pushes 0.
        /// </summary>
        public override void Execute(TParseurPile ParseurPile)
        {
            double val;
            int row;
            IQuestionnaireVariable q;
            // Pop order is the reverse of the arguments: string, then position, then question.
            string ans2 = ParseurPile.OperandeString;
            val = ParseurPile.OperandeDouble;
            q = ParseurPile.OperandeQuestion;
            // Uses the row reported by GetCurrentRow for this question, not
            // ParseurPile.LigneMatrice.
            row = ParseurPile.LeRepondant.GetCurrentRow(q.GetName());
            // CompareOrdinal is case-sensitive and culture-free, so "a" and "A" do not match.
            if (string.CompareOrdinal(ParseurPile.LeRepondant.GetAnswer(q.GetName(), row, (int)System.Math.Round((double)val)), ans2) == 0)
            {
                ParseurPile.OperandeDouble = 1;
            }
            else
            {
                ParseurPile.OperandeDouble = 0;
            }
        }
    }

    // TFonctionMNB
    class TFonctionMNB : TFonction
    {
        public TFonctionMNB() : base() 
        {
            FPriorite = 100;
            Buffer.BlockCopy(new byte[] { 0x03, 0x4D, 0x4E, 0x42 }, 0, FValeur.Data, 0, 4);
            FMinArguments = 2;
            FMaxArguments = 3;
        }

        /// <summary>
        /// Pushes the first answer position (1-based) on the question's current row whose text
        /// equals the searched string, or 0 when none matches; with answers "A", "B", "C" and
        /// search "B" the result is 2.
        /// </summary>
        public override void Execute(TParseurPile ParseurPile)
        {
            int i;
            int maxcol;
            int row;
            double maxlig;
            IQuestionnaireVariable q;
            // The string is popped first, then the question, so only these two operands are read
            // here.
            string search = ParseurPile.OperandeString;
            q = ParseurPile.OperandeQuestion;
            row = ParseurPile.LeRepondant.GetCurrentRow(q.GetName());
            maxlig = 0;
            for (i = 1, maxcol = checked(q.GetMaxAnswerCount()); i <= maxcol; i++)
            {
                if (string.CompareOrdinal(ParseurPile.LeRepondant.GetAnswer(q.GetName(), row, i), search) == 0)
                {
                    maxlig = i;
                    // Stops at the first match, so a repeated answer reports its lowest position.
                    break;
                }
            }
            ParseurPile.OperandeDouble = maxlig;
        }
    }

    // TFonctionNBL
    class TFonctionNBL : TFonctionMatrice
    {
        public TFonctionNBL() : base()
        {
            FPriorite = 100;
            Buffer.BlockCopy(new byte[] { 0x03, 0x4E, 0x42, 0x4C }, 0, FValeur.Data, 0, 4);
            FMinArguments = 1;
            FMaxArguments = 1;
        }

        /// <summary>
        /// Pushes, as a double, the count GetNbLinesWithAnswer returns for this question name.
        /// </summary>
        public override void Execute(TParseurPile ParseurPile)
        {
            int result;
            IQuestionnaireVariable q = ParseurPile.OperandeQuestion;
            result = ParseurPile.GetNbLinesWithAnswer(this, q.GetName());
            ParseurPile.OperandeDouble = (double)result;
        }
    }

    // TFonctionCSM
    class TFonctionCSM : TFonctionMatrice
    {
        public TFonctionCSM() : base()
        {
            FPriorite = 100;
            Buffer.BlockCopy(new byte[] { 0x03, 0x43, 0x53, 0x4D }, 0, FValeur.Data, 0, 4);
            FMinArguments = 1;
            FMaxArguments = 1;
        }

        /// <summary>
        /// CalculMatricielle receives this object, so its InitialiserCalcul and Calculer overrides
        /// shape the pushed result.
        /// </summary>
        public override void Execute(TParseurPile ParseurPile)
        {
            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCSM.Execute Starting";
                object[] boxedArgs = new object[] { };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }

            ParseurPile.CalculMatricielle(this);

            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCSM.Execute Done";
                object[] boxedArgs = new object[] { };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }
        }

        public override void Calculer(ref double LeCalcul, ref double LaReponse, [In] int Rangee)
        {
            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCSM.Calculer Starting for row %d. Current calculation value: %g, answer: %g";
                object[] boxedArgs = new object[] { Rangee, LeCalcul, LaReponse };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }

            // Adds each row's answer to the running total; rows with answers 2, 3 and 4 give 9
            // from the starting 0.
            LeCalcul = checked(LeCalcul + LaReponse);

            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCMX.Calculer Done for row %d. New calculation value: %g";
                object[] boxedArgs = new object[] { Rangee, LeCalcul };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }
        }

        public override void InitialiserCalcul(ref double LeCalcul)
        {
            // The sum starts from zero, so the result is 0 when no row reaches Calculer.
            LeCalcul = 0;
        }
    }

    // TFonctionCMX
    class TFonctionCMX : TFonctionMatrice
    {
        public TFonctionCMX() : base()
        {
            FPriorite = 100;
            Buffer.BlockCopy(new byte[] { 0x03, 0x43, 0x4D, 0x58 }, 0, FValeur.Data, 0, 4);
            FMinArguments = 1;
            FMaxArguments = 1;
            // Sets fSkipMissingValueInCalculation to true; CMN sets it as well, while CSM, COU and
            // CET leave it alone.
            fSkipMissingValueInCalculation = true;
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCMX.Execute Starting";
                object[] boxedArgs = new object[] { };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }

            ParseurPile.CalculMatricielle(this);

            {
                string unicodeMessage = "TFonctionCMX.Execute Done";
                object[] boxedArgs = new object[] { };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }

        }

        public override void Calculer(ref double LeCalcul, ref double LaReponse, [In] int Rangee)
        {
            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCMX.Calculer Starting for row %d. Current calculation value: %g, answer: %g";
                object[] boxedArgs = new object[] { Rangee, LeCalcul, LaReponse };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }

            // Keeps the larger of the running value and the row's answer; answers 4, 9 and 2 leave
            // 9.
            if (LaReponse > LeCalcul)
            {
                LeCalcul = LaReponse;
            }

            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCMX.Calculer Done for row %d. New calculation value: %g";
                object[] boxedArgs = new object[] { Rangee, LeCalcul };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }
        }

        public override void InitialiserCalcul(ref double LeCalcul)
        {
            // Starts the running maximum at -9999998, so the result stays -9999998 unless some
            // answer exceeds it.
            LeCalcul = -9999998d;
        }
    }

    // TFonctionCMN
    class TFonctionCMN : TFonctionMatrice
    {
        public TFonctionCMN() : base()
        {
            FPriorite = 100;
            Buffer.BlockCopy(new byte[] { 0x03, 0x43, 0x4D, 0x4E }, 0, FValeur.Data, 0, 4);
            FMinArguments = 1;
            FMaxArguments = 1;
            fSkipMissingValueInCalculation = true;
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCMN.Execute Starting";
                object[] boxedArgs = new object[] { };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }

            ParseurPile.CalculMatricielle(this);

            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCMN.Execute Done";
                object[] boxedArgs = new object[] { };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }
        }

        public override void Calculer(ref double LeCalcul, ref double LaReponse, [In] int Rangee)
        {
            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCMN.Calculer Starting for row %d. Current calculation value: %g, answer: %g";
                object[] boxedArgs = new object[] { Rangee, LeCalcul, LaReponse };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }

            // Keeps the smaller of the running value and the row's answer; answers 4, 9 and 2
            // leave 2.
            if (LaReponse < LeCalcul)
            {
                LeCalcul = LaReponse;
            }

            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCMN.Calculer Done for row %d. New calculation value: %g";
                object[] boxedArgs = new object[] { Rangee, LeCalcul };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }
        }

        public override void InitialiserCalcul(ref double LeCalcul)
        {
            // Starts the running minimum at 9999998, so the result stays 9999998 unless some
            // answer falls below it.
            LeCalcul = 9999998d;
        }
    }

    // TFonctionCOU
    class TFonctionCOU : TFonctionMatrice
    {
        public TFonctionCOU() : base()
        {
            FPriorite = 100;
            Buffer.BlockCopy(new byte[] { 0x03, 0x43, 0x4F, 0x55 }, 0, FValeur.Data, 0, 4);
            FMinArguments = 1;
            FMaxArguments = 1;
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCOU.Execute Starting";
                object[] boxedArgs = new object[] { };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }

            ParseurPile.CalculMatricielle(this);

            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCOU.Execute Done";
                object[] boxedArgs = new object[] { };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }
        }

        public override void Calculer(ref double LeCalcul, ref double LaReponse, [In] int Rangee)
        {
            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCOU.Calculer Starting for row %d. Current calculation value: %g, answer: %g";
                object[] boxedArgs = new object[] { Rangee, LeCalcul, LaReponse };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }

            // Once any row answers exactly 1, the value becomes 1 and no later row resets it;
            // answers 0, 1 and 0 give 1.
            if (LaReponse == 1)
            {
                LeCalcul = 1;
            }

            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCOU.Calculer Done for row %d. New calculation value: %g";
                object[] boxedArgs = new object[] { Rangee, LeCalcul };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }
        }

        public override void InitialiserCalcul(ref double LeCalcul)
        {
            // The result is 0 unless some row's answer equals 1.
            LeCalcul = 0;
        }
    }

    // TFonctionCET
    class TFonctionCET : TFonctionMatrice
    {
        public TFonctionCET() : base()
        {
            FPriorite = 100;
            Buffer.BlockCopy(new byte[] { 0x03, 0x43, 0x45, 0x54 }, 0, FValeur.Data, 0, 4);
            FMinArguments = 1;
            FMaxArguments = 1;
        }

        public override void Execute(TParseurPile ParseurPile)
        {
            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCET.Execute Starting";
                object[] boxedArgs = new object[] { };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }

            ParseurPile.CalculMatricielle(this);

            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCET.Execute Done";
                object[] boxedArgs = new object[] { };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }
        }

        public override void Calculer(ref double LeCalcul, ref double LaReponse, [In] int Rangee)
        {
            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCET.Calculer Starting for row %d. Current calculation value: %g, answer: %g";
                object[] boxedArgs = new object[] { Rangee, LeCalcul, LaReponse };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }

            // Any row whose answer is not exactly 1 drops the value to 0 for good; answers 1, 1
            // and 2 give 0.
            if (LaReponse != 1)
            {
                LeCalcul = 0;
            }

            if (uLegacyParser.gRosterFunctionsDebug)
            {
                string unicodeMessage = "TFonctionCET.Calculer Done for row %d. New calculation value: %g";
                object[] boxedArgs = new object[] { Rangee, LeCalcul };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }
        }

        public override void InitialiserCalcul(ref double LeCalcul)
        {
            // Starts at 1, so the result is 1 when every row seen answers 1 or when no row is
            // seen.
            LeCalcul = 1;
        }
    }

    // TFonctionRXY
    class TFonctionRXY : TFonctionMatrice
    {
        public TFonctionRXY() : base()
        {
            FPriorite = 100;
            Buffer.BlockCopy(new byte[] { 0x03, 0x52, 0x58, 0x59 }, 0, FValeur.Data, 0, 4);
            FMinArguments = 2;
            FMaxArguments = 2;
        }

        /// <summary>
        /// Reads the row number from a stack copy, sets LigneMatrice to it, then pops both
        /// arguments from the real stack and pushes the first argument's value back as the result.
        /// </summary>
        public override void Execute(TParseurPile ParseurPile)
        {
            double calcul;
            int numeroLigne;
            TParseurPile localPile;

            if (uLegacyParser.gFunctionDebug)
            {
                string unicodeMessage = "TFonctionRXY.Execute Starting";
                object[] boxedArgs = new object[] { };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }

            // A fresh pile receives a copy of the stack so that the row number, which lies under
            // the value being read, can be seen before anything is popped from the real stack.
            localPile = new TParseurPile();
            ParseurPile.ImagePile(ref localPile);
            // In the copy, the first pop is the last argument and the second pop, rounded, is the
            // row number.
            calcul = localPile.OperandeDouble;
            numeroLigne = (int)System.Math.Round((double)localPile.OperandeDouble);
            if (uLegacyParser.gFunctionDebug)
            {
                string unicodeMessage = "TFonctionRXY.Execute [1] Calcul: %g, NumeroLigne: %d";
                object[] boxedArgs = { calcul, numeroLigne};
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }
            // The copy has served its purpose and is freed before the real stack is touched.
            localPile.Free();

            // The second read happens with LigneMatrice set to the row taken from the copy and
            // LireLigneCourante cleared; RXY(x, 3) rereads its operands with row 3 in place.
            ParseurPile.LireLigneCourante = false;
            ParseurPile.LigneMatrice = numeroLigne;

            calcul = ParseurPile.OperandeDouble;
            // The row number is popped again only to clear it from the real stack; the value kept
            // from the copy is the one in the log.
            numeroLigne = (int)System.Math.Round((double)ParseurPile.OperandeDouble);
            // Pushes back the value read under the chosen row, which becomes the function's
            // result.
            ParseurPile.OperandeDouble = calcul;
            // Restores LireLigneCourante after the row-specific read is done.
            ParseurPile.LireLigneCourante = true;
            if (uLegacyParser.gFunctionDebug)
            {
                string unicodeMessage = "TFonctionRXY.Execute [2] Calcul: %g, NumeroLigne: %d";
                object[] boxedArgs = { calcul, numeroLigne };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }

            if (uLegacyParser.gFunctionDebug)
            {
                string unicodeMessage = "TFonctionRXY.Execute Done";
                object[] boxedArgs = new object[] { };
                uLegacyParser.WriteDebugLog(SysUtils.Format(unicodeMessage, boxedArgs));
            }
        }
    }

    // TFonctionRNB
    class TFonctionRNB : TFonctionMatrice
    {
        public TFonctionRNB() : base()
        {
            FPriorite = 100;
            Buffer.BlockCopy(new byte[] { 0x03, 0x52, 0x4E, 0x42 }, 0, FValeur.Data, 0, 4);
            FMinArguments = 2;
            FMaxArguments = 5000;
        }

        /// <summary>
        /// With arguments (row, Q1..Qk), sets each question's current row to the rounded row number
        /// when it is positive and then pushes that row number; RNB(2, Q1, Q2) sets both questions
        /// to row 2 and pushes 2.
        /// </summary>
        public override void Execute(TParseurPile ParseurPile)
        {
            int i;
            int lig;
            int count;
            IQuestionnaireVariable q;
            TParseurPile localPile;

            // A stack copy is needed because the row number sits beneath all the question
            // operands.
            localPile = new TParseurPile();
            ParseurPile.ImagePile(ref localPile);

            // Pops the N - 1 questions from the copy only to reach the row number below them.
            for (i = 1, count = checked(NombreArguments - 1); i <= count; i++) q = localPile.OperandeQuestion;
            lig = (int)System.Math.Round((double)localPile.OperandeDouble);
            localPile.Free();

            // Pops the same questions from the real stack, from the last argument back to the
            // second.
            for (i = 1, count = checked(NombreArguments - 1); i <= count; i++)
            {
                q = ParseurPile.OperandeQuestion;
                // A zero or negative row leaves every question's current row unchanged, but the
                // function still pushes that value.
                if (lig > 0 && lig != -9999999)
                {
                    ParseurPile.LeRepondant.SetCurrentRow(q.GetName(), lig);
                }
            }

            {
                // Removes the row-number operand from the real stack before lig is pushed in its
                // place.
                int value = (int)ParseurPile.OperandeDouble;
                ParseurPile.OperandeDouble = lig;
            }
        }
    }
}
