/*
 * Sets IsIgnored on an ignorable add-on object to a fixed value. The object is given directly or
 * looked up from the loaded add-on that matches a process identifier.
 */
using PelviMex;
using PelviMex.Actions;
using PelviMex.AddOn;

namespace meldanix.controllers.actions.tracking
{
	public class SetIsIgnored : ActionForUIElementBase
	{
		private readonly bool value;
		private readonly IIgnoreable ignorableInstance;

		public SetIsIgnored(IProcessUniqueIdentification puid, bool value)
		{
			this.value = value;
			HeaderString = "SetIgnored " + value;
			var component = MainController.Instance.Core.AddOnLoader.GetLoadedAddOnById(puid);
			// The lookup runs once at construction, so Execute uses whatever object was found
			// then.
			ignorableInstance = component.ProvideType<IIgnoreable>();
		}

		public SetIsIgnored(PelviMex.AddOn.IIgnoreable ignoreable, bool value)
		{
			ignorableInstance = ignoreable;
			this.value = value;
			HeaderString = "SetIgnored " + value;
		}

		public override void Execute()
		{
			// When no ignorable object was obtained, Execute does nothing and reports no error.
			if (ignorableInstance != null)
			{
				ignorableInstance.IsIgnored = value;
			}
		}

		public override bool CanExecute()
		{
			return true;
		}
	}
}
