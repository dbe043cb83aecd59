/*
 * Pops a target row, a target question, a source row and a source question, copies the source
 * answer into the target, and pushes 1. A row of zero or less falls back to that question's own
 * current row.
 */
using uLegacyParser.Units;
using Borland.Delphi.Units;

namespace uLegacyParser {
  //  -- -------------------------------------------------------------------
  class TFonctionMSM : TFonction
  {
    //  -- -------------------------------------------------------------------
    public TFonctionMSM()
    {
      FPriorite = (byte) 100;
      System.Array.Copy(new byte[] { 3, 77, 83, 77 }, FValeur.Data, 4);
      FMinArguments = (byte) 4;
      FMaxArguments = (byte) 4;
    }

    //  -- -------------------------------------------------------------------
    public override void Execute(TParseurPile ParseurPile)
    {
      int A;
      int Rangee;
      IQuestionnaireVariable QuesAffecter;
      IQuestionnaireVariable QuesLire;

      // Each row operand is truncated toward zero, so 3.9 becomes 3.
      A = (int) System.Math.Truncate(ParseurPile.OperandeDouble);
      QuesAffecter = ParseurPile.OperandeQuestion;
      Rangee = (int) System.Math.Truncate(ParseurPile.OperandeDouble);
      QuesLire = ParseurPile.OperandeQuestion;
      // Example: with a target row of 0 and a source row of 2, the source answer stored at row 2
      // is written into the target's current row.
      if (A <= 0)
      {
        A = ParseurPile.LeRepondant.GetCurrentRow(QuesAffecter.GetName());
      }

      if (Rangee <= 0)
      {
        Rangee = ParseurPile.LeRepondant.GetCurrentRow(QuesLire.GetName());
      }

      string Valeur = ParseurPile.LeRepondant.GetAnswer(QuesLire.GetName(), Rangee);
      ParseurPile.LeRepondant.SetAnswer(QuesAffecter.GetName(), A, Valeur);
      // The result is 1 whatever was copied, including an empty answer.
      ParseurPile.OperandeDouble = 1.0f;
    }

  }
}
