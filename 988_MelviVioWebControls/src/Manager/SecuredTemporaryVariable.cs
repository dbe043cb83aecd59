/*
 * Multi-variable question manager that overrides only the standard control factory and leaves
 * mobile control creation to the base class.
 */
using MelviVio.Web.Controls.Manager;
using MelviVio.Web.Controls.Standard;
using System.Web;
using Evsano.API.SAT;
using Evsano.API.Entities;

namespace MelviVio.Web.Controls.Manager
{
    internal class SecuredTemporaryVariable : MultiVariableQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new MelviVio.Web.Controls.Standard.SecuredTemporaryVariable();
        }
    }
}
