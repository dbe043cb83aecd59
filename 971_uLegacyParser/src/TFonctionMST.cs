/*
 * Copies one question's answer into one or more other questions. The deepest of the
 * NombreArguments question operands is the source, read at its current row; the others receive the
 * value at their own current rows. It pushes 1 when the copied value is non-empty, otherwise 0.
 */
using Borland.Vcl.Units;
using uLegacyParser.Units;

namespace uLegacyParser {
  //  -- -------------------------------------------------------------------
  class TFonctionMST : TFonction
  {
    //  -- -------------------------------------------------------------------
    public TFonctionMST()
    {
      FPriorite = (byte) 100;
      System.Array.Copy(new byte[] { 3, 77, 83, 84 }, FValeur.Data, 4);
      FMinArguments = (byte) 2;
      FMaxArguments = 5000;
    }

    //  -- -------------------------------------------------------------------
    public override void Execute(TParseurPile ParseurPile)
    {
      IQuestionnaireVariable QuesAffecter = null;
      string SValeur;
      int I;
      int S;
      int A;
      int Rangee = 0;

      TParseurPile PileTempo = new TParseurPile();
      ParseurPile.ImagePile(ref PileTempo);
      // Popping all NombreArguments operands from a copy of the stack leaves QuesAffecter on the
      // deepest one, the source. With 3 arguments, the loop runs 3 times.
      for (A = 1, S = NombreArguments; S >= A; S--)
      {
        QuesAffecter = PileTempo.OperandeQuestion;
      }
      PileTempo.Free();

      Rangee = ParseurPile.LeRepondant.GetCurrentRow(QuesAffecter.GetName());
      // Questions with choices are read through GetAnswerForPiping with index 0; others are read
      // through GetAnswer as stored.
      if (QuesAffecter.GetChoiceCount() > 0)
      {
        SValeur = ParseurPile.LeRepondant.GetAnswerForPiping(QuesAffecter.GetName(), 0, Rangee);
      }
      else
      {
        SValeur = ParseurPile.LeRepondant.GetAnswer(QuesAffecter.GetName(), Rangee);
      }

      // Only NombreArguments - 1 targets come off the real stack, so the source operand stays
      // beneath them.
      for (A = 1, S = NombreArguments - 1; S >= A; S--)
      {
        QuesAffecter = ParseurPile.OperandeQuestion;
        Rangee = ParseurPile.LeRepondant.GetCurrentRow(QuesAffecter.GetName());
        ParseurPile.LeRepondant.SetAnswer(QuesAffecter.GetName(), Rangee, SValeur);
      }

      // Removes that remaining source operand before the result is pushed.
      I = (int)ParseurPile.OperandeDouble;
      if ((SValeur != null) && (SValeur.Length > 0))
      {
        ParseurPile.OperandeDouble = 1.0f;
      }
      else
      {
        ParseurPile.OperandeDouble = 0.0f;
      }
    }
  }
}
