namespace meldanix.models.messages
{
	/// <summary>
	/// Represents the delegate event handler 
	/// </summary>
	public delegate void HomePageMessageEventHandler (object sender, HomePageMessageEventArgs e);

	/// <summary>
	/// Represents the delegate method to handle events 
	/// </summary>
	public delegate void HomePageMessageDelegate (HomePageMessage message);
}
