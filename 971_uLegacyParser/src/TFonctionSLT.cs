/*
 * Registers a one-argument function that pops one numeric operand, truncates it toward zero and
 * pushes a numeric result, so the stack keeps its depth.
 */
using Borland.Vcl.Units;
using uLegacyParser.Units;
using Borland.Delphi.Units;

namespace uLegacyParser {
  //  -- -------------------------------------------------------------------
  class TFonctionSLT : TFonction
  {
    //  -- -------------------------------------------------------------------
    public TFonctionSLT()
    {
      FPriorite = (byte) 100;
      System.Array.Copy(new byte[] { 3, 83, 76, 84 }, FValeur.Data, 4);
      FMinArguments = (byte) 1;
      FMaxArguments = (byte) 1;
    }

    //  -- -------------------------------------------------------------------
    public override void Execute(TParseurPile ParseurPile)
    {
      double SLT;
      int A = 0;
      int X;

      // Truncation drops the fraction, so 4.8 becomes 4; the branch below needs a respondent and a
      // value above zero.
      SLT = System.Math.Truncate(ParseurPile.OperandeDouble);
      if ((ParseurPile.LeRepondant != null) && (SLT > 0))
      {
        X = (int) System.Math.Truncate(SLT);
      }
      ParseurPile.OperandeDouble = A;
    }
  }
}
