/*
 * Makes the lexer create VxToken objects, the type VxParser's hooks cast tokens to.
 */
using antlr;

namespace Torrira.Parser
{
	public class VxTokenCreator : TokenCreator
	{
		public override string TokenTypeName
		{
			get { return "VxToken"; }
		}

		public override antlr.Token Create()
		{
			return new VxToken();
		}
	}
}
