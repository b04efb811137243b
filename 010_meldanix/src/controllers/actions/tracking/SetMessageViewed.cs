/*
 * Marks an add-on's stored data as no longer new, and reports itself as a subpage action that
 * touches the alerts page. The identifier is cast to a process identifier both when the flag is
 * written and when the name is built. The write is forced onto a thread where MainController
 * reports InvokeRequired.
 */
using System.Threading;
using PelviMex;
using PelviMex.Actions;

namespace meldanix.controllers.actions.tracking
{
	public class SetMessageViewed : ActionForUIElementBase, ISubpageAction, IThreadAwareAction, IActionConstructorParametersAsStrings
	{
		public readonly IContextUniqueIdentification Id;
		private readonly bool setViewFlag;

		public SetMessageViewed(IContextUniqueIdentification id, bool setViewFlag)
		{
			this.HeaderString = "MessageViewed";
			this.setViewFlag = setViewFlag;
			Id = id;
		}

		public override bool CanExecute()
		{
			return true;
		}

		public override void Execute()
		{
			// A false flag makes Execute a no-op; IsNew is never set back to true here.
			if (setViewFlag)
				ExecuteImp();
		}

		private void ExecuteImp()
		{
			// The write happens only where InvokeRequired is true. Otherwise the method queues
			// itself on the thread pool, and that pool thread takes this branch.
			if (MainController.Instance.InvokeRequired)
			{
				MainController.Instance.Core.DataStore.GetAddOnData((IProcessUniqueIdentification)Id).IsNew = false;

				return;
			}

			System.Threading.ThreadPool.QueueUserWorkItem(o => ExecuteImp());
		}

		public SubpageUpdates Update
		{
			get { return SubpageUpdates.Alerts; }
		}

		public bool CanExecuteOnBackgroundThread
		{
			get { return true; }
		}

		public string Partial
		{
			// For example, Id "abc" and a true flag give "abc,True,...".
			get { return Name + "," + setViewFlag + ",..."; }
		}

		public string Full
		{
			get { return "FullFromPartial:" + Partial; }
		}

		public string Name
		{
			get { return ((IProcessUniqueIdentification)Id).Id; }
		}

		SubpageUpdates ISubpageAction.SubpageUpdate
		{
			get { return Update; }
		}

		string ISubpageAction.SubpageName
		{
			get { return Name; }
		}
	}
}
