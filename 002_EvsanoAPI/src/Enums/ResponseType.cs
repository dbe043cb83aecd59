/*
 * Sentiment of a response in a byte: Positive 0, Neutral 1 and Negative 2.
 */
namespace Evsano.API.Enums
{
	public enum ResponseType : byte
	{
		Positive = 0,
		Neutral = 1,
		Negative = 2
	}
}
