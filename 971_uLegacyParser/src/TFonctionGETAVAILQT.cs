/*
 * Collects the stratum numbers given as parameters and reads one more numeric operand as an error
 * flag. It then pushes whatever the stack's GetAvailableStratum returns for that list and flag.
 */
using uLegacyParser.Units;

namespace uLegacyParser {
  // Clas TFonctionGETAVAILQT -- --------------------------------------------
  class TFonctionGETAVAILQT : TFonction
  {
    // Sortie : le premier  strattum disponible, si aucune erreur

    //  -- -------------------------------------------------------------------
    public TFonctionGETAVAILQT()
    {
      System.Array.Copy(new byte[] { 10, 71, 69, 84, 65, 86, 65, 73, 76, 81, 84 }, FValeur.Data, 11);
      FPriorite = (byte) 100;
      FMinArguments = (byte) 1;
      FMaxArguments = 5000;
    }

    //  -- -------------------------------------------------------------------
    public override void Execute(TParseurPile ParseurPile)
    {
      System.Collections.ArrayList LesStratums = GetStratumListFromParameters(ParseurPile, false);

      // Any positive operand sets the error flag; zero or a negative value clears it.
      bool Erreur = ParseurPile.OperandeDouble > 0.0f;

      ParseurPile.OperandeDouble = ParseurPile.GetAvailableStratum(LesStratums, Erreur);
    }
  }
}
