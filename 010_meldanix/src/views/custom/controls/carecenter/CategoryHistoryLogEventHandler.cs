namespace meldanix.views.custom.controls.carecenter
{
	/// <summary>
	/// Event handler type for views that wish to be
	/// informed of a request to switch to the history
	/// view.
	/// </summary>
	public delegate void CategoryHistoryLogEventHandler(object sender, CategoryHistoryLogEventArgs e);
}
