/*
 * Pushes 1 when at least one stratum listed in the parameters passes StratumIsAvailable, using one
 * numeric operand as the error flag, and 0 otherwise. It follows QTISAVAIL's steps but passes true
 * to GetStratumListFromParameters.
 */
using uLegacyParser.Units;

namespace uLegacyParser {
  //  -- -------------------------------------------------------------------
  class TFonctionQTISAVAILRESP : TFonction
  {
    // Entree: OperandeDouble contient 1=Erreur Sinon 0
    // Sortie :  1=disponible , sinon 0

    //  -- -------------------------------------------------------------------
    public TFonctionQTISAVAILRESP()
    {
      System.Array.Copy(new byte[] { 13, 81, 84, 73, 83, 65, 86, 65, 73, 76, 82, 69, 83, 80 }, FValeur.Data, 14);
      FPriorite = (byte) 100;
      FMinArguments = (byte) 1;
      FMaxArguments = 5000;
    }

    //  -- -------------------------------------------------------------------
    public override void Execute(TParseurPile ParseurPile)
    {
      // Starting at 0 means an empty stratum list, or a stack without a Quota object, yields 0.
      double ValeurA = 0;
      bool Erreur;
      int Max;
      int I;
      int StratumNr;
      System.Collections.ArrayList LesStratums;

      if (ParseurPile.Quota != null)
      {
        LesStratums = GetStratumListFromParameters(ParseurPile, true);
        Erreur = ParseurPile.OperandeDouble > 0.0f;
        Max = LesStratums.Count - 1;
        
        for (I = 0; I <= Max; I++)
        {
          StratumNr = (int)LesStratums[I];
          // The first available stratum ends the search. With strata 2, 5 and 7 where only 5 is
          // available, the search stops after testing 5 and never tests 7.
          if (ParseurPile.StratumIsAvailable(Erreur, StratumNr))
          {
            ValeurA = 1.0;
            break;
          }
        }
      }

      ParseurPile.OperandeDouble = ValeurA;
    }
  }
}
