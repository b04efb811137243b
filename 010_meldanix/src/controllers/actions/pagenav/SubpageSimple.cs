/*
 * Subpage action whose name, update kind and header are all fixed by the constructor.
 */
using PelviMex.Actions;

namespace meldanix.controllers.actions.pagenav
{
	public class SubpageSimple : Subpage
	{
		private readonly string name;
		private readonly SubpageUpdates update;
		private readonly string header;

		public SubpageSimple(string name, SubpageUpdates update, string header)
		{
			this.name = name;
			this.update = update;
			this.header = header;
		}

		public override string HeaderString
		{
			get { return header; }
		}

		public override SubpageUpdates Update
		{
			get { return update; }
		}

		public override string Name
		{
			get { return name; }
		}

		public override string Partial
		{
			// A name of "details" gives "details," followed by the update value and ",...".
			get { return name + "," + update + ",..."; }
		}

		public override string Full
		{
			get
			{
				// No full description is produced, only Partial.
				return null;
			}
		}
	}
}
