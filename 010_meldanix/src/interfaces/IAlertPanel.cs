/*
 * An alert panel exposes its alert type, message name, a Close event and its control.
 */
using System;
using meldanix.helpers.externalinterfaces;

namespace meldanix.interfaces
{
	public interface IAlertPanel
	{
		MessageAlertType AlertType { get; }
		string MessageName { get; }
		event EventHandler Close;
		object GetControl();
	}
}
