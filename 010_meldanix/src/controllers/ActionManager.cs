/*
 * Runs application actions and records what ran. The three public Execute variants differ only in
 * whether a page action is pushed onto PageHistory and whether the action is submitted to the
 * DataRedistributor. ExecuteInternal does the shared work: it shows a wait cursor, executes the
 * action, updates history and tracking, raises the two events and restores the cursor. Page
 * actions are executed through the view controller with a view transform, while other actions call
 * Execute directly. CurrentAction is shared state that holds whichever action ExecuteInternal
 * started most recently.
 */
using meldanix.controllers.actions;
using System;
using PelviMex;
using PelviMex.Actions;
using PelviMex.View;
using meldanix.controllers.actions.utility;
using meldanix.interfaces;
using meldanix.models.properties;

namespace meldanix.controllers
{
	/// <summary>
	/// Event data for OnPageActionExecuted; it holds the page action that has just finished
	/// running.
	/// </summary>
	public class PageActionExecutedEvtArgs : EventArgs
	{
		public IPageAction PageAction;

		public PageActionExecutedEvtArgs(IPageAction action)
		{
			PageAction = action;
		}
	}

	/// <summary>
	/// Event data for OnActionExecuted; it holds every action that ExecuteInternal finished, page
	/// action or not.
	/// </summary>
	public class ActionExecutedEvtArgs : EventArgs
	{
		public IAction Action;

		public ActionExecutedEvtArgs(IAction action)
		{
			Action = action;
		}
	}

