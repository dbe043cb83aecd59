/*
 * Pops an upper bound and then a lower bound, and pushes a pseudo-random number between them. Each
 * call advances a multiplicative generator whose state is the stack's Seed.
 */
using Borland.Delphi.Units;
using uLegacyParser.Units;

namespace uLegacyParser {
  //  -- -------------------------------------------------------------------
  class TFonctionRAN : TFonction
  {
    //  -- -------------------------------------------------------------------
    public TFonctionRAN()
    {
      FPriorite = (byte) 100;
      System.Array.Copy(new byte[] { 3, 82, 65, 78 }, FValeur.Data, 4);
      FMinArguments = (byte) 2;
      FMaxArguments = (byte) 2;
    }

    //  -- -------------------------------------------------------------------
    public override void Execute(TParseurPile ParseurPile)
    {
      double HMin;
      double HMax;
      double B;
      double C;
      int A;

      HMax = ParseurPile.OperandeDouble;
      HMin = ParseurPile.OperandeDouble;
      // Sentinel bounds, or an upper bound not above the lower one, push the sentinel and leave
      // Seed unchanged.
      if ((HMin == -9.999999e+6f) || (HMax == -9.999999e+6f) || (HMax <= HMin))
      {
        C = -9.999999e+6f;
      }
      else
      {
        A = ParseurPile.Seed;
        if (A == 0)
        {
          A = 17;
        }

        // A zero seed starts at 17: 17 * 3643 = 61931, which is below 333331, so the new seed is
        // 61931, and bounds 0 and 10 give about 1.858. Once Seed comes from this modulo, its
        // magnitude is below 333331, so the next product fits in an int.
        A = A * 3643;
        A = A % 333331;
        ParseurPile.Seed = A;
        B = A;
        C = HMin + B / 333331 * (HMax - HMin);
      }

      ParseurPile.OperandeDouble = C;
    }
  }
}
