/*
 * Pushes 1 when every stratum listed in the parameters passes StratumIsAvailable, using one
 * numeric operand as the error flag. It pushes 0 as soon as one stratum fails.
 */
using uLegacyParser.Units;

namespace uLegacyParser {
  // Clas TFonctionQTAREAVAIL -- --------------------------------------------
  class TFonctionQTAREAVAIL : TFonction
  {
    // Entree: OperandeDouble contient 1=Erreure Sinon 0
    // Sortie :  1=disponible , sinon 0

    //  -- -------------------------------------------------------------------
    public TFonctionQTAREAVAIL()
    {
      System.Array.Copy(new byte[] { 10, 81, 84, 65, 82, 69, 65, 86, 65, 73, 76 }, FValeur.Data, 11);
      FPriorite = (byte) 100;
      FMinArguments = (byte) 1;
      FMaxArguments = 5000;
    }

    //  -- -------------------------------------------------------------------
    public override void Execute(TParseurPile ParseurPile)
    {
      // Starting at 1 means an empty stratum list, or a stack without a Quota object, yields 1.
      double ValeurA = 1.0f;
      int Max;
      int I;
      int StratumNr;
      if (ParseurPile.Quota != null)
      {

        System.Collections.ArrayList LesStratums = GetStratumListFromParameters(ParseurPile, false);

        // A positive operand sets the error flag passed to each availability test.
        bool Erreur = ParseurPile.OperandeDouble > 0.0f;
        Max = LesStratums.Count - 1;
        
        for (I = 0; I <= Max; I++)
        {
          StratumNr = (int)LesStratums[I];
          // The first unavailable stratum decides the result, so later strata are not tested. For
          // example, with strata 2, 5 and 7 where 5 is unavailable, testing stops at 5.
          if (!ParseurPile.StratumIsAvailable(Erreur, StratumNr))
          {
            ValeurA = 0.0f;
            break;
          }
        }
      }

      ParseurPile.OperandeDouble = ValeurA;
    }
  }
}
