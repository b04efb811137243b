namespace meldanix.views.helpers
{
	/// <summary>
	/// Marks the information a UI element carries for automation and tracking (its action, its
	/// string key...).
	/// </summary>
	public interface IElementInfo
	{
	}
}
