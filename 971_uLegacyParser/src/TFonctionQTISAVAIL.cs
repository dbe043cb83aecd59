/*
 * Pushes 1 when at least one stratum listed in the parameters passes StratumIsAvailable, using one
 * numeric operand as the error flag, and 0 otherwise.
 */
using uLegacyParser.Units;

namespace uLegacyParser {
  //  -- -------------------------------------------------------------------
  class TFonctionQTISAVAIL : TFonction
  {
    // Entree: OperandeDouble contient 1=Erreure Sinon 0
    // Sortie :  1=disponible , sinon 0

    //  -- -------------------------------------------------------------------
    public TFonctionQTISAVAIL()
    {
      System.Array.Copy(new byte[] { 9, 81, 84, 73, 83, 65, 86, 65, 73, 76 }, FValeur.Data, 10);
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

      if (ParseurPile.Quota != null)
      {
        System.Collections.ArrayList LesStratums = GetStratumListFromParameters(ParseurPile, false);

        // A positive operand sets the error flag passed to each availability test.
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
