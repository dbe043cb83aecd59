/*
 * Carries a handler's verdict back to the parser: VxParser creates one per recognition event,
 * passes it to the handler, then reads Recognized, QuestionMaxMention and QuestionMask.
 */
using System;
using System.Runtime.InteropServices;

namespace Torrira.Parser
{
	[Guid("D37B7D4E-020D-4893-837C-4DBFCB9E9A04")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class VxExternalRecognition 
	{
		private bool recognized;
		private int  questionMaxMention;

		/// <summary>
		/// Starts unrecognized, so the parser rejects the token unless a handler sets Recognized to
		/// true.
		/// </summary>
		public VxExternalRecognition()
			:this(false) {}
		
		private string questionMask = string.Empty;
		public VxExternalRecognition(bool recognized){ this.recognized = recognized; }

		public bool Recognized { get { return recognized; } set { recognized = value; } }
		public int  QuestionMaxMention { get { return questionMaxMention; } set { questionMaxMention=value; } }
		public string QuestionMask { get { return questionMask; } set { questionMask = value; } }
	}
}
