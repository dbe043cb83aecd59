/*
 * Converts an equation's infix text into postfix order on Equation.Pile with a single
 * left-to-right scan. Postfixer tracks whether an operand or an operator comes next, and which
 * open parentheses belong to function calls. PushOperand, PushOperator and ListeDeCodes do the
 * stacking for each kind of token. Each error raised here goes through Erreur, which throws an
 * EParserException that Postfixer catches and turns into the equation's error number, position and
 * message. A question name followed by "=" starts a code list that ListeDeCodes expands, with
 * IsChoiceCode, VerifierCode and Intervalle checking the codes against the questionnaire.
 */
using System.Collections.Generic;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace uLegacyParser
{
    /// <summary>
    /// The parser's state and its Postfixer, which reads an equation's text once, left to right,
    /// and leaves the equation's stack in postfix order: operands go straight to the stack, while
    /// operators, functions and "(" wait on a second stack until priority or a closing parenthesis
    /// releases them.
    /// </summary>
    internal partial class TIzuParseur
    {
        internal static TClass ek;

        protected internal string[,] FMessagesErreurs;
        protected internal TListOperateur FListeOperateur;
        protected internal TListFonction FListeFonction;
        /// <summary>
        /// When true, codes after a code "=" are not checked against the question's choices (see
        /// PushOperand and ValiderCodes).
        /// </summary>
        protected internal bool fSkipCodeValidation;
        protected internal IQuestionnaire fQuestionnaire;
        /// <summary>
        /// FSeed and fQuestionnaire are copied onto the equation's stack at the start of each
        /// Postfixer call, so a change takes effect from the next parse.
        /// </summary>
        protected internal int FSeed;
        /// <summary>
        /// The equation being parsed; PushOperand adds the names it collects to this equation's
        /// Questions list.
        /// </summary>
        protected internal TEquation ParseurEquation;
        /// <summary>
        /// Holds the last exception raised by Erreur; Postfixer does not clear it.
        /// </summary>
        protected internal EParserException ParserException;
        protected internal bool Disposed_;

        /// <summary>
        /// Parses Equation.Text into Equation.Pile. On an error the stack is emptied, the
        /// equation gets the error number, position and message (the exception text followed by
        /// the English message of that number), and false is returned. With VerifOnly, names that
        /// are neither keywords nor free variables are collected in Equation.Questions instead of
        /// being checked against the questionnaire.
        /// </summary>
        public bool Postfixer(ref TEquation Equation, bool VerifOnly)
        {
            // PostFixe is the equation's own stack, so the result stays on Equation.Pile, while
            // PileOperateurs is a work stack that exists only for this call.
            TParseurPile PostFixe = Equation.Pile;
            TParseurPile PileOperateurs = new TParseurPile();
            // One entry per open parenthesis: true when it opened a function's argument list.
            List<bool> parentheses = new List<bool>();
            bool result = true;
            ParseurEquation = Equation;
            Equation.leParseur = this;
            // The stack and the error fields are reset first, so nothing from an earlier parse of
            // the same equation remains.
            PostFixe.ClearPile();
            PostFixe.Seed = FSeed;
            PostFixe.fQuestionnaire = fQuestionnaire;
            Equation.NoErreur = 0;
            Equation.PositionErreur = 0;
            Equation.Erreur = "";
            // A null text parses like an empty one: nothing is stacked, no error is raised and the
            // result is true.
            string text = Equation.Text ?? "";
            try
            {
                // The scanner's state: true at the start and after an operator, "(" or ","; false
                // after an operand or ")". It decides whether + and - are unary and which error a
                // misplaced token gets.
                bool expectOperand = true;
                // True right after a question name: an "=" then opens the list of its codes.
                bool questionPending = false;
                int i = 0;
                while (i < text.Length)
                {
                    char c = text[i];
                    if (char.IsWhiteSpace(c))
                    {
                        i++;
                        continue;
                    }
                    // start is the token's index in text and serves as its error position.
                    int start = i;
                    // Set when this token left a question on the stack; it is copied into
                    // questionPending once the token is handled.
                    bool question = false;
                    if (c == '"')
                    {
                        // With no closing quote IndexOf gives -1 and error 3 is raised; Erreur
                        // throws, so the Substring below never sees -1.
                        int end = text.IndexOf('"', i + 1);
                        if (end < 0)
                            Erreur(new ESyntaxeException("\"" + text.Substring(i + 1) + "\""), 3, start);
                        // The literal is stacked without its quotes; an empty pair "" reaches
                        // PushOperand as an empty token.
                        string literal = text.Substring(i + 1, end - i - 1);
                        i = end + 1;
                        PushOperand(literal, ref PostFixe, ref PileOperateurs, start, expectOperand, VerifOnly);
                        expectOperand = false;
                    }
                    else if (char.IsDigit(c) || c == '.' || c == '#')
                    {
                        i++;
                        // Numbers and "#n" codes run on over letters, digits and dots, so "1.5",
                        // "#3" and "12a" each come out as one token.
                        while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '.'))
                            i++;
                        PushOperand(text.Substring(start, i - start), ref PostFixe, ref PileOperateurs, start, expectOperand, VerifOnly);
                        expectOperand = false;
                    }
                    else if (char.IsLetter(c) || c == '_' || c == '$')
                    {
                        i++;
                        while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_'))
                            i++;
                        string word = text.Substring(start, i - start);
                        // Lookups use the upper-case form, but the original spelling is kept for
                        // operands and messages.
                        string keyword = SysUtils.UpperCase(word);
                        TOperateur operateur = null;
                        TFonction fonction = null;
                        string operatorText = keyword;
                        // A word that names an operator is handled like a symbol operator, and
                        // function names are tried only after that.
                        if (IsOperator(ref operatorText, ref operateur, true))
                        {
                            expectOperand = PushOperator(operateur, ref PostFixe, ref PileOperateurs, start, expectOperand);
                        }
                        else if (IsFunction(keyword, ref fonction, true))
                        {
                            // A function name where an operator is due, such as in "a F(b)", is
                            // error 17.
                            if (!expectOperand)
                                Erreur(new ESyntaxeException("\"" + word + "\""), 17, start);
                            if (fonction.MaxArguments == 0)
                            {
                                // A system variable takes no arguments and is ready at once.
                                PostFixe.Empiler(fonction);
                                expectOperand = false;
                            }
                            else
                            {
                                // Only whitespace may stand between a function name and its "(";
                                // otherwise error 13 is reported at the first non-space index.
                                while (i < text.Length && char.IsWhiteSpace(text[i]))
                                    i++;
                                if (i >= text.Length || text[i] != '(')
                                    Erreur(new ESyntaxeException("\"" + word + "\""), 13, i);
                                i++;
                                // The function waits on the operator stack, with a true entry in
                                // parentheses, until its ")" moves it after its arguments.
                                PileOperateurs.Empiler(fonction);
                                parentheses.Add(true);
                                expectOperand = true;
                            }
                        }
                        else
                        {
                            // Any other word is an operand; what gets stacked for it is decided by
                            // EmpilerToken, reached through PushOperand.
                            PushOperand(word, ref PostFixe, ref PileOperateurs, start, expectOperand, VerifOnly);
                            expectOperand = false;
                            // True when the name stacked a TQuestion, or in VerifOnly mode when
                            // the stack top is null afterwards, so that a following "=" opens a
                            // code list.
                            question = PostFixe.TeteDePile is TQuestion || (VerifOnly && PostFixe.TeteDePile == null);
                        }
                    }
                    else if (c == '(')
                    {
                        // An opening parenthesis right after an operand, as in "a (b)", is error
                        // 17.
                        if (!expectOperand)
                            Erreur(new ESyntaxeException("\"(\""), 17, start);
                        i++;
                        PileOperateurs.Empiler(new TParentheseOuvrante());
                        parentheses.Add(false);
                    }
                    else if (c == ',')
                    {
                        i++;
                        // A comma is only legal directly inside a function's parentheses; "(a,b)"
                        // or a top-level comma is error 3. An empty argument such as "F(,a)" or
                        // "F(a,,b)" is error 2.
                        if (parentheses.Count == 0 || !parentheses[parentheses.Count - 1])
                            Erreur(new ESyntaxeException("\",\""), 3, start);
                        if (expectOperand)
                            Erreur(new ESyntaxeException("\",\""), 2, start);
                        TFonction laFonction = CloseArgument(ref PostFixe, ref PileOperateurs, start);
                        // After counting, a count already at MaxArguments means this comma opens
                        // one argument too many. With MaxArguments 2, "F(a,b,c)" fails at the
                        // second comma with error 14.
                        if (laFonction.NombreArguments >= laFonction.MaxArguments)
                            Erreur(new ESyntaxeException("\",\""), 14, start);
                        expectOperand = true;
                    }
                    else if (c == ')')
                    {
                        i++;
                        // An unmatched ")" is error 13.
                        if (parentheses.Count == 0)
                            Erreur(new ESyntaxeException("\")\""), 13, start);
                        // parentheses mirrors the open parentheses as a stack, so its last entry
                        // tells whether this ")" ends an argument list or a group.
                        bool isFunction = parentheses[parentheses.Count - 1];
                        parentheses.RemoveAt(parentheses.Count - 1);
                        if (isFunction)
                        {
                            TFonction laFonction = (TFonction) PileOperateurs.TeteDePile;
                            // After an operand, ")" closes the last argument. Right after "(" it
                            // is only allowed when no argument was counted, so "F()" passes and
                            // "F(a,)" is error 2. The count is then checked against MinArguments
                            // and MaxArguments.
                            if (!expectOperand)
                                laFonction = CloseArgument(ref PostFixe, ref PileOperateurs, start);
                            else if (laFonction == null || laFonction.NombreArguments > 0)
                                Erreur(new ESyntaxeException("\")\""), 2, start);
                            if (laFonction.NombreArguments < laFonction.MinArguments)
                                Erreur(new ESyntaxeException("\"" + laFonction.Valeur + "\""), 2, start);
                            if (laFonction.NombreArguments > laFonction.MaxArguments)
                                Erreur(new ESyntaxeException("\"" + laFonction.Valeur + "\""), 14, start);
                            // The function follows its arguments, so "F(a,b)" leaves a b F.
                            PostFixe.Empiler(PileOperateurs.DepilerTeteDePile());
                        }
                        else
                        {
                            // An empty or unfinished group such as "()" or "(a+)" is error 16.
                            if (expectOperand)
                                Erreur(new ESyntaxeException("\")\""), 16, start);
                            TElementSyntaxique element = PileOperateurs.TeteDePile;
                            // Operators stacked inside the group are released in pop order down to
                            // the group's marker, which is on the stack because parentheses
                            // recorded it; the marker itself is freed, not stacked.
                            while (!(element is TParentheseOuvrante))
                            {
                                PostFixe.Empiler(PileOperateurs.DepilerTeteDePile());
                                element = PileOperateurs.TeteDePile;
                            }
                            PileOperateurs.DepilerTeteDePile().Free();
                        }
                        // A closed group or call counts as one operand.
                        expectOperand = false;
                    }
                    else
                    {
                        // Symbol operators: the two-character ones (==, <=, >=, <>, **) are tried
                        // before the single characters.
                        TOperateur operateur = null;
                        // A two-character operator is tried only when two characters remain; if
                        // the pair is not an operator, only the first character is used.
                        string operatorText = i + 1 < text.Length ? text.Substring(i, 2) : "";
                        if (operatorText != "" && IsOperator(ref operatorText, ref operateur, true))
                        {
                            i += 2;
                        }
                        else
                        {
                            operatorText = c.ToString();
                            if (!IsOperator(ref operatorText, ref operateur, true))
                                Erreur(new ESyntaxeException("\"" + c + "\""), 3, start);
                            i++;
                        }
                        // An "=" right after a question name starts a code list: "Q1 = 1,3-5" is
                        // read whole by ListeDeCodes, and the list then stands as one operand.
                        if (operateur is TOperateurEgaleCode && questionPending)
                        {
                            i = ListeDeCodes(text, i, PostFixe.TeteDePile as TQuestion, operateur, ref PostFixe, VerifOnly);
                            expectOperand = false;
                        }
                        else
                        {
                            expectOperand = PushOperator(operateur, ref PostFixe, ref PileOperateurs, start, expectOperand);
                        }
                    }
                    // Whitespace passes skip this line through continue, so "Q1 =" with spaces
                    // still counts as a question followed by "=".
                    questionPending = question;
                }
                // Text that ends where an operand is due fails: "a +" with error 16, "F(a," with
                // error 2. An empty or all-blank text stacks nothing and passes.
                if (expectOperand && (PostFixe.Taille > 0 || PileOperateurs.Taille > 0))
                    Erreur(new ESyntaxeException(""), parentheses.Count > 0 ? 2 : 16, text.Length);
                // Text that ends inside parentheses after an operand, such as "(a+b", is error 14.
                if (parentheses.Count > 0)
                    Erreur(new ESyntaxeException(""), 14, text.Length);
                // Waiting operators go out in pop order, so "a+b*c" ends as a b c * + when * has
                // the higher priority.
                while (PileOperateurs.Taille > 0)
                    PostFixe.Empiler(PileOperateurs.DepilerTeteDePile());
                Equation.FIsParsed = true;
            }
            catch (EParserException e)
            {
                Equation.NoErreur = e.NoErreur;
                Equation.PositionErreur = e.PositionErreur;
                // With error number 0 only the exception's own message is kept.
                Equation.Erreur = e.NoErreur > 0 ? e.Message + " " + this[e.NoErreur, 1] : e.Message;
                // The stack is emptied so that a failed equation holds no partial postfix.
                PostFixe.ClearPile();
                result = false;
            }
            // The work stack is cleared and freed both after success and after a caught error.
            PileOperateurs.ClearPile();
            PileOperateurs.Free();
            return result;
        }

        /// <summary>Raises an error with its number and position.</summary>
        private void Erreur(EParserException exception, int numero, int position)
        {
            // The exception is kept in ParserException, and the throw below means no caller
            // continues past a failed check.
            ParserException = exception;
            exception.NoErreur = numero;
            exception.PositionErreur = position;
            throw exception;
        }

        /// <summary>
        /// A binary operator first releases the waiting operators of the same or a higher
        /// priority. Minus and plus in front of an operand apply to 0; NON only ever stands in
        /// front. Returns true: an operand must follow.
        /// </summary>
        private bool PushOperator(TOperateur operateur, ref TParseurPile PostFixe, ref TParseurPile PileOperateurs, int position, bool expectOperand)
        {
            bool prefixe = operateur is TOperateurNON;
            if (expectOperand && !prefixe)
            {
                // A leading "-" or "+" becomes binary against a pushed 0, so "-3" is stacked as 0
                // 3 -.
                if (operateur is TOperateurMoins || operateur is TOperateurPlus)
                {
                    TOperande zero = new TOperande();
                    byte[] buffer = new byte[256];
                    Borland.Delphi.Units.System.__nf957b88e6f47dace8bdf982e(ref buffer, 255, "0");
                    zero.FValeur.Data = buffer;
                    zero.Contenu = 0;
                    PostFixe.Empiler(zero);
                }
                else
                {
                    // Any other binary operator where an operand is due, as in "* a" or "a + * b",
                    // is error 16.
                    Erreur(new ESyntaxeException("\"" + operateur.Valeur + "\""), 16, position);
                }
            }
            else if (!expectOperand && prefixe)
            {
                // The prefix operator placed right after an operand is error 17.
                Erreur(new ESyntaxeException("\"" + operateur.Valeur + "\""), 17, position);
            }
            // A prefix operator releases nothing; it waits on the operator stack until a later
            // operator, a ")" or the end releases it.
            if (!prefixe)
            {
                TElementSyntaxique element = PileOperateurs.TeteDePile;
                // Operators of equal or higher priority leave first, so equal priorities group to
                // the left: "a-b-c" becomes a b - c -. The loop stops at the first entry that
                // isn't a TOperateur or has a lower priority.
                while (element is TOperateur && element.Priorite >= operateur.Priorite)
                {
                    PostFixe.Empiler(PileOperateurs.DepilerTeteDePile());
                    element = PileOperateurs.TeteDePile;
                }
            }
            PileOperateurs.Empiler(operateur);
            return true;
        }

        /// <summary>
        /// Pushes a number, code, string or name. A code compared with "=" must be one of the
        /// question's choice codes, "WR", or "#n" with n from 0 to the number of choices, unless
        /// code validation is skipped for the parser or the question; the error names the question
        /// and the code ("Q1 : 9").
        /// </summary>
        private void PushOperand(string token, ref TParseurPile PostFixe, ref TParseurPile PileOperateurs, int position, bool expectOperand, bool VerifOnly)
        {
            // Two operands in a row, such as "a b", are error 17.
            if (!expectOperand)
                Erreur(new EOperandeException("\"" + token + "\""), 17, position);
            // An empty string literal "" is stacked as an empty TOperande without any of the
            // checks below.
            if (token == "")
            {
                PostFixe.Empiler(new TOperande());
                return;
            }
            // In VerifOnly mode, a name is added to Questions unless it is a free variable. It
            // must also not be a number, a "#" code, a code right after a code "=", or a name
            // already listed, so each name is listed once.
            if (VerifOnly && !uLegacyParser.Units.uLegacyParser.StringIsFloat(token) && token[0] != '#'
                && !(PileOperateurs.TeteDePile is TOperateurEgaleCode) && ParseurEquation.Questions.IndexOf(token) < 0)
            {
                TElementSyntaxique variable = null;
                if (!IsVariableAutonome(token, ref variable, false))
                    ParseurEquation.Questions.Add(token);
            }
            // This check applies when a code "=" waits on the operator stack with a question as
            // the last stacked operand; questions that skip validation or have no choices are not
            // checked.
            if (!VerifOnly && !fSkipCodeValidation && PileOperateurs.TeteDePile is TOperateurEgaleCode && PostFixe.TeteDePile is TQuestion)
            {
                IQuestionnaireVariable question = ((TQuestion) PostFixe.TeteDePile).QuestionQue;
                if (question != null && !question.CanSkipCodeValidation() && question.GetChoiceCount() > 0 && !IsChoiceCode(question, token))
                    Erreur(new EOperandeException("\"" + question.GetName() + " : " + token + "\""), 18, position);
            }
            int positionToken = position + 1;
            EmpilerToken(ref token, ref PostFixe, ref PileOperateurs, ref positionToken, VerifOnly);
        }

        private static bool IsChoiceCode(IQuestionnaireVariable question, string code)
        {
            int count = question.GetChoiceCount();
            int numero;
            // "#n" is a choice number from 0 to the choice count inclusive: with 4 choices "#0" to
            // "#4" pass and "#5" fails. "#x" without a number falls through to the code
            // comparison.
            if (code.Length > 1 && code[0] == '#' && int.TryParse(code.Substring(1), out numero))
                return numero >= 0 && numero <= count;
            // "WR" is accepted in any letter case, and so are the choice codes below.
            if (string.Equals(code, "WR", System.StringComparison.OrdinalIgnoreCase))
                return true;
            for (int i = 0; i < count; i++)
                if (string.Equals(question.GetChoiceCode(i), code, System.StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        /// <summary>
        /// Reads the codes after "question =": codes separated by commas, "a-b" for every choice
        /// from a to b in the question's order ("#1-#3" by choice number, "1-3" by value when the
        /// question has no such choices). The question is compared with each code and the
        /// comparisons are joined by OU, as if written (Q = a OU Q = b ...). Returns the position
        /// after the list.
        /// </summary>
        private int ListeDeCodes(string text, int i, TQuestion question, TOperateur egale, ref TParseurPile PostFixe, bool VerifOnly)
        {
            // The name is used only in error messages and is empty when no question object is
            // known.
            string nom = question != null && question.QuestionQue != null ? question.QuestionQue.GetName() : "";
            List<string> codes = new List<string>();
            while (true)
            {
                while (i < text.Length && char.IsWhiteSpace(text[i]))
                    i++;
                int position = i;
                // An empty code, as in "Q =" at the end of the text or "Q = 1,,2", is error 16 at
                // the code's position.
                string debut = LireCode(text, ref i);
                if (debut == "")
                    Erreur(new EOperandeException("\"" + nom + " : \""), 16, position);
                while (i < text.Length && char.IsWhiteSpace(text[i]))
                    i++;
                // A "-" after a code always makes a range, since LireCode never reads "-": "Q = 1
                // - 3" is the range 1 to 3, not a subtraction.
                if (i < text.Length && text[i] == '-')
                {
                    i++;
                    while (i < text.Length && char.IsWhiteSpace(text[i]))
                        i++;
                    string fin = LireCode(text, ref i);
                    if (fin == "")
                        Erreur(new EOperandeException("\"" + nom + " : " + debut + "-\""), 16, position);
                    codes.AddRange(Intervalle(question, nom, debut, fin, VerifOnly, position));
                }
                else
                {
                    VerifierCode(question, nom, debut, VerifOnly, position);
                    codes.Add(debut);
                }
                while (i < text.Length && char.IsWhiteSpace(text[i]))
                    i++;
                // A comma continues the list; any other character ends it and is left for the main
                // loop.
                if (i < text.Length && text[i] == ',')
                {
                    i++;
                    continue;
                }
                // Every code is read and checked before anything is stacked.
                return EmpilerCodes(codes, question, egale, ref PostFixe, i);
            }
        }

        /// <summary>
        /// The first comparison uses the question already on the stack and the "=" that was read.
        /// Each further code stacks the same question object again, then the code, a new code "="
        /// and an OU. "Q = 1,2,3" becomes Q 1 = Q 2 = OU Q 3 = OU, with nothing left on the
        /// operator stack.
        /// </summary>
        private int EmpilerCodes(List<string> codes, TQuestion question, TOperateur egale, ref TParseurPile PostFixe, int i)
        {
            for (int k = 0; k < codes.Count; k++)
            {
                if (k > 0)
                    PostFixe.Empiler(question);
                TOperande code = new TOperande();
                code.Valeur = codes[k];
                PostFixe.Empiler(code);
                PostFixe.Empiler(k == 0 ? egale : new TOperateurEgaleCode());
                if (k > 0)
                    PostFixe.Empiler(new TOperateurOU());
            }
            return i;
        }

        private static string LireCode(string text, ref int i)
        {
            int start = i;
            // A quoted code returns its contents. With no closing quote, the scan below stops at
            // the quote itself, and the empty result becomes error 16 in ListeDeCodes.
            if (i < text.Length && text[i] == '"')
            {
                int end = text.IndexOf('"', i + 1);
                if (end > i)
                {
                    i = end + 1;
                    return text.Substring(start + 1, end - start - 1);
                }
            }
            // Unquoted codes run over letters, digits, "#", "@", "." and "_"; "-", "," and spaces
            // end them.
            while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '#' || text[i] == '@' || text[i] == '.' || text[i] == '_'))
                i++;
            return text.Substring(start, i - start);
        }

        private bool ValiderCodes(TQuestion question, bool VerifOnly)
        {
            // Codes are checked only outside VerifOnly and without the parser-wide skip, for a
            // known question that does not skip validation and has choices.
            return !VerifOnly && !fSkipCodeValidation && question != null && question.QuestionQue != null
                && !question.QuestionQue.CanSkipCodeValidation() && question.QuestionQue.GetChoiceCount() > 0;
        }

        private void VerifierCode(TQuestion question, string nom, string code, bool VerifOnly, int position)
        {
            if (ValiderCodes(question, VerifOnly) && !IsChoiceCode(question.QuestionQue, code))
                Erreur(new EOperandeException("\"" + nom + " : " + code + "\""), 18, position);
        }

        private IEnumerable<string> Intervalle(TQuestion question, string nom, string debut, string fin, bool VerifOnly, int position)
        {
            List<string> codes = new List<string>();
            int premier, dernier;
            // "#a-#b" is a range of choice numbers. Both ends are checked, then each number in
            // between is added: "#1-#3" gives #1, #2, #3, and "#3-#1" gives none.
            if (debut.Length > 1 && fin.Length > 1 && debut[0] == '#' && fin[0] == '#'
                && int.TryParse(debut.Substring(1), out premier) && int.TryParse(fin.Substring(1), out dernier))
            {
                VerifierCode(question, nom, debut, VerifOnly, position);
                VerifierCode(question, nom, fin, VerifOnly, position);
                for (int n = premier; n <= dernier; n++)
                    codes.Add("#" + n);
                return codes;
            }
            IQuestionnaireVariable variable = question != null ? question.QuestionQue : null;
            int count = variable != null ? variable.GetChoiceCount() : 0;
            int indexDebut = -1, indexFin = -1;
            // Ranges by code follow the question's choice order, from the first match of the start
            // to the last match of the end. With choices A, B, C, D, "B-D" gives B, C, D, and an
            // end before the start gives no codes.
            for (int c = 0; c < count; c++)
            {
                if (indexDebut < 0 && string.Equals(variable.GetChoiceCode(c), debut, System.StringComparison.OrdinalIgnoreCase))
                    indexDebut = c;
                if (string.Equals(variable.GetChoiceCode(c), fin, System.StringComparison.OrdinalIgnoreCase))
                    indexFin = c;
            }
            if (indexDebut >= 0 && indexFin >= 0)
            {
                for (int c = indexDebut; c <= indexFin; c++)
                    codes.Add(variable.GetChoiceCode(c));
                return codes;
            }
            // Plain numbers are counted through only when codes are not validated: "1-3" gives 1,
            // 2, 3.
            if (!ValiderCodes(question, VerifOnly) && int.TryParse(debut, out premier) && int.TryParse(fin, out dernier))
            {
                for (int n = premier; n <= dernier; n++)
                    codes.Add(n.ToString());
                return codes;
            }
            // Otherwise error 18 names the start code if it was not found, else the end code;
            // Erreur throws, so the return below is not reached.
            Erreur(new EOperandeException("\"" + nom + " : " + (indexDebut < 0 ? debut : fin) + "\""), 18, position);
            return codes;
        }

        /// <summary>Counts the argument just read for the function that is waiting.</summary>
        private TFonction CloseArgument(ref TParseurPile PostFixe, ref TParseurPile PileOperateurs, int position)
        {
            // argument and laFonction start empty and go by reference to EmpilerArgumentFonction;
            // Postfixer reads the argument counts of the returned function at once.
            string argument = "";
            TFonction laFonction = null;
            int positionArgument = position + 1;
            EmpilerArgumentFonction(ref argument, ref laFonction, ref PostFixe, ref PileOperateurs, ref positionArgument);
            return laFonction;
        }
    }
}
