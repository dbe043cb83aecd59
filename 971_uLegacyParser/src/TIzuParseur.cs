/*
 * Turns equation tokens into syntax elements and supplies this parser's keyword tables and
 * bilingual error texts. The constructor allocates the message table, then builds the sorted
 * operator and function tables through CreationListeMotcles and seeds FSeed; Loaded runs the same
 * builder again, which skips parts already built. EmpilerToken sorts each token into a question,
 * an autonomous variable, a numeric literal or a permitted free operand and pushes it onto the
 * postfix stack. EmpilerArgumentFonction uses it for one function argument, then moves operators
 * across until the enclosing function is reached. Questions and autonomous variables are cached in
 * the Objects slots of lists held by ParseurEquation, and the rest of the class forwards to the
 * Borland component helpers.
 */
using System;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using uLegacyParser.Units;

namespace uLegacyParser
{

internal partial class TIzuParseur : Component
{
  /// <summary>
  /// Runs the standard component load step first, then makes sure the keyword and message tables
  /// exist; because CreationListeMotcles checks each table first, building them again here after
  /// the constructor creates no duplicates.
  /// </summary>
  protected internal virtual void Loaded()
  {
    TComponentHelper.Loaded(this);
    CreationListeMotcles();
  }

  /// <summary>
  /// Indices are 1-based and the table is 50 by 4, so IndexMessage runs 1..50 and IndexLang 1..4;
  /// anything outside throws IndexOutOfRangeException. Example: (1, 2) reads FMessagesErreurs[0,
  /// 1], "Parenthèse manquante !".
  /// </summary>
  protected internal string GetMessagesErreurs(int IndexMessage, int IndexLang)
  {
    string Result = FMessagesErreurs[IndexMessage - 1, IndexLang - 1];
    return Result;
  }

  /// <summary>
  /// Always reads column 0, the English text. If an error number such as the NoErreur value 4 set
  /// in EmpilerToken is looked up here, it reads row 3, "Unknown Identifier".
  /// </summary>
  protected internal string GetMessageErreur(int Index)
  {
    string Result = FMessagesErreurs[Index - 1, 0];
    return Result;
  }

  /// <summary>
  /// Same 1-based mapping as GetMessagesErreurs, so (1, 1) overwrites FMessagesErreurs[0, 0].
  /// </summary>
  protected internal void SetMessagesErreurs(int IndexMessage, int IndexLang, string Value)
  {
    FMessagesErreurs[IndexMessage - 1, IndexLang - 1] = Value;
  }

  /// <summary>
  /// Reports whether the text is a known operator and, when DoCreate is set, hands back a new
  /// operator object of the same runtime type as the stored prototype, with its Valeur and Priorite
  /// copied. Prototypes are never handed out themselves.
  /// </summary>
  protected internal bool IsOperator(ref string @operator, ref TOperateur operateur, bool DoCreate)
  {
    int I;
    bool Result = false;
    I = FListeOperateur.IndexOf(@operator);
    if (I >= 0)
    {
      Result = true;
      if (DoCreate)
      {
        // The prototype object is read through the list's indexer at I + 1.
        object OperateurAux = FListeOperateur[I + 1];
        operateur = uLegacyParser.Units.uLegacyParser.CreateInstance(OperateurAux.GetType()) as TOperateur;
        operateur.Valeur = ((TOperateur) OperateurAux).Valeur;
        operateur.Priorite = ((TOperateur) OperateurAux).Priorite;
      }
    }

    // Clears the caller's buffer whether or not a match was found, so the caller always starts
    // collecting the next operator from empty.
    @operator = "";
    return Result;
  }

  /// <summary>
  /// Works like IsOperator but also copies the argument bounds. FName is passed by value, so unlike
  /// the operator buffer it is not cleared.
  /// </summary>
  protected internal bool IsFunction(string FName, ref TFonction fonction, bool DoCreate)
  {
    int I;
    object fonctionAux;
    bool Result = false;
    I = FListeFonction.IndexOf(FName);
    if (I >= 0)
    {
      Result = true;
      if (DoCreate)
      {
        fonctionAux = FListeFonction[I + 1];
        fonction = uLegacyParser.Units.uLegacyParser.CreateInstance(fonctionAux.GetType()) as TFonction;
        fonction.Valeur = ((TFonction) fonctionAux).Valeur;
        fonction.Priorite = ((TFonction) fonctionAux).Priorite;
        fonction.MinArguments = ((TFonction) fonctionAux).MinArguments;
        fonction.MaxArguments = ((TFonction) fonctionAux).MaxArguments;
        // Each new function instance starts counting at zero; EmpilerArgumentFonction raises the
        // count once for each argument it closes.
        fonction.NombreArguments = 0;
      }
    }

    return Result;
  }

