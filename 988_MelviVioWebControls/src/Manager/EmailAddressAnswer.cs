/*
 * Supplies the standard and mobile email answer controls and makes sure a MaxAnswerLength setting
 * of 320 is present before the base text question manager creates or updates the question. The
 * settings dictionary is changed in place, so the caller sees the added or replaced value.
 */
using System.Collections.Generic;
using Evsano.API.Entities;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.Resources;
using MelviVio.Web.Controls.Settings;
using System;

namespace MelviVio.Web.Controls.Manager
{
    public class EmailAddressAnswer : BaseTextQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new MelviVio.Web.Controls.Standard.EmailAddressAnswer();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new MelviVio.Web.Controls.Mobile.EmailAddressAnswer();
        }

		public override void CreateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy)
		{
			// On create, only a missing key is filled in, so a value the caller supplied is kept
			// even if it is blank.
			if (!settings.ContainsKey("MaxAnswerLength"))
			{
				settings.Add("MaxAnswerLength", 320);
			}
			base.CreateQuestion(context, question, language, name, settings, translatableSettings, createdBy);
		}

		public override void UpdateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy)
		{
			if (!settings.ContainsKey("MaxAnswerLength"))
			{
				settings.Add("MaxAnswerLength", 320);
			}
			else if (string.IsNullOrWhiteSpace(Convert.ToString(settings["MaxAnswerLength"])))
			{
				// On update, a blank value is also replaced: null (which Convert.ToString turns
				// into an empty string), empty or whitespace such as "  " all become 320.
				settings["MaxAnswerLength"] = 320;
			}
			base.UpdateQuestion(context, question, language, name, settings, translatableSettings, createdBy);
		}


	}
}
