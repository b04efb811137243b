using System;
using PelviMex;
using meldanix.controllers;
namespace meldanix.views.helpers
{
	/// <summary>
	/// Interface for controls that contain a single action
	/// </summary>
	public interface ISingleActionContainer : IElementInfo
	{
		/// <summary>
		/// The one action this control triggers.
		/// </summary>
		IAction Action
		{
			get;
		}
	}

}
