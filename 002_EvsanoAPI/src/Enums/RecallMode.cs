/*
 * Recall modes stored as int and numbered 0 to 24 without gaps, so Code at 0 is what an unset
 * field holds.
 */
namespace Evsano.API.Enums
{
    public enum RecallMode
    {
        Code = 0,
		Text = 1,
		PlainText = 2,
		SecuredTemporaryVariable = 3,
		Constant = 4,
		Question = 5,
		Variable = 6,
		Normal = 7,
		Indicator = 8,
		Evaluate = 9,
		Wipe = 10,
		Translatable = 11,
		Setting = 12,
		ConversionMode = 13,
		Brut = 14,
		ConversionAndTranslationMode = 15,
		DateTime = 16,
		FillText = 17,
		None = 18,
		Remove = 19,
		TopFooter = 20,
		Default = 21,
		Edit = 22,
		PreviousAnswers = 23,
		Session = 24
	}
}
