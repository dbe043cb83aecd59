/*
 * Immutable bundle for client-side skip logic: an identifier, the names of the affected controls,
 * whether those controls are hidden, and the logic itself, all fixed by the constructor.
 */
using System.Web;
using Evsano.API.Entities;

namespace MelviVio.Web.Controls.Logic
{
    public class ClientSkipLogicDefinition
    {
        public string UniqueId { get; private set; }

        public string[] AffectedControlNames { get; private set; }

        public bool HideControls { get; private set; }

        public ISkipLogic SkipLogic { get; private set; }

        public ClientSkipLogicDefinition(string uniqueId, string[] affectedControlNames, ClientSkipLogic skipLogic, bool hideControls)
        {
            UniqueId = uniqueId;
            AffectedControlNames = affectedControlNames;
            HideControls = hideControls;
            SkipLogic = skipLogic;
        }
    }
}
