using System;
using Evsano.API.SAT;
using Evsano.Framework;

namespace Torrira.SAT.BLL.Context
{
    /// <summary>
    /// A base class for all contexts.
    /// </summary>
    public abstract class BaseContext : IDisposable
    {
        #region Constructor

        protected BaseContext()
        {
        }

        #endregion

        #region Properties (using IUnitOfWork)

        /// <summary>
        /// The Unit of Work for managing our transactions
        /// </summary>
        protected internal IUnitOfWork UnitOfWork { get; set; }

        #endregion


        #region Implementation of IDisposable

        /// <summary>
        /// Cleans up resources associated with this context instance.
        /// </summary>
        public void Dispose()
        {
            // Disposing is a no-op when no unit of work was assigned. Nothing here prevents the
            // context from being used after disposal.
            if (UnitOfWork != null)
                UnitOfWork.Dispose();
        }

        #endregion

        #region Internal methods

        protected virtual void ValidateName(string _name)
        {
            // Names that are null, empty or whitespace-only are rejected. The exception message
            // carries a localization token, followed by the parameter name and the rejected value.
            if (_name == null || _name.Trim() == "")
                throw new ArgumentException("##ErrorMessage_InvalidParameter##:Name;" + _name);
        }

        protected void ValidateCultureCode(string _cultureCode)
        {
            // Uses the same rule and message format as ValidateName, but applies it to culture
            // codes.
            if (_cultureCode == null || _cultureCode.Trim() == "")
                throw new ArgumentException("##ErrorMessage_InvalidParameter##:CultureCode;" + _cultureCode);
        }


        #endregion

    }
}
