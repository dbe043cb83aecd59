/*
 * Plain data holder for one entry of a type selector: an id, an image class, a label and a beta
 * flag, all set once by the constructor.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Resources;
using A4Survey.Helpers;

namespace TelvoTia.Areas.Survey.Models
{
    public class SelectorBasicType
    {
        public SelectorBasicType(int id, string imgClass, string label, bool isBetaQuestion = false)
        {
            Id = id;
            ImageClass = imgClass;
            Label = label;
            // Callers that omit the beta flag get false.
            IsBetaQuestion = isBetaQuestion;
        }

        public int Id { get; set; }

        public string ImageClass { get; set; }

        public string Label { get; set; }

        public bool IsBetaQuestion { get; set; }
    }
}
