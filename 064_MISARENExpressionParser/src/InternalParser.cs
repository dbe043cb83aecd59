/*
 * Turns a formula written against a questionnaire into a postfix stack of syntactic elements held
 * by an Equation. Postfix first calls PrepareFormula, which uppercases the text, normalizes
 * spaces, expands bracketed question sets and, via HandleQuestionFormula, rewrites 'question =
 * codes' selections into comparisons joined by OU or ET. It then scans the result character by
 * character in shunting-yard fashion: operands go out through PushToken, while operators,
 * functions and '(' markers wait on a local stack ordered by priority. The lookup helpers read the
 * equation that Postfix stores in a field, so Postfix must store it before they run; errors are
 * thrown as parser exceptions and copied into the equation's error fields.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;

namespace MISAREN.ExpressionParser
{
    #region --> InternalParser <--

    /// <summary>
    /// The internal parser used by the Parser class 
    /// </summary>
  
    public class InternalParser
    {
        #region --> Fields <--

        /// <summary>
        /// Source of question variables: IsQuestion asks it for the variable behind a question name
        /// the first time that name is turned into a Question element.
        /// </summary>
        private IQuestionnaire mQuestionnaire ;
        /// <summary>
        /// Equation currently being parsed, stored at the start of each Postfix call; IsQuestion,
        /// IsAutonomousVariable, IsQuestionLabel and PrepareFormula read its Questions and
        /// AutonomousVariables dictionaries, so they depend on Postfix having set it first.
        /// </summary>
        private Equation mParserEquation;

        /// <summary>
        /// Maps each operator spelling to a prototype instance; IsOperator never pushes the
        /// prototype itself but builds a fresh object of the same type, and HandleQuestionFormula
        /// uses the keys to recognize operator words such as ET inside a code list.
        /// </summary>
        private Dictionary<String, SyntacticElement> mOperatorList;
        /// <summary>
        /// Maps function names and $ system variable names to prototypes that IsFunction copies,
        /// including their minimum and maximum argument counts. Several names share one class, so
        /// either spelling yields the same behaviour.
        /// </summary>
        private Dictionary<String, SyntacticElement> mFunctionList;
        
        
        /// <summary>
        /// Set to zero at the start of every Postfix scan; the error actually reported travels
        /// through mParserException and the equation.
        /// </summary>
        private int mErrorNo;
        private int mErrorPosition;
        /// <summary>
        /// Holds the exception about to be thrown; Postfix catches syntax and operand exceptions
        /// and copies their number, position and message into the equation.
        /// </summary>
        private ParserException mParserException;
        /// <summary>
        /// When true, HandleQuestionFormula accepts codes that are not among a question's choice
        /// codes instead of throwing Invalid_Code; a question can also opt out on its own through
        /// CanSkipCodeValidation.
        /// </summary>
        public bool SkipCodeValidation { get; set; }

        #endregion

        #region --> Errors <--

        /// <summary>
        /// Error numbers used as keys into each language table of ErrorMessagesDictionary; every
        /// value from 1 to 20 has both an English and a French message, and the public ones can
        /// also be referenced outside this class.
        /// </summary>
        private const int Missing_Parenthesis   = 1;
        private const int Missing_Argument      = 2;
        private const int Identifier_Expected   = 3;
        private const int Identifier_Unknown    = 4;
        private const int Incorrect_Type        = 5;

        public const int Operand_Not_String     = 6;
        public const int Operand_Not_Double     = 7;
        public const int Operand_Not_Boolean    = 8;
        private const int Operand_Not_Integer   = 9;
        public const int Operand_Not_Question   = 10;
        
        private const int Missing_Opening_Bracket  = 11;
        private const int Missing_Closing_Bracket  = 12;
        private const int Missing_Opening_Parenthesis = 13;
        private const int Missing_Closing_Parenthesis = 14;

        public const int Operand_Negative       = 15;
        private const int Operand_Expected      = 16;
        private const int Operator_Expected     = 17;
        private const int Invalid_Code          = 18;
        public const int Matrix_Number          = 19;
        public const int Empty_Equation_Stack   = 20;
        
        #endregion

        #region --> Properties <--

        /// <summary>
        /// Seed for the equation's stack, derived from the time of day in the constructor and
        /// copied onto equation.Stack each time Postfix runs.
        /// </summary>
        public int Seed
        {
            set;
            get;
        }
        public IQuestionnaire Questionnaire
        {
            get
            {
                return mQuestionnaire;
            }

        }

        /// <summary>
        /// Language code to (error number to message) tables; CreateKeywordsList fills "EN" and
        /// "FR", replacing whatever was assigned before, and GetErrorMessage reads only the English
        /// table.
        /// </summary>
        public Dictionary<string, Dictionary<int, string>> ErrorMessagesDictionary { get; set; }

        #endregion

        #region --> Methods <--

        #region --> Constructors <--

        /// <summary>
        /// Creates a parser working on the given questionnaire.
        /// </summary>
        public InternalParser(IQuestionnaire questionnaire)
        {
            // Code validation is on by default, so unknown choice codes in selections are rejected
            // unless a caller switches it off.
            this.SkipCodeValidation = false;
            mQuestionnaire  = questionnaire;


            // The operator, function and message tables must exist before Postfix runs, because
            // every keyword and error lookup goes through them.
            this.CreateKeywordsList();

            DateTime datetime = DateTime.Now;
            double oledate = datetime.ToOADate();
            // Keep only the fractional part of the OLE Automation date, which is the elapsed
            // fraction of the current day: 06:00 gives 0.25, noon gives 0.5.
            oledate = oledate - Math.Truncate(oledate);
            // A fixed seed makes this generator return the same sequence on every construction, so
            // the value it adds below is the same for each parser.
            Random rnd = new Random(50000);

            // The truncated product lies between 0 and 50110 and NextDouble is below 1, so the
            // cast drops the added fraction again: at 06:00, 0.25 * 50111 = 12527.75, truncated to
            // 12527, plus a value under 1, cast back to 12527.
            this.Seed = (int)((Math.Truncate((oledate * 50111)) + rnd.NextDouble()));
            // Just after midnight the fraction times 50111 is below 1, so the result is 0; 17 is
            // used instead, keeping the seed non-zero.
            if (this.Seed == 0)
            {
                this.Seed = 17;
            }
 
        }
        #endregion

        #region --> Public Methods <--

        /// <summary>
        /// Builds the operator table, the function table and the English and French message tables.
        /// Dictionary.Add throws on a repeated key, so each spelling can be registered only once;
        /// aliases are separate keys mapping to instances of the same class.
        /// </summary>
        protected void CreateKeywordsList()
        {
            mOperatorList = new Dictionary<string, SyntacticElement>();
            mOperatorList.Add("+", new OperatorPlus());
            mOperatorList.Add("-", new OperatorMinus());
            mOperatorList.Add("/", new OperatorDivision());
            mOperatorList.Add("*", new OperatorMultiplication());

            // ** is matched by Postfix in two steps: on '*' it peeks at the next character and, if
            // that is another '*', waits so both characters are joined before IsOperator is
            // called.
            mOperatorList.Add("**", new OperatorExponent());

            mOperatorList.Add("==", new OperatorEqual());
            mOperatorList.Add("<", new OperatorLessThan());
            mOperatorList.Add("<=", new OperatorLessThanOrEqual());
            mOperatorList.Add(">", new OperatorGreaterThan());
            mOperatorList.Add(">=", new OperatorGreaterThanOrEqual());
            // A single = is the code comparison operator, distinct from ==; PushToken lets an
            // unknown constant follow it, and PrepareFormula rewrites 'question = codes' forms
            // into such comparisons.
            mOperatorList.Add("=", new OperatorEqualCode());
            mOperatorList.Add("<>", new OperatorDifferent());

            // ET, AND and & are three spellings of the same logical operator; PrepareFormula also
            // looks for ET, AND and & right before a bracketed set and then joins the expanded
            // conditions with ET.
            mOperatorList.Add("ET", new OperatorET());
            mOperatorList.Add("AND", new OperatorET());
            mOperatorList.Add("&", new OperatorET());

            // OU, OR and | all map to the same class; before a bracketed set they make
            // PrepareFormula join the expanded conditions with OU.
            mOperatorList.Add("OU", new OperatorOU());
            mOperatorList.Add("OR", new OperatorOU());
            mOperatorList.Add("|", new OperatorOU());

            // NON, NOT and ^ share one class; ^ also ends a code list in HandleQuestionFormula.
            mOperatorList.Add("NON", new OperatorNON());
            mOperatorList.Add("NOT", new OperatorNON());
            mOperatorList.Add("^", new OperatorNON());

            
            // Function names are matched against the uppercased formula, so the keys are
            // uppercase; ordinary function names are only turned into elements when a '(' follows
            // them.
            mFunctionList = new Dictionary<string, SyntacticElement>();
            mFunctionList.Add("ABS", new FunctionABS());
            mFunctionList.Add("EXP", new FunctionEXP());
            mFunctionList.Add("LN", new FunctionLN());
            mFunctionList.Add("LOG", new FunctionLOG());
            mFunctionList.Add("MOD", new FunctionMOD());
            mFunctionList.Add("RAN", new FunctionRAN());
            mFunctionList.Add("SQR", new FunctionSQR());
            mFunctionList.Add("TRC", new FunctionTRC());
            mFunctionList.Add("IND", new FunctionIND());
            mFunctionList.Add("MAX", new FunctionMax());
            mFunctionList.Add("MIN", new FunctionMin());
            mFunctionList.Add("PRJ", new FunctionPRJ());
            mFunctionList.Add("SMR", new FunctionSMR());
            mFunctionList.Add("SM2", new FunctionSM2());
            mFunctionList.Add("SUM", new FunctionSOM());
            mFunctionList.Add("SOM", new FunctionSOM());
            mFunctionList.Add("CMP", new FunctionCMP());
            mFunctionList.Add("CMR", new FunctionCMR());
            // IF and SI, like SUM/SOM, RNG/RNK, CAN/CET and COR/COU, register two names for one
            // function class.
            mFunctionList.Add("IF", new FunctionSI());
            mFunctionList.Add("SI", new FunctionSI());

            mFunctionList.Add("MEQ", new FunctionMEQ());
            mFunctionList.Add("MNB", new FunctionMNB());
            mFunctionList.Add("NBR", new FunctionNBR());
            mFunctionList.Add("RNG", new FunctionRNK());
            mFunctionList.Add("RNK", new FunctionRNK());
            mFunctionList.Add("SGN", new FunctionSGN());
            mFunctionList.Add("V01", new FunctionV01());

            mFunctionList.Add("DAY", new FunctionDAY());
            mFunctionList.Add("JUL", new FunctionJUL());
            mFunctionList.Add("MON", new FunctionMON());
            mFunctionList.Add("WKD", new FunctionWKD());
            mFunctionList.Add("YEA", new FunctionYEA());

            mFunctionList.Add("QTA", new FunctionQTA());
            mFunctionList.Add("QTC", new FunctionQTC());
            mFunctionList.Add("QTF", new FunctionQTF());
            mFunctionList.Add("STR", new FunctionSTR());

            mFunctionList.Add("CAN", new FunctionCET());
            mFunctionList.Add("CET", new FunctionCET());
            mFunctionList.Add("CIN", new FunctionCIN());
            mFunctionList.Add("CMN", new FunctionCMN());
            mFunctionList.Add("CMX", new FunctionCMX());
            mFunctionList.Add("COR", new FunctionCOU());
            mFunctionList.Add("COU", new FunctionCOU());
            mFunctionList.Add("CSM", new FunctionCSM());
            mFunctionList.Add("FSR", new FunctionFSR());
            mFunctionList.Add("NBL", new FunctionNBL());
            mFunctionList.Add("RNB", new FunctionRNB());
            mFunctionList.Add("ROW", new FunctionROW());
            mFunctionList.Add("RXY", new FunctionRXY());


            mFunctionList.Add("CLC", new FunctionCLC());
            mFunctionList.Add("CLR", new FunctionCLR());
            mFunctionList.Add("MLB", new FunctionMLB());
            mFunctionList.Add("MOV", new FunctionMOV());
            mFunctionList.Add("MQM", new FunctionMQM());
            mFunctionList.Add("MSM", new FunctionMSM());
            mFunctionList.Add("MST", new FunctionMST());
            mFunctionList.Add("MVC", new FunctionMVC());

            // STRCTN, STREQ and STRSW are the functions IsStringManipulationFunction recognizes,
            // which lets bare constants appear directly as their arguments.
            mFunctionList.Add("STRCTN", new FunctionSTRCTN());
            mFunctionList.Add("STREQ", new FunctionSTREQ());
            mFunctionList.Add("STRSW", new FunctionSTRSW());

            mFunctionList.Add("CAC", new FunctionCAC());
            mFunctionList.Add("NBC", new FunctionNBC());
            mFunctionList.Add("RLM", new FunctionRLM());
            mFunctionList.Add("SLT", new FunctionSLT());

           

            // Names starting with $ are system variables. Postfix pushes them straight onto the
            // output as soon as the name matches, without waiting for '(', and does not count them
            // as open function calls.
            mFunctionList.Add("$A", new SystemVariableDollarA());
            mFunctionList.Add("$C", new SystemVariableDollarC());
            mFunctionList.Add("$D", new SystemVariableDollarD());
            mFunctionList.Add("$F", new SystemVariableDatabaseId());
            mFunctionList.Add("$G", new SystemVariableDialingMode());
            mFunctionList.Add("$H", new SystemVariableDollarH());
            mFunctionList.Add("$J", new SystemVariableDollarJ());
            mFunctionList.Add("$L", new SystemVariableDollarL());
            mFunctionList.Add("$M", new SystemVariableCollectMode());
            mFunctionList.Add("$N", new SystemVariableRespondentPhoneNumber());
            mFunctionList.Add("$O", new SystemVariableDollarO());
            mFunctionList.Add("$Q", new SystemVariableDollarQ());
            mFunctionList.Add("$R", new SystemVariableDollarR());
            mFunctionList.Add("$S", new SystemVariableDollarS());
            mFunctionList.Add("$T", new SystemVariableDollarT());
            mFunctionList.Add("$V", new SystemVariableDollarV());
            mFunctionList.Add("$X", new SystemVariableProjectId());
            mFunctionList.Add("$Z", new SystemVariableDollarZ());


            // English messages, the only ones GetErrorMessage uses when filling Equation.Error.
            Dictionary<int, string> errorMessagesEN = new Dictionary<int, string>();
            errorMessagesEN[Missing_Parenthesis] = "Missing parenthesis";
            errorMessagesEN[Missing_Argument] = "Missing argument";
            errorMessagesEN[Identifier_Expected] = "Identifier expected";
            errorMessagesEN[Identifier_Unknown] = "Unknown identifier";
            errorMessagesEN[Incorrect_Type] = "Wrong type";
            errorMessagesEN[Operand_Not_String] = "Is not a String";
            errorMessagesEN[Operand_Not_Double] = "Is not a Number";
            errorMessagesEN[Operand_Not_Boolean] = "Is not a Boolean";
            errorMessagesEN[Operand_Not_Integer] = "Is not an Integer";

            errorMessagesEN[Operand_Not_Question] = "Is not a Question";
            errorMessagesEN[Missing_Opening_Bracket] = "Missing openiong bracket [";
            errorMessagesEN[Missing_Closing_Bracket] = "Missing closing bracket ]";
            errorMessagesEN[Missing_Opening_Parenthesis] = "Missing opening parenthesis (";
            errorMessagesEN[Missing_Closing_Parenthesis] = "Missing closing parenthesis )";

            errorMessagesEN[Operand_Negative] = "Is a negative operand";
            errorMessagesEN[Operand_Expected] = "Operand expected";
            errorMessagesEN[Operator_Expected] = "Operator expected";
            errorMessagesEN[Invalid_Code] = "Unknown choice code";
            errorMessagesEN[Matrix_Number] = "Rosters are not similar";
            errorMessagesEN[Empty_Equation_Stack] = "Stack is empty!";

            // French messages with the same twenty keys as the English table.
            Dictionary<int, string> errorMessagesFR = new Dictionary<int, string>();
            errorMessagesFR[Missing_Parenthesis] = "Parenthèse manquante";
            errorMessagesFR[Missing_Argument] = "Argument manquant";
            errorMessagesFR[Identifier_Expected] = "Identificateur attendu";
            errorMessagesFR[Identifier_Unknown] = "Identificateur inconnu";
            errorMessagesFR[Incorrect_Type] = "Type Incorrect";
            errorMessagesFR[Operand_Not_String] = "N'est pas de type String";
            errorMessagesFR[Operand_Not_Double] = "N'est pas de type Double";
            errorMessagesFR[Operand_Not_Boolean] = "N'est pas de type Booléen";
            errorMessagesFR[Operand_Not_Integer] = "N'est pas de type Entier";

            errorMessagesFR[Operand_Not_Question] = "N'est pas de type Question";
            errorMessagesFR[Missing_Opening_Bracket] = "Crochet ouvrant manquant [";
            errorMessagesFR[Missing_Closing_Bracket] = "Crochet fermant manquant ]";
            errorMessagesFR[Missing_Opening_Parenthesis] = "Parenthèse ouvrante manquante (";
            errorMessagesFR[Missing_Closing_Parenthesis] = "Parenthèse fermante manquante )";

            errorMessagesFR[Operand_Negative] = "Est un opérande négatif";
            errorMessagesFR[Operand_Expected] = "Opérande attendu";
            errorMessagesFR[Operator_Expected] = "Opérateur attendu";
            errorMessagesFR[Invalid_Code] = "Code de réponse inconnu";
            errorMessagesFR[Matrix_Number] = "Matrices non identiques";
            errorMessagesFR[Empty_Equation_Stack] = "La pile est vide!";

            // Rebuilt on every call, so messages set through the property earlier are replaced.
            this.ErrorMessagesDictionary = new Dictionary<string, Dictionary<int, string>>();
            this.ErrorMessagesDictionary["EN"] = errorMessagesEN;
            this.ErrorMessagesDictionary["FR"] = errorMessagesFR;
        }


        /// <summary>
        /// Returns the English message for an error number; a number that is not a key in the table
        /// makes the indexer throw KeyNotFoundException.
        /// </summary>
        protected string GetErrorMessage(int index)
        {
            return this.ErrorMessagesDictionary["EN"][index];
        }

        /// <summary>
        /// Transform equation string in a postfixed stack
        /// <br></br>
        /// If successfully processed, the equation is available in the Equation.Stack property.
        /// <br></br>
        /// If an error occured, it can be found in the Equation.Error and Equation.ErrorNo properties.
        /// </summary>
        /// 
        /// <param name="equation">The equation.</param>

        public bool Postfix(ref Equation equation,bool verifyOnly = false)
        {
            // Holds operators, functions and '(' markers that are waiting for their operands;
            // finished elements go to postFixed, which is the equation's own stack.
            ParserStack operatorStack = new ParserStack();

            SyntacticElement operand    = null;
            SyntacticElement previous   = null;
            SyntacticElement next       = null;

            Operator currentOperator    = null;
            Function currentFunction    = null;
            int errorNo                 = 0;

            // The parser's seed is copied onto the stack before it is cleared, and the clearing
            // means a second parse of the same equation starts from an empty output.
            equation.Stack.Seed = this.Seed;
            equation.Stack.ClearAndFreeStackObjects();

            
            ParserStack postFixed = equation.Stack;
            // Back-reference so the equation knows which parser built its stack.
            equation.Parser = this;
            equation.ErrorNo = 0;
            equation.Error = "";
            // Must be set before PrepareFormula, because question lookups during preparation read
            // this field.
            this.mParserEquation = equation;
            string symbol = equation.Text;
            // Result of the call: it stays true unless PushToken reports failure or a syntax or
            // operand exception is caught below.
            bool insertNextToken = true;
            try
            {

                // PrepareFormula rewrites the text in place (uppercase, spaces normalized, sets
                // and code selections expanded) and the rewritten text is stored back, so every
                // error position reported below refers to the rewritten formula rather than the
                // one typed.
                this.PrepareFormula(ref symbol , verifyOnly);
                equation.Text = symbol;

                // token collects the characters of an operand or function name; bufferSelection
                // collects the characters of an operator until it is complete; bufferToken is
                // scratch space.
                String token            = "";
                String currentChar      = "";
                String bufferSelection  = "";
                String bufferToken      = "";

                // Number of plain '(' still open; any left at the end raise Missing_Parenthesis.
                int openParenthesisCount    = 0;

                
                // Depth of function calls whose argument list is open; it indexes
                // functionParenthesis and must be back to zero when the scan ends.
                int currentFunctionCount    = 0;
                
                mErrorNo        = 0;
                mErrorPosition  = 0;

                // True right after a function's '(' or after a comma, when the next character has
                // to start an argument.
                bool expectFunctionArgument = false;
                // True right after an operator is recognized, when an operand must come next;
                // while it is set, a '-' is read as part of the operand (a sign) rather than as an
                // operator.
                bool expectOperatorArgument = false;
                
                bool expectAnOperator       = false; // True if we expect an Operator; false if we expect an operand.
                // Set when bufferSelection holds a complete operator that IsOperator can turn into
                // an element.
                bool findAnOperator         = false;

                bool isAutonomousVariableDetected = false;  //isAutonomousVariableDetected - where name starts with an -$- character

                bool isQuotedStringDetected = false;  //isQuotedStringDetected - where name starts with an -"- character

                // Count of '(' opened inside function arguments; decremented when a plain ')'
                // closes one of them.
                int openFunParenthesis = 0;
      
                // Per function depth, the number of plain parentheses open inside that call, so a
                // ')' only closes the call when its own count is zero; depths must stay below
                // 1024.
                int[] functionParenthesis = new int[1024];

                RegexOptions options = RegexOptions.None;
                Regex regex;
                Match match;

                // Starting at -1 and incrementing at the top of the loop lets every continue
                // advance to the next character; stepping i back, as after a word operator, makes
                // the same character be read again.
                int i = -1;
                while (i < symbol.Length - 1)
                {
                    i++;
                    currentChar = symbol[i].ToString();

                    // A $ marks a system or autonomous variable name; the flag makes later letters
                    // be added to the token and checked against the function table after each
                    // character.
                    if (currentChar == "$")
                    {
                        isAutonomousVariableDetected = true;
                    }

                    // Nothing in the loop clears this flag, so once a double quote is seen, spaces
                    // are kept inside tokens and the operator-start test below is skipped for the
                    // rest of the formula.
                    if (currentChar == "\"")
                    {
                        isQuotedStringDetected = true;
                    }

                        // A space or '(' ends the word collected in token: it is classified here
                        // as literal, word operator, function, question, variable or other name
                        // before the character itself is handled.
                        if ((!expectOperatorArgument) && (token != ""))
                        {
                            // --> Analyse operands.
                            if ((currentChar == " ") || (currentChar == "("))
                            {
                                if ((bufferSelection == "") && (!isQuotedStringDetected))
                                {
                                    //Check if the token starts with a digit.
                                    regex = new Regex("[0-9#]", options);
                                    match = regex.Match(token[0].ToString());

                                    if (match.Success)
                                    {
                                        if (!this.PushToken(ref token, ref postFixed, ref operatorStack, ref i, verifyOnly))
                                        {
                                            break;
                                        }
                                        expectOperatorArgument = false;

                                        // Initialize token.
                                        token = "";
                                        continue;
                                    }
                                    else
                                    {
                                        // Word operators such as ET or OU can arrive through token
                                        // after a literal; IsOperator with doCreate false only
                                        // tests the name but still empties its ref argument, which
                                        // is why bufferSelection is assigned again afterwards.
                                        bufferSelection = token;

                                        if (IsOperator(ref bufferSelection, ref currentOperator, false))
                                        {
                                            operand = currentOperator;
                                            bufferSelection = token;
                                            token = "";

                                            // With findAnOperator set, when the delimiter is a
                                            // space, the operator-creating block further down in
                                            // this same pass turns bufferSelection into an
                                            // operator element.
                                            expectAnOperator = true;
                                            expectOperatorArgument = false;
                                            findAnOperator = true;
                                        }
                                        else
                                        {
                                            bufferToken = token;

                                            // A function name stays in token so that the following
                                            // '(' can create the function element; IsFunction does
                                            // not alter its argument.
                                            if (IsFunction(token, ref currentFunction, false))
                                            {
                                                token = bufferToken;
                                            }
                                            else
                                            {
                                                bufferToken = token;


                                                // A known question or autonomous variable is left in
                                                // token and not pushed yet: the parser now waits for
                                                // an operator, and the name is pushed when that
                                                // operator is recognized or when the formula ends.
                                                // The delimiter itself is skipped.
                                                if (IsQuestion(bufferToken, out next, false, verifyOnly) || IsAutonomousVariable(bufferToken, ref next, false))
                                                {
                                                    expectAnOperator = true;
                                                    expectOperatorArgument = false;
                                                    findAnOperator = false;
                                                    next = null;

                                                    continue;
                                                }
                                                else
                                                {
                                                    // Any other name starting with a letter, digit or
                                                    // underscore is pushed; PushToken decides whether an
                                                    // unknown constant is allowed in this position and
                                                    // throws Identifier_Unknown otherwise.
                                                    regex = new Regex("[A-Z0-9_]", options);
                                                    match = regex.Match(token[0].ToString());
                                                    if (match.Success)
                                                    {           
                                                        {
                                                            if (!this.PushToken(ref token, ref postFixed, ref operatorStack, ref i, verifyOnly))
                                                            {
                                                                break;
                                                            }
                                                            expectOperatorArgument = false;

                                                            // Initialize token.
                                                            token = "";
                                                            continue;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        {
                                                            // Exception : Unknown identifier!
                                                            this.mParserException = new OperandException("\"" + token + "\"");
                                                            mParserException.ErrorNo = InternalParser.Identifier_Unknown;
                                                            mParserException.ErrorPosition = i;
                                                            throw (this.mParserException);
                                                        }
                                                    }
                                                   
                                                }
                                            }
                                        }
                                    }

                                }
                            }

                        }

                        //If we are analysing an Operator
                        currentChar = currentChar[0].ToString();
                        // Characters that can start an operator; the space is included so that a
                        // separating space while no operator is being built is skipped without
                        // error.
                        regex = new Regex("[ *=<>\\-+/|&^]", options);
                        match = regex.Match(currentChar.ToString());
                        // Only starts an operator when no operand is awaited, no operator is half
                        // built and no quoted string has been seen.
                        if ((!expectOperatorArgument) && (bufferSelection == "") && match.Success && (!isQuotedStringDetected))
                        {
                            if (currentChar[0] == ' ')
                            {
                                //a separating space is not an error
                                continue;
                            }
                            expectAnOperator = true;
                            expectOperatorArgument = false;
                            findAnOperator = false;

                            bufferSelection = currentChar;



                            currentChar = (bufferSelection[0]).ToString();
                            // +, -, /, |, & and ^ are complete operators on their own.
                            regex = new Regex("[+\\-/|&^]", options);
                            match = regex.Match(currentChar.ToString());

                           
                            
                            if (match.Success)
                            {
                                findAnOperator = true;
                            }
                            else
                            {



                                currentChar = (bufferSelection[0]).ToString();
                                regex = new Regex("[<>*=]", options);
                                match = regex.Match(currentChar.ToString());

                                if (match.Success)
                                {
                                    
                                    //We may be analysing a two-character operator such as <=, >=, <>, ** or ==
                                    regex = new Regex("[=*>]", options);
                                    // Peek at the next character: if it can complete a
                                    // two-character operator, stop here and let the next pass
                                    // append it. For A<=B, '<' is held in bufferSelection and the
                                    // '=' joins it in the building branch below, giving <=.
                                    match = regex.Match(symbol[i + 1].ToString());
                                    if (match.Success)
                                    {

                                        continue;
                                    }
                                   

                                    // Otherwise the single character is already a full operator,
                                    // as with < in A<B.
                                    findAnOperator = true;
                                }
                                else
                                {
                                    findAnOperator = true;
                                }

                              

                            }
                        }

                    

                    //If we are not declared as a character possible, and we are on an operator
                    //bufferSelection contains the previous expression
                    //curChar contains invalid character 
                    currentChar = currentChar[0].ToString();
                    // Right after a function's '(' or a comma, the next character must be able to
                    // start an argument; something like ')' or '*' raises Identifier_Expected.
                    regex = new Regex("[A-Z0-9_\\-+.$ (\"]", options);
                    match = regex.Match(currentChar.ToString());
                    if ((!expectAnOperator) && (expectFunctionArgument) && (!match.Success))
                    {
                        // Exception : Invalid code!
                        this.mParserException = new SyntaxException("");
                        mParserException.ErrorNo = InternalParser.Identifier_Expected;
                        mParserException.ErrorPosition = i;
                        throw (this.mParserException);

                    }


                    // A comma outside operator building ends one function argument: the pending
                    // token and any operators above the function are moved to the output and the
                    // function's argument count goes up by one.
                    if (!expectAnOperator && currentChar == ",")
                    {
                        if (!PushFunctionArgument(ref token, ref currentFunction, ref postFixed, ref operatorStack, ref i))
                        {
                            break;
                        }

                        // The comma is only valid when a function is on top of the operator stack
                        // after that flush; otherwise Identifier_Expected is raised.
                        currentFunction = operatorStack.TopOfStack as Function;

                        if (currentFunction == null)
                        {
                            this.mParserException = new SyntaxException("");
                            mParserException.ErrorNo = InternalParser.Identifier_Expected;
                            mParserException.ErrorPosition = i;
                            throw (this.mParserException);
                        }

                        // A comma after the last allowed argument means the call should already
                        // have been closed, so Missing_Closing_Parenthesis is raised; for a
                        // function whose MaxNbArguments is 2, the comma after its second argument
                        // fails here.
                        if (currentFunction.NbArguments == currentFunction.MaxNbArguments)
                        {
                            this.mParserException = new SyntaxException("");
                            mParserException.ErrorNo = InternalParser.Missing_Closing_Parenthesis;
                            mParserException.ErrorPosition = i;
                            throw (this.mParserException);
                        }
                 
                        expectFunctionArgument = true;

                    }
                    else
                    {
                            currentChar = (currentChar[0]).ToString();
                            regex = new Regex("[( *=<>\\-+/|&A-Z]", options);
                            match = regex.Match(currentChar.ToString());

                            // Entered on '(' or, while a $ name is being read, on any letter,
                            // operator character or space; in the $ case the character is appended
                            // first so the name can be matched as soon as it is complete, for
                            // example $A after its second character.
                            if ((match.Success && isAutonomousVariableDetected) || currentChar == "(")
                            {
                                if (isAutonomousVariableDetected)
                                {
                                    token += currentChar;
                                }
                                 

                                if (token != "")
                                {
                                   // Not in the function table: for a $ name the scan just moves
                                   // on and the next character extends the name.
                                   if (!IsFunction(token, ref currentFunction, true))
                                   {
                                        continue;
                                   }

                                   // A $ system variable is complete in itself and goes straight
                                   // to the output; an ordinary function waits on the operator
                                   // stack until its closing parenthesis.
                                   if (isAutonomousVariableDetected)
                                   {
                                        postFixed.Push(currentFunction);
                                   }
                                   else
                                   {
                                        operatorStack.Push(currentFunction);

                                   }
                                    token = "";

                                    // An ordinary function opens a new call level and expects an
                                    // argument next; a system variable ends the $ name instead.
                                    if (currentFunction != null && !(currentFunction is SystemVariable))
                                    {
                                        currentFunctionCount++;

                                        expectFunctionArgument = true;
                                        continue;
                                    }
                                    else
                                    {
                                        isAutonomousVariableDetected = false;
                                        continue;
                                    }

                                }
                                else
                                {
                                    // A plain '(' is counted, and inside a function call it is
                                    // also counted for the current depth, so the matching ')'
                                    // closes this group rather than the call.
                                    if (currentChar == "(")
                                    {
                                        openParenthesisCount++;

                                        if (currentFunctionCount > 0)
                                        {
                                            functionParenthesis[currentFunctionCount]++;
                                            openFunParenthesis++;
                                        }

                                        // Marker that the popping loop for ')' recognizes by its
                                        // value '(' and discards.
                                        next = new OpeningParenthesis();

                                        operatorStack.Push(next);
                                    }
                                }
                            }
                            else
                            {
                                if (currentChar == ")")
                                {
                                    // If we are not in the scope of a function.
                                    
                                    if ((currentFunctionCount > 0) && (functionParenthesis[currentFunctionCount] == 0))
                                    {
                                        this.PushFunctionArgument(ref token, ref currentFunction, ref postFixed, ref operatorStack, ref i);
                                        if (currentFunction.NbArguments > currentFunction.MaxNbArguments)
                                        {
                                            this.mParserException = new SyntaxException("");
                                            mParserException.ErrorNo = InternalParser.Missing_Closing_Parenthesis;
                                            mParserException.ErrorPosition = i;
                                            throw (this.mParserException);
                                        }
                                        if (currentFunction.NbArguments < currentFunction.MinNbArguments)
                                        {
                                            this.mParserException = new SyntaxException("");
                                            mParserException.ErrorNo = InternalParser.Missing_Argument;
                                            mParserException.ErrorPosition = i;
                                            throw (this.mParserException);
                                        }

                                        // Empty the stack until the opening parenthesis.
                                        postFixed.Push(operatorStack.Pop());
                                        // If the enclosing element is also a function, it becomes
                                        // current again so that its next comma or ')' is counted
                                        // against it.
                                        if (operatorStack.TopOfStack is Function)
                                        {
                                            currentFunction = operatorStack.TopOfStack as Function;
                                        }

                                        functionParenthesis[currentFunctionCount] = 0;

                                        currentFunctionCount--;
                                        expectFunctionArgument = false;
                                    }
                                    else
                                    {
                                        if (!this.PushToken(ref token, ref postFixed, ref operatorStack, ref i, verifyOnly))
                                        {
                                            break;
                                        }

                                        while (operatorStack.Size > 0)
                                        {
                                            next = operatorStack.Pop();
                                            if (next.Value != "(")
                                            {
                                                postFixed.Push(next);

                                                if (next is Function)
                                                {
                                                    if (currentFunctionCount > 0)
                                                    {
                                                        functionParenthesis[currentFunctionCount] = 0;
                                                        currentFunctionCount--;
                                                    }
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                // Keep the open-parenthesis counters in step with
                                                // the marker just removed.
                                                if (openParenthesisCount > 0)
                                                {
                                                    openParenthesisCount--;
                                                    if (currentFunctionCount > 0)
                                                    {
                                                        functionParenthesis[currentFunctionCount] -= 1;
                                                    }
                                                }

                                                if (openFunParenthesis > 0)
                                                {
                                                    openFunParenthesis--;
                                                }

                                                break;
                                            }
                                        }

                                        next = null;
                                        operand = null;

                                    }
                                }
                                else
                                {
                                // Builds an operator that follows an operand: either a word
                                // operator made of letters, such as ET, or the second character of
                                // a two-character symbol operator.
                                if (expectAnOperator && (!findAnOperator) && (!expectOperatorArgument))
                                {
                                    // The first letter after an operand starts a word operator.
                                    if (bufferSelection == "")
                                    {
                                        currentChar = (currentChar[0]).ToString();
                                        regex = new Regex("[A-Z]", options);
                                        match = regex.Match(currentChar.ToString());

                                        if (match.Success)
                                        {

                                            bufferSelection = currentChar;
                                            continue;
                                        }

                                    }

                                    // Second character of **, ==, <=, >= or <>: it is appended and
                                    // the operator is complete. For A<>B, '<' waited in
                                    // bufferSelection and '>' completes it here.
                                    if ((((bufferSelection[0]) == '*') && ((currentChar == "*") || (currentChar == ""))) ||
                                        (((bufferSelection[0]) == '=') && ((currentChar == "=") || (currentChar == ""))) ||
                                        (((bufferSelection[0]) == '<') && ((currentChar == "=") || (currentChar == ""))) ||
                                        (((bufferSelection[0]) == '>') && ((currentChar == "=") || (currentChar == ""))) ||
                                        (((bufferSelection[0]) == '<') && ((currentChar == ">") || (currentChar == ""))))
                                    {
                                        bufferSelection += currentChar;
                                        findAnOperator = true;
                                        currentChar = "";

                                    }
                                    else
                                    {
                                        // A word operator keeps growing while letters arrive; the
                                        // first non-letter completes it. For A ET B the space
                                        // after T closes ET.
                                        regex = new Regex("[A-Z]", options);
                                        match = regex.Match(bufferSelection[0].ToString());

                                        if (match.Success)
                                        {
                                            match = regex.Match(currentChar[0].ToString());

                                            if (match.Success)
                                            {
                                                bufferSelection += currentChar;
                                                continue;
                                            }
                                            else
                                            {
                                                findAnOperator = true;
                                            }

                                        }
                                        else
                                        {
                                            // A symbol operator followed by a letter, digit,
                                            // underscore, space, '.' or '#' is complete.
                                            regex = new Regex("[*=<>]", options);
                                            match = regex.Match(bufferSelection[0].ToString());

                                            if (match.Success)
                                            {
                                                regex = new Regex("[A-Z0-9_ (.#]", options);
                                                match = regex.Match(currentChar[0].ToString());

                                                if (match.Success)
                                                {
                                                    //in that case the operator is complete
                                                    findAnOperator = true;
                                                }
                                            }

                                        }

                                        // A space that ends an operator is simply consumed; any
                                        // other terminator, like the 1 in ET1, belongs to the next
                                        // operand and must be scanned again.
                                        if (findAnOperator &&
                                            (currentChar != "" &&
                                            currentChar != " "
                                            ))
                                        {
                                            // Go back to the left as we detected that one character too many was processed.
                                            i--;
                                        }

                                    }
                                }

                                // Shunting-yard step: the pending operand in token is pushed
                                // first, then the new operator either goes straight onto the stack
                                // or first pops the operators that bind at least as tightly.
                                // IsOperator also empties bufferSelection, so the next operator
                                // starts fresh.
                                if (findAnOperator && IsOperator(ref bufferSelection, ref currentOperator, true))
                                {
                                        operand = currentOperator;

                                        // Now we expect an Operand as argument.
                                        expectAnOperator = false;
                                        expectOperatorArgument = true;

                                        if (token != "")
                                        {
                                            if (!this.PushToken(ref token, ref postFixed, ref operatorStack, ref i, verifyOnly))
                                            {
                                                break;
                                            }
                                        }

                                        // previous is null when the operator stack is empty, in
                                        // which case the operator is simply pushed.
                                        previous = operatorStack.TopOfStack;
                                        if (previous != null)
                                        {
                                            // A higher priority than the top, or an open group on
                                            // top, means the top must wait, so the new operator is
                                            // pushed above it.
                                            if ((operand.Priority > previous.Priority) || (previous.Value == "("))
                                            {
                                                operatorStack.Push(operand);
                                                operand = null;
                                                continue;
                                            }
                                            else
                                            {
                                                // Pop while the top is an operator of equal or
                                                // higher priority; because equality also pops, for
                                                // questions A, B and C the formula A-B-C becomes A B
                                                // - C -. Popping stops at functions and '(' markers,
                                                // whose contents are flushed by commas and closing
                                                // parentheses.
                                                while ((previous != null) && (!(previous is Function)) && (operand.Priority <= previous.Priority) && (previous.Value != "("))
                                                {
                                                    postFixed.Push(operatorStack.Pop());
                                                    previous = operatorStack.TopOfStack;
                                                }
                                                operatorStack.Push(operand);
                                                operand = null;
                                            }
                                        }
                                        else
                                        {
                                            operatorStack.Push(operand);
                                            operand = null;
                                        }
                                }
                                else
                                {
                                        currentChar = currentChar[0].ToString();
                                        // Operand characters: letters, digits, '_', '.', '#', '-',
                                        // '@', '$', the double quote and space. A '-' lands here
                                        // only when an operand is expected, so A*-2 yields the
                                        // token -2, which PushToken parses as a number.
                                        regex = new Regex("[$ A-Z0-9_.#\\-@\"]", options);
                                        match = regex.Match(currentChar.ToString());
                                        if ((match.Success) && !expectAnOperator)
                                        {
                                            // Spaces are dropped unless a quoted string has been
                                            // seen.
                                            if ((currentChar != " " ) | isQuotedStringDetected)
                                            {
                                                token += currentChar;

                                                // Once an operand character is taken, no argument or
                                                // operand is pending any more.
                                                expectFunctionArgument  = false;
                                                expectOperatorArgument  = false;
                                                expectAnOperator        = false;
                                            }
                                        }
                                        else
                                        {
                                            // Exception : Expected Operand or Operator!
                                            errorNo = 0;
                                            // An operator was due if an operand had just ended, an
                                            // operand was due right after an operator.
                                            if (expectAnOperator)
                                            {
                                                errorNo = InternalParser.Operator_Expected;
                                            }
                                            else if (expectOperatorArgument)
                                            {
                                                errorNo = InternalParser.Operand_Expected;
                                            }

                                            this.mParserException = new SyntaxException("");
                                            mParserException.ErrorNo = errorNo;
                                            mParserException.ErrorPosition = i;
                                            throw (this.mParserException);
                                        }
                                }
                                }
                            }
                        
                    }
                }


                // After the scan, an unclosed '(' or function call raises Missing_Parenthesis at
                // the last position.
                if (insertNextToken)
                {
                    if (openParenthesisCount > 0 || currentFunctionCount > 0)
                    {
                        this.mParserException = new SyntaxException("");
                        mParserException.ErrorNo = InternalParser.Missing_Parenthesis;
                        mParserException.ErrorPosition = i;
                        throw (this.mParserException);
                    }
                }

                if (insertNextToken)
                {
                    // A function argument is still expected.
                    if (expectFunctionArgument)
                    {
                        {
                            this.mParserException = new SyntaxException("");
                            mParserException.ErrorNo = InternalParser.Identifier_Expected;
                            mParserException.ErrorPosition = i;
                            throw (this.mParserException);
                        }
                    }
                }

                // Flush the last operand and then move every operator still waiting to the output,
                // which completes the postfix form; for A+B the stack then holds A B +.
                if (insertNextToken)
                {
                    insertNextToken = this.PushToken(ref token, ref postFixed, ref operatorStack, ref i, verifyOnly);
                    if (insertNextToken)
                    {

                        while (operatorStack.TopOfStack != null)
                        {
                            postFixed.Push(operatorStack.Pop());
                        }
                    }
                }
            }
            catch (ParserException parserException) when ((parserException is SyntaxException) || (parserException is OperandException))
            {
                // Only syntax and operand exceptions are turned into equation errors; any other
                // exception leaves Postfix. Error holds the exception's message followed by the
                // English text for its number.
                equation.ErrorNo = parserException.ErrorNo;
                equation.ErrorPosition = parserException.ErrorPosition;
                equation.Error = parserException.Message + " " + GetErrorMessage(parserException.ErrorNo);
                insertNextToken = false;
            }

            // Writes the postfix content to the console after every parse, failed ones included.
            Console.Write(postFixed.ContentToDebugString());

            // IsParsed is set even when an error was recorded; callers must check the return value
            // or ErrorNo to know whether the stack is usable.
            equation.IsParsed = true;

            operand = null;
            next = null;
            operatorStack = null;
            

            // True when the formula was turned into a complete postfix stack; false after a caught
            // parse error.
            return insertNextToken;
        }

        /// <summary>
        /// Retreive the token's corresponding SyntacticElement instance and push it in the
        /// postfixed stack parameter.
        /// </summary>

        private bool PushToken(ref String token, ref ParserStack postFixed, ref ParserStack operatorsStack, ref int position,bool verifyOnly = false)
        {
            bool insertNextToken = true;
            double d = 0;
            SyntacticElement operand = null;

            // An empty token is not an error; callers flush unconditionally, so nothing is pushed
            // and the result is true.
            if (token == "")
            {
                return insertNextToken;
            }

            // A name found among the equation's questions, and not also an autonomous variable, is
            // pushed as its Question element, created on first use by IsQuestion. Everything else
            // becomes a fresh Operand carrying the token text.
            if (!IsQuestion(token, out operand, true, verifyOnly) || IsAutonomousVariable(token, ref operand, true))
            {
                operand = new Operand();
                operand.Value = token;

                // Numeric text gets its value as Content; Double.TryParse without format arguments
                // uses the current culture's number format, so the decimal separator depends on
                // it.
                if (Double.TryParse(token, out d))
                {
                    ((Operand)operand).Content = d;
                }
                else
                {
                    // A non-numeric name that is not a question is only tolerated right after the
                    // = code operator, or directly inside MEQ, MNB or a string function, for
                    // example ABC in STREQ(Q1,ABC).
                    SyntacticElement topOfStack = operatorsStack.TopOfStack;

                    bool isExceptionCondition = false;

                    if (topOfStack is Operator)
                    {
                        isExceptionCondition = topOfStack is OperatorEqualCode;
                    }

                    if (topOfStack is Function)
                    {
                        isExceptionCondition = (topOfStack is FunctionMEQ) ||
                                               (topOfStack is FunctionMNB) ||
                                               (this.IsStringManipulationFunction(topOfStack));
                    }

                    // If we don't find the token in the question list, then it is an undefined constant
                    // which is prohibited, except in the above detailed exceptions.
                    if (isExceptionCondition == false)
                    {
                        operand = null;
                        insertNextToken = false;
                        this.mParserException = new OperandException("\"" + token + "\"");
                        mParserException.ErrorNo = InternalParser.Identifier_Unknown;
                        mParserException.ErrorPosition = position-1;
                        throw (this.mParserException);
                    }
                }
            }

            if (insertNextToken)
            {
                // Pushing clears the caller's token through the ref parameter, ready for the next
                // word.
                postFixed.Push(operand);
                token = "";
            }

            // When the method returns rather than throws, the result is true.
            return insertNextToken;
        }

        /// <summary>
        /// Ends one function argument: flushes the pending token, pops everything above the
        /// innermost function to the output, adds one to that function's NbArguments and hands the
        /// function back through the ref parameter so Postfix can check its bounds.
        /// </summary>
        private bool PushFunctionArgument( ref String argument, ref Function function, ref ParserStack postFixed, ref ParserStack operatorsStack, ref int position)
        {
            bool insertFunctionArgument = true;

            if (!this.PushToken(ref argument, ref postFixed, ref operatorsStack, ref position, false))
            {
                return false;
            }
            SyntacticElement topOfStack;

            topOfStack = operatorsStack.TopOfStack;

            // Pops the argument's operators, and any other non-function element, so they follow
            // their operands; in MAX(A+B,C) the + is output before the comma is counted.
            while ((topOfStack != null) && (!(topOfStack is Function)))
            {
                postFixed.Push(operatorsStack.Pop());
                topOfStack = operatorsStack.TopOfStack;
            }

            // A comma or ')' with no function below leaves the argument uncounted and the ref
            // parameter untouched.
            if ((topOfStack != null)&&(topOfStack is Function))
            {
                Function currentFunction = operatorsStack.TopOfStack as Function;
                currentFunction.NbArguments= currentFunction.NbArguments + 1;
                operatorsStack.TopOfStack = currentFunction;
                // The caller's current function becomes this innermost open call.
                function = operatorsStack.TopOfStack as Function;
            }

            argument = "";

            return insertFunctionArgument;
        }

        /// <summary>
        /// Customised reversed search for a Question matching the string passed as TOKEN.
        /// </summary>
        protected bool IsQuestion(string token, out SyntacticElement operand, bool doCreate,bool verifyOnly = false)
        {
            bool contains = false;
            operand = null;
            // Looks the token up by key in the equation's Questions dictionary; with no dictionary
            // every token is reported as not a question.
            if (this.mParserEquation.Questions != null)
            {
                if (this.mParserEquation.Questions.ContainsKey(token))
                {
                    contains = true;
                    // Entries may exist with a null value; with doCreate, outside verify mode, the
                    // first lookup creates a Question around the questionnaire variable of that
                    // name and stores it, so later occurrences of the same name share one element.
                    if (doCreate && this.mParserEquation.Questions[token] == null && !verifyOnly)
                    {
                        // Get a new QuestionElement for the selected question.
                        IQuestionnaireVariable ques = mQuestionnaire.GetVariable(token);
                        Question  questionOperand = new Question() { QuestionQue = ques };

                        this.mParserEquation.Questions[token] = questionOperand;
                    }
                    // In verify mode operand stays null and only the returned bool is meaningful;
                    // the as cast also yields null if the stored value is not a Question.
                    if (!verifyOnly) operand = this.mParserEquation.Questions[token] as Question;
                }
            }

            return contains;
        }


        /// <summary>
        /// Customised search for an autonomous variable matching the string passed as TOKEN.
        /// </summary>
        protected bool IsAutonomousVariable(string token, ref SyntacticElement operand, bool doCreate)
        {
            bool contains = false;
            if (this.mParserEquation.AutonomousVariables != null)
            {
                // Same pattern as IsQuestion over the AutonomousVariables dictionary: a null entry
                // is filled on demand with a new AutonomousVariable labelled with the token.
                if (this.mParserEquation.AutonomousVariables.ContainsKey(token))
                {
                    contains = true;
                    if (doCreate && this.mParserEquation.AutonomousVariables[token] == null)
                    {
                        // Get a new AutonomousVariable for the selected name.
                        AutonomousVariable questionOperand = new AutonomousVariable() { Label = token };

                        this.mParserEquation.AutonomousVariables[token] = questionOperand;
                    }

                    // operand is assigned whenever the name is known, even without doCreate, and
                    // can then be null if the entry was never filled; it is left as it was when
                    // the name is unknown.
                    operand = this.mParserEquation.AutonomousVariables[token] as AutonomousVariable;
                    
                }
            }

            return contains;
        }


        /// <summary>
        /// Used by PrepareFormula for each name inside a bracketed set: it returns true for a known
        /// question and otherwise throws Operand_Not_Question one position before the one given, so
        /// it never returns false.
        /// </summary>
        protected bool IsQuestionLabel(string bufferQuestion, int position)
        {
            // Throw an exception if the Question object doesn't exist.
            if (!this.mParserEquation.Questions.ContainsKey(bufferQuestion))
            {
                this.mParserException = new OperandException("\"" + bufferQuestion + "\"");
                mParserException.ErrorNo = InternalParser.Operand_Not_Question;
                mParserException.ErrorPosition = position - 1;
                throw (this.mParserException);
            }

            return true;
        }

        /// <summary>
        /// Look for an operator matching operatorStr and contained in the internal list of known operators.
        /// If found, create a new instance of this operator
        /// </summary>
        protected bool IsOperator(ref string operatorStr, ref Operator operatorElement, bool doCreate)
        {
            bool contains = false;
            if (this.mOperatorList.ContainsKey(operatorStr))
            {
                contains = true;
                if (doCreate)
                {
                    SyntacticElement model = (SyntacticElement)this.mOperatorList[operatorStr];
                    // A new instance of the prototype's type is created with its Value and
                    // Priority copied, so each occurrence in a formula gets its own element and
                    // the table entries are never placed on a stack.
                    operatorElement = (Operator)Activator.CreateInstance(model.GetType());
                    operatorElement.Value = (model as Operator).Value;
                    operatorElement.Priority = (model as Operator).Priority;
                }
            }

            // convert symbol to empty string.
            operatorStr = "";

            return contains;
        }

        /// <summary>
        /// Look in the internal functions list for a function matching its name.
        /// If found, create a new instance of of the function
        /// </summary>
        protected bool IsFunction(string name, ref Function function, bool doCreate)
        {
            bool contains = false;
            if (this.mFunctionList.ContainsKey(name))
            {
                contains = true;
                if (doCreate)
                {
                    SyntacticElement model = (SyntacticElement)this.mFunctionList[name];
                    // Like IsOperator, creates a fresh instance of the prototype's type and copies
                    // name, priority and argument bounds; NbArguments starts at zero for the
                    // commas and closing parenthesis to count.
                    function                = (Function)Activator.CreateInstance(model.GetType());
                    function.Value          = (model as Function).Value;
                    function.Priority       = (model as Function).Priority;
                    function.MinNbArguments = (model as Function).MinNbArguments;
                    function.MaxNbArguments = (model as Function).MaxNbArguments;
                    function.NbArguments = 0;
                }
            }
            // Unlike IsOperator, the name argument is passed by value and left unchanged.
            return contains;
        }

        /// <summary>
        /// Tells whether the operation is a string manipulation function.
        /// </summary>
        protected bool IsStringManipulationFunction(SyntacticElement operation)
        {
            // Only STRCTN, STREQ and STRSW count; PushToken uses this to allow bare constants as
            // their arguments.
            return 
                (operation is FunctionSTRCTN) ||
                (operation is FunctionSTREQ) || (operation is FunctionSTRSW)
                ;
        }

        /// <summary>
        /// Prepare a formula for parsing
        /// </summary>
        protected bool PrepareFormula(ref string formula, bool verifyOnly = false)
        {
            // Returned unchanged, so the method yields true whenever it returns; problems are
            // thrown as parser exceptions for Postfix to catch.
            bool isOk = true;

            List<string> questions = null;
            List<string> keys = null;
           
            try
            {
                // Everything is uppercased, including text in quotes, so lookups in the uppercase
                // keyword tables match whatever case was typed.
                formula = formula.Trim().ToUpper();

                bool bracketOpen = false;

                bool openParenthesis = false;
                bool closeParenthesis = false;

                bool isQuestionHandled = false;
                bool mulQuestionInside = false;

                int bracketStart = 0;
                int lastBracketPosition = 0;

                string tmp = "";
                string inside = "";
                char previousLetter = '\0';

                RegexOptions options;
                Regex regex;
                Match match;

                int i = 0;

                // Pass 1 copies the formula into tmp, stopping at the first ';' so the rest of the
                // text is ignored, and decides which spaces to keep.
                for (i = 0; i < formula.Length; i++)
                {
                    if (formula[i] == ';')
                    {
                        break;
                    }

                    // A space is kept only when the last kept character is not ',', '=', ')' or
                    // ']' and the next character can start a name, number, group, set, list item
                    // or $ variable. Q1 = 2 becomes Q1=2, A ET B keeps both spaces, and A + B
                    // becomes A+ B.
                    if (formula[i] == ' ')
                    {
                        options = RegexOptions.None;
                        regex = new Regex("[\\,=)\\]]", options);
                        match = regex.Match(previousLetter.ToString());

                        if (!match.Success)
                        {
                            //check if it isn't a string concatenation
                            int posForNewConcatenation = i + 1;
                            if (posForNewConcatenation < formula.Length)//to determine if we are at the end of string
                            {
                                regex = new Regex("[A-Z0-9(\\[,$]", options);
                                match = regex.Match(formula[posForNewConcatenation].ToString());
                                if (match.Success)
                                {
                                    tmp += formula[i].ToString();
                                }
                            }
                            
                        }
                    }
                    else
                    {

                        // A space is inserted between a letter and '(', so ABS(Q1) becomes ABS
                        // (Q1); Postfix then sees the function name ended by a space before its
                        // parenthesis.
                        if (i>0 && formula[i]=='(')
                        {
                            options = RegexOptions.None;
                            regex = new Regex("[A-Z]", options);
                            match = regex.Match(formula[i-1].ToString());
                            if (match.Success)
                            {
                                tmp += " ";
                            }
                        }
                        tmp += formula[i].ToString();
                        // previousLetter tracks the last non-space character, so runs of spaces
                        // are judged against it.
                        previousLetter = formula[i];
                    }
                }

                string.Format("Step #1: Formule: [{0}] -> [{1}]", formula, tmp);

                formula = tmp;
                tmp = "";

                int start = 0;

                // Pass 2 copies tmp back, replacing each [ ... ] set by its expanded list of
                // question names or conditions.
                while (start < formula.Length)
                {
                        // Inside a set every character up to ']' goes into inside; the '[' itself
                        // is not stored, and bracketStart records where the set began for error
                        // positions.
                        if (formula[start] != ']' && (formula[start] == '[' || bracketOpen))
                        {
                            if (bracketOpen)
                            {
                                inside += formula[start].ToString();

                                if (formula[start] != ')')
                                {
                                    // Remembers the last non-')' character of the open set, used
                                    // as the position of a missing ']'.
                                    lastBracketPosition = start;
                                }
                            }
                            else
                            {
                                bracketOpen = true;
                                inside = "";

                                //Track the beginning of the set for error positions
                                bracketStart = start;
                            }
                            start++;
                        }
                        else
                        {

                            // At ']' the text already copied decides the set's meaning: a trailing
                            // &, |, ET, OU, OR or AND is removed and turns the set into a
                            // condition applied to every member, joined by that connective.
                            if (bracketOpen && formula[start] == ']')
                            {
                                options = RegexOptions.None;
                                mulQuestionInside = false;
                                tmp = tmp.Trim().ToUpper();

                                string beginning = tmp.Substring(tmp.Length - 1);
                                //Is a ET, OU, etc operator?
                                if (beginning == "&" || beginning == "|")
                                {
                                    mulQuestionInside = true;
                                    tmp = tmp.Substring(0, tmp.Length - 1);
                                }
                                else
                                {
                                    beginning = tmp.Substring(tmp.Length - 2);
                                    if (beginning == "ET" || beginning == "OU" || beginning == "OR")
                                    {
                                        mulQuestionInside = true;
                                        tmp = tmp.Substring(0, tmp.Length - 2);
                                    }
                                    else
                                    {
                                        beginning = tmp.Substring(tmp.Length - 3);
                                        if (beginning == "AND")
                                        {
                                            mulQuestionInside = true;
                                            tmp = tmp.Substring(0, tmp.Length - 3);
                                        }
                                    }
                                }

                                bracketOpen = false;

                                inside += formula[start].ToString();
                                start++;
                                bool numberDetected = false;

                                string symbol = "";
                                string buffer = "";
                                string end = "";

                                int count = 0;
                                bool operThrough = false;

                                questions = new List<string>();

                                // A set without a connective is a list of arguments, which is only
                                // accepted after some '(' has appeared earlier outside sets, as in
                                // SUM([Q1-Q3]); otherwise Missing_Opening_Parenthesis is raised.
                                if (mulQuestionInside == false)
                                {
                                    //this case designate a Q1-Q2 set selection like [Q1-Q3]
                                    if (openParenthesis == false)
                                    {
                                        // Exception : Sets must be contained within parentheses.
                                        this.mParserException = new SyntaxException("");
                                        mParserException.ErrorNo = InternalParser.Missing_Opening_Parenthesis;
                                        mParserException.ErrorPosition = start;
                                        throw (this.mParserException);
                                    }
                                }

                                // Remove blank characters.
                                inside = inside.Trim();

                                int k;
                                // Splits inside into a token list: question names checked by
                                // IsQuestionLabel, a '-' marker for ranges, and '@' followed by a
                                // step number. For [Q1-Q3] the list is Q1, -, Q3.
                                for (k = 0; k < inside.Length; k++)
                                {
                                    if (inside[k] == '@')
                                    {
                                        numberDetected = true;
                                        questions.Add("@");
                                    }
                                    else
                                    {

                                        options = RegexOptions.None;
                                        regex = new Regex("[0-9]", options);
                                        match = regex.Match(inside[k].ToString());

                                        // Digits after '@' build the step; it is only stored when
                                        // a space follows it, so the step is written before the
                                        // range, as in [@2 Q1-Q5].
                                        if (numberDetected && match.Success)
                                        {
                                            end += inside[k].ToString();
                                        }
                                        else
                                        {
                                            if (inside[k] == ' ')
                                            {
                                                if (buffer != "")
                                                {
                                                    operThrough = true;
                                                }
                                                else if (numberDetected == false)
                                                {
                                                    continue;
                                                }

                                                if (numberDetected)
                                                {
                                                    if (end == "")
                                                    {
                                                        continue;
                                                    }
                                                    else
                                                    {
                                                        try
                                                        {
                                                            // Only digits reach here, so parsing fails only when
                                                            // the step overflows int, which raises
                                                            // Operand_Not_Integer.
                                                            count = int.Parse(end);
                                                        }
                                                        catch (Exception)
                                                        {
                                                            // Exception : Operand is not an Integer!
                                                            this.mParserException = new OperandException("\"" + end + "\"");
                                                            mParserException.ErrorNo = InternalParser.Operand_Not_Integer;
                                                            mParserException.ErrorPosition = bracketStart + k - 1;
                                                            throw (this.mParserException);
                                                        }

                                                        questions.Add(end);
                                                        numberDetected = false;
                                                        end = "";
                                                        continue;
                                                    }
                                                }
                                            }

                                            // A separator such as '-', ',' or ']', or a space
                                            // after a name, closes the name in buffer; a '-' is
                                            // recorded so the next name becomes the end of a
                                            // range.
                                            regex = new Regex("[\\-,',\\]]", options);
                                            match = regex.Match(inside[k].ToString());

                                            if (buffer != "" && (match.Success || operThrough))
                                            {
                                                if (IsQuestionLabel(buffer, bracketStart + k))
                                                {
                                                    questions.Add(buffer);

                                                    if (inside[k] == '-')
                                                    {
                                                        questions.Add("-");
                                                    }

                                                    buffer = "";

                                                    options = RegexOptions.None;
                                                    regex = new Regex("[\\-,\\], ,\\,]", options);
                                                    match = regex.Match(inside[k].ToString());

                                                    if (!match.Success)
                                                    {
                                                        buffer += inside[k].ToString();
                                                    }

                                                    operThrough = false;
                                                }
                                            }
                                            else
                                            {
                                                if (inside[k] != ']')
                                                {
                                                    buffer += inside[k].ToString();
                                                }
                                            }
                                        }
                                    }
                                }

                                // Reset local variable to be reuser later on.
                                buffer = ""; count = 1;

                                k = 0;
                                keys = new List<string>();

                                // Turns the token list into keys: each known question is added,
                                // and a '-' range adds the questions that follow the start in the
                                // order the Questions dictionary enumerates its keys, up to and
                                // including the end name, taking every count-th one.
                                while (k < questions.Count)
                                {
                                    if (questions[k] == "@")
                                    {
                                        k++;
                                        // '@' sets the step used by the ranges that follow it in
                                        // the same set.
                                        count = int.Parse(questions[k]);
                                        k++;
                                    }
                                    else
                                    {
                                        if (mParserEquation.Questions.ContainsKey(questions[k]))
                                        {
                                            symbol = questions[k];
                                            keys.Add(symbol);

                                            if (k < questions.Count - 1)
                                            {
                                                if (questions[k + 1] == "-")
                                                {
                                                    k += 2;
                                                    buffer = questions[k];

                                                    List<string> index = new List<string>(this.mParserEquation.Questions.Keys);

                                                    int a = index.IndexOf(symbol);
                                                    int b = index.IndexOf(buffer);

                                                    // Nothing is added between the ends when either end
                                                    // is missing or the end comes before the start in
                                                    // the key order. With step 2 and keys Q1 to Q5
                                                    // enumerated in that order, [@2 Q1-Q5] yields Q1,
                                                    // Q3, Q5.
                                                    if (a >= 0 && b >= 0 && b > a)
                                                    {
                                                        for (int l = a + count; l <= b; l = l + count)
                                                        {
                                                            keys.Add(index[l]);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        k++;
                                    }
                                }

                                // With a connective, the condition text after ']' (letters,
                                // digits, '#', '=', ',', '-', '_' and spaces) is read into end and
                                // applied to each key through HandleQuestionFormula, and the
                                // results are joined inside parentheses. If 1 is a choice code of
                                // both, ET[Q1,Q2]=1 becomes roughly (Q1= 1 ET Q2= 1).
                                if (mulQuestionInside)
                                {
                                    end = "";

                                    i = start;
                                    for (i = start; i < formula.Length; i++)
                                    {
                                        options = RegexOptions.None;
                                        regex = new Regex("[0-9,#, ,=,\\,,\\-,A-Z,a-z,_]", options);
                                        match = regex.Match(formula[i].ToString());
                                        if (!match.Success)
                                        {
                                            break;
                                        }
                                        end += formula[i].ToString();
                                    }

                                    // The scan resumes after the consumed condition so it is not
                                    // copied a second time.
                                    start = i;

                                    tmp += " (";
                                    for (i = 0; i < keys.Count; i++)
                                    {
                                        string result = "";
                                        int position = 0;
                                        isQuestionHandled = HandleQuestionFormula(keys[i] + end, ref result, ref position, verifyOnly);

                                        if (isQuestionHandled)
                                        {
                                            tmp += result;
                                        }
                                        if (i < keys.Count - 1)
                                        {
                                            // beginning still holds the connective found before
                                            // the set, so ET, AND and & join with ET and the
                                            // others with OU.
                                            if (beginning == "ET" || beginning == "AND" || beginning == "&")
                                            {
                                                tmp += " ET ";
                                            }
                                            else
                                            {
                                                tmp += " OU ";
                                            }
                                        }
                                    }
                                    tmp += ") ";
                                }
                                else
                                {
                                    // Without a connective the set becomes a comma-separated list,
                                    // so SUM([Q1-Q3]) turns into SUM (Q1,Q2,Q3) when the questions
                                    // enumerate in that order.
                                    for (i = 0; i < keys.Count; i++)
                                    {
                                        tmp += keys[i];
                                        if (i < keys.Count - 1)
                                        {
                                            tmp += ",";
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Characters outside sets are copied; '(' and a later ')' are
                                // noted for the set rule above and the final parenthesis check.
                                tmp += formula[start].ToString();

                                if (formula[start] == '(')
                                {
                                    openParenthesis = true;
                                }
                                else if (openParenthesis && formula[start] == ')')
                                {
                                    closeParenthesis = true;
                                }

                                start++;
                            }
                        }
                }

                string.Format("Step #2: Formule: [{0}] -> [{1}]", formula, tmp);

                formula = tmp;
                tmp = "";
                start = 0;



                Match match2;
            

                // Pass 3 hands each identifier to HandleQuestionFormula, which copies it and, when
                // a question is followed by '=' and codes, replaces the selection by explicit
                // comparisons; Q1=1,3 becomes ( Q1= 1 OU Q1= 3 ) when both are choice codes.
                for (i = 0; i < formula.Length; i++)
                {

                    match2 = Regex.Match(formula[i].ToString(), "[A-Z]");
                    if (i < formula.Length && match2.Success)
                    {
                        // The first letter after a '$' is copied unchanged instead of being handed
                        // to HandleQuestionFormula.
                        if (i > 0 && formula[i - 1] == '$')
                        {
                            isQuestionHandled = true;
                        }
                        string result = "";
                        if (!isQuestionHandled)
                        {
                            // HandleQuestionFormula advances i past what it consumed and returns
                            // the rewritten text; the character it stopped on is then copied
                            // below.
                            isQuestionHandled = HandleQuestionFormula(formula, ref result, ref i, verifyOnly);
                            tmp += result;
                        }
                    }

                    // The identifier may have run to the end of the formula.
                    if (i >= formula.Length)
                    {
                        break;
                    }

                    tmp += formula[i].ToString();
                    options = RegexOptions.None;

                    match2 = Regex.Match(formula[i].ToString(), "[ ,&,|,^]");

                    // The flag is cleared after every copied character, so the next letter is
                    // examined afresh.
                    if (match2.Success || isQuestionHandled)
                    {
                        isQuestionHandled = false;
                    }
                }

                string.Format("Step #3: buffer: [{0}]", tmp);

                // A '[' never closed by ']' raises Missing_Closing_Bracket just after the last
                // character of the set.
                if (bracketOpen)
                {
                    // Exception : Closing squared brackets expected.
                    this.mParserException = new SyntaxException("");
                    mParserException.ErrorNo = InternalParser.Missing_Closing_Bracket;
                    mParserException.ErrorPosition = lastBracketPosition + 1;
                    throw (this.mParserException);
                }

                // A '(' with no later ')' outside sets is reported with the same
                // Missing_Closing_Bracket number and position.
                if (openParenthesis && !closeParenthesis)
                {
                    this.mParserException = new SyntaxException("");
                    mParserException.ErrorNo = InternalParser.Missing_Closing_Bracket;
                    mParserException.ErrorPosition = lastBracketPosition + 1;
                    throw (this.mParserException);
                }



                // Only now is the caller's string replaced with the fully rewritten text.
                formula = tmp;
            }
            finally
            {
                // The lists are emptied whether the method returns or throws.
                if(questions != null) questions.Clear();
                if(keys != null) keys.Clear();
            }
            return isOk;
        }


        /// <summary>
        /// Reads one identifier starting at start and copies it to formulaResult. When the
        /// identifier is a question followed by a single '=', the codes after it are validated and
        /// expanded into comparisons joined by OU; single codes, comma lists and '-' ranges are
        /// handled. start is moved to where reading stopped, and the result is true only when a
        /// code selection was read.
        /// </summary>
        private bool HandleQuestionFormula(string formula, ref string formulaResult, ref int start, bool verifyOnly = false)
        {
            bool isOk = false;
            
            ArrayList questionsCodes = null;
            bool inCheck = false;

            int index = start;
            int i;

            bool parenthesisPresent = false;

            Question question = null;
            int j;
            int end;
            Match match;

            string token = "";
            string buffer = "";
            string result = "";
            SyntacticElement questionElement = null;

            string add = "";
            
            try
            {
                while (index < formula.Length)
                {
                    // While reading codes, a character outside the allowed set is an invalid code
                    // unless validation is skipped globally or by the question.
                    match = Regex.Match(formula[index].ToString(), "[A-Z0-9# =\\,\\-)&|^_@.]");
                    if (!match.Success)
                    {
                        if (inCheck)
                        {
                            if (!question.CanSkipCodeValidation() && !this.SkipCodeValidation)
                            {
                                this.mParserException = new SyntaxException("\"" + formula[index].ToString() + "\"");
                                mParserException.ErrorNo = InternalParser.Invalid_Code;
                                mParserException.ErrorPosition = index;
                                throw (this.mParserException);
                            }
                        }
                    }

                    match = Regex.Match(formula[index].ToString(), "[A-Z0-9#_@.]");

                    if (match.Success)
                    {
                        // Inside a code list letters, digits, '#', '@' and '.' extend the code; an
                        // underscore stops the reading.
                        match = Regex.Match(formula[index].ToString(), "[A-Z0-9#@.]");
                        if (inCheck && match.Success)
                        {
                            token += formula[index].ToString();
                        }
                        else
                        {
                            if (inCheck)
                            {
                                break;
                            }
                            else
                            {
                                // Before the '=', word characters build the identifier; at the end
                                // of the formula the identifier is the whole result.
                                buffer += formula[index].ToString();
                                if (index < formula.Length - 1)
                                {
                                    index++;
                                    continue;
                                }
                                else
                                {
                                    if (!inCheck)
                                    {
                                        formulaResult = buffer;
                                        index++;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // A delimiter ends the identifier. Following spaces are skipped, and i
                    // remembers whether any were, so one space can be given back to the caller.
                    match = Regex.Match(formula[index].ToString(), "[= ()\\,<>*+\\-/\\[\"]");

                    if (match.Success && !inCheck)
                    {
                        i = 0;
                        for (j = index; j < formula.Length; j++)
                        {
                            if (formula[j] != ' ')
                            {
                                break;
                            }
                            i = j;
                        }

                        index = j;

                        // A single '=' (not '==') after a question starts a code selection; the
                        // question's choice codes become the list each code is checked against.
                        if (formula[index] == '=' && formula[index + 1]!='=')
                        {
                            if (this.IsQuestion(buffer, out questionElement, true, verifyOnly))
                            {
                                if (!verifyOnly) question = questionElement as Question;

                                questionsCodes = new ArrayList();

                                if (!verifyOnly)
                                {
                                    for (j = 0; j < question.QuestionQue.GetChoiceCount(); j++)
                                    {
                                        questionsCodes.Add(question.QuestionQue.GetChoiceCode(j));
                                    }
                                }
                                else
                                {
                                    if (this.mParserEquation.Questions.ContainsKey(buffer))
                                    {
                                        List<String> questionList = new List<string>(this.mParserEquation.Questions.Keys);
                                        List<Object> answerList = new List<Object>(this.mParserEquation.Questions.Values);

                                        int index3 = questionList.IndexOf(buffer);
                                        List<string> answersArray = answerList[index3] as List<string>;
                                        if (index3 >= 0)
                                        {
                                            for (int k = 0;k < answerList.Count;k++ )
                                            {
                                                questionsCodes.Add(answersArray[k]);
                                            }
                                        }
                                    }
                                }


                                // From here on characters are read as codes; the '=' and the
                                // spaces after it are skipped.
                                inCheck = true;
                                if (!verifyOnly)
                                {
                                    token = "";
                                    add = "";
                                    index++;

                                    while (formula[index] == ' ')
                                    {
                                        index++;
                                    }

                                    continue;
                                }
                                else
                                {
                                    this.mParserException = new SyntaxException("\"" + buffer + "\"");
                                    mParserException.ErrorNo = InternalParser.Operand_Not_Question;
                                    mParserException.ErrorPosition = index;
                                    throw (this.mParserException);
                                }
                            }
                        }
                        else
                        {
                            // Not a selection: step back one character when spaces were skipped so
                            // the caller copies a single separating space, as in A ET B.
                            if (i > 0)
                            {
                                index--;
                            }
                            formulaResult = buffer;
                            break;
                        }
                    }

                    // A code ends at a space, ',', '-', ')', '&', '|', '^' or at the end of the
                    // formula.
                    match = Regex.Match(formula[index].ToString(), "[ \\,\\-)&|^]");

                    if (inCheck && token != "")
                    {
                        if (match.Success || index == formula.Length - 1)
                        {
                            if ((token == "WR") || (token == "SR")) // roster in selection of codes
                            {
                                token = "\0";
                            }

                            // Skipping validation adds the code to the accepted list, so the
                            // membership test below passes for anything that is not an operator
                            // word.
                            if (this.SkipCodeValidation || question.CanSkipCodeValidation())
                            {
                                if (!this.mOperatorList.ContainsKey(token)) //if token is not an operator
                                {
                                    questionsCodes.Add(token);

                                }
                            }

                            // A code that is neither #-prefixed nor a choice code: an operator
                            // word such as ET ends the selection, and index moves back before the
                            // word so the caller copies it; for Q1=1 ET Q2=2 reading stops at the
                            // space before ET. Anything else is Invalid_Code.
                            if (token[0] != '#' && !questionsCodes.Contains(token))
                            {
                                if (!this.mOperatorList.ContainsKey(token) && !question.CanSkipCodeValidation())
                                {
                                    this.mParserException = new SyntaxException("\"" + buffer + " : " + token + "\"");
                                    mParserException.ErrorNo = InternalParser.Invalid_Code;
                                    mParserException.ErrorPosition = index;
                                    throw (this.mParserException);
                                }
                                else
                                {
                                    index = index - (token.Length + 1);
                                    break;
                                }
                            }
                            else
                            {
                                // A code followed by '-' is kept in add as the start of a range;
                                // any other terminator closes the range from add to this code,
                                // which is add itself for a single code.
                                if (formula[index] != '-')
                                {

                                    if (add == "")
                                    {
                                        add = token;
                                    }

                                    // #-codes are numeric: for question Q1, #2-#4 gives ( Q1= #2
                                    // OU Q1= #3 OU Q1= #4, the opening parenthesis being added
                                    // once a second comparison appears.
                                    if (add[0] == '#' && token[0] == '#')
                                    {
                                        i = int.Parse(add.Substring(1));
                                        end = int.Parse(token.Substring(1));

                                        for (j = i; j <= end; j++)
                                        {
                                            if (result != "")
                                            {
                                                if (!parenthesisPresent)
                                                {
                                                    result = "( " + result;
                                                    parenthesisPresent = true;
                                                }
                                                result += " OU ";
                                            }

                                            result += buffer + "= #" + System.Convert.ToString(j);
                                        }
                                    }
                                    else if (add[0] != '#' && token[0] != '#')
                                    {
                                        // Choice codes are ranged by their position in the
                                        // question's code list, so X-Y covers every code listed
                                        // from X to Y; nothing is added when either is missing or
                                        // Y comes before X.
                                        i = questionsCodes.IndexOf(add);
                                        end = questionsCodes.IndexOf(token);

                                        if (i >= 0 && end >= 0)
                                        {
                                            for (j = i; j <= end; j++)
                                            {
                                                if (result != "")
                                                {
                                                    if (!parenthesisPresent)
                                                    {
                                                        result = "( " + result;
                                                        parenthesisPresent = true;
                                                    }
                                                    result += " OU ";
                                                }
                                                result += buffer + "= " + questionsCodes[j];
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A range cannot mix # codes and choice codes.
                                        this.mParserException = new SyntaxException("\"" + buffer + " : " + token + "\"");
                                        mParserException.ErrorNo = InternalParser.Invalid_Code;
                                        mParserException.ErrorPosition = index;
                                        throw (this.mParserException);
                                    }

                                    // add and token are cleared so the next code in a comma list
                                    // starts a new range.
                                    add = "";
                                    token = "";
                                    // When a digit follows the terminator, move straight to it,
                                    // bypassing the ')', '&', '|', '^' stop test; in Q1=1,3 the 3
                                    // is read next.
                                    if (index < formula.Length - 1)
                                    {
                                        match = Regex.Match(formula[index + 1].ToString(), "[0-9]");

                                        if (match.Success)
                                        {
                                            index++;
                                            continue;
                                        }
                                    }

                                }
                                else
                                {
                                    add = token;
                                    token = "";
                                    index++;
                                    continue;
                                }
                            }
                        }
                    }

                    // A ')', '&', '|' or '^' ends the selection without being consumed, so the
                    // caller copies it.
                    match = Regex.Match(formula[index].ToString(), "[)&|^]");
                    if (match.Success)
                    {
                        break;
                    }
                    index++;
                }

                // For a selection formulaResult still holds the caller's value, usually empty, and
                // the comparisons are appended; a plain identifier gets nothing appended.
                formulaResult = formulaResult + result;

                // A selection is padded with spaces and, if it was opened with '(', closed with ')
                // '.
                if (inCheck)
                {
                    formulaResult = " " + formulaResult + " ";

                    if (parenthesisPresent)
                    {
                        formulaResult = formulaResult + ") ";
                    }
                }

                // Hands the stopping position back so the caller continues from there.
                start = index;
                isOk = inCheck;
            }
            finally 
            {
                // The code list is emptied whether the method returns or throws.
                if (questionsCodes !=null) questionsCodes.Clear();
            }

            return isOk;
        }
       #endregion
 
        #endregion

}

#endregion

}
