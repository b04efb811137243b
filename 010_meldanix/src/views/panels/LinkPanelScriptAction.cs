namespace meldanix.views.panels{
	/// <summary>
	/// Actions a link panel can take for a script.
	/// </summary>
	internal enum LinkPanelScriptAction{
		/// <summary>
		/// Numbered by position; append new actions rather than inserting them.
		/// </summary>
		ShowScriptConfirmationPage,
		ShowScriptRunningPage
	}
}