  /// <summary>
  /// Looks the token up in ParseurEquation.Questions. On a hit the TQuestion element is created
  /// lazily and kept in that entry's Objects slot, so later parses reuse the same object. With
  /// VerifOnly set it only reports whether the token exists and leaves Operande unchanged.
  /// </summary>
  protected internal bool IsQuestion(string token, ref TElementSyntaxique Operande, bool DoCreate, bool VerifOnly = false)
  {
    int I;
    TStringList Lstq;
    bool Result = false;
    // A null question list simply means no token is a question, and the method returns false.
    if (ParseurEquation.Questions != null)
    {
      Lstq = ParseurEquation.Questions;
      I = Lstq.IndexOf(token);
      if (I >= 0)
      {
        Result = true;
        // Creates the element only once per entry. The questionnaire variable is fetched by the
        // list's own string, not by the token as typed.
        if (DoCreate && Lstq.get_Objects(I) == null && !VerifOnly)
        {
          TQuestion Tq;
          IQuestionnaireVariable IqvarQuestion = fQuestionnaire.GetVariable(Lstq.get_Strings(I));
          Tq = new TQuestion();
          Tq.QuestionQue = IqvarQuestion;
          Lstq.set_Objects(I, Tq);
        }

        // If DoCreate is false and the slot is still empty, Operande receives null even though the
        // result is true.
        if (!VerifOnly)
          Operande = (TQuestion) Lstq.get_Objects(I);
      }
    }

    return Result;
  }

  /// <summary>
  /// Same lazy caching scheme as IsQuestion, applied to ParseurEquation.FVariablesAutonomes.
  /// </summary>
  protected internal bool IsVariableAutonome(string Token, ref TElementSyntaxique Operande, bool DoCreate)
  {
    int I;
    TStringList Lv;
    bool Result = false;
    if (ParseurEquation.FVariablesAutonomes != null)
    {
      Lv = ParseurEquation.FVariablesAutonomes;
      // The lookup uses the upper-cased token, while the label stored below keeps the spelling as
      // typed; "total" finds the entry "TOTAL" and gets the label "total".
      I = Lv.IndexOf(SysUtils.UpperCase(Token));
      if (I >= 0)
      {
        Result = true;
        if (DoCreate && Lv.get_Objects(I) == null)
        {
          TVariableAutonome Tv = new TVariableAutonome();
          Tv.Etiquette = Token;
          Lv.set_Objects(I, Tv);
        }

        // Operande is assigned on every hit, so it may be null when DoCreate is false and nothing
        // has been cached yet.
        Operande = (TVariableAutonome) Lv.get_Objects(I);
      }
    }

    return Result;
  }

  /// <summary>
  /// Closes one function argument. It pushes the pending argument token, then moves every operator
  /// above the nearest function from the operator stack to the postfix output. It then raises that
  /// function's argument count and returns the function through laFonction.
  /// </summary>
  protected internal bool EmpilerArgumentFonction(ref string argument, ref TFonction laFonction, ref TParseurPile PostFixe, ref TParseurPile PileOperateurs, ref int Position)
  {
    TElementSyntaxique Element;
    TFonction Fn;
    bool Result = true;
    // If pushing the token does not succeed, no operators are moved and the argument buffer is
    // kept.
    if (!EmpilerToken(ref argument, ref PostFixe, ref PileOperateurs, ref Position, false))
    {
      Result = false;
    }
    else
    {
      Element = PileOperateurs.TeteDePile;
      // Pops operators until a function reaches the top, so operators inside the argument land in
      // the output before the next argument starts. If no function is on the stack, the stack is
      // emptied.
      while (Element != null && !(Element is TFonction))
      {
        PostFixe.Empiler(PileOperateurs.DepilerTeteDePile());
        Element = PileOperateurs.TeteDePile;
      }

      // Without an enclosing function, laFonction is left unchanged and no count is raised.
      if (Element != null && Element is TFonction)
      {
        Fn = (TFonction) PileOperateurs.TeteDePile;
        Fn.NombreArguments++;
        PileOperateurs.TeteDePile = Fn;
        laFonction = (TFonction) PileOperateurs.TeteDePile;
      }

      // Clears the buffer so the caller can collect the next argument.
      argument = "";
    }

    return Result;
  }

