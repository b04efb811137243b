using PelviMex;
using meldanix.controllers;
namespace meldanix.views.helpers
{
	/// <summary>
	/// Generic interface for all of the UI elements which wrap a single phrase or phrases which have a 
	/// common format.
	/// </summary>
	public interface ISingleMELDANIXStringKeyContainer : IElementInfo
	{
		/// <summary>
		/// Key of the phrase or phrase format this element wraps.
		/// </summary>
		string MELDANIXStringKey
		{
			get;
		}

	}
}
