/*
 * Named integer codes for token and tree node types in the Vx lexer and parser. Each token and
 * node carries one of these numbers as its type. Codes run from 1 for EOF, skip 2, and continue
 * from NULL_TREE_LOOKAHEAD at 3 up to 50.
 */
namespace Torrira.Parser
{
	public class VxLexerTokenTypes
	{
		public const int EOF = 1;
		public const int NULL_TREE_LOOKAHEAD = 3;
		public const int SEMI = 4;
		public const int LP = 5;
		public const int RP = 6;
		public const int LC = 7;
		public const int RC = 8;
		public const int MINUS = 9;
		public const int ID_OR_OPERATOR = 10;
		/// <summary>
		/// Codes 11 to 13 name combined comparison tokens, while the single operators EQ through
		/// LESSERE have their own codes, 40 to 46.
		/// </summary>
		public const int EQ_OR_EQC = 11;
		public const int GT_OR_GTE = 12;
		public const int LT_OR_LTE_DIF = 13;
		public const int RESPONDENTVAR = 14;
		public const int WS = 15;
		public const int RANGETOKEN = 16;
		public const int VALUERANGE = 17;
		public const int DOT = 18;
		public const int DIGIT = 19;
		public const int LETTER = 20;
		public const int ID_LETTER = 21;
		public const int ID = 22;
		public const int INT = 23;
		public const int CODE = 24;
		public const int NUMERICVALUE = 25;
		/// <summary>
		/// The nine RV_ codes take consecutive values from 26 to 34.
		/// </summary>
		public const int RV_A = 26;
		public const int RV_L = 27;
		public const int RV_Q = 28;
		public const int RV_O = 29;
		public const int RV_Z = 30;
		public const int RV_V = 31;
		public const int RV_M = 32;
		public const int RV_N = 33;
		public const int RV_G = 34;
		public const int AND = 35;
		public const int WR = 36;
		public const int OR = 37;
		public const int NOT = 38;
		public const int NEWLINE = 39;
		public const int EQ = 40;
		public const int EQC = 41;
		public const int DIF = 42;
		public const int GREATER = 43;
		public const int GREATERE = 44;
		public const int LESSER = 45;
		public const int LESSERE = 46;
		public const int ROOT = 47;
		public const int EMPTY_TREE = 48;
		public const int UNARY_MINUS = 49;
		public const int MUL = 50;
	}
}
