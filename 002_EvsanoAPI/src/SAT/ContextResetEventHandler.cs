#region using

using System;

#endregion

namespace Evsano.API.SAT
{
    #region System

    #endregion



    #region Libraries

    #endregion

    #region Application

    #endregion


    /// <summary>
    /// Represents the method that handles a context reset event.
    /// </summary>
    public delegate void ContextResetEventHandler ( object sender, EventArgs e );
}
