/*
 * Registers a one-argument matrix function whose evaluation is handed to the stack's
 * CalculMatricielle. InitialiserCalcul resets the accumulator to 0, and Calculer records the row
 * number of the first call whose answer equals 1.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using uLegacyParser.Units;


namespace uLegacyParser {
  //  -- -------------------------------------------------------------------
  class TFonctionCIN : TFonctionMatrice 
  {
    //  -- -------------------------------------------------------------------
    public TFonctionCIN()
    {
      FPriorite = (byte) 100;
      System.Array.Copy(new byte[] { 3, 0x43, 0x49, 0x4E }, FValeur.Data, 4);
      FMinArguments = (byte) 1;
      FMaxArguments = (byte) 1;
    }

    //  -- -------------------------------------------------------------------
    public override void Execute(TParseurPile ParseurPile)
    {
      ParseurPile.CalculMatricielle(this);
    }

    //  -- -------------------------------------------------------------------
    public override void Calculer(ref double LeCalcul, ref double LaReponse, [In] int Rangee)
    {
      // LeCalcul also acts as a found flag: once it holds a row it is nonzero, so later matches
      // are ignored. Example: calls for rows 1, 2 and 3 with answers 0, 1 and 1 leave LeCalcul at
      // 2.
      if ((LeCalcul == 0.0f) && (LaReponse == 1.0f))
      {
        LeCalcul = Rangee;
      }
    }

    //  -- -------------------------------------------------------------------
    public override void InitialiserCalcul(ref double LeCalcul)
    {
      LeCalcul = 0.0f;
    }
  }
}
