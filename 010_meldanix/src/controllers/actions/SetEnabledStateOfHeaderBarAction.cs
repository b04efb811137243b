/*
 * Action that enables or disables the header bar through the main view controller. The state is
 * fixed when the action is built.
 */
using PelviMex.Actions;
using meldanix.interfaces;

namespace meldanix.controllers.actions
{
	public class SetEnabledStateOfHeaderBarAction : IAction
	{
		private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(SetEnabledStateOfHeaderBarAction));
		
		private readonly bool _enabledState;
		
		public SetEnabledStateOfHeaderBarAction(bool enabledState)
		{
			_enabledState = enabledState;
		}
		
		public void Execute()
		{
			Log.Debug("Setting the header bar enabled state to: " + _enabledState);

			MainController.Instance.ViewController.SetEnabledStateOfHeaderBar(_enabledState);
		}
		
		/// <summary>
		/// Nothing in this class assigns it, so it always reads null.
		/// </summary>
		public string HeaderString { get; private set; }
		
		/// <summary>
		/// Not kept for later replay.
		/// </summary>
		public bool CacheAction()
		{
			return false;
		}

		public bool CanExecute()
		{
			return true;
		}
	}
}
