/*
 * Parses survey expressions against a questionnaire's variable names, checks that they are valid,
 * and evaluates them. TLegacyParser builds a fresh TEquation for each request and hands it to
 * TIzuParseur.Postfixer, which fills the equation's postfix stack FPile. It returns either a
 * TLegacyExpression wrapping that equation or, in GetExecutionStack, a text dump of the stack.
 * While parsing, every public parser method sets the global decimal separator to "." and then
 * restores it. TEquation later evaluates the stack by copying it into a working stack and
 * executing the top element, taking the seed and questionnaire from its leParseur.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace uLegacyParser
{
    /// <summary>
    /// Entry point that turns expression text into a parsed TEquation and reports the outcome.
    /// </summary>
    public class TLegacyParser
    {
        /// <summary>
        /// Validates codes by passing SkipCodeValidation as false to the overload below.
        /// </summary>
        public ILegacyExpression Parse(string Expression, IQuestionnaire Questionnaire)
        {
            ILegacyExpression result = Parse(Expression, Questionnaire, false);
            return result;
        }

        /// <summary>
        /// Loads every questionnaire variable name into the equation's Questions list before
        /// parsing. On a Postfixer failure, the error id and message are copied from the equation's
        /// NoErreur and Erreur. Any exception instead gives error id -1 with the exception message.
        /// Either way the wrapper is returned, so callers must check its valid flag rather than
        /// expect an exception.
        /// </summary>
        public ILegacyExpression Parse(string Expression, IQuestionnaire Questionnaire, bool SkipCodeValidation)
        {
            TLegacyExpression result;
            TIzuParseur izuParseur;
            ILegacyExpression result2;
            TEquation parseur = new TEquation();
            result = new TLegacyExpression(parseur);
            result2 = result;
            char oldSep = new char();
            try
            {
                // Forces "." so numeric literals parse the same in every locale; only the first
                // character of the previous separator is kept for the restore below.
                oldSep = SysUtils.DecimalSeparator[0];
                SysUtils.DecimalSeparator = ".";
                izuParseur = new TIzuParseur(Questionnaire);
                izuParseur.SkipCodeValidation = SkipCodeValidation;
                // With zero variables, stop is -1 and no names are added.
                for (int i = 0, stop = Questionnaire.GetVariableCount() - 1; i <= stop; i++)
                    parseur.Questions.Add(Questionnaire.GetVariableName(i));
                parseur.Text = Expression;
                // Resets the stack's row to 0; the TEquation constructor starts it at 1.
                parseur.LigneMatrice = 0;
                // The second argument is false here and true in ExtractVariableNames; that flag is
                // the only Postfixer difference between the two methods.
                if (izuParseur.Postfixer(ref parseur, false))
                {
                    result.fValid = true;
                }
                else
                {
                    result.fValid = false;
                    result.fErrorId = parseur.NoErreur;
                    result.fErrorMessage = parseur.Erreur;
                }
            }
            catch (Exception e)
            {
                result.fValid = false;
                result.fErrorId = -1;
                result.fErrorMessage = e.Message;
            }
            SysUtils.DecimalSeparator = oldSep.ToString();
            return result2;
        }

        /// <summary>
        /// Same flow and error handling as Parse, but TIzuParseur is built with a null
        /// questionnaire, no variable names are loaded into Questions, and Postfixer receives true.
        /// </summary>
        public ILegacyExpression ExtractVariableNames(string Expression, IQuestionnaire Questionnaire)
        {
            TLegacyExpression result;
            TIzuParseur izuParseur;
            char oldSep = new char();
            ILegacyExpression result2;
            TEquation parseur = new TEquation();
            result = new TLegacyExpression(parseur);
            result2 = result;
            try
            {
                oldSep = SysUtils.DecimalSeparator[0];
                SysUtils.DecimalSeparator = ".";
                izuParseur = new TIzuParseur(null);
                parseur.Text = Expression;
                parseur.LigneMatrice = 0;
                if (izuParseur.Postfixer(ref parseur, true))
                {
                    result.fValid = true;
                }
                else
                {
                    result.fValid = false;
                    result.fErrorId = parseur.NoErreur;
                    result.fErrorMessage = parseur.Erreur;
                }
            }
            catch (Exception e)
            {
                result.fValid = false;
                result.fErrorId = -1;
                result.fErrorMessage = e.Message;
            }
            SysUtils.DecimalSeparator = oldSep.ToString();
            return result2;
        }

        /// <summary>
        /// Parses with code validation skipped and renders the postfix stack as a bracketed list of
        /// entries built from JsonFormats.json. If Postfixer fails, the loop is skipped and the
        /// result is "[]".
        /// </summary>
        public string GetExecutionStack(string Expression, IQuestionnaire Questionnaire)
        {
            string result;
            TEquation parseur = new TEquation();
            int i;
            TElementSyntaxique element;
            TIzuParseur izuParseur;
            result = "";
            char oldSep = SysUtils.DecimalSeparator[0];
            SysUtils.DecimalSeparator = ".";
            izuParseur = new TIzuParseur(Questionnaire);
            try
            {
                izuParseur.SkipCodeValidation = true;
                for (int j = 0, stop = Questionnaire.GetVariableCount() - 1; j <= stop; j++)
                    parseur.Questions.Add(Questionnaire.GetVariableName(j));
                parseur.Text = Expression;
                parseur.LigneMatrice = 0;
                if (izuParseur.Postfixer(ref parseur, false))
                {
                    // Walks laPile from the last index down to 0, so the element at index 0 comes
                    // out last.
                    for (i = parseur.FPile.laPile.Count - 1; i >= 0; i += -1)
                    {
                        element = parseur.FPile.laPile[i] as TElementSyntaxique;
                        string arity;
                        // Functions report their argument count; every other element reports "0".
                        if (element is TFonction)
                            arity = ((element as TFonction).FNombreArguments).ToString();
                        else
                            arity = "0";
                        string comma;
                        // Only the final entry (index 0) omits the separator; with three elements,
                        // indices 2 and 1 get a comma and index 0 does not.
                        if (i > 0)
                            comma = ",";
                        else
                            comma = "";
                        // Arguments in order: class name, priority, value from GetValeur, arity,
                        // and the trailing comma; the format string decides the layout.
                        result += SysUtils.Format(JsonFormats.json, new object[] { TObjectHelper.ClassName(element.ClassType()), element.Priorite, element.GetValeur(), arity, comma });
                    }
                }
            }
            finally
            {
                izuParseur.Free();
            }
            result = "[" + result + "]";
            SysUtils.DecimalSeparator = oldSep.ToString();
            return result;
        }
    }

    /// <summary>
    /// Holds one expression's text, its postfix stack, the name lists used while parsing, and the
    /// last error, and evaluates the stack with Calcul or CalculThreadSafe.
    /// </summary>
    internal class TEquation : IDisposable
    {
        internal string FText;
        /// <summary>
        /// Postfix stack filled by the parser; respondent, row and quota are stored on it, not on
        /// the equation.
        /// </summary>
        internal TParseurPile FPile;
        internal TIzuParseur leParseur;
        internal TStringList FQuestions;
        /// <summary>
        /// Its objects are freed by ClearVariables; the constructor leaves it null until
        /// SetListeVariables assigns a list.
        /// </summary>
        internal TStringList FVariablesAutonomes;
        internal string FErreur;
        internal int FNQuestions;
        internal int FNoErreur;
        internal int FPositionErreur;
        /// <summary>
        /// Distinct question elements found in FPile, rebuilt on demand by GetFNQuestions.
        /// </summary>
        internal TListQuestion LesQuestions;
        /// <summary>
        /// Cleared whenever the text really changes; IsUsed answers false while it is false.
        /// </summary>
        internal bool FIsParsed;
        internal int FNoRepondant;
        internal bool FReponsePNT;
        internal TStringList FTamponReponses;
        internal bool CanDestroyFQuestions;
        protected internal bool Disposed_;

        /// <summary>
        /// Accepts i only in 1..FNQuestions; with FNQuestions 3, i = 0 or 4 returns "", as does any
        /// i before LesQuestions exists.
        /// </summary>
        protected internal string GetLaQuestion(int i)
        {
            string Result = null;
            if (LesQuestions == null || i <= 0 || i > FNQuestions)
                Result = "";
            else
                Result = (LesQuestions[i].Valeur.ToString());
            return Result;
        }

        /// <summary>
        /// Creates the list lazily on first access.
        /// </summary>
        protected internal TStringList GetQuestions()
        {
            if (FQuestions == null)
                FQuestions = new TStringList();
            TStringList Result = FQuestions;
            return Result;
        }

        /// <summary>
        /// Frees the object owned by entry 0 and then deletes that entry until the list is empty;
        /// FVariablesAutonomes must already be assigned.
        /// </summary>
        protected internal void ClearVariables()
        {
            while (FVariablesAutonomes.Count > 0)
            {
                TObjectHelper.Free(FVariablesAutonomes.get_Objects(0));
                FVariablesAutonomes.Delete(0);
            }
        }

        /// <summary>
        /// Scans FPile positions 1..Taille and adds each TQuestion whose upper-cased value IndexOf
        /// does not yet find, so repeated references count once. It then returns the count and
        /// stores it in FNQuestions. With a null FPile it returns 0 and leaves FNQuestions and
        /// LesQuestions untouched.
        /// </summary>
        protected internal int GetFNQuestions()
        {
            int Result = 0;
            TElementSyntaxique element;
            if (FPile != null)
            {
                if (LesQuestions == null)
                    LesQuestions = new TListQuestion();
                else
                    LesQuestions.Clear();
                // Sorted is set before adding so the IndexOf lookups below search a sorted list.
                LesQuestions.Sorted = true;
                for (int i = 1, stop = FPile.Taille; i <= stop; i++)
                {
                    element = FPile[i];
                    if (element is TQuestion)
                        if (LesQuestions.IndexOf(SysUtils.UpperCase(element.Valeur.ToString())) < 0)
                        {
                            ++Result;
                            TQuestion question = (TQuestion)element;
                            LesQuestions.AddQuestion(question);
                        }
                }
                FNQuestions = Result;
            }
            return Result;
        }

        /// <summary>
        /// This setter and the getters and setters below forward to FPile, so row, respondent and
        /// quota changes affect the shared stack that Calcul copies.
        /// </summary>
        protected internal void SetRepondant(IRespondent value)
        {
            FPile.LeRepondant = value;
        }

        protected internal IRespondent GetRepondant()
        {
            IRespondent result = FPile.LeRepondant;
            return result;
        }

        protected internal void SetLigneMatrice(int value)
        {
            FPile.LigneMatrice = value;
        }

        protected internal int GetLigneMatrice()
        {
            int result = FPile.LigneMatrice;
            return result;
        }

        /// <summary>
        /// Null and "" count as equal, so assigning either to an empty text keeps FIsParsed.
        /// </summary>
        protected internal void SetText([In] string value)
        {
            if ((FText ?? "") != (value ?? ""))
            {
                FText = value;
                FIsParsed = false;
            }
        }

        protected internal void SetQuota(IQuotas value)
        {
            FPile.Quota = value;
        }

        protected internal IQuotas GetQuota()
        {
            IQuotas result = FPile.Quota;
            return result;
        }

        /// <summary>
        /// The stack starts at row 1. FQuestions is set to null and then replaced by a
        /// TListQuestion, so GetQuestions never creates a list for a freshly built equation.
        /// </summary>
        public TEquation()
        {
            FText = "";
            FPile = new TParseurPile();
            FErreur = "";
            FNQuestions = 0;
            FPile.LigneMatrice = 1;
            FReponsePNT = false;
            CanDestroyFQuestions = false;
            FIsParsed = false;
            FQuestions = null;
            LesQuestions = null;
            FTamponReponses = null;
            FVariablesAutonomes = null;
            FQuestions = new TListQuestion();
        }

        /// <summary>
        /// The Disposed_ flag makes repeat calls no-ops. The stack, FQuestions and LesQuestions are
        /// freed, while FTamponReponses is only dropped and FVariablesAutonomes is left alone.
        /// </summary>
        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                FPile.Free();
                FQuestions.Free();
                if (LesQuestions != null)
                    LesQuestions.Free();
                FTamponReponses = null;
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Returns 0 without work when an error is recorded or the stack is empty. Otherwise FPile
        /// is imaged into a working stack, its top element is popped and executed there, and FPile
        /// itself stays intact for the next call. The seed goes from leParseur into FPile before
        /// the run and back afterwards, so random state carries across calls.
        /// </summary>
        public double Calcul()
        {
            TElementSyntaxique spe = null;
            EOperandeException e;
            double Result = 0;
            TParseurPile pileTravail = default(TParseurPile);
            if (FNoErreur > 0 || FPile.Taille <= 0)
                return Result;
            try
            {
                FPile.Seed = leParseur.Seed;
                pileTravail = new TParseurPile();
                FPile.fQuestionnaire = leParseur.fQuestionnaire;
                FPile.ImagePile(ref pileTravail);
                pileTravail.ReponsePNT = ReponsePNT;
                pileTravail.TamponReponses = FTamponReponses;
                spe = pileTravail.DepilerTeteDePile();
                spe.Execute(pileTravail);
                FPile.Seed = pileTravail.Seed;
                leParseur.Seed = FPile.Seed;
                // Anything left on the working stack is the result. Otherwise the popped element's
                // own type decides it, and an element of any other type yields 0.
                if (pileTravail.Taille > 0)
                {
                    Result = pileTravail.OperandeDouble;
                }
                else if (spe is TOperande)
                {
                    Result = ((TOperande)spe).Contenu;
                }
                else if (spe is TQuestion)
                {
                    IQuestionnaireVariable q = ((TQuestion)spe).QuestionQue;
                    IRespondent respondent = LeRepondant;
                    // For a looping question, a positive current row from the respondent replaces
                    // the working row before the answer is read.
                    if (q.GetLoopingEnabled() && respondent.GetCurrentRow(q.GetName()) > 0)
                        pileTravail.LigneMatrice = respondent.GetCurrentRow(q.GetName());
                    Result = respondent.GetNumericAnswer(q.GetName(), pileTravail.LigneMatrice);
                }
                else if (spe is TVariableAutonome)
                {
                    Result = ((TVariableAutonome)spe).NumericValue;
                }
            }
            catch (EOperandeException ee)
            {
                // Only EOperandeException is caught; other exceptions propagate. Once NoErreur is
                // positive, later Calcul calls return 0 immediately.
                e = ee;
                NoErreur = e.NoErreur;
                PositionErreur = e.PositionErreur;
                if (NoErreur > 0)
                {
                    // A positive error number also selects extra text from leParseur at row
                    // NoErreur-1, column 1.
                    Erreur = e.Message + " " + leParseur[NoErreur - 1, 1];
                }
                else
                {
                    Erreur = e.Message;
                }
                Result = 0;
            }
            // The popped element and the working stack are freed after every evaluation,
            // successful or caught.
            TObjectHelper.Free(spe);
            TObjectHelper.Free(pileTravail);
            pileTravail = null;
            return Result;
        }

        /// <summary>
        /// Same evaluation as Calcul, but the respondent and quotas arrive as arguments and are set
        /// only on the working copy, which is built by ImagePileThreadSafe with row 0. FPile's own
        /// respondent and quota are not read. Seeds, error fields and the global decimal separator
        /// are still written.
        /// </summary>
        public double CalculThreadSafe(IRespondent Respondent, IQuotas Quotas)
        {
            TElementSyntaxique spe = null;
            EOperandeException e;
            double Result = 0;
            char oldSep = new char();
            TParseurPile pileTravail = default(TParseurPile);
            if (FNoErreur > 0 || FPile.Taille <= 0)
                return Result;
            try
            {
                oldSep = SysUtils.DecimalSeparator[0];
                SysUtils.DecimalSeparator = ".";
                pileTravail = new TParseurPile();
                FPile.ImagePileThreadSafe(ref pileTravail);
                pileTravail.Quota = Quotas;
                pileTravail.LeRepondant = Respondent;
                pileTravail.LigneMatrice = 0;
                pileTravail.fQuestionnaire = leParseur.fQuestionnaire;
                pileTravail.ReponsePNT = ReponsePNT;
                pileTravail.TamponReponses = FTamponReponses;
                spe = pileTravail.DepilerTeteDePile();
                spe.Execute(pileTravail);
                leParseur.Seed = pileTravail.Seed;
                FPile.Seed = pileTravail.Seed;
                if (pileTravail.Taille > 0)
                {
                    Result = pileTravail.OperandeDouble;
                }
                else if (spe is TOperande)
                {
                    Result = ((TOperande)spe).Contenu;
                }
                else if (spe is TQuestion)
                {
                    IQuestionnaireVariable q = ((TQuestion)spe).QuestionQue;
                    if (q.GetLoopingEnabled() && Respondent.GetCurrentRow(q.GetName()) > 0)
                        pileTravail.LigneMatrice = Respondent.GetCurrentRow(q.GetName());
                    Result = Respondent.GetNumericAnswer(q.GetName(), pileTravail.LigneMatrice);
                }
                else if (spe is TVariableAutonome)
                {
                    Result = ((TVariableAutonome)spe).NumericValue;
                }
            }
            catch (EOperandeException ee)
            {
                e = ee;
                NoErreur = e.NoErreur;
                PositionErreur = e.PositionErreur;
                if (NoErreur > 0)
                {
                    Erreur = e.Message + " " + leParseur[NoErreur - 1, 1];
                }
                else
                {
                    Erreur = e.Message;
                }
                Result = 0;
            }
            // Restores the separator saved in the try block; if the exception struck before that
            // save, the default char is written back.
            SysUtils.DecimalSeparator = oldSep.ToString();
            TObjectHelper.Free(spe);
            TObjectHelper.Free(pileTravail);
            return Result;
        }

        /// <summary>
        /// After a parse, rebuilds LesQuestions and looks up the upper-cased alias.
        /// </summary>
        public bool IsUsed(string Alias)
        {
            bool result = false;
            if (FIsParsed)
            {
                GetFNQuestions();
                result = LesQuestions.IndexOf(SysUtils.UpperCase(Alias)) >= 0;
            }
            return result;
        }

        /// <summary>
        /// Shares the source equation's FQuestions by reference instead of copying it, and marks it
        /// as not owned.
        /// </summary>
        public void CopieListeEtiquette(ref TEquation EquationSource)
        {
            FQuestions = EquationSource.FQuestions;
            CanDestroyFQuestions = false;
        }

        /// <summary>
        /// Stores the caller's list by reference; ClearVariables will free the objects it holds.
        /// </summary>
        public void SetListeVariables(TStringList ListeSource)
        {
            FVariablesAutonomes = ListeSource;
        }

        [Browsable(false)]
        public string Text
        {
            get
            {
                string Result = FText;
                return Result;
            }
            set
            {
                SetText(value);
            }
        }

        [Browsable(false)]
        public TParseurPile Pile
        {
            get
            {
                TParseurPile Result = FPile;
                return Result;
            }
            set
            {
                FPile = value;
            }
        }

        [Browsable(false)]
        public string Erreur
        {
            get
            {
                string Result = FErreur;
                return Result;
            }
            set
            {
                FErreur = value;
            }
        }

        [Browsable(false)]
        public int NoErreur
        {
            get
            {
                int Result = FNoErreur;
                return Result;
            }
            set
            {
                FNoErreur = value;
            }
        }

        [Browsable(false)]
        public int PositionErreur
        {
            get
            {
                int Result = FPositionErreur;
                return Result;
            }
            set
            {
                FPositionErreur = value;
            }
        }

        /// <summary>
        /// Each read rescans the stack and rebuilds LesQuestions.
        /// </summary>
        [Browsable(false)]
        public int NQuestions
        {
            get
            {
                int Result = GetFNQuestions();
                return Result;
            }
        }

        /// <summary>
        /// Exposed as LaQuestion; see GetLaQuestion for the 1-based range.
        /// </summary>
        [IndexerName("LaQuestion")]
        [Browsable(false)]
        public string this[int i]
        {
            get
            {
                string s = GetLaQuestion(i);
                return s;
            }
        }

        [Browsable(false)]
        public TStringList Questions
        {
            get
            {
                TStringList Result = GetQuestions();
                return Result;
            }
        }

        [Browsable(false)]
        public IRespondent LeRepondant
        {
            get
            {
                IRespondent Result = GetRepondant();
                return Result;
            }
            set
            {
                SetRepondant(value);
            }
        }

        [Browsable(false)]
        public int LigneMatrice
        {
            get
            {
                int Result = GetLigneMatrice();
                return Result;
            }
            set
            {
                SetLigneMatrice(value);
            }
        }

        [Browsable(false)]
        public int NoRepondant
        {
            get
            {
                int Result = FNoRepondant;
                return Result;
            }
        }

        [Browsable(false)]
        public IQuotas Quota
        {
            get
            {
                IQuotas Result = GetQuota();
                return Result;
            }
            set
            {
                SetQuota(value);
            }
        }

        [Browsable(false)]
        public bool ReponsePNT
        {
            get
            {
                bool Result = FReponsePNT;
                return Result;
            }
            set
            {
                FReponsePNT = value;
            }
        }

        [Browsable(false)]
        public TStringList TamponReponses
        {
            get
            {
                TStringList Result = FTamponReponses;
                return Result;
            }
            set
            {
                FTamponReponses = value;
            }
        }

        /// <summary>
        /// Lists stack elements from the last index to the first, in the same order as
        /// GetExecutionStack, one "ClassName(priority,value)" line each ending in CRLF. An empty
        /// stack gives "".
        /// </summary>
        public string Serialize()
        {
            TElementSyntaxique element;
            int i;
            string result = "";
            for (i = FPile.laPile.Count - 1; i >= 0; i += -1)
            {
                element = FPile.laPile[i] as TElementSyntaxique;
                result += TObjectHelper.ClassName(element.ClassType()) + "(" + element.Priorite.ToString() + "," + (element.Valeur.ToString()) + ")" + "\r\n";
            }
            return result;
        }
    }
}
