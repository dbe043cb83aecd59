/*
 * Sets up text questions. On creation, it puts three answer codes (NA, RE, DK) into the "choices"
 * setting and then hands off to the base creation. Each code is hidden and exclusive, and its text
 * is translated into the creation language. When its variable is built, a text question gets one
 * string variable, and only if it has none yet.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using System.Collections.Generic;
using System.Linq;
using Torrira.StateManagement;

namespace MelviVio.Web.Controls.Manager
{
    public class BaseTextQuestionManager : SingleVariableQuestionManager
    {
        public override void CreateQuestion(IQuestionnaireContext _context, IQuestion _question, string _language, string _name, IDictionary<string, object> _settings, IDictionary<string, object> _translatableSettings, int createdBy)
        {
            List<IDictionary<string, object>> list = new List<IDictionary<string, object>>();
            // Each choice is a dictionary with the same five keys. All three have Id "0" and
            // differ only in Code and translated Text.
            list.Add(new Dictionary<string, object> {
        {
          "Id",
          (object) "0"
        },
        {
          "Code",
          (object) "NA"
        },
        {
          "Text",
          (object) ApplicationInformation.ResourceManager.Translate("TextEditor_ShowNotApplicable", _language)
        },
        {
          "Visible",
          (object) false
        },
        {
          "Exclusive",
          (object) true
        }
      });
            list.Add(new Dictionary<string, object> {
        {
          "Id",
          (object) "0"
        },
        {
          "Code",
          (object) "RE"
        },
        {
          "Text",
          (object) ApplicationInformation.ResourceManager.Translate("TextEditor_ShowRefusal", _language)
        },
        {
          "Visible",
          (object) false
        },
        {
          "Exclusive",
          (object) true
        }
      });
            list.Add(new Dictionary<string, object> {
        {
          "Id",
          (object) "0"
        },
        {
          "Code",
          (object) "DK"
        },
        {
          "Text",
          (object) ApplicationInformation.ResourceManager.Translate("TextEditor_ShowDoNotKnow", _language)
        },
        {
          "Visible",
          (object) false
        },
        {
          "Exclusive",
          (object) true
        }
      });
            // This overwrites any "choices" the caller already put in _settings. It runs before
            // the base call, which receives the same dictionary.
            _settings["choices"] = (object)list;
            base.CreateQuestion(_context, _question, _language, _name, _settings, _translatableSettings, createdBy);
        }

        protected override void CreateVariable(IQuestionnaireContext _context, IQuestion _question)
        {
            // If the question already has any variable, the method returns and creates nothing, so
            // a repeat call does not add a second one.
            if (_question.Variables.FirstOrDefault() != null)
                return;
            _context.Variables.CreateVariable(_question, VariableType.String);
        }
    }
}
