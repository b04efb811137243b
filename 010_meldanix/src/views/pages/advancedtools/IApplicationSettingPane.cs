/*
 * A settings pane reports whether it can save, raises SavableUpdated, and supports Save and Reset.
 */
using System;

namespace meldanix.views.pages.advancedtools
{
	public interface IApplicationSettingPane
	{
		bool Savable
		{
			get;
		}
		event EventHandler<SavableUpdateEventArgs> SavableUpdated;
		void Save();
		void Reset();
	}
}
