/*
 * Carries only the ImportDuplicateOptions value that caused the failure. Message is not
 * overridden, so the framework default text applies.
 */
using Evsano.API.Panel;
using System;

namespace Evsano.API.Exceptions
{
    public class PanelistDuplicationException : ApplicationException
    {
        public ImportDuplicateOptions DuplicateProblem { get; private set; }

        public PanelistDuplicationException(ImportDuplicateOptions duplicateProblem)
        {
            this.DuplicateProblem = duplicateProblem;
        }
    }
}
