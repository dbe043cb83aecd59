/*
 * Pops a row number, a target question and a source question. It copies the source's answer at the
 * source's current row into the target at the given row. It pushes 1 when the copied answer is
 * non-empty, otherwise 0.
 */
using uLegacyParser.Units;
using Borland.Delphi.Units;

namespace uLegacyParser {
  //  -- -------------------------------------------------------------------
  class TFonctionMQM : TFonction
  {
    //  -- -------------------------------------------------------------------
    public TFonctionMQM()
    {
      FPriorite = (byte) 100;
      System.Array.Copy(new byte[] { 3, 77, 81, 77 }, FValeur.Data, 4);
      FMinArguments = (byte) 3;
      FMaxArguments = (byte) 3;
    }

    //  -- -------------------------------------------------------------------
    public override void Execute(TParseurPile ParseurPile)
    {
      int A;
      int Rangee;
      IQuestionnaireVariable QuesAffecter;
      IQuestionnaireVariable QuesLire;

      // The row is truncated toward zero, so 2.7 addresses row 2.
      A = (int) System.Math.Truncate(ParseurPile.OperandeDouble);
      QuesAffecter = ParseurPile.OperandeQuestion;
      QuesLire = ParseurPile.OperandeQuestion;
      Rangee = ParseurPile.LeRepondant.GetCurrentRow(QuesLire.GetName());
      string Valeur = ParseurPile.LeRepondant.GetAnswer(QuesLire.GetName(), Rangee);
      ParseurPile.LeRepondant.SetAnswer(QuesAffecter.GetName(), A, Valeur);
      // Null and empty answers both give 0, so the result also tells whether anything was copied.
      if ((Valeur != null) && (Valeur.Length > 0))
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
