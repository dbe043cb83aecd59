#pragma warning disable 1591

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public delegate void AgentGetMessagesCompletedEventHandler(object sender, AgentGetMessagesCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public delegate void AgentHangupCompletedEventHandler(object sender, AgentHangupCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public delegate void AgentPauseCompletedEventHandler(object sender, AgentPauseCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public delegate void AgentSignOffCompletedEventHandler(object sender, AgentSignOffCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public delegate void AgentWaitCompletedEventHandler(object sender, AgentWaitCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public delegate void ConfirmRemoteSignOnCompletedEventHandler(object sender, ConfirmRemoteSignOnCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public delegate void ExecProntoCommandCompletedEventHandler(object sender, ExecProntoCommandCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public delegate void HasTorriraBridgeCompletedEventHandler(object sender, HasTorriraBridgeCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public delegate void ProjectSelectionCompletedEventHandler(object sender, ProjectSelectionCompletedEventArgs e);
