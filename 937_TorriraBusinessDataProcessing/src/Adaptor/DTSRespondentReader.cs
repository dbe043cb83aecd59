/*
 * Base respondent source that yields nothing: Read always returns false, and Current, Count and
 * Progress return the protected current, nbRespondent and progress fields, so a subclass overrides
 * Read, Current, Count and Close and fills those fields as it advances.
 */
using System;
using Evsano.Framework.Security;

namespace Torrira.Business.DataProcessing.Adaptor
{
    public class DTSRespondentReader
    {
        protected DTSRespondent current;
        protected int nbRespondent;
        protected double progress;
        string sourceName;

        public virtual bool Read()
        {
            return false;
        }

        public virtual DTSRespondent Current
        {
            get { return current; }
        }

        public string SourceName
        {
            get { return sourceName; }
            set { sourceName = value; }
        }

        public int FileSize
        {
            get; set;
        }

        public virtual int Count
        {
            get { return nbRespondent; }
        }

        public double Progress
        {
            get { return progress; }
        }

        public virtual void Close()
        {
        }

        public void AssertSourceFilePathIsValide(string sourceFilePath)
        {
            // The rule for what counts as valid is kept in UncPath, which a subclass can call
            // before it opens its source.
            UncPath.AssertUNCFilePathIsValide(sourceFilePath);
        }
    }
}
