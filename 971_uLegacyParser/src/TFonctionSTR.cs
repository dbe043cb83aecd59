/*
 * Pops a quota cell number and pushes 1 when BelongToQuotaCell reports that the respondent belongs
 * to that cell, or 0 when not. Without a Quota object the result stays 0; a sentinel or a number
 * below 1 gives -9.999999e+6.
 */
using uLegacyParser.Units;
using Borland.Delphi.Units;

namespace uLegacyParser {
  //  -- -------------------------------------------------------------------
  class TFonctionSTR : TFonction
  {
    //  -- -------------------------------------------------------------------
    public TFonctionSTR()
    {
      FPriorite = (byte) 100;
      System.Array.Copy(new byte[] { 3, 83, 84, 82 }, FValeur.Data, 4);
      FMinArguments = (byte) 1;
      FMaxArguments = (byte) 1;
    }

    //  -- -------------------------------------------------------------------
    public override void Execute(TParseurPile ParseurPile)
    {
      double Valeur = 0;
      double A;
      int I;

      A = ParseurPile.OperandeDouble;
      if (ParseurPile.Quota != null)
      {
        if ((A == -9.999999e+6f) || (A < 1))
        {
          Valeur = -9.999999e+6f;
        }
        else 
        {
          // Truncation makes 2.9 test cell 2; values from 0 up to just below 1 never get here.
          I = (int) System.Math.Truncate(A);
          if (ParseurPile.LeRepondant.BelongToQuotaCell(I))
          {
            Valeur = 1.0f;
          }
          else
          {
            Valeur = 0.0f;
          }
        }
      }
      ParseurPile.OperandeDouble = Valeur;
    }
  }
}
