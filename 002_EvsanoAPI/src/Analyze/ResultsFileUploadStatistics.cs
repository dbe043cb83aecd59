/*
 * Totals uploaded files by count and byte size; the KB and MB views divide by 1024 once and twice,
 * so 1536 bytes gives 1.5 KB.
 */
namespace Evsano.API.Analyze
{
    public class ResultsFileUploadStatistics
    {
        public int FilesCount { get; set; }

        public long TotalSize { get; set; }

        public double TotalSizeKB
        {
            get
            {
                return this.TotalSize / 1024d;
            }
        }

        public double TotalSizeMB
        {
            get
            {
                return this.TotalSizeKB / 1024d;
            }
        }
    }
}
