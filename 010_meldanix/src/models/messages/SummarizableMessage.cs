namespace meldanix.models.messages
{
	/// <summary>
	/// Represents the delegate event handler for the Summarizable Message
	/// </summary>
	public delegate void SummarizableMessageEventHandler (object sender, SummarizableMessageEventArgs e);
}
