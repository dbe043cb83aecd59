/*
 * Simple holder for a choice code and its position, both set by the constructor.
 */
namespace Torrira.S2.Models
{
    public class ChoiceModel
    {
        public ChoiceModel(string code, int position)
        {
            Code = code;
            Position = position;
        }

        public string Code { set; get; }
        public int Position { set; get; }
    }
}
