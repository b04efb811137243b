namespace meldanix.controllers.actions
{
	/// <summary>
	/// A page action whose page shows solutions.
	/// </summary>
	public interface IPageWithSolutionsAction : IPageAction
	{
	}
}
