/*
 * Rewrites panelist point transaction messages in place, turning messages that begin with "##"
 * into resource text. Empty messages and messages without the prefix are left alone.
 */
using Evsano.API.Panel;
using Evsano.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Evsano.API {
    public static class PanelistHelper {

        public static void TranslatePanelistPointsMessages(IEnumerable<PanelistPointsTransactionDTO> panelistPoints) {
            foreach (var transaction in panelistPoints.Where(x => !string.IsNullOrEmpty(x.Message))) {
                if (transaction.Message.StartsWith("##")) {
                    // "##Bonus:5;Survey" becomes the InlineTexts "Bonus" text formatted with {0} =
                    // "5" and {1} = "Survey". Without a colon, the message becomes the bare name
                    // with no resource lookup. Parts after a second colon are ignored.
                    var parts = transaction.Message.Replace("##", "").Split(':');
                    var resourceName = parts[0];
                    if (parts.Length == 1) {
                        transaction.Message = resourceName;
                    }
                    else {
                        var resourceValues = parts[1].Split(';');
                        transaction.Message = string.Format(InlineTexts.ResourceManager.GetString(resourceName), resourceValues);
                    }
                }
            }
        }
    }
}
