/*
 * Turns an input mask into a regular expression and checks strings against it. Compile maps each
 * mask character to a one-character regex class, and IsMatch then tests input of exactly the
 * mask's length. Compile must run before IsMatch, and each call to Compile replaces the mask and
 * regex held by the instance.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Evsano.API.SurveyEngine
{
    public class InputMaskParser
    {
        #region Représentation des caractères de saisie
        private const char ALPHABETIC_CHARACTER_CODE = 'A';
        private const char ALPHANUMERIC_CHARACTER_CODE = 'Z';
        private const char NUMERIC_CHARACTER_CODE = '9';
        private const char ANY_CHARACTER_CODE = '*';

        private const string ALPHABETIC_REGEX = @"[a-zA-Z]";
        private const string ALPHANUMERIC_REGEX = @"[a-zA-Z0-9]";
        private const string NUMERIC_REGEX = @"[0-9]";
        private const string ANY_REGEX = @".";
        /// <summary>
        /// Template for a literal mask character, which becomes a one-character class; for example
        /// '-' becomes "[-]".
        /// </summary>
        private const string OTHER_REGEX = @"[{0}]";
        #endregion

        private string inputMask = "";

        private Regex maskRegex;
        
        /// <summary>
        /// réalise la compilation du pattern en le transformant en expression régulière
        /// </summary>
        /// <param name="_inputMask"></param>
        public void Compile(string _inputMask)
        {
            this.inputMask = _inputMask;
            StringBuilder regexResult = new StringBuilder();

            foreach(var maskChar in _inputMask)
            {
                switch(maskChar)
                {
                    case ALPHABETIC_CHARACTER_CODE: regexResult.Append(ALPHABETIC_REGEX); break;
                    case ALPHANUMERIC_CHARACTER_CODE: regexResult.Append(ALPHANUMERIC_REGEX); break;
                    case NUMERIC_CHARACTER_CODE: regexResult.Append(NUMERIC_REGEX); break;
                    case ANY_CHARACTER_CODE: regexResult.Append(ANY_REGEX); break;
                    default: regexResult.Append(String.Format(OTHER_REGEX, maskChar)); break;
                }
            }

            // The pattern has no ^ or $ anchors, so Regex.IsMatch can match anywhere; the
            // equal-length check in IsMatch is what makes the whole input count. For example, mask
            // "99-A" compiles to [0-9][0-9][-][a-zA-Z] and accepts "12-x".
            this.maskRegex = new Regex(regexResult.ToString());
        }

        /// <summary>
        /// Vrai si la chaine passée en paramètre correspond au pattern
        /// </summary>
        /// <param name="_input"></param>
        /// <returns></returns>
        public bool IsMatch(string _input)
        {
            // Length is compared before the null check, so a wrong-length input returns false even
            // if Compile was never called (the mask is then empty); a null input throws here.
            if(_input.Length != this.inputMask.Length)
            {
                return false;
            }

            if(this.maskRegex == null)
            {
                throw new ArgumentNullException("Compile function need to be called previous to Executing");
            }

            return this.maskRegex.IsMatch(_input);            
        }
    }
}
