namespace meldanix.models.messages
{
	/// <summary>
	/// Used during the MessageManager.Execute to run operations against a given alert
	/// </summary>
	public delegate void ExecuteMessageOperationDelegate(PanelMessage message);

	/// <summary>
	/// Category counterpart of the message delegate, acting on a category id.
	/// </summary>
	public delegate void ExecuteCategoryOperationDelegate(string categoryId);
}
