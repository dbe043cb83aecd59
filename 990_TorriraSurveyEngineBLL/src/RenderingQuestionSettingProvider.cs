/*
 * Question setting provider that reads each setting from the default provider as a raw string and
 * runs it through a new RecallEvaluator, which converts it to the requested type T. Plain settings
 * use conversion mode only, while translatable settings use the mode that also translates.
 */
using System.Collections.Generic;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace Torrira.SurveyEngine.BLL {
    public class RenderingQuestionSettingProvider : DefaultQuestionSettingProvider
    {
        public RenderingQuestionSettingProvider(IQuestion _question, string _activeLanguage) : base(_question, _activeLanguage) { }

        public override T GetSetting<T>(string _name)
        {
            RecallEvaluator _evaluator = new RecallEvaluator();
            string _setting = base.GetSetting<string>(_name);

            T _value = _evaluator.ConvertAndTransformRecalls<T>(_setting, RecallMode.ConversionMode);
            return _value;
        }

        /// <summary>
        /// This is an iterator, so the evaluator and the base lookup run only when the result is
        /// enumerated, and each raw string is converted as it is yielded.
        /// </summary>
        public override IEnumerable<T> GetSettings<T>(string _name)
        {
            RecallEvaluator _evaluator = new RecallEvaluator();
            foreach (string _setting in base.GetSettings<string>(_name))
            {
                T _value = _evaluator.ConvertAndTransformRecalls<T>(_setting, RecallMode.ConversionMode);
                yield return _value;
            }
        }

        public override T GetTranslatableSetting<T>(string _name)
        {
            RecallEvaluator _evaluator = new RecallEvaluator();
            string _setting = base.GetTranslatableSetting<string>(_name);

            T _value = _evaluator.ConvertAndTransformRecalls<T>(_setting, RecallMode.ConversionAndTranslationMode);
            return _value;
        }
    }
}
