// Completion arguments of the PHService client's asynchronous calls (Reference.cs names them; the
// generated part that held them is not in the repo): each carries the call's single result.
#pragma warning disable 1591

public partial class AgentGetMessagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
{
    /// <summary>
    /// Holds the values the service call returned; Result reads only index 0.
    /// </summary>
    private object[] results;

    /// <summary>
    /// Internal, so only this assembly creates these arguments. exception, cancelled and userState
    /// go to AsyncCompletedEventArgs.
    /// </summary>
    internal AgentGetMessagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
        : base(exception, cancelled, userState)
    {
        this.results = results;
    }

    public string Result
    {
        get
        {
            // Throws before the value is read when the call failed or was cancelled: a
            // TargetInvocationException wrapping Error, or an InvalidOperationException for
            // cancellation.
            this.RaiseExceptionIfNecessary();
            // The cast expects the first result to be a string; a null result comes back as null.
            return ((string)(this.results[0]));
        }
    }
}

public partial class AgentHangupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
{
    private object[] results;

    internal AgentHangupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
        : base(exception, cancelled, userState)
    {
        this.results = results;
    }

    public string Result
    {
        get
        {
            this.RaiseExceptionIfNecessary();
            // Same pattern as AgentGetMessagesCompletedEventArgs.Result: a failed or cancelled
            // call never reaches this cast.
            return ((string)(this.results[0]));
        }
    }
}

public partial class AgentPauseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
{
    private object[] results;

    internal AgentPauseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
        : base(exception, cancelled, userState)
    {
        this.results = results;
    }

    public string Result
    {
        get
        {
            this.RaiseExceptionIfNecessary();
            // Index 0 must exist; an empty results array throws IndexOutOfRangeException here.
            return ((string)(this.results[0]));
        }
    }
}

public partial class AgentSignOffCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
{
    private object[] results;

    internal AgentSignOffCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
        : base(exception, cancelled, userState)
    {
        this.results = results;
    }

    public string Result
    {
        get
        {
            this.RaiseExceptionIfNecessary();
            // The sign-off call's string result, read only once RaiseExceptionIfNecessary has
            // passed.
            return ((string)(this.results[0]));
        }
    }
}

public partial class AgentWaitCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
{
    private object[] results;

    internal AgentWaitCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
        : base(exception, cancelled, userState)
    {
        this.results = results;
    }

    public string Result
    {
        get
        {
            this.RaiseExceptionIfNecessary();
            // The wait call's string result, read from index 0 like the others.
            return ((string)(this.results[0]));
        }
    }
}

public partial class ConfirmRemoteSignOnCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
{
    private object[] results;

    internal ConfirmRemoteSignOnCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
        : base(exception, cancelled, userState)
    {
        this.results = results;
    }

    public string Result
    {
        get
        {
            this.RaiseExceptionIfNecessary();
            // A cast failure here throws InvalidCastException if the service returned something
            // other than a string.
            return ((string)(this.results[0]));
        }
    }
}

public partial class ExecProntoCommandCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
{
    private object[] results;

    internal ExecProntoCommandCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
        : base(exception, cancelled, userState)
    {
        this.results = results;
    }

    public string Result
    {
        get
        {
            this.RaiseExceptionIfNecessary();
            // The Pronto command's string result, under the same failure and cancellation check.
            return ((string)(this.results[0]));
        }
    }
}

public partial class HasTorriraBridgeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
{
    private object[] results;

    internal HasTorriraBridgeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
        : base(exception, cancelled, userState)
    {
        this.results = results;
    }

    /// <summary>
    /// Unlike the other Result properties here, this one is a bool. Unboxing a null first result
    /// throws NullReferenceException instead of returning a value.
    /// </summary>
    public bool Result
    {
        get
        {
            this.RaiseExceptionIfNecessary();
            return ((bool)(this.results[0]));
        }
    }
}

public partial class ProjectSelectionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
{
    private object[] results;

    internal ProjectSelectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
        : base(exception, cancelled, userState)
    {
        this.results = results;
    }

    public string Result
    {
        get
        {
            this.RaiseExceptionIfNecessary();
            // The project selection's string result, read from the first returned value.
            return ((string)(this.results[0]));
        }
    }
}