  /// <summary>
  /// An empty token is ignored and the method returns true. Otherwise the token is checked in this
  /// order: question, autonomous variable, numeric literal, and finally plain text. Plain text is
  /// accepted only under an '=' code operator or a MEQ or MNB function, and the element is pushed
  /// onto PostFixe.
  /// </summary>
  protected internal bool EmpilerToken(ref string token, ref TParseurPile PostFixe, ref TParseurPile PileOperateurs, ref int Position, bool VerifOnly = false)
  {
    bool Result;
    double DTemp = 0;
    Result = true;
    TElementSyntaxique Ope;
    bool Doit;
    TElementSyntaxique Element = default(TElementSyntaxique);
    if (string.CompareOrdinal(token, "") != 0)
    {
      // Because IsQuestion is called first, a token that names a question is never treated as an
      // autonomous variable or as a number.
      if (!IsQuestion(token, ref Element, true, VerifOnly) && !IsVariableAutonome(token, ref Element, true))
      {
        Element = new TOperande();
        TElementSyntaxique Operande = Element;
        Operande.Valeur = @token;
        if (uLegacyParser.Units.uLegacyParser.StringIsFloat(@token))
        {
          // StrToFloat follows SysUtils.DecimalSeparator, so it is set to '.' for the conversion
          // and put back in the finally block. Example: "2.5" gives 2.5 whatever the locale
          // separator is.
          char OldSeparateur = SysUtils.DecimalSeparator[0];
          try
          {
            OldSeparateur = SysUtils.DecimalSeparator[0];
            SysUtils.DecimalSeparator = ".";
            DTemp = SysUtils.StrToFloat(@token);
          }
          finally
          {
            SysUtils.DecimalSeparator = OldSeparateur.ToString();
            ((TOperande) Element).Contenu = DTemp;
          }
        }
        else
        {
          // A non-numeric plain operand is allowed only directly after certain keywords, so the
          // test looks at the top of the operator stack.
          Ope = PileOperateurs.TeteDePile;
          Doit = false;
          if (Ope is TOperateur)
            Doit = Ope is TOperateurEgaleCode;
          // This function test runs after the operator test, so it decides the outcome whenever
          // the top element is a TFonction.
          if (Ope is TFonction)
            Doit = Ope is TFonctionMEQ || Ope is TFonctionMNB;
          // For a rejected operand, the temporary element is freed, then an EOperandeException
          // quoting the token is stored in ParserException and thrown. It carries error number 4
          // and a position one less than Position. Example: "ABC" following "+" is rejected this
          // way.
          if (!Doit)
          {
            Element.Free();
            ParserException = new EOperandeException("\"" + token + "\"");
            EParserException E = ParserException;
            E.NoErreur = 4;
            E.PositionErreur = Position - 1;
            throw ParserException;
          }
        }
      }

      if (Result)
      {
        // Ownership of the element passes to the postfix stack, and the caller's token buffer is
        // emptied.
        PostFixe.Empiler(Element);
        token = "";
      }
    }

    return Result;
  }

  /// <summary>
  /// Returns true or throws; it never returns false. Unlike IsQuestion it does not check
  /// ParseurEquation.Questions for null, so that list must exist before the call.
  /// </summary>
  protected internal bool IsEtiquetteQuestion(string bufferQuestion, int position)
  {
    int I;
    bool Result = true;
    // An unknown label raises an EOperandeException with error number 10 and a position one less
    // than the given position.
    I = ParseurEquation.Questions.IndexOf(bufferQuestion);
    if (I < 0)
    {
      ParserException = new EOperandeException("\"" + bufferQuestion + "\"");
      EParserException E = ParserException;
      E.NoErreur = 10;
      E.PositionErreur = position - 1;
      throw ParserException;
    }

    return Result;
  }

