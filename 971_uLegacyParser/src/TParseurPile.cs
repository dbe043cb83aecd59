/*
 * Keeps an operand stack for an expression evaluator that works over survey answers. Elements go
 * on with Empiler or the Operande setters, and the typed getters pop them; when the top element
 * has Priorite > 0 it is first executed on this stack, and the getter then takes what it leaves on
 * top. Question operands turn into answers read from the respondent at a roster row, or from a
 * name=value answer buffer. Text that cannot be read becomes 0 or -9999999, the value a log
 * message calls VALEUR_MANQUANTE. A row-count mode (CalculMatrice) and cloned copies of the stack
 * let CalculMatricielle evaluate the top expression once per roster row. Quota helpers pick a
 * stratum id.
 */
namespace uLegacyParser
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Reflection;
    using System.Reflection.Emit;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using uLegacyParser.Units;
    using static Borland.Delphi.Units.System;
    using static Borland.Vcl.Units.SysUtils;


    internal partial class TParseurPile : IDisposable
    {
        /// <summary>
        /// The stack itself; the top is the last list entry, and the indexer and loops here address
        /// it 1-based from the bottom.
        /// </summary>
        internal TList laPile;
        internal IRespondent FRepondant;
        internal IQuestionnaire fQuestionnaire;
        /// <summary>
        /// Roster row used when reading question answers; starts at 1 and may be moved by
        /// GetOperandeDoubleInternal or set through LigneMatrice.
        /// </summary>
        internal int FLigneMatrice;
        internal IQuotas FQuota;
        internal int FSeed;
        /// <summary>
        /// When true (the constructor default), or when FTamponReponses is null, answers come from
        /// FRepondant; otherwise they come from the buffer.
        /// </summary>
        internal bool FReponsePNT;
        /// <summary>
        /// Name=value list read with get_Values by question name, as the other source of answers.
        /// </summary>
        internal TStringList FTamponReponses;
        /// <summary>
        /// While true, question operands are not read: LignesNumeroMatrice records their block and
        /// row count, and the getters return 1 or "".
        /// </summary>
        internal bool CalculMatrice;
        /// <summary>
        /// Block id of the first question met in row-count mode; -1 means none recorded yet, which
        /// GetNombreLignesMatrice sets before counting.
        /// </summary>
        internal int NumeroMatrice;
        internal int FNombreLignesMatrice;
        /// <summary>
        /// When true, a looping question is read at the respondent's current row; CalculMatricielle
        /// clears it on its copies so the row it sets is used.
        /// </summary>
        internal bool FLireLigneCourante;
        /// <summary>
        /// Set by ImagePile on the copy, so Dispose also frees TQuestion and TVariableAutonome
        /// elements, which are cloned there rather than shared.
        /// </summary>
        internal bool fPileCopiee;
        /// <summary>
        /// When set, a missing numeric answer gives -9999999 instead of 0 in
        /// GetOperandeDoubleInternal; nothing in this class assigns it after construction.
        /// </summary>
        internal bool fUseReplacementValue;
        /// <summary>
        /// Holds the last exception raised for a wrong operand kind, with its NoErreur code, before
        /// it is thrown.
        /// </summary>
        public EParserException ParserException;
        protected internal bool Disposed_;

        /// <summary>
        /// Returns the top element without removing it, or null when the stack is empty.
        /// </summary>
        protected internal TElementSyntaxique GetTeteDePile()
        {
            TList lapile = this.laPile;
            TElementSyntaxique les;
            if (lapile.Count > 0)
            {
                les = (lapile.get_Items(lapile.Count - 1) as TElementSyntaxique);
            }
            else
            {
                les =  (null);
            }
            return les;
        }

        /// <summary>
        /// Replaces the top element in place; on an empty stack nothing happens and the value is
        /// not pushed.
        /// </summary>
        protected internal void SetTeteDePile(TElementSyntaxique value)
        {
            TList lapile = this.laPile;
            if (lapile.Count > 0)
            {
                lapile.set_Items(lapile.Count - 1, value);
            }
        }

        /// <summary>
        /// Index 0 is read as 1, the bottom element. For example, with 3 elements, i = 3 is the
        /// top, and i = 4 or -1 returns null.
        /// </summary>
        protected internal TElementSyntaxique GetElementSyntaxique(int i)
        {
            if (i == 0)
            {
                i = 1;
            }
            TList lapile = this.laPile;
            TElementSyntaxique les;
            if (((lapile.Count == 0) || (i < 0)) || (i > lapile.Count))
            {
                les =  (null);
            }
            else
            {
                les = (lapile.get_Items(i - 1) as TElementSyntaxique);
            }
            return les;
        }

        /// <summary>
        /// Unlike the getter, index 0 is not remapped here, so any i outside 1..Count is ignored
        /// without error.
        /// </summary>
        protected internal void SetElementSyntaxique(int i, TElementSyntaxique value)
        {
            TList lapile = this.laPile;
            if (((lapile.Count != 0) && (i > 0)) && (i <= lapile.Count))
            {
                lapile.set_Items(i - 1, value);
            }
        }

        /// <summary>
        /// Pops the top and throws "Pile Vide" on an empty stack. An element with Priorite &gt; 0
        /// is an operator: it executes against this stack and is freed, and whatever is then on top
        /// is popped instead.
        /// </summary>
        protected internal TElementSyntaxique GetOperande()
        {
            TElementSyntaxique les;
            TList lapile = this.laPile;
            if (lapile.Count > 0)
            {
                les = (lapile.get_Items(lapile.Count - 1) as TElementSyntaxique);
                lapile.Delete(lapile.Count - 1);
            }
            else
            {
                throw new EOperandeException("Pile Vide");
            }
            TList lapile2;
            // If the operator leaves the stack empty, the result stays null.
            if (les.Priorite > 0)
            {
                les.Execute(this);
                les.Free();
                les = null;
                lapile2 = this.laPile;
                if (lapile2.Count > 0)
                {
                    les = (lapile2.get_Items(lapile2.Count - 1) as TElementSyntaxique);
                    lapile2.Delete(lapile2.Count - 1);
                }
            }
            TElementSyntaxique result =  (les);
            return result;
        }

        /// <summary>
        /// Pushes without executing or copying; the stack takes the reference as it is.
        /// </summary>
        protected internal void SetOperande(TElementSyntaxique value)
        {
            TList lapile = this.laPile;
            lapile.Add(value);
        }

        /// <summary>
        /// Pops one operand through GetOperande. A constant gives the text held in its Valeur
        /// bytes, a question gives its answer, and any other kind raises error 6.
        /// </summary>
        protected internal string GetOperandeString()
        {
            TElementSyntaxique les;
            EParserException tparsererr;
            string result = "";
            les = this.GetOperande();
            IQuestionnaireVariable questionquetype;
            if (les is TOperande)
            {
                ShortString contenutype = new ShortString();
                contenutype = les.Valeur;
                result = System.__n433a4fb8f6cf7cb9320e9275(contenutype.Data);
                ((TOperande)(object) les).Free();
            }
            else if (les is TQuestion)
            {
                // In row-count mode the answer is not read; the question only goes through the
                // block check, and "" is returned.
                if (this.CalculMatrice)
                {
                    this.LignesNumeroMatrice(les);
                    result = "";
                }
                else
                {
                    questionquetype = ((TQuestion)(object) les).QuestionQue;
                    // The answer is read from the respondent at the current row unless the buffer
                    // is enabled.
                    if (this.FReponsePNT || (this.FTamponReponses == null))
                    {
                        result = this.FRepondant.GetAnswer(questionquetype.GetName(), this.FLigneMatrice);
                    }
                    else
                    {
                        result = this.FTamponReponses.get_Values(questionquetype.GetName());
                    }
                    ((TQuestion)(object) les).Free();
                }
            }
            else
            {
                // The exception text is the element's Valeur quoted; the element is freed before
                // the throw.
                this.ParserException = new EOperandeException("\"" + System.__n433a4fb8f6cf7cb9320e9275(les.Valeur.Data) + "\"");
                les.Free();
                tparsererr = this.ParserException;
                tparsererr.NoErreur = 6;
                throw  this.ParserException;
            }
            return result;
        }

        /// <summary>
        /// Wraps the string in a new TOperande, storing it in a 256-byte ShortString buffer filled
        /// by the helper with 255 and the value, then pushes it.
        /// </summary>
        protected internal void SetOperandeString([In] string value)
        {
            TElementSyntaxique loperande = new TOperande();
            ShortString valeurtype = new ShortString();
            byte[] tabInit255 = new byte[256];
            System.__nf957b88e6f47dace8bdf982e(ref tabInit255, 255, value);
            valeurtype.Data = tabInit255;
            loperande.Valeur = valeurtype;
            this.SetOperande(loperande);
        }

        /// <summary>
        /// Pops the raw top element without executing it, even when it is an operator. The element
        /// is not freed here.
        /// </summary>
        protected internal string GetOperandeVariableName()
        {
            TList lapile = this.laPile;
            TElementSyntaxique les;
            if (lapile.Count > 0)
            {
                les = (lapile.get_Items(lapile.Count - 1) as TElementSyntaxique);
                lapile.Delete(lapile.Count - 1);
            }
            else
            {
                throw new EOperandeException("Pile Vide");
            }
            string result;
            if (les is TQuestion)
            {
                result = ((TQuestion)(object) les).QuestionQue.GetName();
                // In row-count mode the question is still checked against the recorded block, as
                // the other getters do.
                if (this.CalculMatrice)
                {
                    this.LignesNumeroMatrice(les);
                }
            }
            else
            {
                // For anything that is not a question, the name is the text of the element's
                // FValeur field.
                result = System.__n433a4fb8f6cf7cb9320e9275(les.FValeur.Data);
            }
            return result;
        }

        /// <summary>
        /// Reads a number with the missing-value flag discarded, so an empty answer gives 0 unless
        /// fUseReplacementValue is set.
        /// </summary>
        protected internal double GetOperandeDouble()
        {
            double result;
            bool valueWasMissing = false;
            result = this.GetOperandeDoubleInternal(false, ref valueWasMissing);
            return result;
        }

        /// <summary>
        /// Pops one operand and turns it into a number. Constants give Contenu, standalone
        /// variables give NumericValue, and questions give a parsed answer. Any other kind raises
        /// error 7. valueWasMissing comes back true only when a respondent answer failed to parse
        /// and compared as 0 against "".
        /// </summary>
        protected internal double GetOperandeDoubleInternal(bool emptyQuestionAsMissingValue, ref bool valueWasMissing)
        {
            TElementSyntaxique loperande;
            EParserException tparsererr;
            IQuestionnaireVariable questionquetype;
            double result;
            if (uLegacyParser.gOperandDebug)
            {
                uLegacyParser.WriteDebugLog(Format("TParseurPile.GetOperandeDoubleInternal Starting. EmptyQuestionAsMissingValue: %s, valueWasMissing: %s", new object[] { BoolToStr(emptyQuestionAsMissingValue, true), BoolToStr(valueWasMissing, true) }));
            }
            result = 0;
            valueWasMissing = false;
            loperande = this.GetOperande();
            if (loperande is TOperande)
            {
                result = ((TOperande)(object) loperande).Contenu;
                ((TOperande)(object) loperande).Free();
            }
            else if (loperande is TQuestion)
            {
                questionquetype = ((TQuestion)(object) loperande).QuestionQue;
                if (this.CalculMatrice)
                {
                    this.LignesNumeroMatrice(loperande);
                    if (uLegacyParser.gRosterFunctionsDebug)
                    {
                        uLegacyParser.WriteDebugLog(Format("TParseurPile.GetOperandeDoubleInternal In CalculMatrice block for question [%s]. Nb roster rows: %d", new object[] { questionquetype.GetName(), this.FNombreLignesMatrice }));
                    }
                    // Row-count mode does not read the answer; the 1 returned only stands in so
                    // the caller can go on.
                    result = 1;
                }
                else
                {
                    IRespondent tmprepondant;
                    tmprepondant = this.FRepondant;
                    if (uLegacyParser.gRosterFunctionsDebug)
                    {
                        uLegacyParser.WriteDebugLog(Format("TParseurPile.GetOperandeDoubleInternal In Respondent block for question [%s]. Looping is enabled: %s, LireLigneCourante: %s", new object[] { questionquetype.GetName(), BoolToStr(questionquetype.GetLoopingEnabled(), true), BoolToStr(this.LireLigneCourante, true) }));
                    }
                    // Only the first read of a looping question takes its row from the respondent;
                    // on copies with LireLigneCourante off, the row set from outside is kept.
                    if (questionquetype.GetLoopingEnabled() && this.LireLigneCourante)
                    {
                        this.FNombreLignesMatrice = tmprepondant.GetRowCount(questionquetype.GetName());
                        // A current row past the row count falls back to 1. For example, with a
                        // count of 3 and a current row of 4, row 1 is read.
                        if (tmprepondant.GetCurrentRow(questionquetype.GetName()) <= this.FNombreLignesMatrice)
                        {
                            this.FLigneMatrice = tmprepondant.GetCurrentRow(questionquetype.GetName());
                        }
                        else
                        {
                            this.FLigneMatrice = 1;
                        }
                        if (uLegacyParser.gRosterFunctionsDebug)
                        {
                            uLegacyParser.WriteDebugLog(Format("TParseurPile.GetOperandeDoubleInternal Number of rows: %d, current row: %d", new object[] { this.FNombreLignesMatrice, this.FLigneMatrice }));
                        }
                    }
                    else if (!questionquetype.GetLoopingEnabled())
                    {
                        this.FLigneMatrice = 1;
                    }
                    if (this.FReponsePNT || (this.FTamponReponses == null))
                    {
                        string tmpreponse;
                        tmpreponse = Trim(this.FRepondant.GetAnswer(questionquetype.GetName(), this.FLigneMatrice));
                        // Parsing uses double.TryParse with the current culture's number format;
                        // anything it rejects goes to the missing-value rules below.
                        if (!double.TryParse(tmpreponse, out result))
                        {
                            if (__n5c13c701d68c16d38d30a747(Trim(tmpreponse), "") ==  0)
                            {
                                valueWasMissing = true;
                            }
                            if (uLegacyParser.gOperandDebug)
                            {
                                uLegacyParser.WriteDebugLog(Format("TParseurPile.GetOperandeDoubleInternal EmptyQuestionAsMissingValue: %s, valueWasMissing: %s, fUseReplacementValue: %s", new object[] { BoolToStr(emptyQuestionAsMissingValue, true), BoolToStr(valueWasMissing, true), BoolToStr(this.fUseReplacementValue, true) }));
                            }
                            // Only a missing answer, when neither emptyQuestionAsMissingValue nor
                            // fUseReplacementValue is set, gives 0. Any other unparsable text
                            // gives -9999999. For example, "abc" always gives -9999999, and ""
                            // gives 0 under the defaults.
                            if ((valueWasMissing && !emptyQuestionAsMissingValue) && !this.fUseReplacementValue)
                            {
                                result = 0;
                            }
                            else
                            {
                                result = -9999999;
                            }
                        }
                        if (uLegacyParser.gRosterFunctionsDebug)
                        {
                            uLegacyParser.WriteDebugLog(Format("TParseurPile.GetOperandeDoubleInternal Answer from respondent on row %d: [%s]; result: %g", new object[] { this.FLigneMatrice, tmpreponse, result }));
                        }
                    }
                    else
                    {
                        string tmpreponse;
                        tmpreponse = this.FTamponReponses.get_Values(questionquetype.GetName());
                        // The buffered text goes through the helper with 1 and the question's max
                        // answer count before parsing.
                        tmpreponse = __n96faef23f3f411bd0cf79c45(tmpreponse, 1, questionquetype.GetMaxAnswerCount());
                        try
                        {
                            // StrToFloat raises on text it cannot convert. In this path a blank
                            // answer gives 0 and other bad text gives -9999999, whatever the
                            // flags, and valueWasMissing is not set.
                            result = StrToFloat(Trim(tmpreponse));
                        }
                        catch (Exception)
                        {
                            if (__n5c13c701d68c16d38d30a747(Trim(tmpreponse), "") == 0)
                            {
                                result = 0;
                            }
                            else
                            {
                                result = -9999999;
                            }
                        }
                        if (uLegacyParser.gRosterFunctionsDebug)
                        {
                            uLegacyParser.WriteDebugLog(Format("TParseurPile.GetOperandeDoubleInternal Answer from FTamponReponses: [%s]; result: %g", new object[] { tmpreponse, result }));
                        }
                    }
                }
                ((TQuestion)(object) loperande).Free();
            }
            else if (loperande is TVariableAutonome)
            {
                // Standalone variables give their numeric value directly, with no row or
                // answer-source logic.
                result = ((TVariableAutonome)(object) loperande).NumericValue;
                ((TVariableAutonome)(object) loperande).Free();
            }
            else
            {
                this.ParserException = new EOperandeException("\"" + System.__n433a4fb8f6cf7cb9320e9275(loperande.Valeur.Data) + "\"");
                loperande.Free();
                tparsererr = this.ParserException;
                tparsererr.NoErreur = 7;
                throw  this.ParserException;
            }
            if (uLegacyParser.gOperandDebug)
            {
                uLegacyParser.WriteDebugLog(Format("TParseurPile.GetOperandeDoubleInternal Done. result: %g, value was missing: %s", new object[] { result, BoolToStr(valueWasMissing, true) }));
            }
            return result;
        }

        /// <summary>
        /// Pushes a new numeric constant.
        /// </summary>
        protected internal void SetOperandeDouble(double value)
        {
            TElementSyntaxique loperande = new TOperande();
            ((TOperande)(object) loperande).Contenu = value;
            this.SetOperande(loperande);
        }

        /// <summary>
        /// Only a constant is accepted, and only a Contenu of exactly 1 counts as true, matching
        /// the 1/0 pushed by SetOperandeBooleen. Any other kind raises error 8.
        /// </summary>
        protected internal bool GetOperandeBooleen()
        {
            TElementSyntaxique loperande;
            bool result;
            loperande = this.GetOperande();
            if (loperande is TOperande)
            {
                result = (((TOperande)(object) loperande).Contenu == 1);
                ((TOperande)(object) loperande).Free();
            }
            else
            {
                this.ParserException = new EOperandeException("\"" + System.__n433a4fb8f6cf7cb9320e9275(loperande.Valeur.Data) + "\"");
                loperande.Free();
                EParserException tparsererr1 = this.ParserException;
                tparsererr1.NoErreur = 8;
                throw  this.ParserException;
            }
            return result;
        }

        /// <summary>
        /// Booleans are stored as numeric constants, 1 for true and 0 for false, so arithmetic
        /// operators can consume them as well.
        /// </summary>
        protected internal void SetOperandeBooleen(bool value)
        {
            TElementSyntaxique loperande;
            double tmpbool;
            if (value)
            {
                tmpbool = 1;
            }
            else
            {
                tmpbool = 0;
            }
            loperande = new TOperande();
            ((TOperande)(object) loperande).Contenu = tmpbool;
            this.SetOperande(loperande);
        }

        /// <summary>
        /// Like GetOperandeDoubleInternal but for questions only, with no row adjustment. The
        /// respondent path uses GetNumericAnswer at FLigneMatrice. Non-question operands raise
        /// error 7.
        /// </summary>
        protected internal double GetOperandeQuestionDouble()
        {
            TElementSyntaxique loperande;
            EParserException tparsererr1;
            double result;
            loperande = this.GetOperande();
            if (loperande is TQuestion)
            {
                if (this.CalculMatrice)
                {
                    this.LignesNumeroMatrice(loperande);
                    result = 1;
                }
                else
                {
                    IQuestionnaireVariable questionquetype;
                    questionquetype = ((TQuestion)(object) loperande).QuestionQue;
                    if (this.FReponsePNT || (this.FTamponReponses == null))
                    {
                        result = this.FRepondant.GetNumericAnswer(questionquetype.GetName(), this.FLigneMatrice);
                    }
                    else
                    {
                        string tmpreponse;
                        tmpreponse = this.FTamponReponses.get_Values(questionquetype.GetName());
                        tmpreponse = Trim(tmpreponse);
                        // In the buffer path, a blank answer gives 0 and text StrToFloat rejects
                        // gives -9999999.
                        if (__n5c13c701d68c16d38d30a747(tmpreponse, "") == 0)
                        {
                            result = 0;
                        }
                        else
                        {
                            try
                            {
                                result = StrToFloat(Trim(tmpreponse));
                            }
                            catch (Exception)
                            {
                                result = -9999999;
                            }
                        }
                    }
                }
                ((TQuestion)(object) loperande).Free();
            }
            else
            {
                this.ParserException = new EOperandeException("\"" + System.__n433a4fb8f6cf7cb9320e9275(loperande.Valeur.Data) + "\"");
                loperande.Free();
                tparsererr1 = this.ParserException;
                tparsererr1.NoErreur = 7;
                throw  this.ParserException;
            }
            return result;
        }

        /// <summary>
        /// Pushes a new TQuestion carrying only a numeric content, with no questionnaire variable.
        /// </summary>
        protected internal void SetOperandeQuestionDouble(double value)
        {
            TElementSyntaxique loperande = new TQuestion();
            ((TQuestion)(object) loperande).ContenuDouble = value;
            this.SetOperande(loperande);
        }

        /// <summary>
        /// Returns a question's answer text trimmed, or "" in row-count mode. Non-question operands
        /// raise error 6.
        /// </summary>
        protected internal string GetOperandeQuestionString()
        {
            TElementSyntaxique loperande;
            EParserException tparsererr1;
            string result = "";
            loperande = this.GetOperande();
            if (loperande is TQuestion)
            {
                if (this.CalculMatrice)
                {
                    this.LignesNumeroMatrice(loperande);
                    result = "";
                }
                else
                {
                    IQuestionnaireVariable questionquetype;
                    questionquetype = ((TQuestion)(object) loperande).QuestionQue;
                    if (this.FReponsePNT || (this.FTamponReponses == null))
                    {
                        result = this.FRepondant.GetAnswer(questionquetype.GetName(), this.FLigneMatrice);
                    }
                    else
                    {
                        result = this.FTamponReponses.get_Values(questionquetype.GetName());
                    }
                    result = Trim(result);
                }
                ((TQuestion)(object) loperande).Free();
            }
            else
            {
                this.ParserException = new EOperandeException("\"" + System.__n433a4fb8f6cf7cb9320e9275(loperande.Valeur.Data) + "\"");
                loperande.Free();
                tparsererr1 = this.ParserException;
                tparsererr1.NoErreur = 6;
                throw  this.ParserException;
            }
            return result;
        }

        /// <summary>
        /// Pushes a new TQuestion carrying only a string content.
        /// </summary>
        protected internal void SetOperandeQuestionString([In] string value)
        {
            TElementSyntaxique loperande = new TQuestion();
            ((TQuestion)(object) loperande).ContenuString = value;
            this.SetOperande(loperande);
        }

        protected internal int GetTaille()
        {
            int result = this.laPile.Count;
            return result;
        }

        /// <summary>
        /// Returns the questionnaire variable behind a popped question and frees the TQuestion
        /// wrapper. In row-count mode it also does the block check. Other kinds raise error 10.
        /// </summary>
        protected internal IQuestionnaireVariable GetOperandeQuestion()
        {
            TElementSyntaxique loperande;
            EParserException tparsererr1;
            IQuestionnaireVariable result =  (null);
            loperande = this.GetOperande();
            if (loperande is TQuestion)
            {
                if (this.CalculMatrice)
                {
                    this.LignesNumeroMatrice(loperande);
                }
                result = ((TQuestion)(object) loperande).QuestionQue;
                ((TQuestion)(object) loperande).Free();
            }
            else
            {
                this.ParserException = new EOperandeException("\"" + System.__n433a4fb8f6cf7cb9320e9275(loperande.Valeur.Data) + "\"");
                loperande.Free();
                tparsererr1 = this.ParserException;
                tparsererr1.NoErreur = 10;
                throw  this.ParserException;
            }
            return result;
        }

        protected internal void SetRepondant(IRespondent value)
        {
            this.FRepondant = value;
        }

        protected internal void SetLigneMatrice(int value)
        {
            this.FLigneMatrice = value;
        }

        /// <summary>
        /// Consumes the top operand in row-count mode to learn how many roster rows its questions
        /// span, then leaves row-count mode. NumeroMatrice is reset so the first question met fixes
        /// the block. Because the operand is popped, CalculMatricielle calls this on a copy.
        /// </summary>
        protected internal int GetNombreLignesMatrice()
        {
            this.CalculMatrice = true;
            this.NumeroMatrice = -1;
            this.GetOperandeDouble();
            // This value is set by LignesNumeroMatrice; if the expression holds no question, it
            // keeps whatever it held before.
            int result = this.FNombreLignesMatrice;
            this.CalculMatrice = false;
            return result;
        }

        /// <summary>
        /// Scans from the bottom of the stack and returns the name of the first question with
        /// looping enabled, or "" when there is none.
        /// </summary>
        protected internal string GetMatrixVariableName()
        {
            int tmpi;
            int tmphigh;
            TQuestion tmpquestion;
            string result = "";
            int startvalue = 1;
            tmphigh = this.laPile.Count;
            tmpi = startvalue;

            if (tmpi <= tmphigh)
            {
                // The do-while with tmphigh raised by one runs tmpi from 1 to Count inclusive; the
                // outer test skips it on an empty stack.
                tmphigh++;
                do
                {
                    if (this[tmpi] is TQuestion)
                    {
                        tmpquestion = (this[tmpi] as TQuestion);
                        if (tmpquestion.QuestionQue.GetLoopingEnabled())
                        {
                            result = tmpquestion.QuestionQue.GetName();
                            break;
                        }
                    }
                    tmpi++;
                }
                while (tmpi !=  tmphigh);
            }
            return result;
        }

        /// <summary>
        /// Starts from the respondent's current row in the variable and steps back one row unless
        /// that row is the last and holds an answer. For example, with 5 rows: current row 5 with a
        /// filled answer gives 5, with a blank answer gives 4, and current row 3 gives 2.
        /// </summary>
        protected internal int GetNbLinesWithAnswer(TFonctionMatrice fonction, string variableName)
        {
            int result = this.FRepondant.GetCurrentRow(variableName);
            if (uLegacyParser.gRosterFunctionsDebug)
            {
                uLegacyParser.WriteDebugLog(Format("TParseurPile.GetNbLinesWithAnswer Fonction %s, CurrentVariableName: [%s], CurrentRow: %d, Max Nb Rows: %d", new object[] { TElementSyntaxique.ClassName(System.__nef0726f7190bd53527b35cfc(fonction) as TFonctionMatrice.m), variableName, result, this.FRepondant.GetRowCount(variableName) }));
            }
            if (result == this.FRepondant.GetRowCount(variableName))
            {
                string tmpreponse;
                tmpreponse = Trim(this.FRepondant.GetAnswer(variableName, result));
                // A blank last row is not counted as answered.
                if (__n5c13c701d68c16d38d30a747(tmpreponse, "") == 0)
                {
                    result--;
                }
            }
            else
            {
                result--;
            }
            int tmpnblines = result;
            return tmpnblines;
        }

        /// <summary>
        /// Expects a TQuestion. The first question seen fixes the block id and the row count (from
        /// the respondent's count for that question). A later question from another block is freed
        /// and raises error 19, so one expression cannot mix rosters.
        /// </summary>
        protected internal void LignesNumeroMatrice(TElementSyntaxique ElementSyntaxique)
        {
            IQuestionnaireVariable questionquetype;
            questionquetype = ((TQuestion)(object) ElementSyntaxique).QuestionQue;
            if (this.NumeroMatrice == -1)
            {
                this.NumeroMatrice = questionquetype.GetQuestionBlockId();
                this.FNombreLignesMatrice = this.FRepondant.GetRowCount(questionquetype.GetName());
            }
            else if (this.NumeroMatrice != questionquetype.GetQuestionBlockId())
            {
                this.ParserException = new EOperandeException(questionquetype.GetName());
                ((TQuestion)(object) ElementSyntaxique).Free();
                ElementSyntaxique =  (null);
                this.ParserException.NoErreur = 19;
                throw  this.ParserException;
            }
        }

        /// <summary>
        /// Picks, among available strata, the one with the most remaining capacity: quota minus
        /// frequency, minus online counts when useonlines is set. A quota of 0 or less counts as 0
        /// remaining. Ties keep the earlier id. The result is 0 when Quota is null, the list is
        /// empty, or none is available.
        /// </summary>
        protected internal int GetAvailableStratum(ArrayList strata, bool useonlines)
        {
            int tmpid;
            int tmpi;
            int tmphigh;
            int tmpi1;
            int result = 0;
            if (this.Quota != null)
            {
                // Starting at -1 lets any available stratum win, since its remaining value is at
                // least 0. For example, with strata [3, 7], quota 10 with frequency 4 gives 6 and
                // quota 10 with frequency 2 gives 8, so 7 is returned.
                int tmpval = -1;
                int startvalue = 0;
                tmphigh = strata.Count - 1;
                tmpi = startvalue;
                if (tmpi <= tmphigh)
                {
                    tmphigh++;
                    do
                    {
                        tmpid = (int) strata[tmpi];
                        if (this.StratumIsAvailable(useonlines, tmpid))
                        {
                            int tmpquota = this.Quota.GetQuota(tmpid);
                            if (tmpquota <= 0)
                            {
                                tmpi1 = 0;
                            }
                            else
                            {
                                tmpi1 = this.Quota.GetQuota(tmpid) - this.Quota.GetFrequency(tmpid);
                            }
                            if (useonlines && (tmpquota > 0))
                            {
                                tmpi1 -= this.Quota.GetOnline(tmpid);
                            }
                            if (tmpi1 > tmpval)
                            {
                                tmpval = tmpi1;
                                result = tmpid;
                            }
                        }
                        tmpi++;
                    }
                    while (tmpi !=  tmphigh);
                }
            }
            return result;
        }

        /// <summary>
        /// Removes unavailable ids from the caller's list in place, then returns one of the ids
        /// left at a random index, or 0 if Quota is null.
        /// </summary>
        protected internal int GetAvailableStratumRandom(ArrayList strata, bool useonlines)
        {
            int tmpi;
            int tmpid;
            int result = 0;
            if (this.Quota != null)
            {
                tmpi = 0;
                // The index only advances when an entry is kept, because RemoveAt shifts the next
                // entry into the current slot.
                while (tmpi <= (strata.Count - 1))
                {
                    tmpid = (int) strata[tmpi];
                    if (this.StratumIsAvailable(useonlines, tmpid))
                    {
                        tmpi++;
                    }
                    else
                    {
                        strata.RemoveAt(tmpi);
                    }
                }
                tmpi = System.Random(strata.Count);
                // This check leaves the result at 0 when every stratum was removed.
                if (tmpi < strata.Count)
                {
                    result = (int) strata[tmpi];
                }
            }
            return result;
        }

        /// <summary> Creates a new object of type TParseurPile. </summary>
        public TParseurPile()
        {
            // Defaults: answers come from the respondent, row 1, current-row reading on, row-count
            // mode off, and elements treated as shared rather than owned.
            this.laPile = new TList();
            this.FReponsePNT = true;
            this.CalculMatrice = false;
            this.FLigneMatrice = 1;
            this.FLireLigneCourante = true;
            this.fPileCopiee = false;
            this.fUseReplacementValue = false;
        }

        /// <summary> Delphi destructor Destroy </summary>
        public virtual void Dispose()
        {
            int tmpi;
            int tmphigh;

            // Frees owned elements and then the list; Disposed_ makes a second call do nothing.
            // Questions and standalone variables are only freed on copies made by ImagePile, where
            // they are clones.
            if (!this.Disposed_)
            {
                int startvalue = 1;
                tmphigh = this.laPile.Count;
                tmpi = startvalue;
                if (tmpi <= tmphigh)
                {
                    tmphigh++;
                    do
                    {
                        if ((!(this[tmpi] is TQuestion) && !(this[tmpi] is TVariableAutonome)) || this.fPileCopiee)
                        {
                            this[tmpi].Free();
                        }
                        tmpi++;
                    }
                    while (tmpi !=  tmphigh);
                }
                this.laPile.Free();
                this.Disposed_ = true;
            }
        }

        /// <summary> Methode permettant d'acceder a la tete de pile </summary>
        public TElementSyntaxique DepilerTeteDePile()
        {
            // Pops without executing operators and returns null on an empty stack, unlike
            // GetOperande, which executes and throws.
            TList lapile = this.laPile;
            TElementSyntaxique les;
            if (lapile.Count > 0)
            {
                les = (lapile.get_Items(lapile.Count - 1) as TElementSyntaxique);
                lapile.Delete(lapile.Count - 1);
            }
            else
            {
                les =  (null);
            }
            return les;
        }

        /// <summary>
        /// Methode permettant d'empiler un element syntaxique dans la pile
        /// </summary>
        public void Empiler(TElementSyntaxique value)
        {
            TList lapile = this.laPile;
            lapile.Add(value);
        }

        /// <summary>
        /// Methode permettant de depiler tous les elements syntaxiques de la pile
        /// </summary>
        public string DepilerTout()
        {
            // Concatenates element texts in pop order, top first, and leaves the stack empty.
            TElementSyntaxique les;
            string result = "";
            TList lapile = this.laPile;
            while (lapile.Count > 0)
            {
                les = this.DepilerTeteDePile();
                result += System.__n433a4fb8f6cf7cb9320e9275(les.Valeur.Data);
            }
            return result;
        }

        /// <summary>
        /// Methode permettant de vider la pile
        /// </summary>
        public void ClearPile()
        {
            // Drops all references without freeing the elements.
            this.laPile.Clear();
        }

        /// <summary>
        /// Visualiser le contenu de la pile
        /// </summary>
        public string Contenu()
        {
            // Lists element texts from bottom to top, each followed by a space.
            int tmpi;
            int tmphigh;
            TElementSyntaxique tmpelementsyntaxique;
            TList lapile;
            string result = "";
            lapile = this.laPile;
            int startvalue = 0;
            tmphigh = lapile.Count - 1;
            tmpi = startvalue;
            if (tmpi <= tmphigh)
            {
                tmphigh++;
                do
                {
                    tmpelementsyntaxique = (lapile.get_Items(tmpi) as TElementSyntaxique);
                    result = result + System.__n433a4fb8f6cf7cb9320e9275(tmpelementsyntaxique.Valeur.Data) +
                             " ";
                    tmpi++;
                }
                while (tmpi !=  tmphigh);
            }
            return result;
        }

        /// <summary>
        /// A stratum is open when Quota reports it not closed and either its quota is 0 or less, or
        /// its frequency (plus online when UseOnlines is set) is still below the quota. For
        /// example, quota 10, frequency 8 and online 2 are full with onlines counted and open
        /// without. Quota must not be null here.
        /// </summary>
        public bool StratumIsAvailable(bool UseOnlines, int id)
        {
            bool result;
            int tmpi3;
            int tmpi;
            result = this.Quota.IsClosed(id) == false;
            if (result)
            {
                tmpi3 = this.Quota.GetFrequency(id);
                if (UseOnlines)
                {
                    tmpi3 = tmpi3 + this.Quota.GetOnline(id);
                }
                tmpi = this.Quota.GetQuota(id);
                bool tmp;
                if ((tmpi > 0) && (tmpi3 >= tmpi))
                {
                    tmp = false;
                }
                else
                {
                    tmp = true;
                }
                result = tmp;
            }
            return result;
        }

        /// <summary>
        /// Fills image with a clone of every element in bottom-to-top order and copies the
        /// respondent, row, quota, seed and questionnaire. The answer buffer, ReponsePNT, row-count
        /// and replacement settings are not copied, so the image uses its own values. The image
        /// owns the clones, so evaluating it does not touch this stack.
        /// </summary>
        public void ImagePile(ref TParseurPile image)
        {
            object tmptelementsyntaxique;
            int tmpindex;
            int tmphigh;
            // Existing entries of image are removed without being freed before the copy.
            image.laPile.Clear();
            int startvalue = 1;
            tmphigh = this.laPile.Count;
            tmpindex = startvalue;

            if (tmpindex <= tmphigh)
            {
                tmphigh++;
                do
                {
                    tmptelementsyntaxique = this[tmpindex].clone();
                    image.laPile.Add(tmptelementsyntaxique);
                    tmpindex++;
                }
                while (tmpindex !=  tmphigh);
            }
            image.FRepondant = this.FRepondant;
            image.FLigneMatrice = this.FLigneMatrice;
            image.Quota = this.Quota;
            image.Seed = this.Seed;
            image.fPileCopiee = true;
            image.fQuestionnaire = this.fQuestionnaire;
        }

        /// <summary>
        /// Copies only the cloned elements and the seed, leaving the respondent, quota, row and
        /// questionnaire of image as they were.
        /// </summary>
        public void ImagePileThreadSafe(ref TParseurPile image)
        {
            object tmptelementsyntaxique;
            int tmpindex;
            int tmphigh;
            image.laPile.Clear();
            int startvalue = 1;
            tmphigh = this.laPile.Count;
            tmpindex = startvalue;

            if (tmpindex <= tmphigh)
            {
                tmphigh++;
                do
                {
                    tmptelementsyntaxique = this[tmpindex].clone();
                    image.laPile.Add(tmptelementsyntaxique);
                    tmpindex++;
                }
                while (tmpindex != tmphigh);
            }
            image.fPileCopiee = true;
            image.Seed = this.Seed;
        }

        /// <summary>
        /// Replaces the top expression by a roster aggregate. For each row, a fresh clone of the
        /// stack is evaluated at that row, and each value goes to Fonction.Calculer. The loop stops
        /// at the first -9999999, which becomes the result, or once the counted answered rows are
        /// done.
        /// </summary>
        public void CalculMatricielle(TFonctionMatrice Fonction)
        {
            int tmpnbrows;
            int tmpindex;
            int tmphigh;
            double tmprow;
            double tmpresult = default(double);
            TParseurPile tmpaparseur;
            bool valuewasmissinginternal = default(bool);
            string objectifnamestr = default(string);
            string tmpmatrixvarname;
            int nblinesansweredstr = default(int);
            Exception exc0;


            try
            {
                if (uLegacyParser.gRosterFunctionsDebug)
                {
                    uLegacyParser.WriteDebugLog(Format("TParseurPile.CalculMatricielle Fonction %s, Var du parser: FNombreLignesMatrice: %d, FLigneMatrice: %d", new object[] { TElementSyntaxique.ClassName(System.__nef0726f7190bd53527b35cfc(Fonction) as TFonctionMatrice.m), this.FNombreLignesMatrice, this.FLigneMatrice }));
                }

                // The answered-row count comes from the first looping question in the stack. Any
                // exception here is only logged, which leaves nblinesansweredstr at 0.
                tmpmatrixvarname = this.GetMatrixVariableName();
                nblinesansweredstr = this.GetNbLinesWithAnswer(Fonction, tmpmatrixvarname);
                if (uLegacyParser.gRosterFunctionsDebug)
                {
                    uLegacyParser.WriteDebugLog(Format("TParseurPile.CalculMatricielle Last answer: [%s], Nb lines with answer: %d", new object[] { objectifnamestr, nblinesansweredstr }));
                }
            }
            catch (Exception e)
            {
                exc0 = e;
                if (uLegacyParser.gRosterFunctionsDebug)
                {
                    uLegacyParser.WriteDebugLog(Format("TParseurPile.CalculMatricielle Exception class %s, msg: %s", new object[] { TObjectHelper.ClassName(System.__nef0726f7190bd53527b35cfc(exc0)), exc0.Message }));
                }
            }
            if (uLegacyParser.gRosterFunctionsDebug)
            {
                uLegacyParser.WriteDebugLog(Format("TParseurPile.CalculMatricielle Fonction %s, Var du parser (apres donnees): FNombreLignesMatrice: %d, FLigneMatrice: %d", new object[] { TElementSyntaxique.ClassName(System.__nef0726f7190bd53527b35cfc(Fonction) as TFonctionMatrice.m), this.FNombreLignesMatrice, this.FLigneMatrice }));
            }
            // A first copy is used only to count rows, because GetNombreLignesMatrice pops its
            // operand.
            tmpaparseur = new TParseurPile();
            this.ImagePile(ref tmpaparseur);
            tmpnbrows = tmpaparseur.NombreLignesMatrice;
            // With no rows at least one pass is made, so a non-roster expression is still
            // evaluated once.
            if (tmpnbrows == 0) tmpnbrows = 1;
            Fonction.InitialiserCalcul(ref tmpresult);
            int tmprowcurrentline = 1;

            int startvalue = 1;
            tmphigh = tmpnbrows;
            tmpindex = startvalue;

            if (tmpindex <= tmphigh)
            {
                tmphigh++;
                do
                {
                    // Each row needs a new copy because evaluating pops and frees the cloned
                    // elements.
                    tmpaparseur.Free();
                    tmpaparseur = new TParseurPile();
                    this.ImagePile(ref tmpaparseur);
                    // With current-row reading off, the row set on the next line is kept for
                    // looping questions.
                    tmpaparseur.LireLigneCourante = false;
                    tmpaparseur.LigneMatrice = tmpindex;
                    tmprow = tmpaparseur.GetOperandeDoubleInternal(false, ref valuewasmissinginternal);
                    tmpaparseur.LireLigneCourante = true;
                    if (uLegacyParser.gRosterFunctionsDebug)
                    {
                        uLegacyParser.WriteDebugLog(Format("TParseurPile.CalculMatricielle LaReponse: [%s]", new object[] { tmprow }));
                    }
                    if (tmprow != -9999999)
                    {
                        Fonction.Calculer(ref tmpresult, ref tmprow, tmpindex);
                    }
                    else
                    {
                        // One missing row value makes the whole aggregate -9999999 instead of
                        // folding a partial result.
                        tmpresult = -9999999;
                        if (uLegacyParser.gRosterFunctionsDebug)
                        {
                            uLegacyParser.WriteDebugLog("TParseurPile.CalculMatricielle >>> Exiting because laReponse = VALEUR_MANQUANTE");
                        }
                        break;
                    }
                    if (uLegacyParser.gRosterFunctionsDebug)
                    {
                        uLegacyParser.WriteDebugLog(Format("TParseurPile.CalculMatricielle LigneMatrice: %d", new object[] { this.FLigneMatrice }));
                    }
                    tmprowcurrentline++;
                    // For example, with 5 rows and 3 answered, rows 1 to 3 are used and the loop
                    // exits when the counter reaches 4. With a count of 0 or less, only row 1 is
                    // used.
                    if (tmprowcurrentline > nblinesansweredstr)
                    {
                        if (uLegacyParser.gRosterFunctionsDebug)
                        {
                            uLegacyParser.WriteDebugLog(Format("TParseurPile.CalculMatricielle >>> Exiting because Nb lines with answer was treated. workCurrentLine: %d", new object[] { tmprowcurrentline }));
                        }
                        break;
                    }
                    tmpindex++;
                }
                while (tmpindex !=  tmphigh);
            }
            tmpaparseur.Free();

            // Reading OperandeDouble pops and evaluates the original expression so it can be
            // replaced by the pushed aggregate; the value read is discarded.
            double ignoredOperand = this.OperandeDouble;
            this.OperandeDouble = tmpresult;
        }

        [Browsable(false)]
        public TElementSyntaxique TeteDePile
        {
            get
            {
                TElementSyntaxique result = this.GetTeteDePile();
                return result;
            }

            set { this.SetTeteDePile(value); }
        }

        [Browsable(false)]
        public int Seed
        {
            get
            {
                int result = this.FSeed;
                return result;
            }

            set { this.FSeed = value; }
        }

        /// <summary>
        /// The indexer is 1-based from the bottom; see GetElementSyntaxique and
        /// SetElementSyntaxique for how 0 and out-of-range indexes are handled.
        /// </summary>
        [IndexerName("ElementSyntaxique")]
        [Browsable(false)]
        public TElementSyntaxique this[int i]
        {
            get
            {
                TElementSyntaxique result = this.GetElementSyntaxique(i);
                return result;
            }

            set { this.SetElementSyntaxique(i, value); }
        }

        [Browsable(false)]
        public string OperandeString
        {
            get
            {
                string result = this.GetOperandeString();
                return result;
            }

            [param: In]
            set { this.SetOperandeString(value); }
        }

        /// <summary>
        /// Reading this property pops and evaluates the top operand, so each read consumes a value;
        /// writing pushes a new constant.
        /// </summary>
        [Browsable(false)]
        public double OperandeDouble
        {
            get
            {
                double result = this.GetOperandeDouble();
                return result;
            }

            set { this.SetOperandeDouble(value); }
        }

        [Browsable(false)]
        public bool OperandeBooleen
        {
            get
            {
                bool result = this.GetOperandeBooleen();
                return result;
            }

            set { this.SetOperandeBooleen(value); }
        }

        [Browsable(false)]
        public double OperandeQuestionDouble
        {
            get
            {
                double result = this.GetOperandeQuestionDouble();
                return result;
            }

            set { this.SetOperandeQuestionDouble(value); }
        }

        [Browsable(false)]
        public string OperandeQuestionString
        {
            get
            {
                string result = this.GetOperandeQuestionString();
                return result;
            }

            [param: In]
            set { this.SetOperandeQuestionString(value); }
        }

        /// <summary>
        /// Reading this pops the top operand in row-count mode, so it is meant for a copy of the
        /// stack, as CalculMatricielle does.
        /// </summary>
        [Browsable(false)]
        public int NombreLignesMatrice
        {
            get
            {
                int result = this.GetNombreLignesMatrice();
                return result;
            }
        }

        [Browsable(false)]
        public int Taille
        {
            get
            {
                int result = this.GetTaille();
                return result;
            }
        }

        /// <summary>
        /// Read-only, and each read pops a question from the stack.
        /// </summary>
        [Browsable(false)]
        public IQuestionnaireVariable OperandeQuestion
        {
            get
            {
                IQuestionnaireVariable result = this.GetOperandeQuestion();
                return result;
            }
        }

        [Browsable(false)]
        public IRespondent LeRepondant
        {
            get
            {
                IRespondent result = this.FRepondant;
                return result;
            }

            set { this.SetRepondant(value); }
        }

        [Browsable(false)]
        public int LigneMatrice
        {
            get
            {
                int result = this.FLigneMatrice;
                return result;
            }

            set { this.SetLigneMatrice(value); }
        }

        [Browsable(false)]
        public IQuotas Quota
        {
            get
            {
                IQuotas result = this.FQuota;
                return result;
            }

            set { this.FQuota = value; }
        }

        [Browsable(false)]
        public bool ReponsePNT
        {
            get
            {
                bool result = this.FReponsePNT;
                return result;
            }

            set { this.FReponsePNT = value; }
        }

        [Browsable(false)]
        public TStringList TamponReponses
        {
            get
            {
                TStringList result = this.FTamponReponses;
                return result;
            }

            set { this.FTamponReponses = value; }
        }

        [Browsable(false)]
        public bool LireLigneCourante
        {
            get
            {
                bool result = this.FLireLigneCourante;
                return result;
            }

            set { this.FLireLigneCourante = value; }
        }

        /// <summary>
        /// Releases this object through TObjectHelper.Free, as the other Delphi objects here are
        /// released.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(__na21253d601aa31a4612b438b))]
        public __na21253d601aa31a4612b438b ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        [TMethod(4u)]
        public static string ClassName(e Self)
        {
            return TObjectHelper.ClassName((__na21253d601aa31a4612b438b) Self);
        }

        [TMethod(4u)]
        public static bool ClassNameIs(e Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs((__na21253d601aa31a4612b438b) Self, Name);
        }

        [TMethod(4u)]
        [return: TAliasType(typeof(__na21253d601aa31a4612b438b))]
        public static __na21253d601aa31a4612b438b ClassParent(e Self)
        {
            return TObjectHelper.ClassParent((__na21253d601aa31a4612b438b) Self);
        }

        [TMethod(4u)]
        public static Type ClassInfo(e Self)
        {
            return TObjectHelper.ClassInfo((__na21253d601aa31a4612b438b) Self);
        }

        [TMethod(4u)]
        public static bool InheritsFrom(e Self, __na21253d601aa31a4612b438b AClass)
        {
            return TObjectHelper.InheritsFrom((__na21253d601aa31a4612b438b) Self, AClass);
        }

        [TMethod(4u)]
        public static MemberInfo MethodAddress(e Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress((__na21253d601aa31a4612b438b) Self, AName);
        }

        [TMethod(4u)]
        public static string MethodName(e Self, MemberInfo ACode)
        {
            return TObjectHelper.MethodName((__na21253d601aa31a4612b438b) Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Makes sure the uLegacyParser class initialisation has run before this type is used,
        /// since its debug flags and logger are read here.
        /// </summary>
        static TParseurPile()
        {
            RuntimeHelpers.RunClassConstructor(typeof(uLegacyParser).TypeHandle);
        }
    }
}
