using uLegacyParser.Units;

namespace uLegacyParser {
  // The respondent forms of QTAREAVAIL, GETAVAILQT and SELRANDQT: as QTISAVAILRESP does for
  // QTISAVAIL, they keep only the listed strata the respondent belongs to (all of the
  // respondent's strata when none is listed).

  class TFonctionQTAREAVAILRESP : TFonction
  {
    // Entree: OperandeDouble contient 1=Erreur Sinon 0
    // Sortie :  1=tous disponibles , sinon 0
    public TFonctionQTAREAVAILRESP()
    {
      System.Array.Copy(new byte[] { 14, 81, 84, 65, 82, 69, 65, 86, 65, 73, 76, 82, 69, 83, 80 }, FValeur.Data, 15);
      FPriorite = (byte) 100;
      FMinArguments = (byte) 1;
      FMaxArguments = 5000;
    }

    public override void Execute(TParseurPile ParseurPile)
    {
      double ValeurA = 1.0f;
      if (ParseurPile.Quota != null)
      {
        System.Collections.ArrayList LesStratums = GetStratumListFromParameters(ParseurPile, true);
        bool Erreur = ParseurPile.OperandeDouble > 0.0f;
        for (int I = 0; I <= LesStratums.Count - 1; I++)
        {
          if (!ParseurPile.StratumIsAvailable(Erreur, (int)LesStratums[I]))
          {
            ValeurA = 0.0f;
            break;
          }
        }
      }
      ParseurPile.OperandeDouble = ValeurA;
    }
  }

  class TFonctionGETAVAILQTRESP : TFonction
  {
    // Sortie : le premier strattum disponible du repondant, si aucune erreur
    public TFonctionGETAVAILQTRESP()
    {
      System.Array.Copy(new byte[] { 14, 71, 69, 84, 65, 86, 65, 73, 76, 81, 84, 82, 69, 83, 80 }, FValeur.Data, 15);
      FPriorite = (byte) 100;
      FMinArguments = (byte) 1;
      FMaxArguments = 5000;
    }

    public override void Execute(TParseurPile ParseurPile)
    {
      System.Collections.ArrayList LesStratums = GetStratumListFromParameters(ParseurPile, true);
      bool Erreur = ParseurPile.OperandeDouble > 0.0f;
      ParseurPile.OperandeDouble = ParseurPile.GetAvailableStratum(LesStratums, Erreur);
    }
  }

  class TFonctionSELRANDQTRESP : TFonction
  {
    // Sortie : un strattum disponible du repondant, choisi au hasard, sinon 0
    public TFonctionSELRANDQTRESP()
    {
      System.Array.Copy(new byte[] { 13, 83, 69, 76, 82, 65, 78, 68, 81, 84, 82, 69, 83, 80 }, FValeur.Data, 14);
      FPriorite = (byte) 100;
      FMinArguments = (byte) 1;
      FMaxArguments = 5000;
    }

    public override void Execute(TParseurPile ParseurPile)
    {
      System.Collections.ArrayList LesStratums = GetStratumListFromParameters(ParseurPile, true);
      bool Erreur = ParseurPile.OperandeDouble > 0.0f;
      ParseurPile.OperandeDouble = ParseurPile.GetAvailableStratumRandom(LesStratums, Erreur);
    }
  }
}