  /// <summary>
  /// Builds the operator and function tables once each and fills the error texts only when the
  /// first entry is blank. This makes it safe to call from both the constructor and Loaded.
  /// </summary>
  protected internal void CreationListeMotcles()
  {
    // Keys are stored in upper case. IsKeyword upper-cases its input before lookup, and IsFunction
    // uses the name exactly as given.
    if (FListeOperateur == null)
    {
      FListeOperateur = new TListOperateur();
      TListOperateur LstO = FListeOperateur;
      LstO.AddObject("-", new TOperateurMoins());
      LstO.AddObject("+", new TOperateurPlus());
      LstO.AddObject("*", new TOperateurMultiplication());
      LstO.AddObject("/", new TOperateurDivisionReelle());
      LstO.AddObject("=", new TOperateurEgaleCode());
      LstO.AddObject("==", new TOperateurEgale());
      LstO.AddObject("<", new TOperateurInferieur());
      LstO.AddObject("<=", new TOperateurInferieurEgale());
      LstO.AddObject(">", new TOperateurSuperieur());
      LstO.AddObject(">=", new TOperateurSuperieurEgale());
      LstO.AddObject("**", new TOperateurExponentiation());
      LstO.AddObject("<>", new TOperateurDifferent());
      // Each alias gets its own prototype of the same class; "OU", "OR" and "|" all produce a
      // TOperateurOU.
      LstO.AddObject("OU", new TOperateurOU());
      LstO.AddObject("OR", new TOperateurOU());
      LstO.AddObject("|", new TOperateurOU());
      LstO.AddObject("ET", new TOperateurET());
      LstO.AddObject("AND", new TOperateurET());
      LstO.AddObject("&", new TOperateurET());
      LstO.AddObject("NON", new TOperateurNON());
      LstO.AddObject("NOT", new TOperateurNON());
      LstO.AddObject("^", new TOperateurNON());
      // The table is sorted once, after every entry is added.
      LstO.Sort();
    }

    if (FListeFonction == null)
    {
      FListeFonction = new TListFonction();
      TListFonction LstF = FListeFonction;
      LstF.AddObject("MAX", new TFonctionMax());
      LstF.AddObject("MIN", new TFonctionMin());
      LstF.AddObject("SQR", new TFonctionSQR());
      LstF.AddObject("ABS", new TFonctionABS());
      LstF.AddObject("EXP", new TFonctionEXP());
      LstF.AddObject("LOG", new TFonctionLOG());
      LstF.AddObject("LN", new TFonctionLn());
      LstF.AddObject("SGN", new TFonctionSGN());
      LstF.AddObject("SOM", new TFonctionSOM());
      LstF.AddObject("SUM", new TFonctionSOM());
      LstF.AddObject("SM2", new TFonctionSM2());
      LstF.AddObject("PRJ", new TFonctionPRJ());
      LstF.AddObject("IND", new TFonctionIND());
      LstF.AddObject("SI", new TFonctionSI());
      LstF.AddObject("IF", new TFonctionSI());
      LstF.AddObject("V01", new TFonctionV01());
      LstF.AddObject("NBR", new TFonctionNBR());
      LstF.AddObject("TRC", new TFonctionTRC());
      LstF.AddObject("MOD", new TFonctionMOD());
      LstF.AddObject("SMR", new TFonctionSMR());
      LstF.AddObject("RNG", new TFonctionRNK());
      LstF.AddObject("RNK", new TFonctionRNK());
      LstF.AddObject("NBC", new TFonctionNBC());
      LstF.AddObject("CMP", new TFonctionCMP());
      LstF.AddObject("CMR", new TFonctionCMR());
      LstF.AddObject("MEQ", new TFonctionMEQ());
      LstF.AddObject("MNB", new TFonctionMNB());
      LstF.AddObject("NBL", new TFonctionNBL());
      LstF.AddObject("CSM", new TFonctionCSM());
      LstF.AddObject("CMX", new TFonctionCMX());
      LstF.AddObject("CMN", new TFonctionCMN());
      LstF.AddObject("COU", new TFonctionCOU());
      LstF.AddObject("COR", new TFonctionCOU());
      LstF.AddObject("CET", new TFonctionCET());
      LstF.AddObject("CAN", new TFonctionCET());
      LstF.AddObject("RXY", new TFonctionRXY());
      LstF.AddObject("RNB", new TFonctionRNB());
      LstF.AddObject("CIN", new TFonctionCIN());
      LstF.AddObject("FSR", new TFonctionFSR());
      LstF.AddObject("MST", new TFonctionMST());
      LstF.AddObject("MLB", new TFonctionMLB());
      LstF.AddObject("MVC", new TFonctionMVC());
      LstF.AddObject("MOV", new TFonctionMOV());
      LstF.AddObject("MQM", new TFonctionMQM());
      LstF.AddObject("MSM", new TFonctionMSM());
      LstF.AddObject("JUL", new TFonctionJUL());
      LstF.AddObject("YEA", new TFonctionYEA());
      LstF.AddObject("MON", new TFonctionMON());
      LstF.AddObject("DAY", new TFonctionDAY());
      LstF.AddObject("WKD", new TFonctionWKD());
      LstF.AddObject("SLT", new TFonctionSLT());
      LstF.AddObject("STR", new TFonctionSTR());
      LstF.AddObject("QTA", new TFonctionQTA());
      LstF.AddObject("QTF", new TFonctionQTF());
      LstF.AddObject("QTC", new TFonctionQTC());
      LstF.AddObject("RAN", new TFonctionRAN());
      LstF.AddObject("QTISAVAIL", new TFonctionQTISAVAIL());
      LstF.AddObject("QTAREAVAIL", new TFonctionQTAREAVAIL());
      LstF.AddObject("GETAVAILQT", new TFonctionGETAVAILQT());
      LstF.AddObject("SELRANDQT", new TFonctionSELRANDQT());
      LstF.AddObject("QTISAVAILRESP", new TFonctionQTISAVAILRESP());
      LstF.AddObject("QTAREAVAILRESP", new TFonctionQTAREAVAILRESP());
      LstF.AddObject("GETAVAILQTRESP", new TFonctionGETAVAILQTRESP());
      LstF.AddObject("SELRANDQTRESP", new TFonctionSELRANDQTRESP());
      // The "$" system variables sit in the function table, so IsFunction accepts them and
      // IsKeyword reports them as functions (2).
      LstF.AddObject("$T", new TVariableSystemeDT());
      LstF.AddObject("$A", new TVariableSystemeDA());
      LstF.AddObject("$L", new TVariableSystemeDL());
      LstF.AddObject("$Q", new TVariableSystemeDQ());
      LstF.AddObject("$C", new TVariableSystemeDC());
      LstF.AddObject("$D", new TVariableSystemeDD());
      LstF.AddObject("$O", new TVariableSystemeDO());
      LstF.AddObject("$J", new TVariableSystemeDJ());
      LstF.AddObject("$H", new TVariableSystemeDH());
      LstF.AddObject("$Z", new TVariableSystemeDZ());
      LstF.AddObject("$V", new TVariableSystemeDV());
      LstF.AddObject("$R", new TVariableSystemeDR());
      LstF.AddObject("$S", new TVariableSystemeDS());
      LstF.AddObject("$F", new TVariableSystemeDDatabaseId());
      LstF.AddObject("$X", new TVariableSystemeDProjectId());
      LstF.AddObject("$M", new TVariableSystemeDCollectMode());
      LstF.Sort();
    }

    // Texts are written only when the first English entry trims to nothing, so a table whose first
    // entry was set earlier, for example through the indexer, is left alone.
    if (string.CompareOrdinal(SysUtils.Trim(FMessagesErreurs[0, 0]), "") == 0)
    {
      // Row r holds message number r + 1, with English in column 0 and French in column 1. Rows 19
      // to 49 and columns 2 and 3 are left for the indexer to fill.
      FMessagesErreurs[0, 0] = "Missing Parenthesis";
      FMessagesErreurs[0, 1] = "Parenthèse manquante !";
      FMessagesErreurs[1, 0] = "Missing Argument";
      FMessagesErreurs[1, 1] = "Argument manquant !";
      FMessagesErreurs[2, 0] = "Identifier Expected";
      FMessagesErreurs[2, 1] = "Identificateur attendu !";
      FMessagesErreurs[3, 0] = "Unknown Identifier";
      FMessagesErreurs[3, 1] = "Identificateur inconnu !";
      FMessagesErreurs[4, 0] = "Wrong Type";
      FMessagesErreurs[4, 1] = "Type Incorrect !";
      FMessagesErreurs[5, 0] = "Is not a String";
      FMessagesErreurs[5, 1] = "n'est pas de type String !";
      FMessagesErreurs[6, 0] = "Is not a Number";
      FMessagesErreurs[6, 1] = "n'est pas de type Double !";
      FMessagesErreurs[7, 0] = "Is not a Boolean";
      FMessagesErreurs[7, 1] = "n'est pas de type Booléen !";
      FMessagesErreurs[8, 0] = "Is not an Integer";
      FMessagesErreurs[8, 1] = "n'est pas de type Entier !";
      FMessagesErreurs[9, 0] = "Is not a Question";
      FMessagesErreurs[9, 1] = "n'est pas de type Question !";
      FMessagesErreurs[10, 0] = "Missing Bracket [";
      FMessagesErreurs[10, 1] = "Crochet ouvrant manquant !";
      FMessagesErreurs[11, 0] = "Missing Bracket ]";
      FMessagesErreurs[11, 1] = "Crochet fermant manquant !/";
      FMessagesErreurs[12, 0] = "Missing Parenthesis(";
      FMessagesErreurs[12, 1] = "Parenthèse ouvrante manquante !";
      FMessagesErreurs[13, 0] = "Missing Parenthesis )";
      FMessagesErreurs[13, 1] = "Parenthèse fermante manquante !";
      FMessagesErreurs[14, 0] = "Is a Negative Operand";
      FMessagesErreurs[14, 1] = "Est un opérande négatif !";
      FMessagesErreurs[15, 0] = "Operand Expected";
      FMessagesErreurs[15, 1] = "Opérande attendu !";
      FMessagesErreurs[16, 0] = "Operator Expected";
      FMessagesErreurs[16, 1] = "Opérateur attendu !";
      FMessagesErreurs[17, 0] = "Unknown Choice Code";
      FMessagesErreurs[17, 1] = "Code de réponse inconnu !";
      FMessagesErreurs[18, 0] = "Rosters are not Similar";
      FMessagesErreurs[18, 1] = "Matrices non identiques!";
    }
  }

