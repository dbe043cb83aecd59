/*
 * Turns a question's input mask string into a mask object and checks input against custom masks.
 * The factory method chooses by the mask's first characters. An empty mask gives DefaultMask and
 * one not starting with "$" gives CustomMask. A "$" mask is matched by prefix against the
 * MaskIdentifier table, whose entry names the class to create by reflection. CustomMask checks
 * input character by character against its pattern, while the base ValidateInput accepts anything.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;

namespace Evsano.Data.Respondent
{
    internal class QuestionInputMask
    {
        internal string mask;
        /// <summary>
        /// Set only by CustomMask, to the mask length, or through the MaxLength setter; otherwise
        /// it stays 0.
        /// </summary>
        internal int maxLength;

        internal QuestionInputMask(string _mask)
        {
            mask = _mask;
        }
        private QuestionInputMask() { }

        internal QuestionInputMask factory()
        {
            if (mask.Length == 0)
            {
                return new DefaultMask(mask);
            }
            if (mask.Substring(0, 1) != "$")
            {
                return new CustomMask(mask);
            }
            // The first entry whose prefix the mask starts with wins, e.g. "$DH12" picks the
            // DateTime entry rather than Date; a "$" mask matching none falls through to
            // DefaultMask.
            foreach (MaskValidator m in MaskIdentifier.MaskIdentifiers)
            {
                if (mask.StartsWith(m.MaskIndentifier))
                {
                    // Type.GetType with a name that is not assembly-qualified searches only the
                    // calling assembly and the core library, and returns null when the type is not
                    // found; the mask is the single constructor argument.
                    Type maskclass = Type.GetType(m.ClassName);
                    object[] args = { mask };
                    return (QuestionInputMask)Activator.CreateInstance(maskclass, args);
                }
            }
            return new DefaultMask(mask);

        }
        internal string Mask
        {
            get 
            {
                return mask;
            }
        }
        internal int MaxLength
        {
            get
            {
                return maxLength;
            }
            set
            {
                maxLength = value;
            }
        }

        // all arguments should be passed in properly incased! Neither sizes nor characters will be checked!
        internal InputValidationResult ValidateInput(string input)
        {
            // CustomMask's ValidateInput hides rather than overrides this one, so a call through a
            // QuestionInputMask reference always runs this accepting version.
            return InputValidationResult.success;
        }
    }
    internal class DefaultMask : QuestionInputMask
    {
        internal DefaultMask(string mask) : base(mask) { }
    }

    internal class CustomMask : QuestionInputMask
    {
        internal CustomMask(string mask) : base(mask) 
        {
            // Accepted input has exactly the mask's length, as ValidateInput also enforces.
            maxLength = mask.Length;
        }
        /// <summary>
        /// Walks mask and input in step. For mask "99-AA", "12-ab" passes, "12-a" is padded to
        /// "12-a " and fails at the last 'A', and "123-ab" is too long.
        /// </summary>
        internal InputValidationResult ValidateInput(string input)
        {
            string mask = this.Mask;
            string addon = input; // do not want to write back padded input
            int masksize = mask.Length;
            int addonsize = addon.Length;
            if (addonsize > masksize)
            {
                return InputValidationResult.invalidcustommask;
            }
            else if (addonsize < masksize) // if too small, right pad with blanks
            {
                // Short input can pass only when every trailing mask position is '*' or a blank,
                // since '9', 'A', 'Z' and other literals reject a space.
                StringBuilder ws = new StringBuilder(addon);
                int blanks = masksize - addonsize;
                for (int i = 1; i <= blanks; i++)
                {
                    ws.Append(' ');
                }
                addon = ws.ToString();
            }
            for (int mpos = 0; mpos < masksize; mpos++)
            {
                char cmask = mask[mpos];
                char caddon = addon[mpos];
                if (cmask == '9') // should be a number
                {
                    // Char.IsDigit accepts any Unicode decimal digit, not only 0 to 9.
                    if (!Char.IsDigit(caddon))
                    {
                        return InputValidationResult.invalidcustommask;
                    }
                }
                else if (cmask == 'A') // should be an ALPHA character
                {
                    // Letters are tested by case, so a letter with neither upper nor lower case
                    // fails here and under 'Z'.
                    if (!(Char.IsLower(caddon) || Char.IsUpper(caddon) || caddon == '_')) 
                    {
                        return InputValidationResult.invalidcustommask;
                    }
                }
                else if (cmask == 'Z') // should be a number or an ALPHA character or an underscore
                {
                    if (!(Char.IsDigit(caddon) || Char.IsLower(caddon) || Char.IsUpper(caddon) || caddon == '_'))
                    {
                        return InputValidationResult.invalidcustommask;
                    }
                }
                else // must be case sensitive exact match (allow * as wildcard, but case sensitive)
                {
                    // Any other mask character, lower-case letters included, must match exactly.
                    if (cmask != '*' && caddon != cmask)
                    {
                        return InputValidationResult.invalidcustommask;
                    }
                }
            }
            return InputValidationResult.success;
        }
    }

    
    /// <summary>
    /// Static table of "$" mask prefixes, each with a name and the full class name the factory
    /// creates; the static constructor fills it once, in the order the factory searches.
    /// </summary>
    internal static class MaskIdentifier
    {

        private static ArrayList maskIdentifiers;
        /// <summary>
        /// Longer prefixes must come before the shorter ones they begin with ($CHQ, $CH then $C;
        /// $DH then $D), or the factory would stop at the shorter one.
        /// </summary>
        static MaskIdentifier()
        {
            maskIdentifiers = new ArrayList();

            // CALLBACK MASK
            maskIdentifiers.Add(new MaskValidator("$CHQ", "CallBack","Evsano.Data.Questionnaire.DefaultMask"));
            maskIdentifiers.Add(new MaskValidator("$CH","CallBack","Evsano.Data.Questionnaire.DefaultMask"));
			
            // DATETIME MASK
            maskIdentifiers.Add(new MaskValidator("$DH","DateTime","Evsano.Data.Questionnaire.DateTimeMask"));

            // DATE MASK
            maskIdentifiers.Add(new MaskValidator("$D","Date","Evsano.Data.Questionnaire.DateMask"));

            // EMAIL MASK
            maskIdentifiers.Add(new MaskValidator("$@","EMail","Evsano.Data.Questionnaire.EmailMask"));

            // FLOAT MASK
            maskIdentifiers.Add(new MaskValidator("$R","Float","Evsano.Data.Questionnaire.FloatMask"));

            // INTEGER MASK
            maskIdentifiers.Add(new MaskValidator("$E","Integer","Evsano.Data.Questionnaire.IntegerMask"));

            // TIME MASK
            maskIdentifiers.Add(new MaskValidator("$H","Time","Evsano.Data.Questionnaire.TimeMask"));
	
            // CALENDAR MASK
            maskIdentifiers.Add(new MaskValidator("$C","Calendar","Evsano.Data.Questionnaire.DefaultMask"));

            // EXECUTE MASK
            maskIdentifiers.Add(new MaskValidator("$X","Execute","Evsano.Data.Questionnaire.DefaultMask"));

            // IMAGE MASK
            maskIdentifiers.Add(new MaskValidator("$I","Image","Evsano.Data.Questionnaire.DefaultMask"));

            // VOICE MASK
            maskIdentifiers.Add(new MaskValidator("$V","Voice","Evsano.Data.Questionnaire.DefaultMask"));

            // CODETABLE MASK
            maskIdentifiers.Add(new MaskValidator("$T","CodeTable","Evsano.Data.Questionnaire.DefaultMask"));

            // SELECTION MASK
            maskIdentifiers.Add(new MaskValidator("$S","Selection","Evsano.Data.Questionnaire.DefaultMask"));

            // AGENDA MASK
            maskIdentifiers.Add(new MaskValidator("$A","Agenda","Evsano.Data.Questionnaire.DefaultMask"));

            // CREDITCARD MASK
            maskIdentifiers.Add(new MaskValidator("$Z","CreditCard","Evsano.Data.Questionnaire.DefaultMask"));

            // TELPHONENO MASK
            maskIdentifiers.Add(new MaskValidator("$N","TelphoneNo","Evsano.Data.Questionnaire.DefaultMask"));

            // PRONTO MASK
            maskIdentifiers.Add(new MaskValidator("$M","Pronto","Evsano.Data.Questionnaire.DefaultMask"));

            // AllCasetext MASK
            maskIdentifiers.Add(new MaskValidator("$L","AllCasetext","Evsano.Data.Questionnaire.DefaultMask"));

            // UpperCaseFirstLetter MASK
            maskIdentifiers.Add(new MaskValidator("$P","UpperCaseFirstLetter","Evsano.Data.Questionnaire.DefaultMask"));
            
        }

        /// <summary>
        /// The same ArrayList instance is handed out, so a caller that adds or removes entries
        /// changes what the factory sees everywhere.
        /// </summary>
        internal static ArrayList MaskIdentifiers
        {
            get
            {
                return maskIdentifiers;
            }
        }

    }

    /// <summary>
    /// One table row: the prefix the factory compares with StartsWith, a name, and the type name it
    /// passes to Type.GetType.
    /// </summary>
    internal class MaskValidator
    {
        private string maskIndentifier;
        private string maskName;
        private string className;

        internal MaskValidator (string _maskIndentifier, string _maskName, string _className)
        {
            maskIndentifier = _maskIndentifier;
            maskName = _maskName;
            className = _className;
        }

        internal string MaskIndentifier
        {
            get
            {
                return maskIndentifier;
            }
        }

        internal string MaskName
        {
            get
            {
                return maskName;
            }
        }

        internal string ClassName
        {
            get
            {
                return className;
            }
        }
    }
}
