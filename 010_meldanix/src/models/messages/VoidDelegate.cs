namespace meldanix.models.messages
{
	/// <summary>
	/// A method that does not return anything and takes no parameters
	/// </summary>
	public delegate void VoidDelegate();
}
