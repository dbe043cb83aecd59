/*
 * Pops a quota number and pushes the value GetQuota returns for it from the stack's Quota object.
 * Without a Quota object the result is 0; a sentinel or a number below 1 gives -9.999999e+6.
 */
using uLegacyParser.Units;
using Borland.Delphi.Units;

namespace uLegacyParser {
  //  -- -------------------------------------------------------------------
  class TFonctionQTA : TFonction
  {
    //  -- -------------------------------------------------------------------
    public TFonctionQTA()
    {
      FPriorite = (byte) 100;
      System.Array.Copy(new byte[] { 3, 81, 84, 65 }, FValeur.Data, 4);
      FMinArguments = (byte) 1;
      FMaxArguments = (byte) 1;
    }

    //  -- -------------------------------------------------------------------
    public override void Execute(TParseurPile ParseurPile)
    {
      double ValeurA;
      double AQuota;
      int I;

      AQuota = ParseurPile.OperandeDouble;
      if (ParseurPile.Quota != null)
      {
        // Numbers are truncated only after this check, so 3.9 asks for quota 3, while 0.5 is
        // rejected as below 1.
        if ((AQuota == -9.999999e+6f) || (AQuota < 1))
        {
          ValeurA = -9.999999e+6f;
        }
        else
        {
          I = (int) System.Math.Truncate(AQuota);
          ValeurA = ParseurPile.Quota.GetQuota(I);
        }
      }
      else
      {
        ValeurA = 0;
      }

      ParseurPile.OperandeDouble = ValeurA;
    }
  }
}
