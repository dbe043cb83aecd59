/*
 * Registers a one-argument function evaluated by the base-class helper AnMoisJour with selector 1.
 * DAY, MON and WKD call the same helper with 3, 2 and 4, so the selector alone tells them apart.
 */
using uLegacyParser.Units;
using Borland.Delphi.Units;

namespace uLegacyParser
{
    //  -- -------------------------------------------------------------------
    class TFonctionYEA : TFonction
    {
        //  -- -------------------------------------------------------------------
        public TFonctionYEA()
        {
            FPriorite = (byte)100;
            System.Array.Copy(new byte[] { 3, 89, 69, 65 }, FValeur.Data, 4);
            FMinArguments = (byte)1;
            FMaxArguments = (byte)1;
        }

        //  -- -------------------------------------------------------------------
        public override void Execute(TParseurPile ParseurPile)
        {
            AnMoisJour(ParseurPile, 1);
        }
    }
}
