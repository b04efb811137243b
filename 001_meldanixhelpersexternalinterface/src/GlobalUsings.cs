// One IAction, one ExecuteOperationDelegate, one ActionItemStatus and one MeldanixLog serve the whole program, whichever namespace a file imports.
global using IAction = PelviMex.Actions.IAction;
global using ExecuteOperationDelegate = PelviMex.ExecuteOperationDelegate;
global using ActionItemStatusCode = PelviMex.AddOn.ActionItemStatus;
global using MeldanixLog = meldanix.interfaces.MeldanixLog;
