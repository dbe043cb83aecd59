/*
 * Collects the stratum numbers given as parameters, reads the next numeric operand as an error
 * flag, and pushes what GetAvailableStratumRandom returns for them. GETAVAILQT follows the same
 * steps but calls GetAvailableStratum.
 */
using uLegacyParser.Units;

namespace uLegacyParser {
  // Clas TFonctionSELRANDQT -- --------------------------------------------
  class TFonctionSELRANDQT : TFonction
  {
    // Entree: OperandeDouble contient 1=Erreure Sinon 0
    // Sortie :  le StratummNr trouvé, dans les strattums en paametres aléatoirement , sinon 0

    //  -- -------------------------------------------------------------------
    public TFonctionSELRANDQT()
    {
      System.Array.Copy(new byte[] { 9, 83, 69, 76, 82, 65, 78, 68, 81, 84 }, FValeur.Data, 10);
      FPriorite = (byte) 100;
      FMinArguments = (byte) 1;
      FMaxArguments = 5000;
    }

    //  -- -------------------------------------------------------------------
    public override void Execute(TParseurPile ParseurPile)
    {
      System.Collections.ArrayList LesStratums = GetStratumListFromParameters(ParseurPile, false);

      // A positive operand sets the flag; zero and negative values clear it.
      bool Erreur = ParseurPile.OperandeDouble > 0.0f;

      ParseurPile.OperandeDouble = ParseurPile.GetAvailableStratumRandom(LesStratums, Erreur);
    }
  }
}
