/*
 * Turns the supported survey languages from the system data context into display labels, choosing
 * French or English names by the current culture. GetLanguageLabel maps one code to its name,
 * GetNeutralLanguages lists every supported language, and GetTranslatableLanguages lists only
 * those whose code is in a fixed list. Both lists use lowercase codes as values, keep one entry
 * per code and sort by label.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Evsano.API.DTO;
using Evsano.Data;

namespace A4Survey.Helpers
{
	public static class LanguageHelpers
	{
		public static string GetLanguageLabel(string languageCode)
		{
			var currentLang = CultureInfo.CurrentCulture.Name;

			var supportedLanguages = DataContext.System.GetSupportedSurveyLanguages();

			try
			{
				// Stored codes are lowercased but languageCode is compared as given, so a match
				// needs it in lowercase; with no match the code itself is returned.
				var lang = supportedLanguages.Where(c => c.LanguageCode.ToLower() == languageCode).FirstOrDefault();

				if (lang == null)
					return languageCode;

				// Only a culture named exactly "fr" gets French names; "fr-CA" and every other
				// culture get English.
				if (currentLang.Equals("fr"))
				{
					return lang.LanguageNameFr;
				}

				return lang.LanguageNameEn;
			}
			catch
			{
				// Any exception during the lookup also falls back to the raw code.
				return languageCode;
			}

		}

		public static IEnumerable<ValueLabelDTO<string>> GetNeutralLanguages()
		{
			var currentLang = CultureInfo.CurrentCulture.Name;
			var languages = DataContext.System.GetSupportedSurveyLanguages();

			if (currentLang.Equals("fr"))
			{
				// DistinctBy keeps the first row for each lowercased code, and the result is then
				// sorted by the French label.
				return languages
							.Select(c => new ValueLabelDTO<string>() { Value = c.LanguageCode.ToLower(), Label = c.LanguageNameFr })
							.DistinctBy(c => c.Value)
							.OrderBy(c => c.Label);
			}

			return languages
							.Select(c => new ValueLabelDTO<string>() { Value = c.LanguageCode.ToLower(), Label = c.LanguageNameEn })
							.DistinctBy(c => c.Value)
							.OrderBy(c => c.Label);
		}

		public static IEnumerable<ValueLabelDTO<string>> GetTranslatableLanguages()
		{
			// Languages supported also by the current AZURE version, not in FR/EN only 
			var azureLanguages = new List<string>() { "af", "sq", "am", "ar", "hy", "as","az", "bn", "ba", "bs", "bg",
				"yue", "ca", "lzh", "zh-Hans", "zh-Hant", "hr", "cs", "da",
				"prs", "dv", "nl", "en", "et", "fj","fil", "fi", "fr", "fr-ca", "ka", "de",
				"el", "gu", "ht", "he", "hi", "mww", "hu",
				"is", "id", "ikt", "iu", "iu-Latn", "ga", "it", "ja", "kn",
				"kk", "km", "tlh-Latn", "tlh-Piqd", "ko", "ku", "kmr", "ky", "lo",
				"lv", "lt", "mk", "mg", "ms", "ml", "mt", "mi", "mr", "mn-Cyrl", "mn-Mong", "my",
				"ne", "nb", "or", "ps", "fa", "pl", "pt", "pt-pt", "pa", "otq",
				"ro", "ru", "sm", "sr-Cyrl", "sr-Latn", "sk", "sl",
				"es", "sw", "sv", "ty", "ta", "tt", "te", "th", "bo", "ti",
				"to", "tr", "tk", "uk", "ur", "ug", "uz", "vi",  "cy", "yua"
			};

			var currentLang = CultureInfo.CurrentCulture.Name;

			var languages = DataContext.System.GetSupportedSurveyLanguages();

			if (currentLang.Equals("fr"))
			{
				// This check is case-sensitive on the stored code before lowercasing, so a stored
				// "zh-hans" would not match "zh-Hans".
				return languages
							.Where(c => azureLanguages.Contains(c.LanguageCode))
							.Select(c => new ValueLabelDTO<string>() { Value = c.LanguageCode.ToLower(), Label = c.LanguageNameFr })
							.DistinctBy(c => c.Value)
							.OrderBy(c => c.Label);
			}

			return languages
						.Where(c => azureLanguages.Contains(c.LanguageCode))
						.Select(c => new ValueLabelDTO<string>() { Value = c.LanguageCode.ToLower(), Label = c.LanguageNameEn })
						.DistinctBy(c => c.Value)
						.OrderBy(c => c.Label);
		}
	}
}