  public TIzuParseur(IQuestionnaire Questionnaire)
  {
    // The message array must exist before CreationListeMotcles runs, because that method reads
    // entry [0, 0].
    FMessagesErreurs = new string[50, 4];
    TComponentHelper.Create(this, null);
    fSkipCodeValidation = false;
    fQuestionnaire = Questionnaire;
    CreationListeMotcles();
    TDateTime Td = SysUtils.Now().Time();
    // Combines the current time value scaled by 50111 with Random(50000). If Td were 0.5, Floor
    // gives 25055, and the random term adds 0 to 49999.
    FSeed = (int) (System.Math.Floor(Td * 50111) + Borland.Delphi.Units.System.Random(50000));
    // A seed of 0 is replaced with 17, so FSeed is never left at zero after construction.
    if (FSeed == 0)
      FSeed = 17;
  }

  /// <summary>
  /// Forces the class constructor of the uLegacyParser unit type to run before this class is used,
  /// because the parsing methods call its CreateInstance and StringIsFloat.
  /// </summary>
  static TIzuParseur()
  {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(uLegacyParser.Units.uLegacyParser).TypeHandle);
  }

  /// <summary>
  /// The Disposed_ flag makes repeated calls do nothing; the first call frees both keyword tables
  /// and then runs the base disposal.
  /// </summary>
  public virtual void Dispose()
  {
    if (!Disposed_)
    {
      ((TStrings) FListeOperateur).Free();
      ((TStrings) FListeFonction).Free();
      base.Dispose();
      Disposed_ = true;
    }

  }

