/*
 * Takes a numeric choice code and one or more question operands. It looks the code up among the
 * choices of the respondent's current question and writes the matching choice label, in the
 * respondent's language, into each question at that question's current row. The code itself is
 * pushed back as the result.
 */
using Borland.Vcl.Units;
using uLegacyParser.Units;

namespace uLegacyParser {
  //  -- -------------------------------------------------------------------
  class TFonctionMLB : TFonction
  {
    //  -- -------------------------------------------------------------------
    public TFonctionMLB()
    {
      FPriorite = (byte) 100;
      System.Array.Copy(new byte[] { 3, 77, 76, 66 }, FValeur.Data, 4);
      FMinArguments = (byte) 2;
      FMaxArguments = 5000;
    }

    //  -- -------------------------------------------------------------------
    public override void Execute(TParseurPile ParseurPile)
    {
      int I;
      int S;
      int A;
      int Rangee;
      string LeQCode;
      IQuestionnaireVariable QuesAffecter, LaQuestion;

      TParseurPile PileTempo = new TParseurPile();
      // The stack is copied so that the code, which lies beneath the NombreArguments - 1 question
      // operands, can be read without touching the real stack. With 3 arguments, the copy is
      // popped twice for questions and then once for the code.
      ParseurPile.ImagePile(ref PileTempo);
      for (A = 1, S = NombreArguments - 1; S >= A; S--)
      {
        QuesAffecter = PileTempo.OperandeQuestion;
      }
      double ACode = PileTempo.OperandeDouble;
      PileTempo.Free();

      LeQCode = ParseurPile.LeRepondant.GetLanguage();
      LaQuestion  = ParseurPile.fQuestionnaire.GetVariable(ParseurPile.LeRepondant.GetCurrentQuestion());
      string Valeur = "";
      if (LaQuestion != null)
      {
        for (I = 0; I <= LaQuestion.GetChoiceCount() - 1; I++)
        {
          try
          {
            // Choice codes that do not parse as numbers throw, leave Valeur empty, and the search
            // continues with the next choice. With no match or no current question, the empty
            // string is written.
            if (SysUtils.StrToFloat(LaQuestion.GetChoiceCode(I)) == ACode)
            {
              Valeur = LaQuestion.GetChoiceLabel(I, LeQCode);
              break;
            }
          }
          catch (System.Exception)
          {
            Valeur = "";
          }
        }
      }

      for (A = 1, S = NombreArguments - 1; S >= A; S--)
      {
        QuesAffecter = ParseurPile.OperandeQuestion;
        Rangee = ParseurPile.LeRepondant.GetCurrentRow(QuesAffecter.GetName());
        ParseurPile.LeRepondant.SetAnswer(QuesAffecter.GetName(), Rangee, Valeur);
      }

      // Removes the code operand from the real stack so that ACode can be pushed in its place.
      I = (int)ParseurPile.OperandeDouble;
      ParseurPile.OperandeDouble = ACode;
    }
  }
}