	public class ActionManager : IActionManager
	{
		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ActionManager));

		public event EventHandler<PageActionExecutedEvtArgs> OnPageActionExecuted;
		public event EventHandler<ActionExecutedEvtArgs> OnActionExecuted;

		private IPageHistoryList pageHistory_ = null;
		/// <summary>
		/// Created on first read from the PAGEHISTORY_MODE setting: "default" gives a
		/// PageHistoryList and "forwardsupport" gives a ForwardSupportPageHistoryList. For any
		/// other value the field stays null, the getter returns null, and the next read checks the
		/// mode again.
		/// </summary>
		public IPageHistoryList PageHistory
		{
			get
			{
				if (pageHistory_ == null)
				{
					if (GetPageHistoryMode() == "default")
					{
						pageHistory_ = new PageHistoryList();
					}
					else if (GetPageHistoryMode() == "forwardsupport")
					{
						pageHistory_ = new ForwardSupportPageHistoryList();
					}
				}
				return pageHistory_;
			}
			protected set
			{
				pageHistory_ = value;
			}
		}

		/// <summary>
		/// Virtual so that a subclass can supply the history mode instead of reading the app
		/// setting.
		/// </summary>
		protected virtual string GetPageHistoryMode()
		{
			return AppSetting.PAGEHISTORY_MODE.StringValue;
		}

		/// <summary>
		/// Set just before an action runs and never cleared, so after a run it still points at the
		/// last action started.
		/// </summary>
		private IAction currentAction = null;
		public IAction CurrentAction
		{
			get { return currentAction; }
		}

		/// <summary>
		/// Runs the action directly on the calling thread. It skips the exit check, cursor changes,
		/// CurrentAction, history, tracking and events. If CanExecute returns false, nothing runs
		/// and nothing is logged.
		/// </summary>
		public void ExecuteAsBackgroundWork(IAction action)
		{
			if (action != null && action.CanExecute())
			{
				LOG.Debug("Before Execute BackgroundWork: " + action.ToString());
				action.Execute();
				LOG.Debug("After Execute BackgroundWork: " + action.ToString());
			}
			else if(action == null)
			{
				LOG.Debug("ExecuteAsBackgroundWork contained a NULL action");
			}
		}

		/// <summary>
		/// Flags are (changeHistory, trackAction): this variant uses (false, false), Execute uses
		/// (true, true) and ExecuteWithoutTracking uses (true, false).
		/// </summary>
		public void ExecuteWithoutChangingHistory(IAction action)
		{
			ExecuteInternal(action, false,false);
		}

		public void Execute(IAction action)
		{
			ExecuteInternal(action, true,true);
		}

		public void ExecuteWithoutTracking(IAction action)
		{
			ExecuteInternal(action,true, false);
		}

		/// <summary>
		/// Returns without doing anything once the main controller has begun exiting. If the action
		/// throws, the exception propagates out of this method before history, tracking, events or
		/// the cursor reset are reached.
		/// </summary>
		protected virtual void ExecuteInternal(IAction action, bool changeHistory, bool trackAction)
		{
			if (MainController.Instance.ExitInitiated)
			{
				LOG.Debug("Not executing action; exit has already been initiated");
				return;
			}

			if (action != null && action.CanExecute())
			{
				// Do not track LaunchWebPages
				if (trackAction && !(action is LaunchWebPage))
					MainController.Instance.Core.DataRedistributor.SubmitData(action);

				bool isThreadAware = action is IThreadAwareAction && (action as IThreadAwareAction).CanExecuteOnBackgroundThread;	// If the code in our action kicks off asynchronous stuff, then that action is deserving of our special attention

				if (!isThreadAware)									// Run actions for the thread aware actions on the executing thread
				{
					// ViewController calls are only made on the UI thread; from any other thread
					// the cursor change is queued to the UI thread instead.
					if (MainController.Instance.Core.UISynchronization.IsCurrentThreadNotTheUIThread)
					{
						// Ensure MainController.Instance.ViewController calls don't happen on non-UI threads
						MainController.Instance.Core.UISynchronization.QueueTask(new UITaskDelegate(delegate
						{
							MainController.Instance.ViewController.SetCursor(CursorTypes.WaitCursor);
						}));
					}
					else
					{
						MainController.Instance.ViewController.SetCursor(CursorTypes.WaitCursor);
					}
				}
				IPageAction currentPageAction = action as IPageAction;
				// Assigned before execution, so handlers and code that run during the action
				// already see it as current.
				currentAction = action;
				LOG.Debug("Before executing : " + action);
				// Page actions go through the view controller so that the page change gets its
				// view transform; all other actions run inline.
				if (action is IPageAction)
				{
					MainController.Instance.ViewController.ExecuteActionWithViewTransform(action as IPageAction);
				}
				else
				{
					action.Execute();
				}
				LOG.Debug("After executing : " + action);

				// The history push happens only after the action has returned.
				// ExecuteWithoutChangingHistory leaves the history untouched even for page
				// actions.
				if (currentPageAction != null && changeHistory)
				{
					PageHistory.Push(currentPageAction);
				}

				// Track LaunchWebPages as late as possible but still allowing subsequent support-related pages (forward support) to override them so to see them after returning from a WE->PE visit.
				if (trackAction && (action is LaunchWebPage))					
					MainController.Instance.Core.DataRedistributor.SubmitData(action);

				// OnActionExecuted is raised for every action before OnPageActionExecuted, which
				// is raised only for page actions.
				if (OnActionExecuted != null)
				{
					OnActionExecuted(this, new ActionExecutedEvtArgs(action));
				}

				if (currentPageAction != null && OnPageActionExecuted != null)
				{
					OnPageActionExecuted(this, new PageActionExecutedEvtArgs(currentPageAction));
				}

				if (!isThreadAware)										// Run actions for the thread aware actions on the executing thread
				{
					if (MainController.Instance.Core.UISynchronization.IsCurrentThreadNotTheUIThread)
					{
						// Ensure MainController.Instance.ViewController calls don't happen on non-UI threads
						MainController.Instance.Core.UISynchronization.QueueTask(new UITaskDelegate(delegate
						{
							MainController.Instance.ViewController.SetCursor(CursorTypes.Default);
						}));
					}
					else
					{
						MainController.Instance.ViewController.SetCursor(CursorTypes.Default);
					}
				}
			}
			else if(action == null)
			{
				LOG.Debug("Execute contained a NULL action");
			}
		}
	}
}
