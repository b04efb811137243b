// One IAction, one ExecuteOperationDelegate and one MeldanixLog serve the whole program, whichever namespace a file imports.
global using IAction = PelviMex.Actions.IAction;
global using ExecuteOperationDelegate = PelviMex.ExecuteOperationDelegate;
global using MeldanixLog = meldanix.interfaces.MeldanixLog;
