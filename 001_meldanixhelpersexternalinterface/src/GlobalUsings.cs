// One IAction and one ExecuteOperationDelegate serve the whole program, whichever namespace a file imports.
global using IAction = PelviMex.Actions.IAction;
global using ExecuteOperationDelegate = PelviMex.ExecuteOperationDelegate;