  /// <summary>
  /// Returns 1 for an operator, 2 for a function or "$" system variable, and 0 otherwise. Operators
  /// are checked first, so a name present in both tables gives 1. Example: " max " is trimmed and
  /// upper-cased to "MAX" and returns 2.
  /// </summary>
  public int IsKeyword(string Str)
  {
    int Result = 0; Str = SysUtils.UpperCase(SysUtils.Trim(Str));
    if (FListeOperateur.IndexOf(Str) >= 0)
    {
      Result = 1;
    }
    else
    {
      if (FListeFonction.IndexOf(Str) >= 0)
        Result = 2;
    }

    return Result;
  }
  [Browsable(false)]
  public int Seed
  {
    get
    {
      int Result = FSeed;
      return Result;

    }

    set
    {
      FSeed = value;
    }

  }

  [Browsable(false)]
  public bool SkipCodeValidation
  {
    get
    {
      bool Result = fSkipCodeValidation;
      return Result;

    }

    set
    {
      fSkipCodeValidation = value;
    }

  }

  /// <summary>
  /// Removes eleven entries from the function table for this instance. CreationListeMotcles does
  /// not restore them because the table already exists, so after this IsFunction and IsKeyword no
  /// longer recognise those names.
  /// </summary>
  public void CleanVariableListForPronto()
  {
    CleanVariable("$A");
    CleanVariable("$L");
    CleanVariable("$Q");
    CleanVariable("$C");
    CleanVariable("$O");
    CleanVariable("$Z");
    CleanVariable("$V");
    CleanVariable("$R");
    CleanVariable("QTA");
    CleanVariable("QTC");
    CleanVariable("QTF");
  }

  /// <summary>
  /// A name not found in the table is ignored. A found entry has its prototype freed before the
  /// entry itself is deleted.
  /// </summary>
  public void CleanVariable(string S)
  {
    int I = FListeFonction.IndexOf(S);
    if (I >= 0)
    {
      TObjectHelper.Free(FListeFonction.get_Objects(I));
      FListeFonction.Delete(I);
    }

  }
  /// <summary>
  /// Exposes the bilingual message table under the name MessagesErreurs, using the same 1-based
  /// indices as GetMessagesErreurs.
  /// </summary>
  [System.Runtime.CompilerServices.IndexerName("MessagesErreurs")]
  [Browsable(false)]
  public string this[int IndexMessage, int IndexLang]
  {
    get
    {
      string GetMessagesErreursRet = GetMessagesErreurs(IndexMessage, IndexLang);
      return GetMessagesErreursRet;
    }

    set
    {
      SetMessagesErreurs(IndexMessage, IndexLang, value);
    }

  }

  protected internal string GetName()
  {
    return Borland.Vcl.TComponentHelper.GetName(this);
  }

  /// <summary>
  /// Hides the inherited Name; reads and writes go through the VCL component helper.
  /// </summary>
  public new string Name
  {
    get
    {
      string GetNameRet = GetName();
      return GetNameRet;
    }

    set
    {
      SetName(value);
    }

  }

  protected internal virtual void SetName(string NewName)
  {
    Borland.Vcl.TComponentHelper.SetName(this, NewName);
  }

  public bool stored_Name()
  {
    return TComponentHelper.stored_Name(this);
  }

