/*
 * Registers a one-argument function evaluated by the base-class helper AnMoisJour with selector 4.
 * DAY, MON and YEA call the same helper with 3, 2 and 1, so the selector alone tells them apart.
 */
using uLegacyParser.Units;
using Borland.Delphi.Units;

namespace uLegacyParser
{
    //  -- -------------------------------------------------------------------
    class TFonctionWKD : TFonction
    {
        //  -- -------------------------------------------------------------------
        public TFonctionWKD()
        {
            FPriorite = (byte)100;
            System.Array.Copy(new byte[] { 3, 87, 75, 68 }, FValeur.Data, 4);
            FMinArguments = (byte)1;
            FMaxArguments = (byte)1;
        }

        //  -- -------------------------------------------------------------------
        public override void Execute(TParseurPile ParseurPile)
        {
            AnMoisJour(ParseurPile, 4);
        }
    }
}
