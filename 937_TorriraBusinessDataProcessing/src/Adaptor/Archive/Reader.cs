/*
 * Reader for archive sources. The two-argument constructor checks the source path through the
 * inherited assertion before storing the configuration and source name; the parameterless
 * constructor sets nothing.
 */
using Evsano.API;
using Evsano.Resources;
using System;

namespace Torrira.Business.DataProcessing.Adaptor.Archive
{
    class Reader : DTSRespondentReader
    {
        public const int EXPECTED_NUMBER_OF_FILES = 25;

        private DTSBaseImportTaskConfiguration config;

        /// <summary>
        /// Initializes a new instance of the <see cref="Reader"/> class.
        /// </summary>
        public Reader()
        {
        }

        public Reader(string sourceFileName, DTSBaseImportTaskConfiguration config)
        {
            AssertSourceFilePathIsValide(sourceFileName); //validates the sourcefilepath
            try
            {
                this.config = config;
                this.SourceName = sourceFileName;
            }
            catch (Exception)
            {
            }
        }
    }
}