  protected internal object GetTag()
  {
    return TComponentHelper.GetTag(this);
  }
  /// <summary>
  /// Hides the inherited Tag and forwards to the helper; unlike the other properties here it is
  /// marked visible to the designer.
  /// </summary>
  [Browsable(true)]
  public new object Tag
  {
    get
    {
      object GetTagRet = GetTag();
      return GetTagRet;
    }

    set
    {
      SetTag(value);
    }

  }

  protected internal void SetTag(object Value)
  {
    TComponentHelper.SetTag(this, Value);
  }

  /// <summary>
  /// This method and the ones after it pass straight through to TComponentHelper and add no logic
  /// of their own.
  /// </summary>
  protected internal void ChangeName(string NewName)
  {
    TComponentHelper.ChangeName(this, NewName);
  }

  protected internal virtual void DefineProperties(Borland.Vcl.TFiler Filer)
  {
    Borland.Vcl.TComponentHelper.DefineProperties(this, Filer);
  }

  protected internal virtual void GetChildren(TGetChildProc Proc, Component Root)
  {
    Borland.Vcl.TComponentHelper.GetChildren(this, Proc, Root);
  }

  protected internal virtual Component GetChildOwner()
  {
    return TComponentHelper.GetChildOwner(this);
  }

  protected internal virtual Component GetChildParent()
  {
    return TComponentHelper.GetChildParent(this);
  }

  protected internal virtual MarshalByRefObject GetOwner()
  {
    return TComponentHelper.GetOwner(this);
  }

  protected internal TComponentSite GetSiteObject()
  {
    return TComponentHelper.GetSiteObject(this);
  }

  protected internal void HandleDisposed(Object Sender, EventArgs Args)
  {
    TComponentHelper.HandleDisposed(this, Sender, Args);
  }

  protected internal virtual void Notification(Component AComponent, TOperation Operation)
  {
    Borland.Vcl.TComponentHelper.Notification(this, AComponent, Operation);
  }

  protected internal virtual void PaletteCreated()
  {
    Borland.Vcl.TComponentHelper.PaletteCreated(this);
  }

  protected internal virtual void ReadState(TReader Reader)
  {
    Borland.Vcl.TComponentHelper.ReadState(this, Reader);
  }

  protected internal void SetAncestor(bool Value)
  {
    TComponentHelper.SetAncestor(this, Value);
  }

  protected internal void SetDesigning(bool Value, bool SetChildren = true)
  {
    Borland.Vcl.TComponentHelper.SetDesigning(this, Value, SetChildren);
  }

  protected internal void SetInline(bool Value)
  {
    Borland.Vcl.TComponentHelper.SetInline(this, Value);
  }

  protected internal void SetDesignInstance(bool Value)
  {
    Borland.Vcl.TComponentHelper.SetDesignInstance(this, Value);
  }

  protected internal virtual void SetChildOrder(Component Child, int Order)
  {
    Borland.Vcl.TComponentHelper.SetChildOrder(this, Child, Order);
  }

  protected internal virtual void Updating()
  {
    Borland.Vcl.TComponentHelper.Updating(this);
  }

  protected internal virtual void Updated()
  {
    Borland.Vcl.TComponentHelper.Updated(this);
  }

  protected internal virtual void ValidateRename(Component AComponent, string CurName, string NewName)
  {
    Borland.Vcl.TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
  }

  protected internal virtual void ValidateContainer(Component AComponent)
  {
    Borland.Vcl.TComponentHelper.ValidateContainer(this, AComponent);
  }

  protected internal virtual void ValidateInsert(Component AComponent)
  {
    Borland.Vcl.TComponentHelper.ValidateInsert(this, AComponent);
  }

  protected internal virtual void WriteState(TWriter Writer)
  {
    Borland.Vcl.TComponentHelper.WriteState(this, Writer);
  }

  public new void DestroyComponents()
  {
    TComponentHelper.DestroyComponents(this);
  }

  public void Destroying()
  {
    TComponentHelper.Destroying(this);
  }

  public virtual bool ExecuteAction(TBasicAction Action)
  {
    return TComponentHelper.ExecuteAction(this, Action);
  }

  public Component FindComponent(string AName)
  {
    return Borland.Vcl.TComponentHelper.FindComponent(this, AName);
  }

  public void FreeNotification(Component AComponent)
  {
    Borland.Vcl.TComponentHelper.FreeNotification(this, AComponent);
  }

  public void RemoveFreeNotification(Component AComponent)
  {
    Borland.Vcl.TComponentHelper.RemoveFreeNotification(this, AComponent);
  }

  public TComponentEnumerator GetEnumerator()
  {
    return TComponentHelper.GetEnumerator(this);
  }

  public virtual Component GetParentComponent()
  {
    return TComponentHelper.GetParentComponent(this);
  }

  public virtual string GetNamePath()
  {
    return TComponentHelper.GetNamePath(this);
  }

  public virtual bool HasParent()
  {
    return TComponentHelper.HasParent(this);
  }

