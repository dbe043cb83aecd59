/*
 * Supplies recordCount empty DTSRespondent records: Read returns true while seed counts up to
 * recordCount, then clears current and returns false.
 */
namespace Torrira.Business.DataProcessing.Adaptor.CaseGenerator
{
    public class Reader : DTSRespondentReader
    {       
        private int seed;
        private int recordCount;

        public Reader()
        {
            seed = 0;
        }

        public Reader(int _recordCount) : this()
        {
            this.recordCount = _recordCount;
        }

        public override int Count
        {
            get
            {
                return recordCount;
            }
        }

        public override bool Read()
        {
            // The parameterless constructor leaves recordCount at 0, so Read returns false at
            // once; for example, Reader(3) yields three records and then false.
            if (seed==recordCount)
            {
                current = null;
                return false;
            }

            seed++;
            current = new DTSRespondent();
            
            return true;
        }
    }
}