  public void InsertComponent(Component AComponent)
  {
    Borland.Vcl.TComponentHelper.InsertComponent(this, AComponent);
  }

  public void RemoveComponent(Component AComponent)
  {
    Borland.Vcl.TComponentHelper.RemoveComponent(this, AComponent);
  }

  public virtual void SetParentComponent(Component Value)
  {
    Borland.Vcl.TComponentHelper.SetParentComponent(this, Value);
  }

  public void SetSubComponent(bool IsSubComponent)
  {
    Borland.Vcl.TComponentHelper.SetSubComponent(this, IsSubComponent);
  }

  public virtual bool UpdateAction(TBasicAction Action)
  {
    return TComponentHelper.UpdateAction(this, Action);
  }

  public bool IsImplementorOf(object I)
  {
    return Borland.Vcl.TComponentHelper.IsImplementorOf(this, I);
  }

  public bool ReferenceInterface(object I, TOperation Operation)
  {
    return Borland.Vcl.TComponentHelper.ReferenceInterface(this, I, Operation);
  }

  public static void ChangeComponentName(Component Instance, string NewName)
  {
    TComponentHelper.ChangeComponentName(Instance, NewName);
  }

  public static void SetComponentParent(Component Instance, Component Parent)
  {
    TComponentHelper.SetComponentParent(Instance, Parent);
  }

  /// <summary>
  /// The persistence members forward to TPersistentHelper, and the object members after them
  /// forward to TObjectHelper.
  /// </summary>
  protected internal virtual void AssignTo(MarshalByRefObject Dest)
  {
    Borland.Vcl.TPersistentHelper.AssignTo(this, Dest);
  }

  public virtual void Assign(MarshalByRefObject Source)
  {
    Borland.Vcl.TPersistentHelper.Assign(this, Source);
  }

  public virtual IDesignerNotify GetRootDesigner()
  {
    return TPersistentHelper.GetRootDesigner(this);
  }

  public void Free()
  {
    TObjectHelper.Free(this);
  }

  public TClass ClassType()
  {
    return TObjectHelper.ClassType(this);
  }
  /// <summary>
  /// These static members take the metaclass p in place of an instance and forward to
  /// TObjectHelper.
  /// </summary>
  [TMethod(4u)]
  public static string ClassName(p Self)
  {
    return TObjectHelper.ClassName(Self);
  }
  [TMethod(4u)]
  public static bool ClassNameIs(p Self, string Name)
  {
    return TObjectHelper.ClassNameIs(Self, Name);
  }
  [TMethod(4u)]
  public static TClass ClassParent(p Self)
  {
    return TObjectHelper.ClassParent(Self);
  }
  [TMethod(4u)]
  public static System.Type ClassInfo(p Self)
  {
    return TObjectHelper.ClassInfo(Self);
  }
  [TMethod(4u)]
  public static bool InheritsFrom(p Self, TClass AClass)
  {
    return TObjectHelper.InheritsFrom(Self, AClass);
  }
  [TMethod(4u)]
  public static System.Reflection.MemberInfo MethodAddress(p Self, string AName)
  {
    return TObjectHelper.MethodAddress(Self, AName);
  }
  [TMethod(4u)]
  public static string MethodName(p Self, System.Reflection.MemberInfo ACode)
  {
    return TObjectHelper.MethodName(Self, ACode);
  }

  public object FieldAddress(string AName)
  {
    return TObjectHelper.FieldAddress(this, AName);
  }

  public void Dispatch(ref object Message)
  {
    TObjectHelper.Dispatch(this, ref Message);
  }
  /// <summary>
  /// Metaclass for TIzuParseur; Create builds a parser for a given questionnaire without naming the
  /// concrete type.
  /// </summary>
  [CLSCompliant(false)]
  [System.Runtime.InteropServices.ComVisible(false)]
  public class p : TClass
  {
    public p() : base()
    {
      // Ties this metaclass to the TIzuParseur runtime type.
      FInstanceTypeHandle = typeof(TIzuParseur).TypeHandle; ;
    }

    static p()
    {
      // Creates the single metaclass instance ek, then makes sure TIzuParseur's own class
      // constructor has run.
      ek = new TIzuParseur.p(); ;
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIzuParseur).TypeHandle);
      ;
    }

    /// <summary>
    /// Goes through the normal constructor, so the keyword tables, messages and seed are set up
    /// exactly as with direct construction.
    /// </summary>
    public virtual object Create(IQuestionnaire Questionnaire)
    {
      object Result = new TIzuParseur(Questionnaire);
      return Result;
    }

    protected internal virtual void UpdateRegistry(bool Register, string ClassID, string ProgID)
    {
      Borland.Vcl.TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
    }
  }
}
}
